namespace BELTARIA.Agent.Console.Controls
{
	partial class ScheduleControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleControl));
			this.groupPattern = new System.Windows.Forms.GroupBox();
			this.pnlNone = new System.Windows.Forms.Panel();
			this.lblNote = new System.Windows.Forms.Label();
			this.pnlMonthly = new System.Windows.Forms.Panel();
			this.txtMonthly = new BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox();
			this.lblMonthly = new System.Windows.Forms.Label();
			this.pnlHourly = new System.Windows.Forms.Panel();
			this.txtHourly = new BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox();
			this.lblHourly = new System.Windows.Forms.Label();
			this.pnlWeekly = new System.Windows.Forms.Panel();
			this.chkSunday = new System.Windows.Forms.CheckBox();
			this.chkThursday = new System.Windows.Forms.CheckBox();
			this.chkSaturday = new System.Windows.Forms.CheckBox();
			this.chkFriday = new System.Windows.Forms.CheckBox();
			this.chkWednesday = new System.Windows.Forms.CheckBox();
			this.chkTuesday = new System.Windows.Forms.CheckBox();
			this.chkMonday = new System.Windows.Forms.CheckBox();
			this.rdoMonthly = new System.Windows.Forms.RadioButton();
			this.rdoWeekly = new System.Windows.Forms.RadioButton();
			this.rdoDaily = new System.Windows.Forms.RadioButton();
			this.rdoHourly = new System.Windows.Forms.RadioButton();
			this.rdoNone = new System.Windows.Forms.RadioButton();
			this.groupTime = new System.Windows.Forms.GroupBox();
			this.dtpOnlyTime = new System.Windows.Forms.DateTimePicker();
			this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
			this.lblStartTime = new System.Windows.Forms.Label();
			this.groupPattern.SuspendLayout();
			this.pnlNone.SuspendLayout();
			this.pnlMonthly.SuspendLayout();
			this.pnlHourly.SuspendLayout();
			this.pnlWeekly.SuspendLayout();
			this.groupTime.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupPattern
			// 
			this.groupPattern.Controls.Add(this.pnlNone);
			this.groupPattern.Controls.Add(this.pnlMonthly);
			this.groupPattern.Controls.Add(this.pnlHourly);
			this.groupPattern.Controls.Add(this.pnlWeekly);
			this.groupPattern.Controls.Add(this.rdoMonthly);
			this.groupPattern.Controls.Add(this.rdoWeekly);
			this.groupPattern.Controls.Add(this.rdoDaily);
			this.groupPattern.Controls.Add(this.rdoHourly);
			this.groupPattern.Controls.Add(this.rdoNone);
			resources.ApplyResources(this.groupPattern, "groupPattern");
			this.groupPattern.Name = "groupPattern";
			this.groupPattern.TabStop = false;
			// 
			// pnlNone
			// 
			this.pnlNone.Controls.Add(this.lblNote);
			resources.ApplyResources(this.pnlNone, "pnlNone");
			this.pnlNone.Name = "pnlNone";
			// 
			// lblNote
			// 
			resources.ApplyResources(this.lblNote, "lblNote");
			this.lblNote.ForeColor = System.Drawing.Color.Red;
			this.lblNote.Name = "lblNote";
			// 
			// pnlMonthly
			// 
			this.pnlMonthly.Controls.Add(this.txtMonthly);
			this.pnlMonthly.Controls.Add(this.lblMonthly);
			resources.ApplyResources(this.pnlMonthly, "pnlMonthly");
			this.pnlMonthly.Name = "pnlMonthly";
			// 
			// txtMonthly
			// 
			this.txtMonthly.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMonthly.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtMonthly.GeneralErrorMessage = "Day of month must be an integer.";
			resources.ApplyResources(this.txtMonthly, "txtMonthly");
			this.txtMonthly.MaximumValue = 31;
			this.txtMonthly.MinimumValue = 1;
			this.txtMonthly.Name = "txtMonthly";
			this.txtMonthly.ValidateEnabled = true;
			this.txtMonthly.Value = 1;
			this.txtMonthly.ValueOutOfRangeErrorMessage = "Day of month must be between {0} and {1}.";
			// 
			// lblMonthly
			// 
			resources.ApplyResources(this.lblMonthly, "lblMonthly");
			this.lblMonthly.Name = "lblMonthly";
			// 
			// pnlHourly
			// 
			this.pnlHourly.Controls.Add(this.txtHourly);
			this.pnlHourly.Controls.Add(this.lblHourly);
			resources.ApplyResources(this.pnlHourly, "pnlHourly");
			this.pnlHourly.Name = "pnlHourly";
			// 
			// txtHourly
			// 
			this.txtHourly.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtHourly.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtHourly.GeneralErrorMessage = "Hour interval must be an integer.";
			resources.ApplyResources(this.txtHourly, "txtHourly");
			this.txtHourly.MaximumValue = 23;
			this.txtHourly.MinimumValue = 1;
			this.txtHourly.Name = "txtHourly";
			this.txtHourly.ValidateEnabled = true;
			this.txtHourly.Value = 1;
			this.txtHourly.ValueOutOfRangeErrorMessage = "Hour interval must be between {0} and {1}.";
			// 
			// lblHourly
			// 
			resources.ApplyResources(this.lblHourly, "lblHourly");
			this.lblHourly.Name = "lblHourly";
			// 
			// pnlWeekly
			// 
			this.pnlWeekly.Controls.Add(this.chkSunday);
			this.pnlWeekly.Controls.Add(this.chkThursday);
			this.pnlWeekly.Controls.Add(this.chkSaturday);
			this.pnlWeekly.Controls.Add(this.chkFriday);
			this.pnlWeekly.Controls.Add(this.chkWednesday);
			this.pnlWeekly.Controls.Add(this.chkTuesday);
			this.pnlWeekly.Controls.Add(this.chkMonday);
			resources.ApplyResources(this.pnlWeekly, "pnlWeekly");
			this.pnlWeekly.Name = "pnlWeekly";
			// 
			// chkSunday
			// 
			resources.ApplyResources(this.chkSunday, "chkSunday");
			this.chkSunday.Name = "chkSunday";
			this.chkSunday.UseVisualStyleBackColor = true;
			// 
			// chkThursday
			// 
			resources.ApplyResources(this.chkThursday, "chkThursday");
			this.chkThursday.Name = "chkThursday";
			this.chkThursday.UseVisualStyleBackColor = true;
			// 
			// chkSaturday
			// 
			resources.ApplyResources(this.chkSaturday, "chkSaturday");
			this.chkSaturday.Name = "chkSaturday";
			this.chkSaturday.UseVisualStyleBackColor = true;
			// 
			// chkFriday
			// 
			resources.ApplyResources(this.chkFriday, "chkFriday");
			this.chkFriday.Name = "chkFriday";
			this.chkFriday.UseVisualStyleBackColor = true;
			// 
			// chkWednesday
			// 
			resources.ApplyResources(this.chkWednesday, "chkWednesday");
			this.chkWednesday.Name = "chkWednesday";
			this.chkWednesday.UseVisualStyleBackColor = true;
			// 
			// chkTuesday
			// 
			resources.ApplyResources(this.chkTuesday, "chkTuesday");
			this.chkTuesday.Name = "chkTuesday";
			this.chkTuesday.UseVisualStyleBackColor = true;
			// 
			// chkMonday
			// 
			resources.ApplyResources(this.chkMonday, "chkMonday");
			this.chkMonday.Name = "chkMonday";
			this.chkMonday.UseVisualStyleBackColor = true;
			// 
			// rdoMonthly
			// 
			resources.ApplyResources(this.rdoMonthly, "rdoMonthly");
			this.rdoMonthly.Name = "rdoMonthly";
			this.rdoMonthly.UseVisualStyleBackColor = true;
			this.rdoMonthly.CheckedChanged += new System.EventHandler(this.rdoMonthly_CheckedChanged);
			// 
			// rdoWeekly
			// 
			resources.ApplyResources(this.rdoWeekly, "rdoWeekly");
			this.rdoWeekly.Name = "rdoWeekly";
			this.rdoWeekly.UseVisualStyleBackColor = true;
			this.rdoWeekly.CheckedChanged += new System.EventHandler(this.rdoWeekly_CheckedChanged);
			// 
			// rdoDaily
			// 
			resources.ApplyResources(this.rdoDaily, "rdoDaily");
			this.rdoDaily.Name = "rdoDaily";
			this.rdoDaily.UseVisualStyleBackColor = true;
			// 
			// rdoHourly
			// 
			resources.ApplyResources(this.rdoHourly, "rdoHourly");
			this.rdoHourly.Name = "rdoHourly";
			this.rdoHourly.UseVisualStyleBackColor = true;
			this.rdoHourly.CheckedChanged += new System.EventHandler(this.rdoHourly_CheckedChanged);
			// 
			// rdoNone
			// 
			resources.ApplyResources(this.rdoNone, "rdoNone");
			this.rdoNone.Checked = true;
			this.rdoNone.Name = "rdoNone";
			this.rdoNone.TabStop = true;
			this.rdoNone.UseVisualStyleBackColor = true;
			this.rdoNone.CheckedChanged += new System.EventHandler(this.rdoNone_CheckedChanged);
			// 
			// groupTime
			// 
			this.groupTime.Controls.Add(this.dtpOnlyTime);
			this.groupTime.Controls.Add(this.dtpStartTime);
			this.groupTime.Controls.Add(this.lblStartTime);
			this.groupTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.groupTime, "groupTime");
			this.groupTime.Name = "groupTime";
			this.groupTime.TabStop = false;
			// 
			// dtpOnlyTime
			// 
			resources.ApplyResources(this.dtpOnlyTime, "dtpOnlyTime");
			this.dtpOnlyTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpOnlyTime.Name = "dtpOnlyTime";
			this.dtpOnlyTime.ShowUpDown = true;
			// 
			// dtpStartTime
			// 
			resources.ApplyResources(this.dtpStartTime, "dtpStartTime");
			this.dtpStartTime.Name = "dtpStartTime";
			// 
			// lblStartTime
			// 
			resources.ApplyResources(this.lblStartTime, "lblStartTime");
			this.lblStartTime.Name = "lblStartTime";
			// 
			// ScheduleControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupPattern);
			this.Controls.Add(this.groupTime);
			this.Name = "ScheduleControl";
			this.groupPattern.ResumeLayout(false);
			this.groupPattern.PerformLayout();
			this.pnlNone.ResumeLayout(false);
			this.pnlNone.PerformLayout();
			this.pnlMonthly.ResumeLayout(false);
			this.pnlMonthly.PerformLayout();
			this.pnlHourly.ResumeLayout(false);
			this.pnlHourly.PerformLayout();
			this.pnlWeekly.ResumeLayout(false);
			this.groupTime.ResumeLayout(false);
			this.groupTime.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupPattern;
		private System.Windows.Forms.Panel pnlMonthly;
		private BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox txtMonthly;
		private System.Windows.Forms.Label lblMonthly;
		private System.Windows.Forms.Panel pnlHourly;
		private BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox txtHourly;
		private System.Windows.Forms.Label lblHourly;
		private System.Windows.Forms.Panel pnlWeekly;
		private System.Windows.Forms.CheckBox chkSunday;
		private System.Windows.Forms.CheckBox chkThursday;
		private System.Windows.Forms.CheckBox chkSaturday;
		private System.Windows.Forms.CheckBox chkFriday;
		private System.Windows.Forms.CheckBox chkWednesday;
		private System.Windows.Forms.CheckBox chkTuesday;
		private System.Windows.Forms.CheckBox chkMonday;
		private System.Windows.Forms.RadioButton rdoMonthly;
		private System.Windows.Forms.RadioButton rdoWeekly;
		private System.Windows.Forms.RadioButton rdoDaily;
		private System.Windows.Forms.RadioButton rdoHourly;
		private System.Windows.Forms.RadioButton rdoNone;
		private System.Windows.Forms.GroupBox groupTime;
		private System.Windows.Forms.DateTimePicker dtpOnlyTime;
		private System.Windows.Forms.DateTimePicker dtpStartTime;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.Panel pnlNone;
		private System.Windows.Forms.Label lblNote;
	}
}
