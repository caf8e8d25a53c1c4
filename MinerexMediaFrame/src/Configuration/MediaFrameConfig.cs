/*
 * Keeps the local MediaFrame configuration in an XML file under a fixed folder and exposes the ASK
 * service host, port and URL from it. The constructor makes sure the folder and a default file
 * exist, then loads the file into an in-memory document that every getter reads. Setters go
 * through SetText, which edits that document and then rewrites the whole file, so the file and the
 * loaded document stay in step only through this class.
 */
using System;
using System.IO;
using System.Xml;
using Minerex.MediaFrame.Definition;

namespace Minerex.MediaFrame.Configuration
{
    /// <summary>
    /// Reads and writes the local MediaFrame configuration file holding the ASK service location.
    /// </summary>
    public class MediaFrameConfig
    {
        /// <summary>
        /// Member names become element and attribute names through ToString, so renaming a member
        /// changes the file format and breaks reading files already written.
        /// </summary>
        public enum ConfigFileXMLTags
        {
            ask,
            host,
            mediaFrame,
            name,
            password,
            port,
            users
        }

        /// <summary>
        /// Ends with a backslash because the file path is built by plain concatenation with
        /// CONFIGFILE.
        /// </summary>
        protected const string	CONFIGFOLDER	         = @"c:\Minerex\MediaFrame\Configuration\";
        protected const string	CONFIGFILE	             = "MediaFrame.config"	;
        protected const string  LOCALHOST                = "localhost";
        protected const string  defaultUserName          = "defaultuser";
        protected const string  defaultUserPassword      = "CHANGE_ME";

        private XmlDocument     m_doc;
        private string          m_configFile;

        public MediaFrameConfig()
        {
            try
            {
                if ( !Directory.Exists( CONFIGFOLDER ) )
                {
                    Directory.CreateDirectory( CONFIGFOLDER );
                }

                m_configFile = string.Format( @"{0}{1}", CONFIGFOLDER, CONFIGFILE );
                FileInfo fi  = new FileInfo( m_configFile );
                
                // The default file is written before loading so that Load always finds a file with
                // the ask and users elements in place.
                if ( !fi.Exists )
                {
                    MakeDefaultCfgFile();
                }

                m_doc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities that the file
                // refers to.
                m_doc.XmlResolver = null;
                m_doc.Load( m_configFile );
            }
            catch( Exception e )
            {
                throw new Exception( e.Message );
            }
        }

        private void MakeDefaultCfgFile()
        {
            XmlTextWriter textWriter = new XmlTextWriter( m_configFile, System.Text.Encoding.UTF8 );
            textWriter.Formatting = Formatting.Indented;
            textWriter.WriteStartDocument();
            textWriter.WriteStartElement( ConfigFileXMLTags.mediaFrame.ToString() );

            textWriter.WriteStartElement( ConfigFileXMLTags.ask.ToString() );
            textWriter.WriteAttributeString( ConfigFileXMLTags.host.ToString(),       LOCALHOST );
            // The ASK port comes from the default ports enum and is written as a plain decimal
            // integer, which is the form GetAskPort parses back.
            textWriter.WriteAttributeString( ConfigFileXMLTags.port.ToString(),       ( ( int ) DefaultPortsEnum.ASKService ).ToString( "d" ) );
            
            textWriter.WriteEndElement();

            textWriter.WriteStartElement( ConfigFileXMLTags.users.ToString() );
            textWriter.WriteAttributeString( ConfigFileXMLTags.name.ToString(), defaultUserName );
            textWriter.WriteAttributeString( ConfigFileXMLTags.password.ToString(), defaultUserPassword );
            textWriter.WriteEndElement();

            textWriter.WriteEndElement();
            textWriter.WriteEndDocument();
            textWriter.Flush();
            textWriter.Close();
        }

        private void WriteConfigFile()
        {
            try
            {
                XmlTextWriter textWriter = new XmlTextWriter( m_configFile, System.Text.Encoding.UTF8 );
                textWriter.Formatting = Formatting.Indented;
                m_doc.WriteContentTo( textWriter );
                textWriter.Close();
            }
            catch( Exception e )
            {
                throw new Exception( e.Message );
            }
        }

        protected void SetText( string xpath, string attrName, string text )
        {
            try
            {
                // Only the first node matching the XPath is changed; if none matches, nothing is
                // changed or written.
                XmlNode xn = m_doc.SelectSingleNode( xpath );

                if ( xn != null )
                {
                    // An empty attribute name means the text replaces the node's inner text
                    // instead of an attribute value.
                    if ( attrName.Length > 0 )
                    {
                        if ( xn.Attributes[ attrName ] != null )
                        {
                            xn.Attributes[ attrName ].Value = text;
                        }
                        else
                        {
                            XmlNode newNode = m_doc.CreateNode( XmlNodeType.Attribute, attrName, null );
                            newNode.Value = text;
                            xn.Attributes.SetNamedItem( newNode );
                        }
                    }
                    else
                    {
                        xn.InnerText = text;
                    }

                    // Each successful change rewrites the entire file from the in-memory document.
                    // Any exception in this method, including a failed write, is caught and
                    // discarded, so the caller gets no error.
                    WriteConfigFile();
                }
            }
            catch
            {
            }
        }
        
        public string GetAskHost()
        {
            XmlNode xn = m_doc.SelectSingleNode( "//" + ConfigFileXMLTags.ask.ToString() );
            // Throws if the ask element or its host attribute is missing; whitespace around the
            // value is trimmed.
            return xn.Attributes[ ConfigFileXMLTags.host.ToString() ].Value.Trim();
        }

        public void SetAskHost( string host )
        {
            SetText( "//" + ConfigFileXMLTags.ask.ToString(), ConfigFileXMLTags.host.ToString(), host );
        }

        public int GetAskPort()
        {
            XmlNode xn = m_doc.SelectSingleNode( "//" + ConfigFileXMLTags.ask.ToString() );

            // Int32.Parse throws on a non-numeric port value.
            return Int32.Parse( xn.Attributes[ ConfigFileXMLTags.port.ToString() ].Value.Trim() );
        }

        public void SetAskPort( int port )
        {
            SetText( "//" + ConfigFileXMLTags.ask.ToString(), ConfigFileXMLTags.port.ToString(), port.ToString() );
        }
        
        public string GetAskURL()
        {
            XmlNode xn = m_doc.SelectSingleNode( "//" + ConfigFileXMLTags.ask.ToString() );

            string host = xn.Attributes[ ConfigFileXMLTags.host.ToString() ].Value.Trim();
            string port = xn.Attributes[ ConfigFileXMLTags.port.ToString() ].Value.Trim();
            return CoreServices.Ask.GetHostedURL( host, Int32.Parse( port ) );
        }
    }
} // namespace
