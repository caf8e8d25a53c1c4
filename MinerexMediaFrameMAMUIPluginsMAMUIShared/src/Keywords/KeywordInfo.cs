/*
 * Holds one keyword phrase with its time span, given as a start and a duration, and identified by
 * a Guid. Equality and hashing rest only on the Id. So an instance can be found in a hashed
 * collection and then overwritten in place by UpdateValues without changing its key.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Keywords
{
    public class KeywordInfo
    {
        private Guid m_id;
        private string m_phrase;
        private long m_start;
        private long m_duration;

        public KeywordInfo( )
        {
            m_id = Guid.Empty;
            m_phrase = String.Empty;
            m_start = 0;
            m_duration = 0;
        }

        public KeywordInfo( Guid id, string phrase, long start, long duration )
        {
            m_id = id;
            m_phrase = phrase;
            m_start = start;
            m_duration = duration;
        }

        public Guid Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public string Phrase
        {
            get
            {
                return m_phrase;
            }
            set
            {
                m_phrase = value;
            }
        }

        public long Start
        {
            get
            {
                return m_start;
            }
            set
            {
                m_start = value;
            }
        }

        public long Duration
        {
            get
            {
                return m_duration;
            }
            set
            {
                m_duration = value;
            }
        }

        /// <summary>
        /// Computed on each read rather than stored, so it follows later changes to Start or
        /// Duration; for Start 100 and Duration 40 it gives 140.
        /// </summary>
        public long End
        {
            get
            {
                return (m_start + m_duration);
            }
        }

        /// <summary>
        /// Equal only when the other object is a KeywordInfo with the same Id; Phrase and times are
        /// ignored, matching GetHashCode.
        /// </summary>
        public override bool Equals( object obj )
        {
            if( obj is KeywordInfo )
            {
                return ( obj as KeywordInfo ).Id == m_id;
            }
            return false;
        }

        public override int GetHashCode( )
        {
            return m_id.GetHashCode( );
        }

        /// <summary>
        /// Copies the phrase and times from newValues but keeps this instance's Id, so its equality
        /// and hash code stay unchanged.
        /// </summary>
        public void UpdateValues( KeywordInfo newValues )
        {
            m_phrase = newValues.Phrase;
            m_start = newValues.Start;
            m_duration = newValues.m_duration;
        }
    }
}
