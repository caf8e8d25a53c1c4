/*
 * Holds the criteria for selecting transfer statuses: an MDI name, an initiator, a set of
 * completion states and a date range. Equals treats the states as an unordered collection, and
 * GetHashCode draws only on values that Equals also compares, so equal filters hash alike.
 */
using System;
using System.Collections.Generic;

namespace Minerex.MediaFrame.Transfer
{
    [Serializable]
    public class TransferStatusFilter
    {
        private string m_mdiName;
        private string m_initiator;
        private TransferState[] m_states;
        private DateTime m_startDateRange;
        private DateTime m_endDateRange;

        public TransferStatusFilter()
        {
            // The widest DateTime range is the default, so a filter with no dates set places no
            // limit on time.
            m_startDateRange = DateTime.MinValue;
            m_endDateRange = DateTime.MaxValue;
        }

        public string MDIName
        {
            get { return m_mdiName; }
            set { m_mdiName = value; }
        }

        public string Initiator
        {
            get { return m_initiator; }
            set { m_initiator = value; }
        }

        public TransferState[] CompletionStates
        {
            get { return m_states; }
            set { m_states = value; }
        }

        public DateTime StartDateTime
        {
            get { return m_startDateRange; }
            set { m_startDateRange = value; }
        }

        public DateTime EndDateTime
        {
            get { return m_endDateRange; }
            set { m_endDateRange = value; }
        }

        public override bool Equals(object obj)
        {
            bool equal = true;
            TransferStatusFilter other = obj as TransferStatusFilter;
            if (other == null)
                return false;

            // Strings use ordinal equality, with null equal only to null; dates compare raw ticks,
            // so DateTimeKind plays no part.
            if(m_mdiName != other.m_mdiName ||
                m_initiator != other.m_initiator ||
                m_startDateRange.Ticks != other.m_startDateRange.Ticks ||
                m_endDateRange.Ticks != other.m_endDateRange.Ticks)
            {
                return false;
            }

            // A null state list equals only another null; an empty array is a different value,
            // which the hash mirrors by adding -1 for null against 0 for length zero.
            if(m_states == null)
            {
                if (other.m_states != null)
                    return false;
            }
            else if(other.m_states == null || m_states.Length != other.m_states.Length)
            {
                return false;
            }
            else
            {
                // With equal lengths, each state here must appear somewhere in the other list; for
                // example A, B matches B, A, while A, B against A, C fails on B.
                List<TransferState> lst = new List<TransferState>(m_states.Length);
                lst.AddRange(other.m_states);
                foreach (TransferState st in m_states)
                {
                    if(!lst.Contains(st))
                    {
                        equal = false;
                        break;
                    }
                }

                if (!equal)
                    return equal;
            }
            return true;
        }

        /// <summary>
        /// This combines the fields that Equals compares; the states contribute only their count,
        /// since Equals ignores their order.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap on overflow rather than throw in a build
            // with overflow checking on.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (m_mdiName == null ? 0 : m_mdiName.GetHashCode());
                hash = hash * 31 + (m_initiator == null ? 0 : m_initiator.GetHashCode());
                hash = hash * 31 + m_startDateRange.Ticks.GetHashCode();
                hash = hash * 31 + m_endDateRange.Ticks.GetHashCode();
                hash = hash * 31 + (m_states == null ? -1 : m_states.Length);
                return hash;
            }
        }
    }
}
