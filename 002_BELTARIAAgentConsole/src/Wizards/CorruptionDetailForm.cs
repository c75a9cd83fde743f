/*
 * Pop-up form that shows one task's name as both window title and label, with its document text in
 * a read-only multiline box; assigning FixingTask fills these controls.
 */
using System.Drawing;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Properties;

namespace BELTARIA.Agent.Console.Wizards
{
    /// <summary>
    /// This class serves as a information pop-up when clicking on the corruption in the middle panel
    /// of the MainConsole form.
    /// </summary>
    public class CorruptionDetailForm : BELTARIAForm
    {
        TaskEntity fixingTask;
        private System.ComponentModel.IContainer components;
        private Label lblCorruptionName;
        private TextBox txtDocument;

        #region Public Members

        /// <summary>
        /// Marked read-only for the designer's property grid; code can still assign it through the
        /// setter.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public TaskEntity FixingTask
        {
            get 
            {
                return fixingTask; 
            }
            set
            {
                // A null assignment is ignored and keeps the previous task, which also keeps
                // RefreshData from reading a null task.
                if (value == null)
                {
                    return;
                }
                fixingTask = value;
                RefreshData();
            }
        }
        #endregion
        
        public CorruptionDetailForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refresh the UI data.
        /// </summary>
        void RefreshData()
        {
            Title = lblCorruptionName.Text = fixingTask.Name;
            txtDocument.Text = fixingTask.Document;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// plTitle and lblClose come from the base form and are only resized or moved here; the
        /// SetChildIndex calls end with plTitle at index 0, the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorruptionDetailForm));
            this.lblCorruptionName = new Label();
            this.txtDocument = new TextBox();
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Size = new Size(646, 29);
            // 
            // lblClose
            // 
            this.lblClose.Location = new Point(625, 6);
            // 
            // lblCorruptionName
            // 
            this.lblCorruptionName.AutoSize = true;
            this.lblCorruptionName.BackColor = Color.Transparent;
            this.lblCorruptionName.Location = new Point(12, 35);
            this.lblCorruptionName.Name = "lblCorruptionName";
            this.lblCorruptionName.Size = new Size(86, 13);
            this.lblCorruptionName.TabIndex = 7;
            this.lblCorruptionName.Text = "Corruption Name";
            // 
            // txtDocument
            // 
            this.txtDocument.BackColor = Color.WhiteSmoke;
            this.txtDocument.Location = new Point(15, 65);
            this.txtDocument.Multiline = true;
            this.txtDocument.Name = "txtDocument";
            this.txtDocument.ReadOnly = true;
            this.txtDocument.Size = new Size(619, 373);
            this.txtDocument.TabIndex = 8;
            // 
            // CorruptionDetailForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new Size(646, 450);
            this.Controls.Add(this.lblCorruptionName);
            this.Controls.Add(this.txtDocument);
            this.Name = "CorruptionDetailForm";
            this.ShowMinimizeBox = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CorruptionDetailForm";
            this.Title = "CorruptionDetailForm";
            this.Controls.SetChildIndex(this.txtDocument, 0);
            this.Controls.SetChildIndex(this.lblCorruptionName, 0);
            this.Controls.SetChildIndex(this.plTitle, 0);
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
