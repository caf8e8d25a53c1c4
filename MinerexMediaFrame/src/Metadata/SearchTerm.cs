/*
 * Holds a search text and the fields it is limited to. The constructors and setters turn null into
 * an empty string or array, and the type compares by value so equal terms can be found in hashed
 * collections.
 */
using System;
using System.Xml.Serialization;

namespace Minerex.MediaFrame.Metadata
{
    /// <summary>
    /// Free text to search for, in the given fields or, with no fields, in all of them.
    /// </summary>
    [Serializable]
    [XmlType("SearchTerm")]
    public class SearchTerm
    {
        protected string terms = string.Empty;
        protected FieldIdentifier[] fields = new FieldIdentifier[0];

        public SearchTerm()
        {
        }

        public SearchTerm(string terms)
        {
            Terms = terms;
        }

        [XmlElement("Fields")]
        public FieldIdentifier[] Fields
        {
            get { return fields; }
            set { fields = value ?? new FieldIdentifier[0]; }
        }

        [XmlElement("Terms")]
        public string Terms
        {
            get { return terms; }
            set { terms = value ?? string.Empty; }
        }

        public override bool Equals(object obj)
        {
            SearchTerm t = obj as SearchTerm;
            // Terms compare ordinally and case-sensitively, and fields compare in order, so the
            // same fields listed in another order make two terms unequal.
            if (t == null || t.terms != terms || t.fields.Length != fields.Length)
            {
                return false;
            }
            for (int i = 0; i < fields.Length; i++)
            {
                if (!t.fields[i].Equals(fields[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Only the terms are hashed: equal objects share their terms, so their hashes agree,
            // while terms that differ only in fields collide.
            return terms.GetHashCode();
        }
    }
}
