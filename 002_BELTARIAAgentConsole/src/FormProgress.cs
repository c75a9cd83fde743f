/*
 * Modal wait window with a marquee bar and a hidden close label. It polls CheckFinished every 300
 * ms until all subscribers answer true, then stops the timer, sets DialogResult to OK and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Modal "please wait" window. It asks CheckFinished on a timer and closes itself once every
    /// subscriber answers true.
    /// </summary>
    public class FormProgress : BELTARIAForm
    {
        public event CheckFinishedDelegate CheckFinished;

        public FormProgress()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblInfo.Text = GeneralResources.Progress_Info;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Copies the delegate so the subscriber list stays fixed for this tick. With no
            // subscribers, the window keeps waiting.
            CheckFinishedDelegate check = CheckFinished;
            if (check == null)
            {
                return;
            }
            foreach (CheckFinishedDelegate subscriber in check.GetInvocationList())
            {
                // Subscribers are asked in order and the tick ends at the first false, so later
                // subscribers are not called until the next tick.
                if (!subscriber())
                {
                    return;
                }
            }
            timer.Stop();
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the timer, so disposing it also disposes the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Label lblInfo;
        private ProgressBar progressBar;
        private Timer timer;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblInfo = new Label();
            this.progressBar = new ProgressBar();
            this.timer = new Timer(this.components);
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Size = new Size(320, 29);
            // 
            // lblClose
            // 
            this.lblClose.Location = new Point(299, 6);
            this.lblClose.Visible = false;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = Color.Transparent;
            this.lblInfo.Location = new Point(20, 45);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(280, 20);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Please wait...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(20, 72);
            this.progressBar.MarqueeAnimationSpeed = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(280, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // timer
            // 
            this.timer.Interval = 300;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // FormProgress
            // 
            this.BackColor = Color.FromArgb(234, 241, 247);
            this.ClientSize = new Size(320, 110);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.progressBar);
            this.Name = "FormProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.plTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
