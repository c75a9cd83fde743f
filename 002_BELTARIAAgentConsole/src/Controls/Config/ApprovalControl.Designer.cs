namespace BELTARIA.Agent.Console.Controls.Config
{
    partial class ApprovalControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApprovalControl));
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbDisabled = new System.Windows.Forms.RadioButton();
            this.rbAutomatic = new System.Windows.Forms.RadioButton();
            this.rbMannual = new System.Windows.Forms.RadioButton();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbDisabled);
            this.panel5.Controls.Add(this.rbAutomatic);
            this.panel5.Controls.Add(this.rbMannual);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // rbDisabled
            // 
            resources.ApplyResources(this.rbDisabled, "rbDisabled");
            this.rbDisabled.BackColor = System.Drawing.Color.Transparent;
            this.rbDisabled.Name = "rbDisabled";
            this.rbDisabled.UseVisualStyleBackColor = false;
            // 
            // rbAutomatic
            // 
            resources.ApplyResources(this.rbAutomatic, "rbAutomatic");
            this.rbAutomatic.BackColor = System.Drawing.Color.Transparent;
            this.rbAutomatic.Name = "rbAutomatic";
            this.rbAutomatic.UseVisualStyleBackColor = false;
            // 
            // rbMannual
            // 
            resources.ApplyResources(this.rbMannual, "rbMannual");
            this.rbMannual.BackColor = System.Drawing.Color.Transparent;
            this.rbMannual.Checked = true;
            this.rbMannual.Name = "rbMannual";
            this.rbMannual.TabStop = true;
            this.rbMannual.UseVisualStyleBackColor = false;
            // 
            // ApprovalControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel5);
            this.Name = "ApprovalControl";
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rbDisabled;
        private System.Windows.Forms.RadioButton rbAutomatic;
        private System.Windows.Forms.RadioButton rbMannual;


    }
}
