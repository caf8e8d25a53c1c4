/*
 * A popup picker for a relative date range. Its three properties read and write straight through
 * to the hosted dropdown, and UpdateText turns them into the caption shown on the control. When
 * the dropdown asks to close, its popup is closed.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
    using Minerex.MediaFrame.MAMUIPlugins.Search.Properties;

    public class PopupRelativeDateSelector : PopupControl
    {
        public bool InThePast
        {
            get { return (Popup.UserControl as PopupRelativeDateSelectorDropDown).InThePast; }
            set { (Popup.UserControl as PopupRelativeDateSelectorDropDown).InThePast = value; }
        }

        public int ItemCount
        {
            get { return (Popup.UserControl as PopupRelativeDateSelectorDropDown).ItemCount; }
            set { (Popup.UserControl as PopupRelativeDateSelectorDropDown).ItemCount = value; }
        }

        public DateTimeUnits Units
        {
            get { return (Popup.UserControl as PopupRelativeDateSelectorDropDown).Units; }
            set { (Popup.UserControl as PopupRelativeDateSelectorDropDown).Units = value; }
        }

        public PopupRelativeDateSelector()
            : base(new PopupRelativeDateSelectorDropDown(), false)
        {
            // Called once so the caption reflects the dropdown's initial values.
            UpdateText();
            (UserControl as PopupRelativeDateSelectorDropDown).OnCloseRequested += new EventHandler(PopupRelativeDateSelector_OnCloseRequested);
        }

        private void PopupRelativeDateSelector_OnCloseRequested(object sender, EventArgs e)
        {
            this.Popup.Close();
        }

        public override void UpdateText()
        {
            string text = string.Empty;
            if (InThePast == true)
            {
                text = Resources.In_The_Past + " ";
            }
            else
            {
                text = Resources.In_The_Next + " ";
            }
            // A count of 1 or less shows no number and no plural; for example, 3 with a unit named
            // Day gives the past or next prefix followed by "3 days".
            if (ItemCount > 1)
            {
                text += ItemCount.ToString();
                text += " ";
            }
            // The unit's enum name is lowercased, and the plural is formed by simply appending
            // "s".
            text += Units.ToString().ToLower();
            if (ItemCount > 1)
            {
                text += "s";
            }
            Text = text;
            base.UpdateText();
        }
    }
}
