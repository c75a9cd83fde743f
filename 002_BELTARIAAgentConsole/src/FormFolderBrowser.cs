/*
 * Lets the user pick a folder, or a file when IsShowFile is set, from a tree that TaskService
 * calls fill one level at a time. The Load handler sets up the icons and the label layout and
 * fills the top level. Expanding or double-clicking a node calls CreateSubNodes, which keeps the
 * tree one level ahead of what is open so that expand markers appear. Selecting a node writes the
 * path rebuilt by GetPathForCurNode into txtFolder, which is SelectedPath, and OK checks that path
 * through TaskService before it closes with DialogResult.OK. IsOnDBServer and IsShowFile govern
 * the first fill only if they are set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELTARIA.Agent.Console.Properties;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console
{
    public partial class FormFolderBrowser : BELTARIAForm
    {
        private ILogger logger = LogManager.Logger;
        /// <summary>
        /// True selects GetSubFolderList for folder listings and false selects
        /// GetSubFoldersOnServer. File listings always use GetFolderFilesOnServer.
        /// </summary>
        private bool isOnDBServer = true;

        public FormFolderBrowser()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises Load, so FormFolderBrowser_Load (wired in the designer) runs and
            // fills the root nodes before the texts below are assigned.
            base.OnLoad(e);
            
            this.Title = GeneralResources.Browse_Title;
            this.lblTree.Text = GeneralResources.Browse_Label_TreeTitle;
            this.lblSelectedFile.Text = GeneralResources.Browse_Label_SelectedFile;
            this.lblSelectedFolder.Text = GeneralResources.Browse_Label_Selectedpath;
            this.btnOK.Text = GeneralResources.Button_OK;
            this.btnCancel.Text = GeneralResources.Button_Cancel;
        }

        /// <summary>
        /// Index 0 is the collapsed-folder image, 1 the expanded one and 2 the Empty image. Index 2
        /// marks file nodes, and AfterSelect depends on that.
        /// </summary>
        private ImageList imgList;

        public string SelectedPath
        {
            // Reads the text box directly, so a path the user typed counts just like one set by
            // selecting a node.
            get { return this.txtFolder.Text; }
        }

        public bool IsOnDBServer
        {
            get { return isOnDBServer; }
            set { isOnDBServer = value; }
        }

        private bool isShowFile = false;
        /// <summary>
        /// Only a change of value moves the labels. False to true puts lblSelectedFile at
        /// lblSelectedFolder's top, shows it and hides the folder label; true to false shows the
        /// folder label again and hides the file label. Setting the current value only stores it.
        /// </summary>
        public bool IsShowFile
        {
            get { return isShowFile; }
            set 
            {
                //this function is called in File scan form, transform the viewport to File selection mode
                if (!isShowFile)
                {
                    if (value)
                    {
                        lblSelectedFile.Visible = true;
                        lblSelectedFile.Top = lblSelectedFolder.Top;
                        lblSelectedFolder.Visible = false;
                    }
                }

                if (isShowFile && !value)
                {
                    lblSelectedFolder.Visible = true;
                    lblSelectedFile.Visible = false;
                }
                isShowFile = value;
            }
        }

        private void FormFolderBrowser_Load(object sender, EventArgs e)
        {
            // Builds the tree's image list in a fixed order because the node code refers to the
            // images by index.
            this.imgList = new ImageList();

            this.imgList.Images.Add(Resources.FolderCollpased);
            this.imgList.Images.Add(Resources.FolderExpanded);
            this.imgList.Images.Add(Resources.Empty);

            this.tvwFolders.ImageList = imgList;

            this.tvwFolders.ImageIndex = 0;
            this.tvwFolders.SelectedImageIndex = 1;

            // Both labels share one spot and only one is visible at a time. This repeats the
            // setter's logic so that an IsShowFile value set before load takes effect even though
            // the setter ran before the controls were laid out here.
            lblSelectedFile.Top = lblSelectedFolder.Top;
            if (IsShowFile)
            {
                lblSelectedFile.Visible = true;
                lblSelectedFolder.Visible = false;
            }
            else
            {
                lblSelectedFolder.Visible = true;
                lblSelectedFile.Visible = false;
            }

            this.CreateSubNodes(null);
        }

        /// <summary>
        /// Create sub nodes under tnode
        /// </summary>
        /// <param name="tnode"></param>
        private void CreateSubNodes(TreeNode tnode)
        {
            // Works on the children of tnode, or on the root collection when tnode is null. An
            // empty collection is filled together with each new child's own children; an existing
            // collection instead gets its children's children added. Either way, every node
            // already shown holds its next level.
            TreeNodeCollection nodes = null;
            if (tnode == null)
            {
                nodes = tvwFolders.Nodes;
            }
            else
            {
                nodes = tnode.Nodes;
            }

            //if tnode has been expanded once, it's no need to update the node children
            foreach (TreeNode node in nodes)
            {
                // One populated child ends the call, so repeated expand or double-click events
                // fetch nothing. If every child is childless (empty folders or files), the second
                // branch asks the server again on each call.
                if (node.Nodes.Count > 0)
                {
                    return;
                }
            }

            //fill the file tree
            if (nodes.Count == 0)
            {
                //if tnode is null, fill the logical drives on the server;
                //if tnode is a logical drive fill all the folders under the logical drive;
                //if tnode is a folder, fill all the folder under that folder recursively
                string parentPath = "";
                if (tnode != null)
                {
                    // For a non-root node the path ends in a backslash, for example "C:\Data\", so
                    // child paths below are built by plain concatenation. At the root the path
                    // stays empty.
                    parentPath = GetPathForCurNode(tnode);
                }

                string[] folders = null;
                string[] files = null;
                //add the folders under the current folder
                try
                {
                    if (IsOnDBServer)
                    {
                        folders = TaskService.GetSubFolderList(parentPath);
                    }
                    else
                    {
                        folders = TaskService.GetSubFoldersOnServer(parentPath);
                    }

                    //if the file list is needed, retrieve files under the current folder
                    if (IsShowFile)
                    {
                        files = TaskService.GetFolderFilesOnServer(parentPath);
                    }
                }
                catch (Exception ex)
                {
                    // Nothing has been added yet and BeginUpdate has not been called, so returning
                    // leaves the tree as it was.
                    logger.Warning("Get files/folders from server failed.", ex);
                    MessageHelper.ShowError(ex.Message);
                    return;
                }

                // BeginUpdate suspends redrawing until EndUpdate, so every exit after this point
                // calls EndUpdate to keep the tree from staying frozen.
                this.tvwFolders.BeginUpdate();
                if (folders != null)
                {
                    foreach (string folder in folders)
                    {
                        string folderToShow = folder;
                        if (tnode == null)
                        {
                            // Top-level names get a colon, so "C" becomes "C:", and
                            // GetPathForCurNode later adds the backslash to make "C:\". The key
                            // and the text of each node are the same string.
                            folderToShow += ":";
                        }
                        TreeNode node = nodes.Add(folderToShow, folderToShow, 0);

                        //add folders under each folder
                        string[] subfolders = null;
                        string[] subfiles = null;
                        try
                        {
                            if (IsOnDBServer)
                            {
                                // Children of each new node are fetched at once. With parentPath
                                // "C:\" and folder "Data" the request path is "C:\Data\"; at the
                                // root, parentPath is empty, so "C:" gives "C:\".
                                subfolders = TaskService.GetSubFolderList(parentPath + folderToShow + "\\");
                            }
                            else
                            {
                                subfolders = TaskService.GetSubFoldersOnServer(parentPath + folderToShow + "\\");
                            }
                            //if the file list is needed, retrieve files under each folder
                            if (IsShowFile)
                            {
                                subfiles = TaskService.GetFolderFilesOnServer(parentPath + folderToShow + "\\");
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Warning("Get files/folders from server failed.", ex);
                            MessageHelper.ShowError(ex.Message);
                            // Nodes added before the failure stay in the tree, and the rest of the
                            // level is skipped.
                            this.tvwFolders.EndUpdate();
                            return;
                        }

                        if (subfolders != null)
                        {
                            foreach (string subfolder in subfolders)
                            {
                                node.Nodes.Add(subfolder, subfolder, 0);
                            }
                        }

                        if (this.IsShowFile && subfiles != null)
                        {
                            foreach (string file in subfiles)
                            {
                                TreeNode childNode = node.Nodes.Add(file, file, 2);
                                // File nodes use image 2 both selected and unselected; AfterSelect
                                // recognises files by this index. Files are never given children.
                                childNode.SelectedImageIndex = 2;
                            }
                        }
                    }
                }

                //add the root level files
                if (this.IsShowFile && files != null)
                {
                    foreach (string file in files)
                    {
                        // Root-level files are added after all folders, so they appear below them.
                        TreeNode childNode = nodes.Add(file, file, 2);
                        childNode.SelectedImageIndex = 2;
                    }
                }

                this.tvwFolders.EndUpdate();
            }
            //add the drives under each parent folder until there are no folders under current folder
            else
            {
                // Here each existing child is childless, and its next level is fetched using its
                // own full path.
                this.tvwFolders.BeginUpdate();
                foreach (TreeNode subNode in nodes)
                {
                    string parentPath = GetPathForCurNode(subNode);
                    string[] subfolders = null;
                    string[] subfiles = null;
                    try
                    {
                        if (IsOnDBServer)
                        {
                            subfolders = TaskService.GetSubFolderList(parentPath);
                        }
                        else
                        {
                            subfolders = TaskService.GetSubFoldersOnServer(parentPath);
                        }

                        if (IsShowFile)
                        {
                            subfiles = TaskService.GetFolderFilesOnServer(parentPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Warning("Get files/folders from server failed.", ex);
                        MessageHelper.ShowError(ex.Message);
                        this.tvwFolders.EndUpdate();
                        return;
                    }

                    if (subfolders != null)
                    {
                        foreach (string folder in subfolders)
                        {
                            string folderToShow = folder;
                            subNode.Nodes.Add(folderToShow, folderToShow, 0);
                        }
                    }

                    if (IsShowFile && subfiles != null)
                    {
                        foreach (string file in subfiles)
                        {
                            TreeNode childNode = subNode.Nodes.Add(file, file, 2);
                            childNode.SelectedImageIndex = 2;
                        }
                    }
                }
                this.tvwFolders.EndUpdate();
            }
        }

        /// <summary>
        /// Get the path of the selected tree node, built from the node and all its parents
        /// </summary>
        /// <param name="tnode">The selected tree node</param>
        private string GetPathForCurNode(TreeNode tnode)
        {
            //all path should end with '\'
            string nodeString = "";

            // Recurses up to the root and appends each node's Text plus a backslash. Root "C:",
            // child "Data" and file "a.txt" give "C:\Data\a.txt\", and a null node gives an empty
            // string.
            if (tnode == null)
            {
                return nodeString;
            }

            //Add its all parents
            if (tnode.Parent != null)
            {
                nodeString = GetPathForCurNode(tnode.Parent);
                nodeString = nodeString + tnode.Text + "\\";
            }
            else
            {
                //if tnode is logic drive , append '\'
                nodeString = tnode.Text + "\\";
            }
            return nodeString;
        }

        private void tvwFolders_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Double-click and expand share CreateSubNodes; its early return makes the second of
            // the two calls fetch nothing.
            this.CreateSubNodes(e.Node);
        }


        private void tvwFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            this.CreateSubNodes(e.Node);
        }

        private void tvwFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!IsShowFile)
            {
                // Folder mode copies the path of any selected node, trailing backslash included,
                // for example "C:\Data\".
                txtFolder.Text = GetPathForCurNode(e.Node);
            }

            // In file mode only nodes with image index 2 (file nodes) update the box, and the
            // trailing backslash is cut: "C:\Data\a.txt\" becomes "C:\Data\a.txt". Selecting a
            // folder keeps the previous text.
            if (IsShowFile && e.Node.ImageIndex == 2)
            {
                string path = GetPathForCurNode(e.Node);

                if (path.EndsWith("\\"))
                {
                    path = path.Remove(path.Length - 1);
                }

                txtFolder.Text = path;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK carries no DialogResult of its own, so the form closes only when the last line
            // sets OK. A missing file returns without a message and the dialog stays open; an
            // invalid folder shows a message and keeps DialogResult at None.
            if (IsShowFile)
            {
                if (!TaskService.IsExistFile(this.SelectedPath))
                {
                    return;
                }
            }
            else
            {
                if (!TaskService.ValidateFolder(this.SelectedPath))
                {
                    MessageHelper.ShowError(ResourceHelper.Instance.FormatResourceString(string.Format(GeneralResources.Browse_InvalidFolder, SelectedPath)));
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        private void lblTree_Click(object sender, EventArgs e)
        {

        }
    }
}
