/*
 * Frames a wizard page: a header with a title and description, an optional company bar showing a
 * company's name and database, and a protected plMainArea that derived pages fill with their own
 * controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;

namespace BELTARIA.Agent.Console.Wizards
{
  public class HealingWizardControl : BELTARIABasicControl
  {
    #region Private fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel plHeader;
    private System.Windows.Forms.Label lblDetail;
    private System.Windows.Forms.Label lblHeader;
    protected System.Windows.Forms.Panel plMainArea;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel plCompanyBar;
    private System.Windows.Forms.Label lblDatabaseName;
    private System.Windows.Forms.Label lblCompanyName;
    private System.Windows.Forms.Label lblDatabaseName_Static;
    private System.Windows.Forms.Label lblCompanyName_Static;

    private CompanyEntity company;
    #endregion

    #region Protected methods
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		/// <summary>
		/// plHeader and plCompanyBar are added after the Fill panels beside them, so they dock to
		/// the top first and the Fill panels take the space that remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.plHeader = new System.Windows.Forms.Panel();
			this.lblDetail = new System.Windows.Forms.Label();
			this.lblHeader = new System.Windows.Forms.Label();
			this.plMainArea = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.plCompanyBar = new System.Windows.Forms.Panel();
			this.lblDatabaseName = new System.Windows.Forms.Label();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.lblDatabaseName_Static = new System.Windows.Forms.Label();
			this.lblCompanyName_Static = new System.Windows.Forms.Label();
			this.plHeader.SuspendLayout();
			this.panel1.SuspendLayout();
			this.plCompanyBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// plHeader
			// 
			this.plHeader.Controls.Add(this.lblDetail);
			this.plHeader.Controls.Add(this.lblHeader);
			this.plHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.plHeader.Location = new System.Drawing.Point(0, 0);
			this.plHeader.Name = "plHeader";
			this.plHeader.Size = new System.Drawing.Size(543, 62);
			this.plHeader.TabIndex = 0;
			// 
			// lblDetail
			// 
			this.lblDetail.AutoSize = true;
			this.lblDetail.Location = new System.Drawing.Point(133, 26);
			this.lblDetail.Name = "lblDetail";
			this.lblDetail.Size = new System.Drawing.Size(100, 13);
			this.lblDetail.TabIndex = 1;
			this.lblDetail.Text = "Detailed description";
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeader.Location = new System.Drawing.Point(121, 8);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(86, 16);
			this.lblHeader.TabIndex = 0;
			this.lblHeader.Text = "Header text";
			// 
			// plMainArea
			// 
			this.plMainArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plMainArea.Location = new System.Drawing.Point(0, 22);
			this.plMainArea.Name = "plMainArea";
			this.plMainArea.Size = new System.Drawing.Size(543, 234);
			this.plMainArea.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.plMainArea);
			this.panel1.Controls.Add(this.plCompanyBar);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 62);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(543, 256);
			this.panel1.TabIndex = 2;
			// 
			// plCompanyBar
			// 
			this.plCompanyBar.Controls.Add(this.lblDatabaseName);
			this.plCompanyBar.Controls.Add(this.lblCompanyName);
			this.plCompanyBar.Controls.Add(this.lblDatabaseName_Static);
			this.plCompanyBar.Controls.Add(this.lblCompanyName_Static);
			this.plCompanyBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.plCompanyBar.Location = new System.Drawing.Point(0, 0);
			this.plCompanyBar.Name = "plCompanyBar";
			this.plCompanyBar.Size = new System.Drawing.Size(543, 22);
			this.plCompanyBar.TabIndex = 3;
			// 
			// lblDatabaseName
			// 
			this.lblDatabaseName.AutoSize = true;
			this.lblDatabaseName.Location = new System.Drawing.Point(369, 6);
			this.lblDatabaseName.Name = "lblDatabaseName";
			this.lblDatabaseName.Size = new System.Drawing.Size(56, 13);
			this.lblDatabaseName.TabIndex = 3;
			this.lblDatabaseName.Text = "Demo_DB";
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.AutoSize = true;
			this.lblCompanyName.Location = new System.Drawing.Point(121, 6);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.Size = new System.Drawing.Size(82, 13);
			this.lblCompanyName.TabIndex = 2;
			this.lblCompanyName.Text = "Demo Company";
			// 
			// lblDatabaseName_Static
			// 
			this.lblDatabaseName_Static.AutoSize = true;
			this.lblDatabaseName_Static.Location = new System.Drawing.Point(260, 6);
			this.lblDatabaseName_Static.Name = "lblDatabaseName_Static";
			this.lblDatabaseName_Static.Size = new System.Drawing.Size(87, 13);
			this.lblDatabaseName_Static.TabIndex = 1;
			this.lblDatabaseName_Static.Text = "Database Name:";
			// 
			// lblCompanyName_Static
			// 
			this.lblCompanyName_Static.AutoSize = true;
			this.lblCompanyName_Static.Location = new System.Drawing.Point(12, 6);
			this.lblCompanyName_Static.Name = "lblCompanyName_Static";
			this.lblCompanyName_Static.Size = new System.Drawing.Size(85, 13);
			this.lblCompanyName_Static.TabIndex = 0;
			this.lblCompanyName_Static.Text = "Company Name:";
			// 
			// HealingWizardControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.plHeader);
			this.Name = "HealingWizardControl";
			this.Size = new System.Drawing.Size(543, 318);
			this.plHeader.ResumeLayout(false);
			this.plHeader.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.plCompanyBar.ResumeLayout(false);
			this.plCompanyBar.PerformLayout();
			this.ResumeLayout(false);

		}
    #endregion

    #region Public methods
    public HealingWizardControl()
    {
      InitializeComponent();
    }
    #endregion

    #region Public properties
    public string HeaderText
    {
      get { return lblHeader.Text; }
      set { lblHeader.Text = value; }
    }

    public string DetailedDescription
    {
      get { return lblDetail.Text; }
      set { lblDetail.Text = value; }
    }

    /// <summary>
    /// Hiding the bar lets plMainArea, docked Fill, grow into the bar's 22 pixels.
    /// </summary>
    public bool DisplayCompanyBar
    {
      get { return plCompanyBar.Visible; }
      set { plCompanyBar.Visible = value; }
    }

    [ReadOnly(true)]
    public CompanyEntity Company
    {
      get { return company; }
      // A null value is ignored, keeping the previous company and the old label texts.
      set
      {
        if (value == null)
        {
          return;
        }
        company = value;
        lblCompanyName.Text = this.company.Name;
        lblDatabaseName.Text = this.company.DbName;
      }
    }
    #endregion
  }
}
