/*
 * Shows an asset's foreign metadata XML, converted by XSLT, either as property/value rows in the
 * list or as an HTML page in the browser. Load picks the mode from whether a transform is given,
 * switches which of the stacked controls is visible, runs the transform with external resolution
 * off, and then fills the chosen control. When the browser has no document, ShowPlainXml puts an
 * indented copy of the raw XML in a text box inside the browser's panel. Initialize, Unload and
 * Cleanup just empty the list.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

using Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata.Properties;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;


namespace Minerex.MediaFrame.MAMUIPlugins.ForeignMetadata
{
    public partial class ForeignMetadataView : MAMUIAssetDetailsControl, IForeignMetadataControl
    {
        public ForeignMetadataView()
        {
            // Set before InitializeComponent so the resource strings read by the designer code
            // come from the application's current culture.
            Resources.Culture = Application.CurrentCulture;
            InitializeComponent();

            columnHeader1.Text = Resources.Listview_Header_Property;
            columnHeader2.Text = Resources.Listview_Header_Value;

            //Navigate browser window to a blank page to eliminate default security warning dialogs
            webBrowser.Navigate("about:blank");
        }

        #region MAMUIAssetDetailsControl Implementation
        public override void Initialize()
        {
            mediaFrameListView.Items.Clear();
        }

        public override void Unload()
        {
            mediaFrameListView.Items.Clear();
        }

        public override void Cleanup()
        {
            mediaFrameListView.Items.Clear();
        }

        /// <summary>
        /// A non-empty transform must produce a root whose child elements each carry a DisplayName
        /// attribute, and each child becomes a row of that name and the element's text. A null or
        /// empty transform selects the built-in default XSLT and HTML output.
        /// </summary>
        public void Load(string xml, string transform)
        {
            string xslt = string.Empty;
            bool isHTML = false;

            try
            {
                // invert control visibility for html display
                if (transform != null && transform.Length > 0)
                {
                    // The browser's panel lies over the list (both fill the view).
                    this.panel1.Visible = false;
                    this.webBrowser.Visible = false;
                    this.mediaFrameListView.Visible = true;
                    xslt = transform;
                }
                else
                {
                    isHTML = true;
                    this.panel1.Visible = true;
                    this.webBrowser.Visible = true;
                    this.mediaFrameListView.Visible = false;
                    xslt = Resources.Default_XSLT;
                }

                StringReader xmlReader = new StringReader(xml);
                XmlTextReader xmlTextReader = new XmlTextReader(xmlReader);
                // Resolvers are null on both readers and on the documents below, so DTDs or
                // includes that point to external resources are not fetched.
                xmlTextReader.XmlResolver = null;

                StringReader xsltReader = new StringReader(xslt);
                XmlTextReader xsltTextReader = new XmlTextReader(xsltReader);
                xsltTextReader.XmlResolver = null;

                XslCompiledTransform xslt1 = new XslCompiledTransform();
                xslt1.Load(xsltTextReader);

                StringWriter sw = new StringWriter();
                // The null argument list passes no parameters to the stylesheet.
                xslt1.Transform(xmlTextReader, null, sw);

                xmlTextReader.Close();
                xmlReader.Close();
                xsltTextReader.Close();
                xsltReader.Close();

                string xmlresults = sw.ToString();
                sw.Close();

                if (isHTML && this.webBrowser.Document == null)
                {
                    // No browser engine renders the page (as under Mono): the XML is shown as it is.
                    ShowPlainXml(xml);
                }
                else if (isHTML)
                {
                    this.webBrowser.Document.OpenNew(true);
                    this.webBrowser.Document.Write(xmlresults);
                    this.webBrowser.Visible = true;
                }
                else
                {
                    xmlReader = new StringReader(xmlresults);
                    xmlTextReader = new XmlTextReader(xmlReader);
                    xmlTextReader.XmlResolver = null;

                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;
                    document.Load(xmlReader);

                    XmlElement root = document.DocumentElement;

                    // For example, <r><p DisplayName="Title">X</p></r> gives one row, "Title" |
                    // "X". A child without the attribute, or a non-element child such as a
                    // comment, makes the attribute lookup throw, and the catch below reports it.
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        ListViewItem item1 = new ListViewItem(node.Attributes["DisplayName"].Value);
                        item1.SubItems.Add(node.InnerText);
                        this.mediaFrameListView.Items.Add(item1);
                    }

                    xmlReader.Close();
                    xmlTextReader.Close();
                }
            }
            catch (Exception exception)
            {
                // Any failure in parsing, transforming or filling is shown to the user with the
                // exception. The visibility set above stays as it is.
                MessageBoxEx.Show(this,
                    Resources.Error_Unable_To_Load_Metadata,
                    exception,
                    Resources.Error_Unable_To_Load_Metadata_Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private TextBox m_plainXml;

        /// <summary>
        /// Shows the XML as text in the browser's place, for when no browser engine renders.
        /// </summary>
        private void ShowPlainXml(string xml)
        {
            // The text box is created once, on the first call, and reused on later calls.
            if (m_plainXml == null)
            {
                m_plainXml = new TextBox();
                m_plainXml.Name = "m_plainXml";
                m_plainXml.Multiline = true;
                m_plainXml.ReadOnly = true;
                m_plainXml.ScrollBars = ScrollBars.Both;
                m_plainXml.WordWrap = false;
                m_plainXml.Dock = DockStyle.Fill;
                this.panel1.Controls.Add(m_plainXml);
            }
            this.webBrowser.Visible = false;
            // Indented, one element a line (Load has parsed the XML already).
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text);
            writer.Formatting = Formatting.Indented;
            document.WriteTo(writer);
            writer.Flush();
            // Every line end becomes CRLF, which a multiline TextBox needs to break lines. For
            // example, "a\r\nb\nc" turns into "a\nb\nc" and then "a\r\nb\r\nc". Converting CRLF
            // first keeps it from turning into "\r\r\n".
            m_plainXml.Text = text.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
            // Puts the text box above the hidden browser within panel1.
            m_plainXml.BringToFront();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the designer created the
            // container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
