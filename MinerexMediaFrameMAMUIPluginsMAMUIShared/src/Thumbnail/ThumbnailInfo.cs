/*
 * Read-only record of one thumbnail: its index, file name, timecode text and a user-mode flag. All
 * four are fixed by the constructor, since no property has a setter.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Thumbnail
{
    public class ThumbnailInfo
    {
        /// <summary>
        /// Kept as passed with no range check, so any int, negatives included, is accepted.
        /// </summary>
        private int m_index;
        private string m_fileName;
        private string m_timecode;
        private bool m_userMode;

        public ThumbnailInfo( int index, string fileName, string timecode, bool userMode )
        {
            m_index = index;
            m_fileName = fileName;
            m_timecode = timecode;
            m_userMode = userMode;
        }

        public int Index
        {
            get
            {
                return m_index;
            }
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        public string Timecode
        {
            get
            {
                return m_timecode;
            }
        }

        public bool UserMode
        {
            get
            {
                return m_userMode;
            }
        }
    }
}
