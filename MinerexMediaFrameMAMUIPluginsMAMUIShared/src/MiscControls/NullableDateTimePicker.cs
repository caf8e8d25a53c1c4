/*
 * Adds an empty state to DateTimePicker by switching the base control to a custom format of one
 * space, which shows nothing. The caller's Format and CustomFormat are kept in fields and restored
 * when a date comes back. The Value setter and user actions both change the state through SetNull.
 * m_bSetting marks changes made by the setter, so OnValueChanged can tell them apart from a date
 * the user picks.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls
{
    /// <summary>
    /// DateTimePicker whose value can be empty (null): it then shows no date until the user picks
    /// one.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// While true, base.Value still holds a date, but the Value and Text getters hide it.
        /// </summary>
        private bool m_bIsNull;
        private DateTimePickerFormat m_format;
        private string m_customFormat;
        private bool m_bSetting;

        public NullableDateTimePicker()
        {
            m_format = base.Format;
            m_customFormat = base.CustomFormat;
        }

        /// <summary>
        /// The date shown, or null when none is.
        /// </summary>
        [Bindable(true)]
        public new DateTime? Value
        {
            get { return m_bIsNull ? (DateTime?)null : base.Value; }
            set
            {
                m_bSetting = true;
                try
                {
                    if (value == null)
                    {
                        SetNull(true);
                    }
                    else
                    {
                        SetNull(false);
                        DateTime date = value.Value;
                        // The base control throws on dates outside MinDate..MaxDate, so the date
                        // is clamped first; DateTime.MinValue, for example, becomes MinDate.
                        if (date < MinDate) date = MinDate;
                        if (date > MaxDate) date = MaxDate;
                        base.Value = date;
                    }
                }
                finally
                {
                    m_bSetting = false;
                }
            }
        }

        /// <summary>
        /// The display format used while a date is shown.
        /// </summary>
        public new DateTimePickerFormat Format
        {
            get { return m_format; }
            // While empty, the base keeps the blank format; the stored value is applied later by
            // SetNull(false).
            set { m_format = value; if (!m_bIsNull) base.Format = value; }
        }

        public new string CustomFormat
        {
            get { return m_customFormat; }
            set { m_customFormat = value; if (!m_bIsNull) base.CustomFormat = value; }
        }

        public override string Text
        {
            get { return m_bIsNull ? string.Empty : base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// A date picked by the user ends the empty state.
        /// </summary>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            // Only a change that does not come from the Value setter ends the empty state.
            if (!m_bSetting && m_bIsNull)
            {
                SetNull(false);
            }
            base.OnValueChanged(eventargs);
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            if (m_bIsNull)
            {
                SetNull(false);
                // If the user closes the drop-down on the date base.Value already holds, the base
                // raises no ValueChanged. This one lets handlers see Value turn from null into a
                // date.
                base.OnValueChanged(EventArgs.Empty);
            }
            base.OnCloseUp(eventargs);
        }

        private void SetNull(bool bNull)
        {
            if (bNull == m_bIsNull)
            {
                return;
            }
            m_bIsNull = bNull;
            if (bNull)
            {
                base.Format = DateTimePickerFormat.Custom;
                base.CustomFormat = " ";
            }
            else
            {
                base.CustomFormat = m_customFormat;
                base.Format = m_format;
            }
        }
    }
}
