/*
 * A Windows Forms user control that edits a ScheduleEntity: a start date and time, plus a
 * recurrence pattern of none, hourly, daily, weekly or monthly. Assigning Schedule loads the
 * entity into the controls through RefreshControl, and reading Schedule first writes the controls
 * back into that same entity through RefreshData. Callers use IsValidate to check the current
 * input and IsDirty to compare it with the held entity. The CheckedChanged handlers on the
 * recurrence radio buttons show the detail panel that matches the selected pattern.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;

#endregion

namespace BELTARIA.Agent.Console.Controls
{
	public partial class ScheduleControl : BELTARIABasicControl
	{
		/// <summary>
		/// The entity being edited, which RefreshControl, RefreshData and IsDirty all read. It must
		/// be assigned through Schedule before the getter or IsDirty is used, because both read its
		/// members.
		/// </summary>
		private ScheduleEntity schedule;
		/// <summary>
		/// IsValidate compares this with three task identifiers from BELTARIAContext to decide
		/// whether the six-hour minimum applies.
		/// </summary>
		private string taskGuid;

		/// <summary>
		/// Holds the boxes in Sunday-to-Saturday order, so index i stands for day number i + 1
		/// (Sunday = 1, Saturday = 7). RefreshControl and GetCheckedWeekDays both depend on this
		/// order.
		/// </summary>
		private readonly List<CheckBox> weekDayBoxes = new List<CheckBox>();
		/// <summary>
		/// Has no entry for Disabled, which is why RefreshControl returns before it looks up the
		/// stored type.
		/// </summary>
		private readonly Dictionary<RecurrenceType, RadioButton> recurrButtons = new Dictionary<RecurrenceType, RadioButton>();

		[ReadOnly(true)]
		public ScheduleEntity Schedule
		{
			// The getter has a side effect: it overwrites the held entity's fields with the
			// current control values, then returns that same instance.
			get
			{
				RefreshData();
				return schedule;
			}
			set
			{
				// A null assignment is ignored, so the previous entity and the control state stay
				// as they were.
				if (value == null)
				{
					return;
				}
				schedule = value;
				RefreshControl();
			}
		}

		[ReadOnly(true)]
		public string TaskGuid
		{
			get { return taskGuid; }
			set { taskGuid = value; }
		}

		public ScheduleControl()
		{
			InitializeComponent();

			weekDayBoxes.AddRange(new[] { chkSunday, chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday });

			recurrButtons.Add(RecurrenceType.None, rdoNone);
			recurrButtons.Add(RecurrenceType.Hourly, rdoHourly);
			recurrButtons.Add(RecurrenceType.Daily, rdoDaily);
			recurrButtons.Add(RecurrenceType.Weekly, rdoWeekly);
			recurrButtons.Add(RecurrenceType.Monthly, rdoMonthly);
		}

		#region Overrides of Control

		/// <summary>
		/// Replaces the designer texts with resource strings. Each number box is then placed 2
		/// pixels right of its label, because the label's width follows the new text.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			groupTime.Text = GeneralResources.Schedule_Group_Time;
			groupPattern.Text = GeneralResources.Schedule_Group_RecurrPattern;
			lblStartTime.Text = GeneralResources.Schedule_Label_StartTime;
			lblNote.Text = GeneralResources.Schedule_Label_Note;

			lblHourly.Text = GeneralResources.Schedule_Label_Hourly;
			txtHourly.Left = lblHourly.Right + 2;

			lblMonthly.Text = GeneralResources.Schedule_Label_Monthly;
			txtMonthly.Left = lblMonthly.Right + 2;

			rdoNone.Text = GeneralResources.Schedule_Radio_None;
			rdoHourly.Text = GeneralResources.Schedule_Radio_Hourly;
			rdoDaily.Text = GeneralResources.Schedule_Radio_Daily;
			rdoWeekly.Text = GeneralResources.Schedule_Radio_Weekly;
			rdoMonthly.Text = GeneralResources.Schedule_Radio_Monthly;
			chkSunday.Text = GeneralResources.Schedule_Check_Sunday;
			chkMonday.Text = GeneralResources.Schedule_Check_Monday;
			chkTuesday.Text = GeneralResources.Schedule_Check_Tuesday;
			chkWednesday.Text = GeneralResources.Schedule_Check_Wednesday;
			chkThursday.Text = GeneralResources.Schedule_Check_Thursday;
			chkFriday.Text = GeneralResources.Schedule_Check_Friday;
			chkSaturday.Text = GeneralResources.Schedule_Check_Saturday;
			txtHourly.GeneralErrorMessage = GeneralResources.Val_Error_Hour;
			txtHourly.ValueOutOfRangeErrorMessage = GeneralResources.Val_Error_HourRange;
			txtMonthly.GeneralErrorMessage = GeneralResources.Val_Error_Day;
			txtMonthly.ValueOutOfRangeErrorMessage = GeneralResources.Val_Error_DayRange;
		}
		#endregion

		/// <summary>
		/// Splits StartTime across two pickers, one for the date and one for the time. For Disabled
		/// only the times are loaded, and the radio button that is already checked stays checked.
		/// </summary>
		private void RefreshControl()
		{
			dtpStartTime.Value = schedule.StartTime.Date;
			dtpOnlyTime.Value = schedule.StartTime;

			if (schedule.RecurrenceType == RecurrenceType.Disabled)
			{
				return;
			}

			recurrButtons[schedule.RecurrenceType].Checked = true;
			switch (schedule.RecurrenceType)
			{
				case RecurrenceType.Hourly:
					pnlHourly.Visible = true;
					txtHourly.Value = schedule.RecurrenceUnit;
					break;
				case RecurrenceType.Weekly:
					pnlWeekly.Visible = true;
					foreach (int d in schedule.Days)
					{
						// For example, Days [2, 6] checks Monday and Friday.
						weekDayBoxes[d - 1].Checked = true;
					}
					break;
				case RecurrenceType.Monthly:
					pnlMonthly.Visible = true;
					// An empty Days list leaves the box blank, and IsDirty matches that blank
					// against an empty string.
					if (schedule.Days.Count == 0)
					{
						txtMonthly.Text = "";
						break;
					}
					txtMonthly.Value = schedule.Days[0];
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Rebuilds StartTime from the date picker's year, month and day and the time picker's
		/// hour, minute and second, so milliseconds become zero. Fields that the selected pattern
		/// does not use are left as they were, such as Days under Hourly.
		/// </summary>
		private void RefreshData()
		{
			schedule.StartTime = new DateTime(dtpStartTime.Value.Year, dtpStartTime.Value.Month, dtpStartTime.Value.Day,
				dtpOnlyTime.Value.Hour, dtpOnlyTime.Value.Minute, dtpOnlyTime.Value.Second);
			if (rdoNone.Checked)
			{
				schedule.RecurrenceType = RecurrenceType.None;
			}

			if (rdoHourly.Checked)
			{
				schedule.RecurrenceType = RecurrenceType.Hourly;
				schedule.RecurrenceUnit = txtHourly.Value;
			}

			if (rdoDaily.Checked)
			{
				schedule.RecurrenceType = RecurrenceType.Daily;
			}

			if (rdoWeekly.Checked)
			{
				schedule.RecurrenceType = RecurrenceType.Weekly;
				schedule.Days = GetCheckedWeekDays();
			}

			if (rdoMonthly.Checked)
			{
				schedule.RecurrenceType = RecurrenceType.Monthly;
				var monthList = new List<int>();
				monthList.Add(txtMonthly.Value);
				schedule.Days = monthList;
			}
		}

		/// <summary>
		/// Returns the checked day numbers in ascending order; for example, Tuesday and Saturday
		/// checked gives [3, 7].
		/// </summary>
		private List<int> GetCheckedWeekDays()
		{
			var dayList = new List<int>();

			for (int i = 0; i < weekDayBoxes.Count; i++)
			{
				if (weekDayBoxes[i].Checked)
				{
					dayList.Add(i + 1);
				}
			}
			return dayList;
		}

		/// <summary>
		/// Checks only the input of the selected pattern, so None and Daily always pass. For the
		/// three listed tasks, an hourly interval below 6 shows an error and selects the box before
		/// the range check in txtHourly.Validate runs.
		/// </summary>
		public bool IsValidate()
		{
			if (rdoHourly.Checked)
			{
                if (taskGuid == BELTARIAContext.Instance.RetrieveTaskGuid || taskGuid == BELTARIAContext.Instance.UploadResultTaskGuid
                    || taskGuid == BELTARIAContext.Instance.ResultMaintenaceTaskGuid)
				{
					if (txtHourly.Value < 6)
					{
						MessageHelper.ShowError(GeneralResources.Val_Error_HourFrequency);
						RSPUIHelper.SelectTextBox(txtHourly);
						return false;
					}
				}

				return txtHourly.Validate();
			}

			if (rdoWeekly.Checked)
			{
				// Weekly needs at least one day checked.
				if (!chkMonday.Checked && !chkTuesday.Checked && !chkWednesday.Checked && !chkThursday.Checked
					&& !chkFriday.Checked && !chkSaturday.Checked && !chkSunday.Checked)
				{
					MessageHelper.ShowError(GeneralResources.Val_Error_NoWeekDay);
					return false;
				}
				return true;
			}

			if (rdoMonthly.Checked)
			{
				return txtMonthly.Validate();
			}

			return true;
		}

		/// <summary>
		/// Compares the controls with the held entity without writing back. It checks start time,
		/// then recurrence type, then pattern details, and returns true at the first difference.
		/// </summary>
		public bool IsDirty()
		{
			//check start time
			DateTime startTime = new DateTime(dtpStartTime.Value.Year, dtpStartTime.Value.Month, dtpStartTime.Value.Day,
												dtpOnlyTime.Value.Hour, dtpOnlyTime.Value.Minute, dtpOnlyTime.Value.Second, schedule.StartTime.Millisecond);
			// The rebuilt time reuses the stored milliseconds, so milliseconds alone never count
			// as a change.
			if (startTime != schedule.StartTime)
			{
				return true;
			}

			//check recurrence type
			RecurrenceType recurrType = RecurrenceType.None;
			if (rdoNone.Checked)
			{
				recurrType = RecurrenceType.None;
			}
			if (rdoHourly.Checked)
			{
				recurrType = RecurrenceType.Hourly;
			}
			if (rdoDaily.Checked)
			{
				recurrType = RecurrenceType.Daily;
			}
			if (rdoWeekly.Checked)
			{
				recurrType = RecurrenceType.Weekly;
			}
			if (rdoMonthly.Checked)
			{
				recurrType = RecurrenceType.Monthly;
			}

			// A stored Disabled type never matches any radio button, so it always reports a
			// change.
			if (recurrType != schedule.RecurrenceType)
			{
				return true;
			}

			//check recurrence pattern
			switch (recurrType)
			{
				case RecurrenceType.Hourly:
					if (schedule.RecurrenceUnit != txtHourly.Value)
					{
						return true;
					}
					break;
				case RecurrenceType.Weekly:
					List<int> days = GetCheckedWeekDays();
					if (schedule.Days.Count != days.Count)
					{
						return true;
					}
					// Sorts the entity's Days list in place, which reorders it as a side effect.
					// After the counts are found equal, each checked day must appear in the stored
					// list.
					schedule.Days.Sort();
					days.Sort();
					foreach (int day in days)
					{
						if (!schedule.Days.Contains(day))
						{
							return true;
						}
					}
					break;
				case RecurrenceType.Monthly:
					// Compares text rather than Value, so a cleared box differs from a stored day;
					// for example, a stored [15] matches the text "15".
					string savedDay = schedule.Days.Count == 0 ? "" : schedule.Days[0].ToString();
					if (!StringsAreEqual(savedDay, txtMonthly.Text))
					{
						return true;
					}
					break;
				default:
					break;
			}

			return false;
		}

		#region EventHandler

		/// <summary>
		/// These handlers show a panel only while its radio button is checked; Daily has no panel.
		/// </summary>
		private void rdoWeekly_CheckedChanged(object sender, EventArgs e)
		{
			pnlWeekly.Visible = rdoWeekly.Checked;
		}

		private void rdoHourly_CheckedChanged(object sender, EventArgs e)
		{
			pnlHourly.Visible = rdoHourly.Checked;
		}

		private void rdoMonthly_CheckedChanged(object sender, EventArgs e)
		{
			pnlMonthly.Visible = rdoMonthly.Checked;
		}

		private void rdoNone_CheckedChanged(object sender, EventArgs e)
		{
			pnlNone.Visible = rdoNone.Checked;
		}
		#endregion
	}
}
