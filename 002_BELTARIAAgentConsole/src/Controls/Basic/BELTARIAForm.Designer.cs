using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Controls.Basic
{
    partial class BELTARIAForm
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

        #region Designer generated code
        /// <summary>
        /// The title panel.
        /// </summary>
        protected System.Windows.Forms.Panel plTitle;
        /// <summary>
        /// The close label.
        /// </summary>
        protected System.Windows.Forms.Label lblClose;
        /// <summary>
        /// The minimize label.
        /// </summary>
        protected System.Windows.Forms.Label btnMinimize;
        private System.Windows.Forms.Label lblTitle;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BELTARIAForm));
            this.lblClose = new System.Windows.Forms.Label();
            this.plTitle = new System.Windows.Forms.Panel();
            this.btnMinimize = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblClose
            // 
            resources.ApplyResources(this.lblClose, "lblClose");
            this.lblClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblClose.Name = "lblClose";
            this.lblClose.MouseLeave += new System.EventHandler(this.lblClose_MouseLeave);
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            this.lblClose.MouseEnter += new System.EventHandler(this.lblClose_MouseEnter);
            // 
            // plTitle
            // 
            this.plTitle.BackColor = System.Drawing.Color.Transparent;
            this.plTitle.Controls.Add(this.btnMinimize);
            this.plTitle.Controls.Add(this.lblClose);
            this.plTitle.Controls.Add(this.lblTitle);
            resources.ApplyResources(this.plTitle, "plTitle");
            this.plTitle.Name = "plTitle";
            this.plTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.plTitle_MouseMove);
            this.plTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plTitle_MouseDown);
            this.plTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.plTitle_MouseUp);
            // 
            // btnMinimize
            // 
            resources.ApplyResources(this.btnMinimize, "btnMinimize");
            this.btnMinimize.ForeColor = System.Drawing.Color.Black;
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.MouseLeave += new System.EventHandler(this.btnMinimize_MouseLeave);
            this.btnMinimize.Click += new System.EventHandler(this.btnMimize_Click);
            this.btnMinimize.MouseEnter += new System.EventHandler(this.btnMinimize_MouseEnter);
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Name = "lblTitle";
            // 
            // BELTARIAForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.plTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BELTARIAForm";
            this.Resize += new System.EventHandler(this.BELTARIAForm_Resize);
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
