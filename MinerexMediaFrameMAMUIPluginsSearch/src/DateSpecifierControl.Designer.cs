namespace Minerex.MediaFrame.MAMUIPlugins.Search
{
	partial class DateSpecifierControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.radioButtonToday = new System.Windows.Forms.RadioButton();
			this.radioButtonDatePicker = new System.Windows.Forms.RadioButton();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.radioButtonRelative = new System.Windows.Forms.RadioButton();
			this.relativeDateSelector = new Minerex.MediaFrame.MAMUIPlugins.Search.PopupRelativeDateSelector();
			this.SuspendLayout();
			// 
			// radioButtonToday
			// 
			this.radioButtonToday.AutoSize = true;
			this.radioButtonToday.Location = new System.Drawing.Point(3, 3);
			this.radioButtonToday.Name = "radioButtonToday";
			this.radioButtonToday.Size = new System.Drawing.Size(55, 17);
			this.radioButtonToday.TabIndex = 0;
			this.radioButtonToday.TabStop = true;
			this.radioButtonToday.Text = "Today";
			this.radioButtonToday.UseVisualStyleBackColor = true;
			this.radioButtonToday.CheckedChanged += new System.EventHandler(this.radioButtonToday_CheckedChanged);
			// 
			// radioButtonDatePicker
			// 
			this.radioButtonDatePicker.AutoSize = true;
			this.radioButtonDatePicker.Location = new System.Drawing.Point(3, 30);
			this.radioButtonDatePicker.Name = "radioButtonDatePicker";
			this.radioButtonDatePicker.Size = new System.Drawing.Size(14, 13);
			this.radioButtonDatePicker.TabIndex = 1;
			this.radioButtonDatePicker.TabStop = true;
			this.radioButtonDatePicker.UseVisualStyleBackColor = true;
			this.radioButtonDatePicker.CheckedChanged += new System.EventHandler(this.radioButtonDatePicker_CheckedChanged);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(23, 26);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(169, 20);
			this.dateTimePicker1.TabIndex = 2;
			// 
			// radioButtonRelative
			// 
			this.radioButtonRelative.AutoSize = true;
			this.radioButtonRelative.Location = new System.Drawing.Point(3, 55);
			this.radioButtonRelative.Name = "radioButtonRelative";
			this.radioButtonRelative.Size = new System.Drawing.Size(14, 13);
			this.radioButtonRelative.TabIndex = 3;
			this.radioButtonRelative.TabStop = true;
			this.radioButtonRelative.UseVisualStyleBackColor = true;
			this.radioButtonRelative.CheckedChanged += new System.EventHandler(this.radioButtonRelative_CheckedChanged);
			// 
			// relativeDateSelector
			// 
			this.relativeDateSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.relativeDateSelector.InThePast = true;
			this.relativeDateSelector.ItemCount = 1;
			this.relativeDateSelector.Location = new System.Drawing.Point(23, 52);
			this.relativeDateSelector.Name = "relativeDateSelector";
			this.relativeDateSelector.Size = new System.Drawing.Size(169, 20);
			this.relativeDateSelector.TabIndex = 4;
			this.relativeDateSelector.Text = "popupRelativeDateSelector1";
			this.relativeDateSelector.Units = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Time.DateTimeUnits.Day;
			// 
			// DateSpecifierControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.relativeDateSelector);
			this.Controls.Add(this.dateTimePicker1);
			this.Controls.Add(this.radioButtonRelative);
			this.Controls.Add(this.radioButtonDatePicker);
			this.Controls.Add(this.radioButtonToday);
			this.Name = "DateSpecifierControl";
			this.Size = new System.Drawing.Size(195, 83);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton radioButtonToday;
		private System.Windows.Forms.RadioButton radioButtonDatePicker;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.RadioButton radioButtonRelative;
		private PopupRelativeDateSelector relativeDateSelector;
	}
}
