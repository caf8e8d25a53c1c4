/*
 * Lets the user describe a date as today, a picked date or a relative range, and converts that
 * choice to and from a DateTimeSpecification. The Value setter pushes a specification onto the
 * radio buttons and their editors, and the getter writes the checked option back into the stored
 * specification before returning it. The checked radio button decides which editor is enabled,
 * refreshed after each check change, Value assignment and visibility change.
 */
using System;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.ResourceManager;
using Minerex.MediaFrame.MAMUIPlugins.Search.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
	/// <summary>
	/// A UI element for creating a DateTimeSpecification value.
	/// </summary>
	public partial class DateSpecifierControl : UserControl
	{
		private DateTimeSpecification m_dateTimeSpecification;

		/// <summary>
		/// Creates a new date specifier control, using today's date
		/// as the default value.
		/// </summary>
		public DateSpecifierControl()
			: this(new DateTimeSpecification(),true)
		{
		}


		/// <summary>
		/// Creates a new date specifier with the specified default value.
		/// </summary>
		/// <param name="dateTimeSpecification">Specifies the default 
		/// value this control contains.</param>
		public DateSpecifierControl(DateTimeSpecification dateTimeSpecification,bool bShowRelativeTime)
		{
            // The culture is set first so the Today caption read from Resources below comes from
            // the application's current culture.
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
			InitializeComponent();
			radioButtonToday.Text = Resources.Date_Specifier_Today;
            MAMUISharedResourceManager.GetInstance();

			// Value is assigned before visibility is applied, so a relative specification passed
			// in with the relative option hidden falls back to Today.
			this.Value = dateTimeSpecification;
			UpdateControlVisibility( bShowRelativeTime );
		}

		public void UpdateControlVisibility( bool bShowRelativeTime )
		{
			// Hiding the relative option while it is checked moves the selection to Today, so the
			// getter never reports a choice the user cannot see.
			radioButtonRelative.Visible = bShowRelativeTime;
			this.relativeDateSelector.Visible = bShowRelativeTime;

			//hide the relative option
			if( !bShowRelativeTime && radioButtonRelative.Checked )
				radioButtonToday.Checked = true;
		
			UpdateEditControlEnables();
		}
	
		private void UpdateEditControlEnables()
		{
			// Only the editor beside the checked radio button is enabled; with Today checked both
			// editors are disabled.
			dateTimePicker1.Enabled = radioButtonDatePicker.Checked;
			relativeDateSelector.Enabled = radioButtonRelative.Checked;
		}

		/// <summary>
		/// Gets or sets the date/time specification this control represents.
		/// </summary>
		public DateTimeSpecification Value
		{
			set
			{
				m_dateTimeSpecification = value;
				
				// A Type with no case here leaves the radio buttons as they were, though the
				// enables are still refreshed.
				switch( m_dateTimeSpecification.Type )
				{
					case DateTimeSpecificationType.Today:
					{
						this.radioButtonToday.Checked = true;
						break;
					}
					case DateTimeSpecificationType.SpecificDate:
					{
						this.radioButtonDatePicker.Checked = true;
						this.dateTimePicker1.Value = m_dateTimeSpecification.SpecificDateTime;
						break;
					}
					case DateTimeSpecificationType.PastRelativeRange:
					case DateTimeSpecificationType.FutureRelativeRange:
					{
						this.radioButtonRelative.Checked = true;

						relativeDateSelector.InThePast = 
							(m_dateTimeSpecification.Type == DateTimeSpecificationType.PastRelativeRange);
						relativeDateSelector.ItemCount = m_dateTimeSpecification.RelativeTimeAmount;
						relativeDateSelector.Units = m_dateTimeSpecification.RelativeTimeUnits;
						break;
					}
				}

				relativeDateSelector.UpdateText();
				UpdateEditControlEnables();
			}
			get
			{
				if (this.radioButtonToday.Checked)
				{
					m_dateTimeSpecification.Type = DateTimeSpecificationType.Today;
				}
				else if (this.radioButtonDatePicker.Checked)
				{
					m_dateTimeSpecification.Type = DateTimeSpecificationType.SpecificDate;
					m_dateTimeSpecification.SpecificDateTime = dateTimePicker1.Value;
				}
				else if (this.radioButtonRelative.Checked)
				{
					// For example, InThePast false, ItemCount 3 and Units Day yield
					// FutureRelativeRange, amount 3, unit Day; with no radio button checked the
					// stored specification comes back unchanged.
					m_dateTimeSpecification.Type = 
						this.relativeDateSelector.InThePast ? 
							DateTimeSpecificationType.PastRelativeRange : 
							DateTimeSpecificationType.FutureRelativeRange;

					m_dateTimeSpecification.RelativeTimeAmount = 
						this.relativeDateSelector.ItemCount;
					m_dateTimeSpecification.RelativeTimeUnits = 
						this.relativeDateSelector.Units;
				}

				return m_dateTimeSpecification;
			}
		}

		#region Event Handlers
		/// <summary>
		/// CheckedChanged fires on both the newly checked and the unchecked button, so each handler
		/// just recomputes the enables.
		/// </summary>
		private void radioButtonToday_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEditControlEnables();
		}

		private void radioButtonDatePicker_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEditControlEnables();
		}

		private void radioButtonRelative_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEditControlEnables();
		}
		#endregion
	}
}
