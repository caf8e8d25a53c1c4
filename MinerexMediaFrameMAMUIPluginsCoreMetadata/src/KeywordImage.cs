using System;

using Minerex.MediaFrame.Metadata;

namespace Minerex.MediaFrame.MAMUIPlugins.CoreMetadata
{
    /// <summary>
    /// A keyword of the loaded asset with the index of its thumbnail in the keyword image lists
    /// (0 = loading placeholder, 1 = no image). Stored in ListViewItem.Tag and in the undo data.
    /// </summary>
    internal class KeywordImage : ICloneable
    {
        private Keyword m_keyword;
        private int m_imageIndex;
        private bool m_imageLoadPending;

        /// <summary>
        /// A new keyword image waits for the image loader thread to fetch its image.
        /// </summary>
        public KeywordImage(Keyword keyword, int imageIndex)
        {
            m_keyword = keyword;
            m_imageIndex = imageIndex;
            m_imageLoadPending = true;
        }

        public Keyword Keyword
        {
            get { return m_keyword; }
        }

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set { m_imageIndex = value; }
        }

        /// <summary>
        /// True until the image loader thread has tried to load Keyword.ImagePath.
        /// </summary>
        public bool ImageLoadPending
        {
            get { return m_imageLoadPending; }
            set { m_imageLoadPending = value; }
        }

        /// <summary>
        /// Copies the keyword too, so later edits of the phrase or timecodes leave an undo
        /// snapshot unchanged.
        /// </summary>
        public object Clone()
        {
            Keyword k = m_keyword;
            KeywordImage copy = new KeywordImage(new Keyword(k.ID, k.Phrase, k.StartPoint, k.Duration, k.TimecodeStart, k.TimecodeEnd, k.ImagePath), m_imageIndex);
            copy.ImageLoadPending = m_imageLoadPending;
            return copy;
        }
    }
}
