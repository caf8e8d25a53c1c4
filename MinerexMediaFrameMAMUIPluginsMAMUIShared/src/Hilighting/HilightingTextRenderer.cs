using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Minerex.MediaFrame.Metadata;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Hilighting
{
    /// <summary>
    /// Marks the words of the last search in the text of the fields that search looked at.
    /// The search control sets the criteria when a search ends (null clears them); every view
    /// drawing field text asks for the terms of its field, or lets DrawText mark them.
    /// </summary>
    public class HilightingTextRenderer
    {
        private static readonly HilightingTextRenderer s_instance = new HilightingTextRenderer();
        private static readonly object s_lock = new object();
        private static ExtendedSearchCriteria s_criteria;

        /// <summary>
        /// Raised after the search criteria change, so hilighted text can be redrawn.
        /// </summary>
        public static event HilightChangedHandler OnHilightChanged;

        private HilightingTextRenderer()
        {
        }

        public static HilightingTextRenderer Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Sets the search whose terms are hilighted; null removes all hilighting.
        /// </summary>
        public static void SetSearchCriteria(ExtendedSearchCriteria criteria)
        {
            lock (s_lock)
            {
                s_criteria = criteria;
            }
            HilightChangedHandler handler = OnHilightChanged;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// The terms of the current search that apply to the field: free-text terms aimed at all
        /// fields or at this one, the text values of filters on this field, and the asset name
        /// for a name field. Quoted phrases stay whole; AND, OR, NOT and wildcards-only words are
        /// left out.
        /// </summary>
        public List<string> GetTerms(string fieldName)
        {
            List<string> terms = new List<string>();
            ExtendedSearchCriteria criteria;
            lock (s_lock)
            {
                criteria = s_criteria;
            }
            if (criteria == null || string.IsNullOrEmpty(fieldName))
            {
                return terms;
            }

            if (criteria.SearchCriteria != null)
            {
                foreach (SearchTerm term in criteria.SearchCriteria.Terms)
                {
                    bool bApplies = term.Fields.Length == 0;
                    foreach (FieldIdentifier field in term.Fields)
                    {
                        if (string.Compare(field.Name, fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            bApplies = true;
                        }
                    }
                    if (bApplies)
                    {
                        AddWords(terms, term.Terms);
                    }
                }
                foreach (SearchFilter filter in criteria.SearchCriteria.Filters)
                {
                    if (!filter.InvertFilter && filter.ComparisonValue is string &&
                        string.Compare(filter.Name, fieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        AddTerm(terms, (string)filter.ComparisonValue);
                    }
                }
            }

            if (!string.IsNullOrEmpty(criteria.AssetName) &&
                (fieldName == "Name" || fieldName == CoreMetadata.GetName(PredefinedMetadata.MetadataName)))
            {
                AddTerm(terms, criteria.AssetName);
            }
            return terms;
        }

        /// <summary>
        /// A case-insensitive pattern for the term: regex characters are taken literally, and '*'
        /// and '?' stand for any run of word characters and any one word character.
        /// </summary>
        public string CreateRegExPattern(string term)
        {
            StringBuilder pattern = new StringBuilder();
            foreach (char c in term)
            {
                if (c == '*' || c == '%')
                {
                    pattern.Append(@"\w*");
                }
                else if (c == '?' || c == '_')
                {
                    pattern.Append(@"\w");
                }
                else
                {
                    pattern.Append(Regex.Escape(c.ToString()));
                }
            }
            return pattern.ToString();
        }

        /// <summary>
        /// Draws text like TextRenderer.DrawText, with the terms of the field's search marked in
        /// yellow (orange on a selected row).
        /// </summary>
        public void DrawText(Graphics g, string text, Font font, Rectangle rect, Color foreColor, Color backColor,
            TextFormatFlags flags, bool bSelected, string fieldName)
        {
            if (backColor != Color.Transparent && !backColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            List<CharacterRange> ranges = new List<CharacterRange>();
            foreach (string term in GetTerms(fieldName))
            {
                foreach (Match m in Regex.Matches(text, CreateRegExPattern(term), RegexOptions.IgnoreCase))
                {
                    if (m.Length > 0 && ranges.Count < 32)
                    {
                        ranges.Add(new CharacterRange(m.Index, m.Length));
                    }
                }
            }

            if (ranges.Count > 0)
            {
                // The marks are measured with the same layout as the text drawn over them.
                using (StringFormat format = CreateStringFormat(flags))
                {
                    format.SetMeasurableCharacterRanges(ranges.ToArray());
                    Color mark = bSelected ? Color.Orange : Color.Yellow;
                    using (SolidBrush markBrush = new SolidBrush(mark))
                    {
                        foreach (Region region in g.MeasureCharacterRanges(text, font, rect, format))
                        {
                            g.FillRegion(markBrush, region);
                            region.Dispose();
                        }
                    }
                    using (SolidBrush textBrush = new SolidBrush(foreColor))
                    {
                        g.DrawString(text, font, textBrush, rect, format);
                    }
                }
                return;
            }

            TextRenderer.DrawText(g, text, font, rect, foreColor, flags);
        }

        private static StringFormat CreateStringFormat(TextFormatFlags flags)
        {
            StringFormat format = new StringFormat();
            if ((flags & TextFormatFlags.HorizontalCenter) != 0)
                format.Alignment = StringAlignment.Center;
            else if ((flags & TextFormatFlags.Right) != 0)
                format.Alignment = StringAlignment.Far;
            if ((flags & TextFormatFlags.VerticalCenter) != 0)
                format.LineAlignment = StringAlignment.Center;
            else if ((flags & TextFormatFlags.Bottom) != 0)
                format.LineAlignment = StringAlignment.Far;
            if ((flags & TextFormatFlags.SingleLine) != 0)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            if ((flags & TextFormatFlags.EndEllipsis) != 0)
                format.Trimming = StringTrimming.EllipsisCharacter;
            format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            return format;
        }

        private static void AddWords(List<string> terms, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            foreach (Match m in Regex.Matches(text, "\"([^\"]+)\"|(\\S+)"))
            {
                string word = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                string upper = word.ToUpperInvariant();
                if (upper == "AND" || upper == "OR" || upper == "NOT")
                {
                    continue;
                }
                AddTerm(terms, word.TrimStart('+', '-', '(').TrimEnd(')'));
            }
        }

        private static void AddTerm(List<string> terms, string term)
        {
            term = term.Trim();
            if (term.Trim('*', '%', '?', '_').Length > 0 && !terms.Contains(term))
            {
                terms.Add(term);
            }
        }
    }
}
