/*
 * Holds the core metadata view's layout settings: whether keyword thumbnails are shown, and the
 * saved column widths of the keyword details view, the keyword thumbnail view and the custom
 * metadata view. The constructor calls SetToDefaults, so a new instance starts with thumbnails off
 * and all three width arrays empty rather than null.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    public class CoreMetadataViewPersistentSettings
    {
        bool m_bShowKeywordThumbnails;
        int[] m_KeywordDetailsViewColumnWidths;
        int[] m_KeywordThumbnailsViewColumnWidths;
        int[] m_CustomMetadataViewColumnWidths;

        /// <summary>
        /// The keyword column the list sorts on: first column in details view, second in
        /// thumbnail view (after the thumbnails).
        /// </summary>
        public enum KeywordColumn { Primary = 0, Thumbnail = 1 }

        public CoreMetadataViewPersistentSettings() 
        { 
            SetToDefaults(); 
        }
        
        public void SetToDefaults()
        {
            m_bShowKeywordThumbnails = false;
            // Defaults are empty arrays, not null. The setters below store whatever array they are
            // given, null included, by reference, so later changes the caller makes to that array
            // show up here.
            m_KeywordDetailsViewColumnWidths = new int[0];
            m_KeywordThumbnailsViewColumnWidths = new int[0];
            m_CustomMetadataViewColumnWidths = new int[0];
        }

        public bool ShowKeywordThumbnails
        {
            get { return m_bShowKeywordThumbnails; }
            set { m_bShowKeywordThumbnails = value; }
        }

        public int[] KeywordDetailsViewColumnWidths
        {
            get { return m_KeywordDetailsViewColumnWidths; }
            set { m_KeywordDetailsViewColumnWidths = value; }
        }
        
        public int[] KeywordThumbnailsViewColumnWidths
        {
            get { return m_KeywordThumbnailsViewColumnWidths; }
            set { m_KeywordThumbnailsViewColumnWidths = value; }
        }

        public int[] CustomMetadataViewColumnWidths
        {
            get { return m_CustomMetadataViewColumnWidths; }
            set { m_CustomMetadataViewColumnWidths = value; }
        }
    }
}
