namespace BELTARIA.Agent.Console
{
    partial class FormFolderBrowser
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFolderBrowser));
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.lblSelectedFolder = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tvwFolders = new System.Windows.Forms.TreeView();
            this.lblTree = new System.Windows.Forms.Label();
            this.lblSelectedFile = new System.Windows.Forms.Label();
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            resources.ApplyResources(this.plTitle, "plTitle");
            // 
            // lblClose
            // 
            resources.ApplyResources(this.lblClose, "lblClose");
            // 
            // txtFolder
            // 
            this.txtFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtFolder, "txtFolder");
            this.txtFolder.Name = "txtFolder";
            // 
            // lblSelectedFolder
            // 
            resources.ApplyResources(this.lblSelectedFolder, "lblSelectedFolder");
            this.lblSelectedFolder.Name = "lblSelectedFolder";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(136)))));
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(136)))));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // tvwFolders
            // 
            resources.ApplyResources(this.tvwFolders, "tvwFolders");
            this.tvwFolders.Name = "tvwFolders";
            this.tvwFolders.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwFolders_NodeMouseDoubleClick);
            this.tvwFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvwFolders_BeforeExpand);
            this.tvwFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwFolders_AfterSelect);
            // 
            // lblTree
            // 
            resources.ApplyResources(this.lblTree, "lblTree");
            this.lblTree.Name = "lblTree";
            this.lblTree.Click += new System.EventHandler(this.lblTree_Click);
            // 
            // lblSelectedFile
            // 
            resources.ApplyResources(this.lblSelectedFile, "lblSelectedFile");
            this.lblSelectedFile.Name = "lblSelectedFile";
            // 
            // FormFolderBrowser
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(239)))), ((int)(((byte)(245)))));
            this.BackgroundImage = global::BELTARIA.Agent.Console.Properties.Resources.Browse;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblTree);
            this.Controls.Add(this.tvwFolders);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblSelectedFile);
            this.Controls.Add(this.lblSelectedFolder);
            this.Controls.Add(this.txtFolder);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFolderBrowser";
            this.Load += new System.EventHandler(this.FormFolderBrowser_Load);
            this.Controls.SetChildIndex(this.txtFolder, 0);
            this.Controls.SetChildIndex(this.lblSelectedFolder, 0);
            this.Controls.SetChildIndex(this.lblSelectedFile, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.tvwFolders, 0);
            this.Controls.SetChildIndex(this.lblTree, 0);
            this.Controls.SetChildIndex(this.plTitle, 0);
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Label lblSelectedFolder;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView tvwFolders;
        private System.Windows.Forms.Label lblTree;
        private System.Windows.Forms.Label lblSelectedFile;
    }
}
