namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
    using System;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
    using Minerex.MediaFrame.MAMUIPlugins.Search.Properties;

    /// <summary>
    /// Drop-down content of PopupRelativeDateSelector: direction (past or next), a count and a
    /// unit. OK asks the owner to close the drop-down through OnCloseRequested.
    /// </summary>
    public class PopupRelativeDateSelectorDropDown : UserControl
    {
        private ComboBox m_direction;
        private NumericUpDown m_count;
        private ComboBox m_units;
        private Button m_ok;

        public event EventHandler OnCloseRequested;

        public PopupRelativeDateSelectorDropDown()
        {
            m_direction = new ComboBox();
            m_direction.DropDownStyle = ComboBoxStyle.DropDownList;
            // Item order matters: InThePast reads index 0 as "past".
            m_direction.Items.AddRange(new object[] { Resources.In_The_Past, Resources.In_The_Next });
            m_direction.SelectedIndex = 0;
            m_direction.SetBounds(3, 3, 90, 21);

            m_count = new NumericUpDown();
            // Counts run from 1 to 9999; ItemCount clamps to the same range.
            m_count.Minimum = 1;
            m_count.Maximum = 9999;
            m_count.SetBounds(96, 3, 55, 21);

            m_units = new ComboBox();
            m_units.DropDownStyle = ComboBoxStyle.DropDownList;
            // Enum.GetValues lists the units in ascending value order, so the smallest-valued unit
            // is the default.
            foreach (DateTimeUnits unit in Enum.GetValues(typeof(DateTimeUnits)))
            {
                m_units.Items.Add(unit);
            }
            m_units.SelectedIndex = 0;
            m_units.SetBounds(154, 3, 70, 21);

            m_ok = new Button();
            m_ok.Text = "OK";
            m_ok.SetBounds(154, 28, 70, 23);
            // OK does not close anything itself. It only raises OnCloseRequested, and does nothing
            // when no one subscribes.
            m_ok.Click += delegate { if (OnCloseRequested != null) OnCloseRequested(this, EventArgs.Empty); };

            Controls.AddRange(new Control[] { m_direction, m_count, m_units, m_ok });
            Size = new System.Drawing.Size(228, 54);
        }

        public bool InThePast
        {
            get { return m_direction.SelectedIndex == 0; }
            set { m_direction.SelectedIndex = value ? 0 : 1; }
        }

        /// <summary>
        /// Kept between 1 and 9999, the range of the count box.
        /// </summary>
        public int ItemCount
        {
            get { return (int)m_count.Value; }
            // NumericUpDown throws on values outside its range, hence the clamp: 0 becomes 1 and
            // 20000 becomes 9999.
            set { m_count.Value = Math.Max(m_count.Minimum, Math.Min(m_count.Maximum, value)); }
        }

        public DateTimeUnits Units
        {
            get { return (DateTimeUnits)m_units.SelectedItem; }
            // The items are boxed enum values, so the setter finds the equal unit by value.
            set { m_units.SelectedItem = value; }
        }
    }
}
