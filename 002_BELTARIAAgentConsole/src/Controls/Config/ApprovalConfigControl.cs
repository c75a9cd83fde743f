/*
 * Edits one approval configuration: three approval choices (new tasks, task updates, outgoing
 * results) and a semicolon-separated list of email recipients. DataToControl copies the first
 * entry of the inherited configurationList into the controls, and ControlToData writes the
 * controls back into that same object. IsDirty compares the controls against the first entry of
 * originConfigurationList. IsValid checks the recipient text against the text box's regular
 * expression.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;

namespace BELTARIA.Agent.Console.Controls.Config
{
  public class ApprovalConfigControl : BasicConfigControl
  {
    public ApprovalConfigControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Label texts are taken from GeneralResources after the base load and replace the designer
    /// text; each approval control's Reload is then called.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      this.lblNewTask.Text = GeneralResources.Approval_NewTask;
      this.lblTaskUpdating.Text = GeneralResources.Approval_TaskUpdating;
      this.lblResultUploading.Text = GeneralResources.Approval_ResultUploading;
      this.lblEmailRecipients.Text = GeneralResources.Email_Recipients;
      this.lblRecipientsNote.Text = GeneralResources.Email_RecipientsNote;
      this.txtRecipients.GeneralErrorMessage = GeneralResources.Email_Error_InvalidFormat;

      this.approvalNewTask.Reload();
      this.approvalResultUpload.Reload();
      this.approvalTaskUpdate.Reload();
    }

    /// <summary>
    /// Sets all three approvals back to Mannual and leaves the recipient text unchanged.
    /// </summary>
    public void Reset()
    {
      this.approvalNewTask.Value = ApprovalType.Mannual;
      this.approvalTaskUpdate.Value = ApprovalType.Mannual;
      this.approvalResultUpload.Value = ApprovalType.Mannual;
    }

    /// <summary>
    /// A null or empty list leaves the controls at their current values. Otherwise the first entry
    /// must be an ApprovalConfig, and its recipient list is joined into one string for the text
    /// box.
    /// </summary>
    protected override void DataToControl()
    {
      if (configurationList == null || configurationList.Count < 1)
      {
        return;
      }

      ApprovalConfig config = configurationList[0] as ApprovalConfig;
      approvalNewTask.Value = config.NewTaskApproval;
      approvalTaskUpdate.Value = config.UpdateTaskApproval;
      approvalResultUpload.Value = config.OutgoingDataApproval;
      txtRecipients.Text = StringUtility.MergeStringList(config.Recipients);
    }

    /// <summary>
    /// Has no empty-list guard, so configurationList must hold at least one ApprovalConfig. The
    /// existing object is updated in place, and the recipient text is split back into a list.
    /// </summary>
    protected override void ControlToData()
    {
      ApprovalConfig config = configurationList[0] as ApprovalConfig;
      config.NewTaskApproval = approvalNewTask.Value;
      config.UpdateTaskApproval = approvalTaskUpdate.Value;
      config.OutgoingDataApproval = approvalResultUpload.Value;
      config.Recipients = StringUtility.ParseStringList(txtRecipients.Text);
    }

    /// <summary>
    /// Returns true at the first of the four fields that differs from the original. Recipients are
    /// compared through EmailUtility.EmailsAreEqual on the joined original string and the current
    /// text, not by plain string equality.
    /// </summary>
    public override bool IsDirty()
    {
      ApprovalConfig originConfig = originConfigurationList[0] as ApprovalConfig;
      if (originConfig.NewTaskApproval != approvalNewTask.Value)
      {
        return true;
      }

      if (originConfig.UpdateTaskApproval != approvalTaskUpdate.Value)
      {
        return true;
      }

      if (originConfig.OutgoingDataApproval != approvalResultUpload.Value)
      {
        return true;
      }

      if (!EmailUtility.EmailsAreEqual(StringUtility.MergeStringList(originConfig.Recipients), txtRecipients.Text))
      {
        return true;
      }

      return false;
    }

    public override bool IsValid()
    {
      if (txtRecipients.Text == "")
      {
        MessageHelper.ShowWarning(GeneralResources.Email_Warning_Empty);
      }

      return txtRecipients.Validate();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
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
    private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApprovalConfigControl));
			this.txtRecipients = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox();
			this.lblResultUploading = new System.Windows.Forms.Label();
			this.lblRecipientsNote = new System.Windows.Forms.Label();
			this.lblTaskUpdating = new System.Windows.Forms.Label();
			this.lblEmailRecipients = new System.Windows.Forms.Label();
			this.lblNewTask = new System.Windows.Forms.Label();
			this.approvalResultUpload = new BELTARIA.Agent.Console.Controls.Config.ApprovalControl();
			this.approvalTaskUpdate = new BELTARIA.Agent.Console.Controls.Config.ApprovalControl();
			this.approvalNewTask = new BELTARIA.Agent.Console.Controls.Config.ApprovalControl();
			this.SuspendLayout();
			// 
			// txtRecipients
			// 
			this.txtRecipients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRecipients.GeneralErrorMessage = "Invalid recipients email format.";
			resources.ApplyResources(this.txtRecipients, "txtRecipients");
			this.txtRecipients.Name = "txtRecipients";
			this.txtRecipients.RegularExpression = "(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;\\s*)*" +
				"(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;?\\s*)";
			this.txtRecipients.ValidateEnabled = true;
			// 
			// lblResultUploading
			// 
			resources.ApplyResources(this.lblResultUploading, "lblResultUploading");
			this.lblResultUploading.BackColor = System.Drawing.Color.Transparent;
			this.lblResultUploading.Name = "lblResultUploading";
			// 
			// lblRecipientsNote
			// 
			resources.ApplyResources(this.lblRecipientsNote, "lblRecipientsNote");
			this.lblRecipientsNote.BackColor = System.Drawing.Color.Transparent;
			this.lblRecipientsNote.Name = "lblRecipientsNote";
			// 
			// lblTaskUpdating
			// 
			resources.ApplyResources(this.lblTaskUpdating, "lblTaskUpdating");
			this.lblTaskUpdating.BackColor = System.Drawing.Color.Transparent;
			this.lblTaskUpdating.Name = "lblTaskUpdating";
			// 
			// lblEmailRecipients
			// 
			resources.ApplyResources(this.lblEmailRecipients, "lblEmailRecipients");
			this.lblEmailRecipients.BackColor = System.Drawing.Color.Transparent;
			this.lblEmailRecipients.Name = "lblEmailRecipients";
			// 
			// lblNewTask
			// 
			resources.ApplyResources(this.lblNewTask, "lblNewTask");
			this.lblNewTask.BackColor = System.Drawing.Color.Transparent;
			this.lblNewTask.Name = "lblNewTask";
			// 
			// approvalResultUpload
			// 
			resources.ApplyResources(this.approvalResultUpload, "approvalResultUpload");
			this.approvalResultUpload.BackColor = System.Drawing.Color.Transparent;
			this.approvalResultUpload.Name = "approvalResultUpload";
			this.approvalResultUpload.Value = BELTARIA.Agent.Common.Entities.ApprovalType.Mannual;
			// 
			// approvalTaskUpdate
			// 
			resources.ApplyResources(this.approvalTaskUpdate, "approvalTaskUpdate");
			this.approvalTaskUpdate.BackColor = System.Drawing.Color.Transparent;
			this.approvalTaskUpdate.Name = "approvalTaskUpdate";
			this.approvalTaskUpdate.Value = BELTARIA.Agent.Common.Entities.ApprovalType.Mannual;
			// 
			// approvalNewTask
			// 
			resources.ApplyResources(this.approvalNewTask, "approvalNewTask");
			this.approvalNewTask.BackColor = System.Drawing.Color.Transparent;
			this.approvalNewTask.Name = "approvalNewTask";
			this.approvalNewTask.Value = BELTARIA.Agent.Common.Entities.ApprovalType.Mannual;
			// 
			// ApprovalConfigControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.approvalResultUpload);
			this.Controls.Add(this.approvalTaskUpdate);
			this.Controls.Add(this.approvalNewTask);
			this.Controls.Add(this.txtRecipients);
			this.Controls.Add(this.lblResultUploading);
			this.Controls.Add(this.lblRecipientsNote);
			this.Controls.Add(this.lblTaskUpdating);
			this.Controls.Add(this.lblEmailRecipients);
			this.Controls.Add(this.lblNewTask);
			this.Name = "ApprovalConfigControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

    private IContainer components;
    private BELTARIARegexTextBox txtRecipients;
    private System.Windows.Forms.Label lblResultUploading;
    private System.Windows.Forms.Label lblRecipientsNote;
    private System.Windows.Forms.Label lblTaskUpdating;
    private System.Windows.Forms.Label lblEmailRecipients;
    private System.Windows.Forms.Label lblNewTask;
    private ApprovalControl approvalNewTask;
    private ApprovalControl approvalTaskUpdate;
    private ApprovalControl approvalResultUpload;
  }
}
