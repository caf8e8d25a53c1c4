/*
 * Shows XML text in a read-only, monospaced, non-wrapping text box that fills the control. Setting
 * XML stores the value, with null turned into an empty string, and replaces the box's text with
 * Format's result. Format parses the text and writes it back indented. Text that does not parse is
 * shown exactly as given.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    /// <summary>
    /// Shows an XML string indented, read-only; text that is not XML is shown as it is.
    /// </summary>
    public class XmlViewer : UserControl
    {
        private TextBox m_textBox;
        private string m_xml = string.Empty;

        public XmlViewer()
        {
            m_textBox = new TextBox();
            m_textBox.Multiline = true;
            m_textBox.ReadOnly = true;
            m_textBox.WordWrap = false;
            m_textBox.ScrollBars = ScrollBars.Both;
            m_textBox.BackColor = SystemColors.Window;
            m_textBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            m_textBox.Dock = DockStyle.Fill;
            Controls.Add(m_textBox);
        }

        /// <summary>
        /// The XML shown.
        /// </summary>
        public string XML
        {
            get { return m_xml; }
            set
            {
                // Null is stored as an empty string, so the getter never returns null and Format
                // never receives null.
                m_xml = value == null ? string.Empty : value;
                m_textBox.Text = Format(m_xml);
            }
        }

        private static string Format(string xml)
        {
            // Blank or whitespace-only input shows an empty box rather than going to the parser.
            if (xml.Trim().Length == 0)
            {
                return string.Empty;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                // Throws XmlException for text that is not well-formed XML; the catch below then
                // shows the raw text.
                doc.LoadXml(xml);
                using (StringWriter text = new StringWriter())
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    // The output starts with the root element and carries no XML declaration line,
                    // even if the input had one.
                    settings.OmitXmlDeclaration = true;
                    settings.NewLineChars = Environment.NewLine;
                    using (XmlWriter writer = XmlWriter.Create(text, settings))
                    {
                        doc.Save(writer);
                    }
                    return text.ToString();
                }
            }
            catch (XmlException)
            {
                // Parse failures fall back to the untouched input string, which keeps its original
                // spacing.
                return xml;
            }
        }
    }
}
