/*
 * Shows a live log of healing tasks and their steps in a read-only grid, driven by the public
 * OnTask and OnStep callbacks. Each start callback appends an item to the reports list and records
 * it as the current task or step. The success and failure callbacks then update that current item,
 * whatever name they are passed. RefreshData rebinds the grid after every change, and
 * CellFormatting indents steps, bolds tasks and picks status icons. Task rows that have a result
 * open an HTML report when clicked, and OnFinished reveals a button that opens every task result
 * at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Console.Wizards
{
	public class HealingExecutionControl : HealingWizardControl
	{
		private IContainer components;

		private DataGridView gridReport;

		private ImageList iconList;

		private DataGridViewTextBoxColumn colPriority;

		private DataGridViewImageColumn colTaskName;

		private DataGridViewLinkColumn colDescription;

		private DataGridViewTextBoxColumn colIsTask;

		private Button btnViewAll;

		/// <summary>
		/// The task most recently started; OnTaskSucceeded and OnTaskFailed write to this item, not
		/// to a lookup by name.
		/// </summary>
		private IHealingReportItem currentTaskItem;

		private IHealingReportItem currentStepItem;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(HealingExecutionControl));
			this.gridReport = new DataGridView();
			this.colPriority = new DataGridViewTextBoxColumn();
			this.colTaskName = new DataGridViewImageColumn();
			this.colDescription = new DataGridViewLinkColumn();
			this.colIsTask = new DataGridViewTextBoxColumn();
			this.iconList = new ImageList(components);
			this.btnViewAll = new Button();
			this.plMainArea.SuspendLayout();
			((ISupportInitialize)this.gridReport).BeginInit();
			base.SuspendLayout();
			this.plMainArea.Controls.Add(this.btnViewAll);
			this.plMainArea.Controls.Add(this.gridReport);
			this.plMainArea.Location = new Point(0, 0);
			this.plMainArea.Size = new Size(550, 268);
			this.gridReport.AllowUserToAddRows = false;
			this.gridReport.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.gridReport.BackgroundColor = Color.White;
			this.gridReport.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			this.gridReport.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridReport.ColumnHeadersVisible = false;
			this.gridReport.Columns.AddRange(this.colPriority, this.colTaskName, this.colDescription, this.colIsTask);
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = Color.White;
			dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle.SelectionBackColor = Color.White;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
			this.gridReport.DefaultCellStyle = dataGridViewCellStyle;
			this.gridReport.Location = new Point(17, 6);
			this.gridReport.MultiSelect = false;
			this.gridReport.Name = "gridReport";
			this.gridReport.ReadOnly = true;
			this.gridReport.RowHeadersVisible = false;
			dataGridViewCellStyle2.BackColor = Color.White;
			dataGridViewCellStyle2.SelectionBackColor = Color.White;
			this.gridReport.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.gridReport.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.gridReport.Size = new Size(517, 202);
			this.gridReport.TabIndex = 1;
			this.gridReport.TabStop = false;
			this.gridReport.CellFormatting += this.gridReport_CellFormatting;
			this.gridReport.CellContentClick += this.gridReport_CellContentClick;
			this.colPriority.DataPropertyName = "Name";
			this.colPriority.HeaderText = "Name";
			this.colPriority.Name = "colPriority";
			this.colPriority.ReadOnly = true;
			this.colPriority.Width = 150;
			this.colTaskName.HeaderText = "Icon";
			this.colTaskName.Name = "colTaskName";
			this.colTaskName.ReadOnly = true;
			this.colTaskName.Resizable = DataGridViewTriState.False;
			this.colTaskName.SortMode = DataGridViewColumnSortMode.Automatic;
			this.colTaskName.Width = 18;
			this.colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.colDescription.DataPropertyName = "Description";
			this.colDescription.HeaderText = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.ReadOnly = true;
			this.colDescription.Resizable = DataGridViewTriState.True;
			this.colIsTask.HeaderText = "Is Task?";
			this.colIsTask.Name = "colIsTask";
			this.colIsTask.ReadOnly = true;
			this.colIsTask.Visible = false;
			this.iconList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("iconList.ImageStream");
			this.iconList.TransparentColor = Color.Transparent;
			this.iconList.Images.SetKeyName(0, "StepProcessing.gif");
			this.iconList.Images.SetKeyName(1, "StepFinished.png");
			this.iconList.Images.SetKeyName(2, "StepFailed.png");
			this.iconList.Images.SetKeyName(3, "47089985.spacer.gif");
			this.btnViewAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnViewAll.BackColor = Color.FromArgb(253, 236, 136);
			this.btnViewAll.ForeColor = Color.FromArgb(71, 71, 71);
			this.btnViewAll.ImeMode = ImeMode.NoControl;
			this.btnViewAll.Location = new Point(441, 214);
			this.btnViewAll.Name = "btnViewAll";
			this.btnViewAll.Size = new Size(93, 24);
			this.btnViewAll.TabIndex = 11;
			this.btnViewAll.Tag = "";
			this.btnViewAll.Text = "View All Results";
			this.btnViewAll.UseVisualStyleBackColor = false;
			this.btnViewAll.Click += this.btnViewAll_Click;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.DetailedDescription = "Executing...";
			base.DisplayCompanyBar = false;
			base.HeaderText = "Update";
			base.Name = "HealingExecutionControl";
			base.Size = new Size(550, 330);
			this.plMainArea.ResumeLayout(false);
			((ISupportInitialize)this.gridReport).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Grid rows map one-to-one onto this list, so the formatting and click handlers use the
		/// row index directly as a list index.
		/// </summary>
		private List<IHealingReportItem> reports = new List<IHealingReportItem>();

		public HealingExecutionControl()
		{
			this.InitializeComponent();
			// Hidden until OnFinished, so "View All Results" appears only after execution ends.
			this.btnViewAll.Visible = false;
		}

		private void RefreshData()
		{
			// Clearing DataSource first makes the grid re-read the same List instance, which
			// raises no change notifications of its own.
			this.gridReport.DataSource = null;
			this.gridReport.AutoGenerateColumns = false;
			this.gridReport.DataSource = this.reports;
			// Moves the current cell to the newest row so it scrolls into view; this needs reports
			// to be non-empty, which holds because each caller runs after an item has been added.
			this.gridReport.CurrentCell = this.gridReport.Rows[this.reports.Count - 1].Cells[0];
		}

		private IHealingReportItem GetTaskItem(string taskName)
		{
			// Returns the first task with a matching name, so with duplicate names the earliest
			// wins; it returns null if none match.
			foreach (IHealingReportItem current in this.reports)
			{
				if (current is TaskReportItem && current.Name == taskName)
				{
					return current;
				}
			}
			return null;
		}

		private IHealingReportItem GetStepItem(string stepName)
		{
			foreach (IHealingReportItem current in this.reports)
			{
				if (!(current is TaskReportItem) && current.Name == stepName)
				{
					return current;
				}
			}
			return null;
		}

		public void OnTaskStarted(string taskName)
		{
			IHealingReportItem item = new TaskReportItem
			{
				Name = taskName
			};
			this.reports.Add(item);
			this.currentTaskItem = item;
			this.RefreshData();
		}

		public void OnTaskSucceeded(string taskName, ResultEntity result)
		{
			if (this.currentTaskItem == null)
			{
				return;
			}
			this.currentTaskItem.Description = "Update succeeded";
			// The cast succeeds because currentTaskItem is only ever assigned a TaskReportItem in
			// OnTaskStarted.
			TaskReportItem taskReportItem = this.currentTaskItem as TaskReportItem;
			taskReportItem.Result = result;
			this.RefreshData();
		}

		public void OnTaskFailed(string taskName, ResultEntity result)
		{
			if (this.currentTaskItem == null)
			{
				return;
			}
			this.currentTaskItem.Description = "Update failed";
			TaskReportItem taskReportItem = this.currentTaskItem as TaskReportItem;
			taskReportItem.Result = result;
			this.RefreshData();
		}

		public void OnStepStarted(string stepName)
		{
			// IconIndex 0 selects the "StepProcessing.gif" image until the step reports success or
			// failure.
			IHealingReportItem healingReportItem = new StepReportItem
			{
				Name = stepName,
				IconIndex = 0
			};
			this.currentStepItem = healingReportItem;
			this.reports.Add(healingReportItem);
			this.RefreshData();
		}

		public void OnStepSucceeded(string stepName)
		{
			if (this.currentStepItem == null)
			{
				return;
			}
			this.currentStepItem.Description = "Success";
			// Index 1 is "StepFinished.png"; the failure path uses 2, "StepFailed.png".
			this.currentStepItem.IconIndex = 1;
			this.RefreshData();
		}

		public void OnStepFailed(string stepName)
		{
			if (this.currentStepItem == null)
			{
				return;
			}
			this.currentStepItem.Description = "Failure";
			this.currentStepItem.IconIndex = 2;
			this.RefreshData();
		}

		public void OnFinished()
		{
			this.HeaderText = "Update Result";
			this.DetailedDescription = "Choose \"Finish\" to complete the wizard.";
			this.btnViewAll.Visible = true;
		}

		private void gridReport_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Columns are 0 name, 1 icon, 2 description link and 3 hidden.
			IHealingReportItem healingReportItem = this.reports[e.RowIndex];
			if (healingReportItem == null)
			{
				return;
			}
			if (e.ColumnIndex == 1)
			{
				if (healingReportItem is TaskReportItem)
				{
					// Task rows get image 3, the spacer, so their icon cell stays visually blank.
					Image value = this.iconList.Images[3];
					e.Value = value;
					return;
				}
				if (healingReportItem.IconIndex < 0)
				{
					return;
				}
				e.Value = this.iconList.Images[healingReportItem.IconIndex];
			}
			else if (e.ColumnIndex == 0)
			{
				if (!(healingReportItem is TaskReportItem))
				{
					// Seven leading spaces against one for tasks makes steps look nested: a step
					// "Scan" shows as "       Scan".
					e.Value = "       " + healingReportItem.Name;
				}
				else
				{
					e.Value = " " + healingReportItem.Name;
				}
			}
			else if (e.ColumnIndex == 2)
			{
				TaskReportItem taskReportItem = healingReportItem as TaskReportItem;
				// Rows with no result get their link styled as plain text, so only task rows with
				// a result look clickable.
				if (taskReportItem == null || taskReportItem.Result == null)
				{
					DataGridViewCell dataGridViewCell = this.gridReport.Rows[e.RowIndex].Cells[e.ColumnIndex];
					DataGridViewLinkCell dataGridViewLinkCell = dataGridViewCell as DataGridViewLinkCell;
					dataGridViewLinkCell.LinkBehavior = LinkBehavior.NeverUnderline;
					dataGridViewLinkCell.LinkColor = this.gridReport.ForeColor;
					dataGridViewLinkCell.TrackVisitedState = false;
				}
			}
			if (healingReportItem is TaskReportItem)
			{
				// The default style is cloned so that bolding task rows does not change the shared
				// style used by every row.
				DataGridViewCellStyle dataGridViewCellStyle = this.gridReport.DefaultCellStyle.Clone();
				dataGridViewCellStyle.Font = new Font(dataGridViewCellStyle.Font, FontStyle.Bold);
				e.CellStyle = dataGridViewCellStyle;
			}
		}

		private void gridReport_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// A negative RowIndex is a header click, and only the description column carries
			// links.
			if (e.ColumnIndex != 2 || e.RowIndex < 0)
			{
				return;
			}
			IHealingReportItem healingReportItem = this.reports[e.RowIndex];
			if (healingReportItem == null)
			{
				return;
			}
			TaskReportItem taskReportItem = healingReportItem as TaskReportItem;
			if (taskReportItem == null || taskReportItem.Result == null)
			{
				return;
			}
			ResultHandler resultHandler = new ResultHandler();
			resultHandler.ViewHTMLReport(taskReportItem.Result);
		}

		private void btnViewAll_Click(object sender, EventArgs e)
		{
			List<ResultEntity> list = new List<ResultEntity>();
			foreach (IHealingReportItem current in this.reports)
			{
				TaskReportItem taskReportItem = current as TaskReportItem;
				if (taskReportItem != null)
				{
					// Every task is added, including one whose Result is still unset.
					list.Add(taskReportItem.Result);
				}
			}
			if (list.Count < 1)
			{
				return;
			}
			ResultHandler resultHandler = new ResultHandler();
			resultHandler.ViewHTMLReport(list);
		}
	}
}
