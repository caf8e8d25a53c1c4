/*
 * Holds one selectable column: a fixed key, a changeable localized label and a ColumnState.
 * Instances are ordered by label through CompareTo, which ColumnChooser's List.Sort uses to
 * arrange menu items.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List
{
    public class ColumnInfo : IComparable<ColumnInfo>
    {
        /// <summary>
        /// The key is set only by the constructor; ColumnChooser compares it for duplicate checks
        /// and lookups.
        /// </summary>
        private string m_key;

        private string m_localizedText;

        private ColumnState m_state;

        public ColumnInfo(
            string key,
            string localizedText,
            ColumnState state)
        {
            m_key =
                key;
            m_localizedText =
                localizedText;
            m_state =
                state;

        } //constructor

        public string Key
        {
            get
            {
                return m_key;
            } //get
        }

        public string LocalizedText
        {
            get
            {
                return m_localizedText;
            } //get
            set
            {
                m_localizedText = value;
            } //set
        }

        public ColumnState State
        {
            get
            {
                return m_state;
            } //get
            set
            {
                m_state = value;
            } //set
        }


        #region IComparable<ColumnInfo> Members

        public int CompareTo(ColumnInfo other)
        {
            // Uses culture-sensitive string comparison of the labels, so "Duration" sorts before
            // "Name". This instance's label must be non-null, and a null other throws
            // NullReferenceException when its label is read.
            return this.m_localizedText.CompareTo(other.LocalizedText);
        } //CompareTo(ColumnInfo other)

        #endregion
    }
}
