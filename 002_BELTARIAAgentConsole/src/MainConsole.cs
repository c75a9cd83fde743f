/*
 * Runs the agent's main console window, which shows one of four pages (overview, tasks, results
 * and configuration) in plMainArea and keeps the left navigator, the menus and the tray icon in
 * step with that page. Navigation goes through RefreshNavigator, which records curNavButtonType,
 * switches which panels and navigators are visible, and uses EnableHanders so that only the
 * handlers behind the visible page may refresh. The overview page is filled by four
 * OverviewHandler instances whose OnRefreshed callbacks bind their DisplayData to the grids, while
 * the task and result pages hand their work to list controls. Configuration edits go through the
 * control picked by curConfigTabType, and the load, dirty-check, validate and save steps must all
 * run against that same tab. Menu and tray clicks carry a command string in their Tag, which is
 * passed to RSPUIHelper or Action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Console.Properties;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Controls.Config;
using BELTARIA.Agent.Console.Utilities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Singleton console form built on BELTARIAForm. Its constructor is private, so the only
    /// instance comes from Instance. Task and result data live in the list controls and are exposed
    /// through TaskHandler and ResultHandler.
    /// </summary>
    public class MainConsole : BELTARIAForm
    {
        #region Controls

        /// <summary>
        /// Container for the components that InitializeComponent creates with it (the tooltip, the
        /// tray context menu and the notify icon), so that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem miHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem tileHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miSystem;
        private System.Windows.Forms.ToolStripMenuItem miSystemRetrieveTasks;
        private System.Windows.Forms.ToolStripMenuItem miSystemImport;
        private System.Windows.Forms.ToolStripMenuItem miSystemExit;
        private System.Windows.Forms.ToolStripMenuItem miTask;
        private System.Windows.Forms.ToolStripMenuItem miTaskApprove;
        private System.Windows.Forms.ToolStripMenuItem miTaskReject;
        private System.Windows.Forms.ToolStripMenuItem miView;
        private System.Windows.Forms.ToolStripMenuItem miConfig;
        private System.Windows.Forms.ToolStripMenuItem miConfigGeneral;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem newWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cascadeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arrangeIconsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.ToolStripMenuItem miHelpOnline;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.ToolStripMenuItem miTaskConfigure;
        private System.Windows.Forms.ToolStripMenuItem miTaskActivate;
        private System.Windows.Forms.ToolStripMenuItem miTaskUninstall;
        private System.Windows.Forms.ToolStripMenuItem miViewIncomingTasks;
        private System.Windows.Forms.ToolStripMenuItem miViewActiveTasks;
        private System.Windows.Forms.ToolStripMenuItem miViewInactiveTasks;
        private System.Windows.Forms.ToolStripMenuItem miViewRejectedTasks;
        private System.Windows.Forms.ToolStripMenuItem miViewUninstalledTasks;
        private System.Windows.Forms.ToolStripMenuItem miConfigAccounts;
        private System.Windows.Forms.ToolStripMenuItem miConfigApproval;
        private System.Windows.Forms.ToolStripMenuItem miConfigConnection;
        private System.Windows.Forms.ToolStripMenuItem miConfigCompanies;
        private System.Windows.Forms.ToolStripMenuItem miConfigChannels;
        private System.Windows.Forms.ToolStripMenuItem miTaskDeactivate;
        private System.Windows.Forms.ContextMenuStrip sysMenu;
        private System.Windows.Forms.ToolStripMenuItem cmOpenConsole;
        private System.Windows.Forms.ToolStripMenuItem cmHelp;
        private System.Windows.Forms.ToolStripMenuItem cmLogout;
        private System.Windows.Forms.ToolStripMenuItem cmExit;
        /// <summary>
        /// Tray icon whose context menu is sysMenu. A single click and the menu items go to
        /// AppIcon_Click, and a double click opens the console.
        /// </summary>
        private System.Windows.Forms.NotifyIcon sysNotifyIcon;
        private System.Windows.Forms.Panel plNavigator;
        /// <summary>
        /// Hosts the four page panels. RefreshNavigator keeps exactly one of them visible and
        /// docked to fill this area.
        /// </summary>
        private System.Windows.Forms.Panel plMainArea;
        private System.Windows.Forms.Panel plFooter;
        private System.Windows.Forms.Label lbStatusBar;
        private System.Windows.Forms.Button btnConfiguration;
        private System.Windows.Forms.Button btnTaskResults;
        private System.Windows.Forms.Button btnTasks;
        private System.Windows.Forms.Button btnOverview;
        private System.Windows.Forms.Panel plOverview;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView grdOverview_IncomingTasks;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView grdOverview_LastLogon;
        private System.Windows.Forms.Label lblOverviewLastLogon;
        private System.Windows.Forms.Label lblOverviewToBeComfirmedwResults;
        private System.Windows.Forms.Label lblOverviewIncomingTasks;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView grdOverview_OpenTaskResults;
        private System.Windows.Forms.Panel plTaskResults;
        private System.Windows.Forms.Panel plTasks;
        private System.Windows.Forms.Panel plConfiguration;
        private System.Windows.Forms.Button btnConfigrationSave;
        private System.Windows.Forms.Label lblConfigrationButtonStrip;
        private System.Windows.Forms.DataGridViewTextBoxColumn RowHeader;
        private System.Windows.Forms.DataGridViewTextBoxColumn RowText;
        private System.Windows.Forms.ToolStripMenuItem miSystemUplodadResults;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miViewToBeConfirmedResults;
        private System.Windows.Forms.ToolStripMenuItem miViewOutbox;
        private System.Windows.Forms.ToolStripMenuItem miViewRejectedResults;
        private System.Windows.Forms.Panel plConfig;
        private System.Windows.Forms.Label lblConfigurationTitle;
        private System.Windows.Forms.Button btnConfig_ResetApprovals;
        private BELTARIA.Agent.Console.Controls.Config.AccountControl ucAccount;
        private BELTARIA.Agent.Console.Controls.Config.ChannelControl ucChannel;
        private BELTARIA.Agent.Console.Controls.Config.ApprovalConfigControl ucApproval;
        private BELTARIA.Agent.Console.Controls.Config.GeneralControl ucGeneral;
        private BELTARIA.Agent.Console.Controls.Config.ConnectionControl ucConnection;
        private BELTARIA.Agent.Console.Controls.Config.CompanyControl ucCompany;
        private System.Windows.Forms.Panel panelMenu;
        private BELTARIA.Agent.Console.Controls.ResultListControl ctrlResultList;
        private BELTARIA.Agent.Console.Controls.TaskNavigatorControl ctrlTaskNavigator;
        private BELTARIA.Agent.Console.Controls.ResultNavigatorControl ctrlResultNavigator;
        private BELTARIA.Agent.Console.Controls.ConfigNavigatorControl ctrlConfigNavigator;
        /// <summary>
        /// Holds the task, result and configuration navigators on top of each other. The current
        /// page's navigator is brought to the front, and on the overview page all three are hidden.
        /// </summary>
        private System.Windows.Forms.Panel plNavigatorArea;
        private BELTARIA.Agent.Console.Controls.TaskListControl ctrlTaskList;
        private System.Windows.Forms.Label lblApplicationName;
        private System.Windows.Forms.ToolStripMenuItem miViewAllResults;
        private System.Windows.Forms.ToolStripMenuItem miViewUploadedResults;
        private System.Windows.Forms.Label lblOverviewSystemStatus;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView grdOverview_SystemStatus;
        private System.Windows.Forms.DataGridViewImageColumn colOverview_SystemStatus_StatusImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverview_SystemStatus_CompanyName;
        private System.Windows.Forms.DataGridViewLinkColumn colOverview_SystemStatus_ReportDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverView_ToBeComfirmedResult_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverView_ToBeComfirmedResult_Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverView_ToBeComfirmedResult_ExecutedOn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverView_ToBeComfirmedResult_Guid;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverview_ToBeApprovedTask_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverview_ToBeApprovedTask_Priority;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverview_ToBeApprovedTask_Version;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverview_ToBeApprovedTask_PublishDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOverview_ToBeApprovedTask_Guid;

        #endregion

        #region Instance

        /// <summary>
        /// Backing field for Instance. It stays null until the first access.
        /// </summary>
        private static MainConsole instance;

        /// <summary>
        /// Creates the form on first access and returns that same form on every later access. Code
        /// that needs the console outside this class reaches it through here.
        /// </summary>
        internal static MainConsole Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainConsole();
                }
                return instance;
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Overview handlers for the four overview grids. Each is created in the constructor, and
        /// its OnRefreshed event is wired to a method that rebinds the matching grid.
        /// </summary>
        private OverviewHandler incomingTasksHandler;
        private OverviewHandler openResultsHandler;
        private OverviewHandler lastLogonHandler;
        private OverviewHandler systemStatusHandler;
        /// <summary>
        /// Page that is currently shown. It starts as Overview so that the first forced
        /// InitNavigator shows the overview page. Only the private RefreshNavigator changes it.
        /// </summary>
        private NavButtonClickType curNavButtonType = NavButtonClickType.Overview;

        /// <summary>
        /// Last known database reachability. It is written only through the DbAvailable setter, and
        /// CheckDbAvailability sets it.
        /// </summary>
        private bool dbAvailable;

        /// <summary>
        /// Configuration tab in use. CurrentConfigControl, RefreshConfig and SaveConfig all switch
        /// on this value, so it must be set before any of them runs.
        /// </summary>
        private ConfigTabType curConfigTabType = ConfigTabType.General;

        #endregion

        #region Clear Resource

        /// <summary>
        /// Releases the designer components when disposing explicitly, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainConsole));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.miSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.miSystemRetrieveTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.miSystemUplodadResults = new System.Windows.Forms.ToolStripMenuItem();
            this.miSystemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miSystemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miTask = new System.Windows.Forms.ToolStripMenuItem();
            this.miTaskApprove = new System.Windows.Forms.ToolStripMenuItem();
            this.miTaskReject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miTaskConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.miTaskActivate = new System.Windows.Forms.ToolStripMenuItem();
            this.miTaskDeactivate = new System.Windows.Forms.ToolStripMenuItem();
            this.miTaskUninstall = new System.Windows.Forms.ToolStripMenuItem();
            this.miView = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewIncomingTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewActiveTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewInactiveTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewRejectedTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewUninstalledTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miViewAllResults = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewToBeConfirmedResults = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewOutbox = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewRejectedResults = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewUploadedResults = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfigGeneral = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfigAccounts = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfigApproval = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfigConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfigCompanies = new System.Windows.Forms.ToolStripMenuItem();
            this.miConfigChannels = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelpOnline = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.miHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrangeIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.sysMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmOpenConsole = new System.Windows.Forms.ToolStripMenuItem();
            this.cmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.cmLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.cmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.sysNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.plNavigator = new System.Windows.Forms.Panel();
            this.plNavigatorArea = new System.Windows.Forms.Panel();
            this.ctrlTaskNavigator = new BELTARIA.Agent.Console.Controls.TaskNavigatorControl();
            this.ctrlConfigNavigator = new BELTARIA.Agent.Console.Controls.ConfigNavigatorControl();
            this.ctrlResultNavigator = new BELTARIA.Agent.Console.Controls.ResultNavigatorControl();
            this.btnOverview = new System.Windows.Forms.Button();
            this.btnConfiguration = new System.Windows.Forms.Button();
            this.btnTaskResults = new System.Windows.Forms.Button();
            this.btnTasks = new System.Windows.Forms.Button();
            this.plMainArea = new System.Windows.Forms.Panel();
            this.plOverview = new System.Windows.Forms.Panel();
            this.lblOverviewSystemStatus = new System.Windows.Forms.Label();
            this.grdOverview_SystemStatus = new BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView();
            this.colOverview_SystemStatus_StatusImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.colOverview_SystemStatus_CompanyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverview_SystemStatus_ReportDate = new System.Windows.Forms.DataGridViewLinkColumn();
            this.grdOverview_LastLogon = new BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView();
            this.RowHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RowText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblOverviewLastLogon = new System.Windows.Forms.Label();
            this.lblOverviewToBeComfirmedwResults = new System.Windows.Forms.Label();
            this.lblOverviewIncomingTasks = new System.Windows.Forms.Label();
            this.grdOverview_OpenTaskResults = new BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView();
            this.colOverView_ToBeComfirmedResult_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverView_ToBeComfirmedResult_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverView_ToBeComfirmedResult_ExecutedOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverView_ToBeComfirmedResult_Guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdOverview_IncomingTasks = new BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView();
            this.colOverview_ToBeApprovedTask_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverview_ToBeApprovedTask_Priority = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverview_ToBeApprovedTask_Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverview_ToBeApprovedTask_PublishDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOverview_ToBeApprovedTask_Guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.plTaskResults = new System.Windows.Forms.Panel();
            this.ctrlResultList = new BELTARIA.Agent.Console.Controls.ResultListControl();
            this.plConfiguration = new System.Windows.Forms.Panel();
            this.btnConfig_ResetApprovals = new System.Windows.Forms.Button();
            this.lblConfigurationTitle = new System.Windows.Forms.Label();
            this.plConfig = new System.Windows.Forms.Panel();
            this.ucChannel = new BELTARIA.Agent.Console.Controls.Config.ChannelControl();
            this.ucApproval = new BELTARIA.Agent.Console.Controls.Config.ApprovalConfigControl();
            this.ucAccount = new BELTARIA.Agent.Console.Controls.Config.AccountControl();
            this.ucGeneral = new BELTARIA.Agent.Console.Controls.Config.GeneralControl();
            this.ucConnection = new BELTARIA.Agent.Console.Controls.Config.ConnectionControl();
            this.ucCompany = new BELTARIA.Agent.Console.Controls.Config.CompanyControl();
            this.btnConfigrationSave = new System.Windows.Forms.Button();
            this.lblConfigrationButtonStrip = new System.Windows.Forms.Label();
            this.plTasks = new System.Windows.Forms.Panel();
            this.ctrlTaskList = new BELTARIA.Agent.Console.Controls.TaskListControl();
            this.plFooter = new System.Windows.Forms.Panel();
            this.lbStatusBar = new System.Windows.Forms.Label();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.lblApplicationName = new System.Windows.Forms.Label();
            this.plTitle.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.sysMenu.SuspendLayout();
            this.plNavigator.SuspendLayout();
            this.plNavigatorArea.SuspendLayout();
            this.plMainArea.SuspendLayout();
            this.plOverview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_SystemStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_LastLogon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_OpenTaskResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_IncomingTasks)).BeginInit();
            this.plTaskResults.SuspendLayout();
            this.plConfiguration.SuspendLayout();
            this.plConfig.SuspendLayout();
            this.plTasks.SuspendLayout();
            this.plFooter.SuspendLayout();
            this.panelMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Controls.Add(this.lblApplicationName);
            resources.ApplyResources(this.plTitle, "plTitle");
            this.plTitle.Controls.SetChildIndex(this.lblApplicationName, 0);
            this.plTitle.Controls.SetChildIndex(this.lblClose, 0);
            this.plTitle.Controls.SetChildIndex(this.btnMinimize, 0);
            // 
            // lblClose
            // 
            resources.ApplyResources(this.lblClose, "lblClose");
            // 
            // btnMinimize
            // 
            resources.ApplyResources(this.btnMinimize, "btnMinimize");
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSystem,
            this.miTask,
            this.miView,
            this.miConfig,
            this.miHelp});
            this.menuStrip.MdiWindowListItem = this.windowsMenu;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.MenuActivate += new System.EventHandler(this.menuStrip_MenuActivate);
            // 
            // miSystem
            // 
            resources.ApplyResources(this.miSystem, "miSystem");
            this.miSystem.BackColor = System.Drawing.Color.Transparent;
            this.miSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSystemRetrieveTasks,
            this.miSystemUplodadResults,
            this.miSystemImport,
            this.toolStripSeparator3,
            this.miSystemExit});
            this.miSystem.ForeColor = System.Drawing.Color.Black;
            this.miSystem.Name = "miSystem";
            // 
            // miSystemRetrieveTasks
            // 
            resources.ApplyResources(this.miSystemRetrieveTasks, "miSystemRetrieveTasks");
            this.miSystemRetrieveTasks.BackColor = System.Drawing.Color.Transparent;
            this.miSystemRetrieveTasks.Name = "miSystemRetrieveTasks";
            this.miSystemRetrieveTasks.Tag = "System\\Retrieve";
            this.miSystemRetrieveTasks.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miSystemUplodadResults
            // 
            resources.ApplyResources(this.miSystemUplodadResults, "miSystemUplodadResults");
            this.miSystemUplodadResults.Name = "miSystemUplodadResults";
            this.miSystemUplodadResults.Tag = "System\\Upload";
            this.miSystemUplodadResults.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miSystemImport
            // 
            resources.ApplyResources(this.miSystemImport, "miSystemImport");
            this.miSystemImport.Name = "miSystemImport";
            this.miSystemImport.Tag = "System\\Import";
            this.miSystemImport.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miSystemExit
            // 
            resources.ApplyResources(this.miSystemExit, "miSystemExit");
            this.miSystemExit.Name = "miSystemExit";
            this.miSystemExit.Tag = "System\\Exit";
            this.miSystemExit.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miTask
            // 
            this.miTask.BackColor = System.Drawing.Color.Transparent;
            this.miTask.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTaskApprove,
            this.miTaskReject,
            this.toolStripSeparator6,
            this.miTaskConfigure,
            this.miTaskActivate,
            this.miTaskDeactivate,
            this.miTaskUninstall});
            this.miTask.ForeColor = System.Drawing.Color.Black;
            this.miTask.Name = "miTask";
            resources.ApplyResources(this.miTask, "miTask");
            // 
            // miTaskApprove
            // 
            resources.ApplyResources(this.miTaskApprove, "miTaskApprove");
            this.miTaskApprove.BackColor = System.Drawing.Color.Transparent;
            this.miTaskApprove.Name = "miTaskApprove";
            this.miTaskApprove.Tag = "TaskAction\\Approve";
            this.miTaskApprove.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miTaskReject
            // 
            resources.ApplyResources(this.miTaskReject, "miTaskReject");
            this.miTaskReject.Name = "miTaskReject";
            this.miTaskReject.Tag = "TaskAction\\Reject";
            this.miTaskReject.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.BackColor = System.Drawing.Color.DarkRed;
            this.toolStripSeparator6.ForeColor = System.Drawing.Color.Salmon;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miTaskConfigure
            // 
            this.miTaskConfigure.Name = "miTaskConfigure";
            resources.ApplyResources(this.miTaskConfigure, "miTaskConfigure");
            this.miTaskConfigure.Tag = "TaskAction\\Config";
            this.miTaskConfigure.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miTaskActivate
            // 
            this.miTaskActivate.Name = "miTaskActivate";
            resources.ApplyResources(this.miTaskActivate, "miTaskActivate");
            this.miTaskActivate.Tag = "TaskAction\\Activate";
            this.miTaskActivate.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miTaskDeactivate
            // 
            this.miTaskDeactivate.Name = "miTaskDeactivate";
            resources.ApplyResources(this.miTaskDeactivate, "miTaskDeactivate");
            this.miTaskDeactivate.Tag = "TaskAction\\Deactivate";
            this.miTaskDeactivate.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miTaskUninstall
            // 
            this.miTaskUninstall.Name = "miTaskUninstall";
            resources.ApplyResources(this.miTaskUninstall, "miTaskUninstall");
            this.miTaskUninstall.Tag = "TaskAction\\Uninstall";
            this.miTaskUninstall.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miView
            // 
            this.miView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miViewIncomingTasks,
            this.miViewActiveTasks,
            this.miViewInactiveTasks,
            this.miViewRejectedTasks,
            this.miViewUninstalledTasks,
            this.toolStripSeparator1,
            this.miViewAllResults,
            this.miViewToBeConfirmedResults,
            this.miViewOutbox,
            this.miViewRejectedResults,
            this.miViewUploadedResults});
            this.miView.ForeColor = System.Drawing.Color.Black;
            this.miView.Name = "miView";
            resources.ApplyResources(this.miView, "miView");
            // 
            // miViewIncomingTasks
            // 
            resources.ApplyResources(this.miViewIncomingTasks, "miViewIncomingTasks");
            this.miViewIncomingTasks.Name = "miViewIncomingTasks";
            this.miViewIncomingTasks.Tag = "View\\Tasks-Menu\\New";
            this.miViewIncomingTasks.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewActiveTasks
            // 
            resources.ApplyResources(this.miViewActiveTasks, "miViewActiveTasks");
            this.miViewActiveTasks.Name = "miViewActiveTasks";
            this.miViewActiveTasks.Tag = "View\\Tasks-Menu\\Active";
            this.miViewActiveTasks.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewInactiveTasks
            // 
            resources.ApplyResources(this.miViewInactiveTasks, "miViewInactiveTasks");
            this.miViewInactiveTasks.Name = "miViewInactiveTasks";
            this.miViewInactiveTasks.Tag = "View\\Tasks-Menu\\Inactive";
            this.miViewInactiveTasks.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewRejectedTasks
            // 
            resources.ApplyResources(this.miViewRejectedTasks, "miViewRejectedTasks");
            this.miViewRejectedTasks.Name = "miViewRejectedTasks";
            this.miViewRejectedTasks.Tag = "View\\Tasks-Menu\\Rejected";
            this.miViewRejectedTasks.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewUninstalledTasks
            // 
            resources.ApplyResources(this.miViewUninstalledTasks, "miViewUninstalledTasks");
            this.miViewUninstalledTasks.Name = "miViewUninstalledTasks";
            this.miViewUninstalledTasks.Tag = "View\\Tasks-Menu\\Uninstalled";
            this.miViewUninstalledTasks.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewAllResults
            // 
            resources.ApplyResources(this.miViewAllResults, "miViewAllResults");
            this.miViewAllResults.Name = "miViewAllResults";
            this.miViewAllResults.Tag = "View\\Results-Menu\\All";
            this.miViewAllResults.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewToBeConfirmedResults
            // 
            resources.ApplyResources(this.miViewToBeConfirmedResults, "miViewToBeConfirmedResults");
            this.miViewToBeConfirmedResults.Name = "miViewToBeConfirmedResults";
            this.miViewToBeConfirmedResults.Tag = "View\\Results-Menu\\ToBeConfirmed";
            this.miViewToBeConfirmedResults.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewOutbox
            // 
            resources.ApplyResources(this.miViewOutbox, "miViewOutbox");
            this.miViewOutbox.Name = "miViewOutbox";
            this.miViewOutbox.Tag = "View\\Results-Menu\\Outbox";
            this.miViewOutbox.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewRejectedResults
            // 
            resources.ApplyResources(this.miViewRejectedResults, "miViewRejectedResults");
            this.miViewRejectedResults.Name = "miViewRejectedResults";
            this.miViewRejectedResults.Tag = "View\\Results-Menu\\Rejected";
            this.miViewRejectedResults.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miViewUploadedResults
            // 
            resources.ApplyResources(this.miViewUploadedResults, "miViewUploadedResults");
            this.miViewUploadedResults.Name = "miViewUploadedResults";
            this.miViewUploadedResults.Tag = "View\\Results-Menu\\Uploaded";
            this.miViewUploadedResults.Click += new System.EventHandler(this.viewMenuItem_Click);
            // 
            // miConfig
            // 
            this.miConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConfigGeneral,
            this.miConfigAccounts,
            this.miConfigApproval,
            this.miConfigConnection,
            this.miConfigCompanies,
            this.miConfigChannels});
            this.miConfig.ForeColor = System.Drawing.Color.Black;
            this.miConfig.Name = "miConfig";
            resources.ApplyResources(this.miConfig, "miConfig");
            // 
            // miConfigGeneral
            // 
            resources.ApplyResources(this.miConfigGeneral, "miConfigGeneral");
            this.miConfigGeneral.Name = "miConfigGeneral";
            this.miConfigGeneral.Tag = "Configuration-Menu\\General";
            this.miConfigGeneral.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miConfigAccounts
            // 
            resources.ApplyResources(this.miConfigAccounts, "miConfigAccounts");
            this.miConfigAccounts.Name = "miConfigAccounts";
            this.miConfigAccounts.Tag = "Configuration-Menu\\Accounts";
            this.miConfigAccounts.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miConfigApproval
            // 
            resources.ApplyResources(this.miConfigApproval, "miConfigApproval");
            this.miConfigApproval.Name = "miConfigApproval";
            this.miConfigApproval.Tag = "Configuration-Menu\\Approvals";
            this.miConfigApproval.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miConfigConnection
            // 
            resources.ApplyResources(this.miConfigConnection, "miConfigConnection");
            this.miConfigConnection.Name = "miConfigConnection";
            this.miConfigConnection.Tag = "Configuration-Menu\\Connection";
            this.miConfigConnection.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miConfigCompanies
            // 
            resources.ApplyResources(this.miConfigCompanies, "miConfigCompanies");
            this.miConfigCompanies.Name = "miConfigCompanies";
            this.miConfigCompanies.Tag = "Configuration-Menu\\Companies";
            this.miConfigCompanies.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miConfigChannels
            // 
            resources.ApplyResources(this.miConfigChannels, "miConfigChannels");
            this.miConfigChannels.Name = "miConfigChannels";
            this.miConfigChannels.Tag = "Configuration-Menu\\Channels";
            this.miConfigChannels.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miHelpOnline,
            this.toolStripSeparator8,
            this.miHelpAbout});
            this.miHelp.ForeColor = System.Drawing.Color.Black;
            this.miHelp.Name = "miHelp";
            resources.ApplyResources(this.miHelp, "miHelp");
            // 
            // miHelpOnline
            // 
            resources.ApplyResources(this.miHelpOnline, "miHelpOnline");
            this.miHelpOnline.Name = "miHelpOnline";
            this.miHelpOnline.Tag = "Help\\Help";
            this.miHelpOnline.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // miHelpAbout
            // 
            resources.ApplyResources(this.miHelpAbout, "miHelpAbout");
            this.miHelpAbout.Name = "miHelpAbout";
            this.miHelpAbout.Tag = "Help\\About";
            this.miHelpAbout.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // windowsMenu
            // 
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWindowToolStripMenuItem,
            this.cascadeToolStripMenuItem,
            this.tileVerticalToolStripMenuItem,
            this.tileHorizontalToolStripMenuItem,
            this.closeAllToolStripMenuItem,
            this.arrangeIconsToolStripMenuItem});
            this.windowsMenu.ForeColor = System.Drawing.Color.Black;
            this.windowsMenu.Name = "windowsMenu";
            resources.ApplyResources(this.windowsMenu, "windowsMenu");
            // 
            // newWindowToolStripMenuItem
            // 
            this.newWindowToolStripMenuItem.Name = "newWindowToolStripMenuItem";
            resources.ApplyResources(this.newWindowToolStripMenuItem, "newWindowToolStripMenuItem");
            // 
            // cascadeToolStripMenuItem
            // 
            this.cascadeToolStripMenuItem.Name = "cascadeToolStripMenuItem";
            resources.ApplyResources(this.cascadeToolStripMenuItem, "cascadeToolStripMenuItem");
            // 
            // tileVerticalToolStripMenuItem
            // 
            this.tileVerticalToolStripMenuItem.Name = "tileVerticalToolStripMenuItem";
            resources.ApplyResources(this.tileVerticalToolStripMenuItem, "tileVerticalToolStripMenuItem");
            // 
            // tileHorizontalToolStripMenuItem
            // 
            this.tileHorizontalToolStripMenuItem.Name = "tileHorizontalToolStripMenuItem";
            resources.ApplyResources(this.tileHorizontalToolStripMenuItem, "tileHorizontalToolStripMenuItem");
            // 
            // closeAllToolStripMenuItem
            // 
            this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
            resources.ApplyResources(this.closeAllToolStripMenuItem, "closeAllToolStripMenuItem");
            // 
            // arrangeIconsToolStripMenuItem
            // 
            this.arrangeIconsToolStripMenuItem.Name = "arrangeIconsToolStripMenuItem";
            resources.ApplyResources(this.arrangeIconsToolStripMenuItem, "arrangeIconsToolStripMenuItem");
            // 
            // sysMenu
            // 
            this.sysMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmOpenConsole,
            this.cmHelp,
            this.cmLogout,
            this.cmExit});
            this.sysMenu.Name = "sysMenu";
            resources.ApplyResources(this.sysMenu, "sysMenu");
            // 
            // cmOpenConsole
            // 
            this.cmOpenConsole.Name = "cmOpenConsole";
            resources.ApplyResources(this.cmOpenConsole, "cmOpenConsole");
            this.cmOpenConsole.Tag = "System\\OpenConsole";
            this.cmOpenConsole.Click += new System.EventHandler(this.AppIcon_Click);
            // 
            // cmHelp
            // 
            this.cmHelp.Name = "cmHelp";
            resources.ApplyResources(this.cmHelp, "cmHelp");
            this.cmHelp.Tag = "Help\\Help";
            this.cmHelp.Click += new System.EventHandler(this.AppIcon_Click);
            // 
            // cmLogout
            // 
            this.cmLogout.Name = "cmLogout";
            resources.ApplyResources(this.cmLogout, "cmLogout");
            this.cmLogout.Tag = "System\\Logout";
            this.cmLogout.Click += new System.EventHandler(this.AppIcon_Click);
            // 
            // cmExit
            // 
            this.cmExit.Name = "cmExit";
            resources.ApplyResources(this.cmExit, "cmExit");
            this.cmExit.Tag = "System\\Exit";
            this.cmExit.Click += new System.EventHandler(this.AppIcon_Click);
            // 
            // sysNotifyIcon
            // 
            this.sysNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            resources.ApplyResources(this.sysNotifyIcon, "sysNotifyIcon");
            this.sysNotifyIcon.ContextMenuStrip = this.sysMenu;
            this.sysNotifyIcon.Click += new System.EventHandler(this.AppIcon_Click);
            this.sysNotifyIcon.DoubleClick += new System.EventHandler(this.sysNotifyIcon_DoubleClick);
            // 
            // plNavigator
            // 
            this.plNavigator.BackColor = System.Drawing.Color.Transparent;
            this.plNavigator.Controls.Add(this.plNavigatorArea);
            this.plNavigator.Controls.Add(this.btnOverview);
            this.plNavigator.Controls.Add(this.btnConfiguration);
            this.plNavigator.Controls.Add(this.btnTaskResults);
            this.plNavigator.Controls.Add(this.btnTasks);
            resources.ApplyResources(this.plNavigator, "plNavigator");
            this.plNavigator.Name = "plNavigator";
            // 
            // plNavigatorArea
            // 
            this.plNavigatorArea.Controls.Add(this.ctrlTaskNavigator);
            this.plNavigatorArea.Controls.Add(this.ctrlConfigNavigator);
            this.plNavigatorArea.Controls.Add(this.ctrlResultNavigator);
            resources.ApplyResources(this.plNavigatorArea, "plNavigatorArea");
            this.plNavigatorArea.Name = "plNavigatorArea";
            // 
            // ctrlTaskNavigator
            // 
            resources.ApplyResources(this.ctrlTaskNavigator, "ctrlTaskNavigator");
            this.ctrlTaskNavigator.BackColor = System.Drawing.Color.Transparent;
            this.ctrlTaskNavigator.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.ctrlTaskNavigator.Name = "ctrlTaskNavigator";
            // 
            // ctrlConfigNavigator
            // 
            resources.ApplyResources(this.ctrlConfigNavigator, "ctrlConfigNavigator");
            this.ctrlConfigNavigator.BackColor = System.Drawing.Color.Transparent;
            this.ctrlConfigNavigator.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.ctrlConfigNavigator.Name = "ctrlConfigNavigator";
            // 
            // ctrlResultNavigator
            // 
            resources.ApplyResources(this.ctrlResultNavigator, "ctrlResultNavigator");
            this.ctrlResultNavigator.BackColor = System.Drawing.Color.Transparent;
            this.ctrlResultNavigator.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.ctrlResultNavigator.Name = "ctrlResultNavigator";
            // 
            // btnOverview
            // 
            resources.ApplyResources(this.btnOverview, "btnOverview");
            this.btnOverview.BackColor = System.Drawing.Color.Transparent;
            this.btnOverview.FlatAppearance.BorderSize = 0;
            this.btnOverview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.btnOverview.ForeColor = System.Drawing.Color.Black;
            this.btnOverview.Name = "btnOverview";
            this.btnOverview.UseVisualStyleBackColor = false;
            this.btnOverview.Click += new System.EventHandler(this.btnOverview_Click);
            // 
            // btnConfiguration
            // 
            resources.ApplyResources(this.btnConfiguration, "btnConfiguration");
            this.btnConfiguration.BackColor = System.Drawing.Color.Transparent;
            this.btnConfiguration.FlatAppearance.BorderSize = 0;
            this.btnConfiguration.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.btnConfiguration.ForeColor = System.Drawing.Color.Black;
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.UseVisualStyleBackColor = false;
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnTaskResults
            // 
            resources.ApplyResources(this.btnTaskResults, "btnTaskResults");
            this.btnTaskResults.BackColor = System.Drawing.Color.Transparent;
            this.btnTaskResults.FlatAppearance.BorderSize = 0;
            this.btnTaskResults.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.btnTaskResults.ForeColor = System.Drawing.Color.Black;
            this.btnTaskResults.Name = "btnTaskResults";
            this.btnTaskResults.UseVisualStyleBackColor = false;
            this.btnTaskResults.Click += new System.EventHandler(this.btnTaskResults_Click);
            // 
            // btnTasks
            // 
            resources.ApplyResources(this.btnTasks, "btnTasks");
            this.btnTasks.BackColor = System.Drawing.Color.Transparent;
            this.btnTasks.FlatAppearance.BorderSize = 0;
            this.btnTasks.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
            this.btnTasks.ForeColor = System.Drawing.Color.Black;
            this.btnTasks.Name = "btnTasks";
            this.btnTasks.UseVisualStyleBackColor = false;
            this.btnTasks.Click += new System.EventHandler(this.btnTasks_Click);
            // 
            // plMainArea
            // 
            this.plMainArea.BackColor = System.Drawing.Color.Transparent;
            this.plMainArea.Controls.Add(this.plOverview);
            this.plMainArea.Controls.Add(this.plTaskResults);
            this.plMainArea.Controls.Add(this.plConfiguration);
            this.plMainArea.Controls.Add(this.plTasks);
            resources.ApplyResources(this.plMainArea, "plMainArea");
            this.plMainArea.Name = "plMainArea";
            // 
            // plOverview
            // 
            this.plOverview.Controls.Add(this.lblOverviewSystemStatus);
            this.plOverview.Controls.Add(this.grdOverview_SystemStatus);
            this.plOverview.Controls.Add(this.grdOverview_LastLogon);
            this.plOverview.Controls.Add(this.lblOverviewLastLogon);
            this.plOverview.Controls.Add(this.lblOverviewToBeComfirmedwResults);
            this.plOverview.Controls.Add(this.lblOverviewIncomingTasks);
            this.plOverview.Controls.Add(this.grdOverview_OpenTaskResults);
            this.plOverview.Controls.Add(this.grdOverview_IncomingTasks);
            resources.ApplyResources(this.plOverview, "plOverview");
            this.plOverview.Name = "plOverview";
            // 
            // lblOverviewSystemStatus
            // 
            resources.ApplyResources(this.lblOverviewSystemStatus, "lblOverviewSystemStatus");
            this.lblOverviewSystemStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblOverviewSystemStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.lblOverviewSystemStatus.Name = "lblOverviewSystemStatus";
            // 
            // grdOverview_SystemStatus
            // 
            this.grdOverview_SystemStatus.AllowUserToAddRows = false;
            this.grdOverview_SystemStatus.AllowUserToDeleteRows = false;
            this.grdOverview_SystemStatus.AllowUserToOrderColumns = true;
            this.grdOverview_SystemStatus.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_SystemStatus.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdOverview_SystemStatus.BackgroundColor = System.Drawing.Color.White;
            this.grdOverview_SystemStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdOverview_SystemStatus.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdOverview_SystemStatus.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_SystemStatus.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdOverview_SystemStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdOverview_SystemStatus.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOverview_SystemStatus_StatusImage,
            this.colOverview_SystemStatus_CompanyName,
            this.colOverview_SystemStatus_ReportDate});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdOverview_SystemStatus.DefaultCellStyle = dataGridViewCellStyle3;
            this.grdOverview_SystemStatus.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.grdOverview_SystemStatus, "grdOverview_SystemStatus");
            this.grdOverview_SystemStatus.MultiSelect = false;
            this.grdOverview_SystemStatus.Name = "grdOverview_SystemStatus";
            this.grdOverview_SystemStatus.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_SystemStatus.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.grdOverview_SystemStatus.RowHeadersVisible = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_SystemStatus.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.grdOverview_SystemStatus.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdOverview_SystemStatus.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(241)))), ((int)(((byte)(211)))));
            this.grdOverview_SystemStatus.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdOverview_SystemStatus.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdOverview_SystemStatus_CellFormatting);
            this.grdOverview_SystemStatus.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdOverview_SystemStatus_CellContentClick);
            this.grdOverview_SystemStatus.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdOverview_SystemStatus_CellDoubleClick);
            // 
            // colOverview_SystemStatus_StatusImage
            // 
            this.colOverview_SystemStatus_StatusImage.DataPropertyName = "StatusImage";
            resources.ApplyResources(this.colOverview_SystemStatus_StatusImage, "colOverview_SystemStatus_StatusImage");
            this.colOverview_SystemStatus_StatusImage.Name = "colOverview_SystemStatus_StatusImage";
            this.colOverview_SystemStatus_StatusImage.ReadOnly = true;
            this.colOverview_SystemStatus_StatusImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colOverview_SystemStatus_CompanyName
            // 
            this.colOverview_SystemStatus_CompanyName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOverview_SystemStatus_CompanyName.DataPropertyName = "DbName";
            resources.ApplyResources(this.colOverview_SystemStatus_CompanyName, "colOverview_SystemStatus_CompanyName");
            this.colOverview_SystemStatus_CompanyName.Name = "colOverview_SystemStatus_CompanyName";
            this.colOverview_SystemStatus_CompanyName.ReadOnly = true;
            this.colOverview_SystemStatus_CompanyName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverview_SystemStatus_ReportDate
            // 
            this.colOverview_SystemStatus_ReportDate.DataPropertyName = "ReportDate";
            resources.ApplyResources(this.colOverview_SystemStatus_ReportDate, "colOverview_SystemStatus_ReportDate");
            this.colOverview_SystemStatus_ReportDate.Name = "colOverview_SystemStatus_ReportDate";
            this.colOverview_SystemStatus_ReportDate.ReadOnly = true;
            this.colOverview_SystemStatus_ReportDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colOverview_SystemStatus_ReportDate.TrackVisitedState = false;
            // 
            // grdOverview_LastLogon
            // 
            this.grdOverview_LastLogon.AllowUserToAddRows = false;
            this.grdOverview_LastLogon.AllowUserToDeleteRows = false;
            this.grdOverview_LastLogon.AllowUserToOrderColumns = true;
            this.grdOverview_LastLogon.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_LastLogon.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.grdOverview_LastLogon.BackgroundColor = System.Drawing.Color.White;
            this.grdOverview_LastLogon.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdOverview_LastLogon.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdOverview_LastLogon.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_LastLogon.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.grdOverview_LastLogon.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdOverview_LastLogon.ColumnHeadersVisible = false;
            this.grdOverview_LastLogon.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RowHeader,
            this.RowText});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdOverview_LastLogon.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.grdOverview_LastLogon, "grdOverview_LastLogon");
            this.grdOverview_LastLogon.EnableHeadersVisualStyles = false;
            this.grdOverview_LastLogon.MultiSelect = false;
            this.grdOverview_LastLogon.Name = "grdOverview_LastLogon";
            this.grdOverview_LastLogon.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_LastLogon.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.grdOverview_LastLogon.RowHeadersVisible = false;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_LastLogon.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.grdOverview_LastLogon.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdOverview_LastLogon.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(241)))), ((int)(((byte)(211)))));
            this.grdOverview_LastLogon.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // RowHeader
            // 
            this.RowHeader.DataPropertyName = "RowHeader";
            resources.ApplyResources(this.RowHeader, "RowHeader");
            this.RowHeader.Name = "RowHeader";
            this.RowHeader.ReadOnly = true;
            // 
            // RowText
            // 
            this.RowText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RowText.DataPropertyName = "RowText";
            resources.ApplyResources(this.RowText, "RowText");
            this.RowText.Name = "RowText";
            this.RowText.ReadOnly = true;
            // 
            // lblOverviewLastLogon
            // 
            resources.ApplyResources(this.lblOverviewLastLogon, "lblOverviewLastLogon");
            this.lblOverviewLastLogon.BackColor = System.Drawing.Color.Transparent;
            this.lblOverviewLastLogon.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.lblOverviewLastLogon.Name = "lblOverviewLastLogon";
            // 
            // lblOverviewToBeComfirmedwResults
            // 
            resources.ApplyResources(this.lblOverviewToBeComfirmedwResults, "lblOverviewToBeComfirmedwResults");
            this.lblOverviewToBeComfirmedwResults.BackColor = System.Drawing.Color.Transparent;
            this.lblOverviewToBeComfirmedwResults.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.lblOverviewToBeComfirmedwResults.Name = "lblOverviewToBeComfirmedwResults";
            // 
            // lblOverviewIncomingTasks
            // 
            resources.ApplyResources(this.lblOverviewIncomingTasks, "lblOverviewIncomingTasks");
            this.lblOverviewIncomingTasks.BackColor = System.Drawing.Color.Transparent;
            this.lblOverviewIncomingTasks.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.lblOverviewIncomingTasks.Name = "lblOverviewIncomingTasks";
            // 
            // grdOverview_OpenTaskResults
            // 
            this.grdOverview_OpenTaskResults.AllowUserToAddRows = false;
            this.grdOverview_OpenTaskResults.AllowUserToDeleteRows = false;
            this.grdOverview_OpenTaskResults.AllowUserToOrderColumns = true;
            this.grdOverview_OpenTaskResults.AllowUserToResizeRows = false;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_OpenTaskResults.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            this.grdOverview_OpenTaskResults.BackgroundColor = System.Drawing.Color.White;
            this.grdOverview_OpenTaskResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdOverview_OpenTaskResults.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdOverview_OpenTaskResults.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(230)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.grdOverview_OpenTaskResults.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.grdOverview_OpenTaskResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdOverview_OpenTaskResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOverView_ToBeComfirmedResult_Name,
            this.colOverView_ToBeComfirmedResult_Status,
            this.colOverView_ToBeComfirmedResult_ExecutedOn,
            this.colOverView_ToBeComfirmedResult_Guid});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdOverview_OpenTaskResults.DefaultCellStyle = dataGridViewCellStyle13;
            this.grdOverview_OpenTaskResults.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.grdOverview_OpenTaskResults, "grdOverview_OpenTaskResults");
            this.grdOverview_OpenTaskResults.MultiSelect = false;
            this.grdOverview_OpenTaskResults.Name = "grdOverview_OpenTaskResults";
            this.grdOverview_OpenTaskResults.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_OpenTaskResults.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            this.grdOverview_OpenTaskResults.RowHeadersVisible = false;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.MistyRose;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_OpenTaskResults.RowsDefaultCellStyle = dataGridViewCellStyle15;
            this.grdOverview_OpenTaskResults.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdOverview_OpenTaskResults.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(241)))), ((int)(((byte)(211)))));
            this.grdOverview_OpenTaskResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdOverview_OpenTaskResults.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridOpenResults_CellDoubleClick);
            this.grdOverview_OpenTaskResults.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridOpenResults_CellFormatting);
            this.grdOverview_OpenTaskResults.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridOpenResults_CellClick);
            // 
            // colOverView_ToBeComfirmedResult_Name
            // 
            this.colOverView_ToBeComfirmedResult_Name.DataPropertyName = "Name";
            resources.ApplyResources(this.colOverView_ToBeComfirmedResult_Name, "colOverView_ToBeComfirmedResult_Name");
            this.colOverView_ToBeComfirmedResult_Name.Name = "colOverView_ToBeComfirmedResult_Name";
            this.colOverView_ToBeComfirmedResult_Name.ReadOnly = true;
            this.colOverView_ToBeComfirmedResult_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverView_ToBeComfirmedResult_Status
            // 
            this.colOverView_ToBeComfirmedResult_Status.DataPropertyName = "Status";
            resources.ApplyResources(this.colOverView_ToBeComfirmedResult_Status, "colOverView_ToBeComfirmedResult_Status");
            this.colOverView_ToBeComfirmedResult_Status.Name = "colOverView_ToBeComfirmedResult_Status";
            this.colOverView_ToBeComfirmedResult_Status.ReadOnly = true;
            this.colOverView_ToBeComfirmedResult_Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverView_ToBeComfirmedResult_ExecutedOn
            // 
            this.colOverView_ToBeComfirmedResult_ExecutedOn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOverView_ToBeComfirmedResult_ExecutedOn.DataPropertyName = "CreateTime";
            resources.ApplyResources(this.colOverView_ToBeComfirmedResult_ExecutedOn, "colOverView_ToBeComfirmedResult_ExecutedOn");
            this.colOverView_ToBeComfirmedResult_ExecutedOn.Name = "colOverView_ToBeComfirmedResult_ExecutedOn";
            this.colOverView_ToBeComfirmedResult_ExecutedOn.ReadOnly = true;
            this.colOverView_ToBeComfirmedResult_ExecutedOn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverView_ToBeComfirmedResult_Guid
            // 
            this.colOverView_ToBeComfirmedResult_Guid.DataPropertyName = "ID";
            resources.ApplyResources(this.colOverView_ToBeComfirmedResult_Guid, "colOverView_ToBeComfirmedResult_Guid");
            this.colOverView_ToBeComfirmedResult_Guid.Name = "colOverView_ToBeComfirmedResult_Guid";
            // 
            // grdOverview_IncomingTasks
            // 
            this.grdOverview_IncomingTasks.AllowUserToAddRows = false;
            this.grdOverview_IncomingTasks.AllowUserToDeleteRows = false;
            this.grdOverview_IncomingTasks.AllowUserToOrderColumns = true;
            this.grdOverview_IncomingTasks.AllowUserToResizeRows = false;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle16.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_IncomingTasks.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle16;
            this.grdOverview_IncomingTasks.BackgroundColor = System.Drawing.Color.White;
            this.grdOverview_IncomingTasks.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdOverview_IncomingTasks.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdOverview_IncomingTasks.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_IncomingTasks.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle17;
            this.grdOverview_IncomingTasks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdOverview_IncomingTasks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOverview_ToBeApprovedTask_Name,
            this.colOverview_ToBeApprovedTask_Priority,
            this.colOverview_ToBeApprovedTask_Version,
            this.colOverview_ToBeApprovedTask_PublishDate,
            this.colOverview_ToBeApprovedTask_Guid});
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle18.ForeColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdOverview_IncomingTasks.DefaultCellStyle = dataGridViewCellStyle18;
            this.grdOverview_IncomingTasks.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.grdOverview_IncomingTasks, "grdOverview_IncomingTasks");
            this.grdOverview_IncomingTasks.MultiSelect = false;
            this.grdOverview_IncomingTasks.Name = "grdOverview_IncomingTasks";
            this.grdOverview_IncomingTasks.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle19.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdOverview_IncomingTasks.RowHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.grdOverview_IncomingTasks.RowHeadersVisible = false;
            dataGridViewCellStyle20.BackColor = System.Drawing.Color.Maroon;
            dataGridViewCellStyle20.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(245)))), ((int)(((byte)(172)))));
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.Color.Black;
            this.grdOverview_IncomingTasks.RowsDefaultCellStyle = dataGridViewCellStyle20;
            this.grdOverview_IncomingTasks.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdOverview_IncomingTasks.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(241)))), ((int)(((byte)(211)))));
            this.grdOverview_IncomingTasks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdOverview_IncomingTasks.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridIncomingTasks_CellDoubleClick);
            this.grdOverview_IncomingTasks.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridIncomingTasks_CellFormatting);
            this.grdOverview_IncomingTasks.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridIncomingTasks_CellContentClick);
            // 
            // colOverview_ToBeApprovedTask_Name
            // 
            this.colOverview_ToBeApprovedTask_Name.DataPropertyName = "Name";
            resources.ApplyResources(this.colOverview_ToBeApprovedTask_Name, "colOverview_ToBeApprovedTask_Name");
            this.colOverview_ToBeApprovedTask_Name.Name = "colOverview_ToBeApprovedTask_Name";
            this.colOverview_ToBeApprovedTask_Name.ReadOnly = true;
            this.colOverview_ToBeApprovedTask_Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverview_ToBeApprovedTask_Priority
            // 
            this.colOverview_ToBeApprovedTask_Priority.DataPropertyName = "Priority";
            resources.ApplyResources(this.colOverview_ToBeApprovedTask_Priority, "colOverview_ToBeApprovedTask_Priority");
            this.colOverview_ToBeApprovedTask_Priority.Name = "colOverview_ToBeApprovedTask_Priority";
            this.colOverview_ToBeApprovedTask_Priority.ReadOnly = true;
            this.colOverview_ToBeApprovedTask_Priority.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverview_ToBeApprovedTask_Version
            // 
            this.colOverview_ToBeApprovedTask_Version.DataPropertyName = "Version";
            resources.ApplyResources(this.colOverview_ToBeApprovedTask_Version, "colOverview_ToBeApprovedTask_Version");
            this.colOverview_ToBeApprovedTask_Version.Name = "colOverview_ToBeApprovedTask_Version";
            this.colOverview_ToBeApprovedTask_Version.ReadOnly = true;
            this.colOverview_ToBeApprovedTask_Version.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverview_ToBeApprovedTask_PublishDate
            // 
            this.colOverview_ToBeApprovedTask_PublishDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOverview_ToBeApprovedTask_PublishDate.DataPropertyName = "PublishDate";
            resources.ApplyResources(this.colOverview_ToBeApprovedTask_PublishDate, "colOverview_ToBeApprovedTask_PublishDate");
            this.colOverview_ToBeApprovedTask_PublishDate.Name = "colOverview_ToBeApprovedTask_PublishDate";
            this.colOverview_ToBeApprovedTask_PublishDate.ReadOnly = true;
            this.colOverview_ToBeApprovedTask_PublishDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOverview_ToBeApprovedTask_Guid
            // 
            this.colOverview_ToBeApprovedTask_Guid.DataPropertyName = "GUID";
            resources.ApplyResources(this.colOverview_ToBeApprovedTask_Guid, "colOverview_ToBeApprovedTask_Guid");
            this.colOverview_ToBeApprovedTask_Guid.Name = "colOverview_ToBeApprovedTask_Guid";
            // 
            // plTaskResults
            // 
            this.plTaskResults.Controls.Add(this.ctrlResultList);
            resources.ApplyResources(this.plTaskResults, "plTaskResults");
            this.plTaskResults.Name = "plTaskResults";
            // 
            // ctrlResultList
            // 
            resources.ApplyResources(this.ctrlResultList, "ctrlResultList");
            this.ctrlResultList.BackColor = System.Drawing.Color.Transparent;
            this.ctrlResultList.Name = "ctrlResultList";
            this.ctrlResultList.OnCountRefreshed += new System.EventHandler(this.ctrlResultList_OnCountRefreshed);
            this.ctrlResultList.OnHandlerRefreshed += new System.EventHandler(this.ctrlResultList_OnHandlerRefreshed);
            // 
            // plConfiguration
            // 
            this.plConfiguration.Controls.Add(this.btnConfig_ResetApprovals);
            this.plConfiguration.Controls.Add(this.lblConfigurationTitle);
            this.plConfiguration.Controls.Add(this.plConfig);
            this.plConfiguration.Controls.Add(this.btnConfigrationSave);
            this.plConfiguration.Controls.Add(this.lblConfigrationButtonStrip);
            resources.ApplyResources(this.plConfiguration, "plConfiguration");
            this.plConfiguration.ForeColor = System.Drawing.Color.Black;
            this.plConfiguration.Name = "plConfiguration";
            // 
            // btnConfig_ResetApprovals
            // 
            this.btnConfig_ResetApprovals.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(136)))));
            resources.ApplyResources(this.btnConfig_ResetApprovals, "btnConfig_ResetApprovals");
            this.btnConfig_ResetApprovals.Name = "btnConfig_ResetApprovals";
            this.btnConfig_ResetApprovals.UseVisualStyleBackColor = false;
            this.btnConfig_ResetApprovals.Click += new System.EventHandler(this.btnConfig_ResetApprovals_Click);
            // 
            // lblConfigurationTitle
            // 
            resources.ApplyResources(this.lblConfigurationTitle, "lblConfigurationTitle");
            this.lblConfigurationTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.lblConfigurationTitle.Name = "lblConfigurationTitle";
            // 
            // plConfig
            // 
            resources.ApplyResources(this.plConfig, "plConfig");
            this.plConfig.BackColor = System.Drawing.Color.Transparent;
            this.plConfig.Controls.Add(this.ucChannel);
            this.plConfig.Controls.Add(this.ucApproval);
            this.plConfig.Controls.Add(this.ucAccount);
            this.plConfig.Controls.Add(this.ucGeneral);
            this.plConfig.Controls.Add(this.ucConnection);
            this.plConfig.Controls.Add(this.ucCompany);
            this.plConfig.Name = "plConfig";
            // 
            // ucChannel
            // 
            resources.ApplyResources(this.ucChannel, "ucChannel");
            this.ucChannel.BackColor = System.Drawing.Color.Transparent;
            this.ucChannel.Name = "ucChannel";
            // 
            // ucApproval
            // 
            resources.ApplyResources(this.ucApproval, "ucApproval");
            this.ucApproval.BackColor = System.Drawing.Color.Transparent;
            this.ucApproval.Name = "ucApproval";
            // 
            // ucAccount
            // 
            resources.ApplyResources(this.ucAccount, "ucAccount");
            this.ucAccount.BackColor = System.Drawing.Color.Transparent;
            this.ucAccount.Name = "ucAccount";
            // 
            // ucGeneral
            // 
            resources.ApplyResources(this.ucGeneral, "ucGeneral");
            this.ucGeneral.BackColor = System.Drawing.Color.Transparent;
            this.ucGeneral.Name = "ucGeneral";
            // 
            // ucConnection
            // 
            resources.ApplyResources(this.ucConnection, "ucConnection");
            this.ucConnection.BackColor = System.Drawing.Color.Transparent;
            this.ucConnection.Name = "ucConnection";
            this.ucConnection.DbConnectionRefreshed += new System.EventHandler(this.ucConnection_DbConnectionRefreshed);
            // 
            // ucCompany
            // 
            resources.ApplyResources(this.ucCompany, "ucCompany");
            this.ucCompany.BackColor = System.Drawing.Color.Transparent;
            this.ucCompany.Name = "ucCompany";
            // 
            // btnConfigrationSave
            // 
            this.btnConfigrationSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(136)))));
            resources.ApplyResources(this.btnConfigrationSave, "btnConfigrationSave");
            this.btnConfigrationSave.Name = "btnConfigrationSave";
            this.btnConfigrationSave.UseVisualStyleBackColor = false;
            this.btnConfigrationSave.Click += new System.EventHandler(this.btnConfigrationSave_Click);
            // 
            // lblConfigrationButtonStrip
            // 
            this.lblConfigrationButtonStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(172)))), ((int)(((byte)(216)))));
            resources.ApplyResources(this.lblConfigrationButtonStrip, "lblConfigrationButtonStrip");
            this.lblConfigrationButtonStrip.Name = "lblConfigrationButtonStrip";
            // 
            // plTasks
            // 
            this.plTasks.Controls.Add(this.ctrlTaskList);
            resources.ApplyResources(this.plTasks, "plTasks");
            this.plTasks.Name = "plTasks";
            // 
            // ctrlTaskList
            // 
            resources.ApplyResources(this.ctrlTaskList, "ctrlTaskList");
            this.ctrlTaskList.BackColor = System.Drawing.Color.Transparent;
            this.ctrlTaskList.Name = "ctrlTaskList";
            this.ctrlTaskList.OnCountRefreshed += new System.EventHandler(this.ctrlTaskList_OnCountRefreshed);
            this.ctrlTaskList.OnHandlerRefreshed += new System.EventHandler(this.ctrlTaskList_OnHandlerRefreshed);
            // 
            // plFooter
            // 
            this.plFooter.BackColor = System.Drawing.Color.Transparent;
            this.plFooter.Controls.Add(this.lbStatusBar);
            resources.ApplyResources(this.plFooter, "plFooter");
            this.plFooter.Name = "plFooter";
            // 
            // lbStatusBar
            // 
            resources.ApplyResources(this.lbStatusBar, "lbStatusBar");
            this.lbStatusBar.ForeColor = System.Drawing.Color.Black;
            this.lbStatusBar.Name = "lbStatusBar";
            // 
            // panelMenu
            // 
            this.panelMenu.BackColor = System.Drawing.Color.Transparent;
            this.panelMenu.Controls.Add(this.menuStrip);
            resources.ApplyResources(this.panelMenu, "panelMenu");
            this.panelMenu.Name = "panelMenu";
            // 
            // lblApplicationName
            // 
            resources.ApplyResources(this.lblApplicationName, "lblApplicationName");
            this.lblApplicationName.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblApplicationName.Name = "lblApplicationName";
            // 
            // $this
            //            
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.BackgroundImage = global::BELTARIA.Agent.Console.Properties.Resources.MainConsole;
            this.Controls.Add(this.plMainArea);
            this.Controls.Add(this.panelMenu);
            this.Controls.Add(this.plFooter);
            this.Controls.Add(this.plNavigator);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainConsole";
            this.ShowMinimizeBox = true;
            this.Load += new System.EventHandler(this.MainConsole_Load);
            this.Shown += new System.EventHandler(this.MainConsole_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainConsole_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainConsole_FormClosing);
            this.Controls.SetChildIndex(this.plNavigator, 0);
            this.Controls.SetChildIndex(this.plFooter, 0);
            this.Controls.SetChildIndex(this.panelMenu, 0);
            this.Controls.SetChildIndex(this.plMainArea, 0);
            this.Controls.SetChildIndex(this.plTitle, 0);
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.sysMenu.ResumeLayout(false);
            this.plNavigator.ResumeLayout(false);
            this.plNavigatorArea.ResumeLayout(false);
            this.plNavigatorArea.PerformLayout();
            this.plMainArea.ResumeLayout(false);
            this.plOverview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_SystemStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_LastLogon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_OpenTaskResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdOverview_IncomingTasks)).EndInit();
            this.plTaskResults.ResumeLayout(false);
            this.plConfiguration.ResumeLayout(false);
            this.plConfiguration.PerformLayout();
            this.plConfig.ResumeLayout(false);
            this.plConfig.PerformLayout();
            this.plTasks.ResumeLayout(false);
            this.plTasks.PerformLayout();
            this.plFooter.ResumeLayout(false);
            this.plFooter.PerformLayout();
            this.panelMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The handler owned by the task list control, exposed so that other forms and the
        /// navigator logic work on the same task data the task page shows.
        /// </summary>
        internal TaskHandler TaskHandler
        {
            get
            {
                return ctrlTaskList.TaskHandler;
            }
        }

        /// <summary>
        /// The result handler owned by the result list control. It is shared in the same way as
        /// TaskHandler.
        /// </summary>
        internal ResultHandler ResultHandler
        {
            get
            {
                return ctrlResultList.ResultHandler;
            }
        }
        #endregion

        #region IReload

        /// <summary>
        /// Reloads the base form and then every navigator, list and configuration child control. A
        /// nested control is refreshed only if it appears in this list.
        /// </summary>
        public override void Reload()
        {
            base.Reload();

            // The navigators and lists are reloaded before the six configuration controls. None of
            // these calls depends on another's result here.
            ctrlConfigNavigator.Reload();
            ctrlResultList.Reload();
            ctrlResultNavigator.Reload();
            ctrlTaskList.Reload();
            ctrlTaskNavigator.Reload();

            ucAccount.Reload();
            ucApproval.Reload();
            ucChannel.Reload();
            ucCompany.Reload();
            ucConnection.Reload();
            ucGeneral.Reload();
        }

        #endregion

        #region Constructor and Factory
        /// <summary>
        /// Builds the designer layout, then sets up the runtime wiring. The Task menu items are
        /// stored in RSPUIHelper.ActionMenuItems under action keys so that code elsewhere can reach
        /// them by key. The overview grids get their common style, a fixed size of 864 by 590
        /// overrides the designer size, and the four overview handlers are created and subscribed.
        /// </summary>
        private MainConsole()
        {
            InitializeComponent();

            SetMovable(lblApplicationName);

            //Init Action menus
            RSPUIHelper.ActionMenuItems["Action-Approve"] = miTaskApprove;
            RSPUIHelper.ActionMenuItems["Action-Reject"] = miTaskReject;
            RSPUIHelper.ActionMenuItems["Action-Activate"] = miTaskActivate;
            RSPUIHelper.ActionMenuItems["Action-Inactivate"] = miTaskDeactivate;
            RSPUIHelper.ActionMenuItems["Action-Uninstall"] = miTaskUninstall;
            RSPUIHelper.ActionMenuItems["Action-Edit"] = miTaskConfigure;

            //Init style of datagrids
            grdOverview_OpenTaskResults.AdjustDatagridStyle();
            grdOverview_IncomingTasks.AdjustDatagridStyle();
            grdOverview_LastLogon.AdjustDatagridStyle();
            grdOverview_SystemStatus.AdjustDatagridStyle();

            //Init Main Screen Size
            this.Size = new Size(864, 590);

            //Init Overview Handlers
            incomingTasksHandler = new IncomingTasksHandler();
            // Each subscription routes a handler's refreshed data to its grid. A handler with no
            // subscription would refresh without updating the screen.
            incomingTasksHandler.OnRefreshed += new HandlerDataRefreshDelegate(incomingTasksHandler_OnRefreshed);

            openResultsHandler = new OpenResultsHandler();
            openResultsHandler.OnRefreshed += new HandlerDataRefreshDelegate(openResultsHandler_OnRefreshed);

            lastLogonHandler = new LastLogonHandler();
            lastLogonHandler.OnRefreshed += new HandlerDataRefreshDelegate(lastLogonHandler_OnRefreshed);

            // The system status grid is fed by a HealingTasksHandler, and the double-click healing
            // wizard later refreshes this same handler.
            systemStatusHandler = new HealingTasksHandler();
            systemStatusHandler.OnRefreshed += new HandlerDataRefreshDelegate(systemStatusHandler_OnRefreshed);
        }

        /// <summary>
        /// base.OnLoad raises the Load event, so MainConsole_Load (the database check and the first
        /// data refresh) has already run before the localized texts below are assigned. Every
        /// caption, header and menu text is then replaced with its GeneralResources string.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The configuration title is set from the initial tab, which is General unless
            // SelectTab has already run.
            lblConfigurationTitle.Text = FormatConfigType(curConfigTabType);
            lblOverviewLastLogon.Text = GeneralResources.Overview_Lable_LastLogon;
            lblOverviewSystemStatus.Text = GeneralResources.Overview_Lable_SystemStatus;

            //Task columns
            colOverview_ToBeApprovedTask_Name.HeaderText = GeneralResources.Task_Column_Name;
            colOverview_ToBeApprovedTask_Priority.HeaderText = GeneralResources.Task_Column_Priority;
            colOverview_ToBeApprovedTask_Version.HeaderText = GeneralResources.Task_Column_Version;
            colOverview_ToBeApprovedTask_PublishDate.HeaderText = GeneralResources.Task_Column_PublicationDate;

            //Result columns
            colOverView_ToBeComfirmedResult_Name.HeaderText = GeneralResources.Result_Column_Name;
            colOverView_ToBeComfirmedResult_Status.HeaderText = GeneralResources.Result_Column_Status;
            colOverView_ToBeComfirmedResult_ExecutedOn.HeaderText = GeneralResources.Result_Column_CreateTime;

            //Company columns
            colOverview_SystemStatus_CompanyName.HeaderText = GeneralResources.Company_Column_DbName;
            colOverview_SystemStatus_ReportDate.HeaderText = GeneralResources.Company_Column_ReportDate;

            //Buttons
            btnConfig_ResetApprovals.Text = GeneralResources.Button_ResetToDefault;
            btnConfigrationSave.Text = GeneralResources.Button_Save;
            btnOverview.Text = GeneralResources.Button_Overview;
            btnTasks.Text = GeneralResources.Button_Tasks;
            btnTaskResults.Text = GeneralResources.Button_Results;
            btnConfiguration.Text = GeneralResources.Button_Config;

            //Main Menu
            miSystem.Text = GeneralResources.Main_Menu_System;
            miSystemRetrieveTasks.Text = GeneralResources.Main_Menu_SystemRetrieveTasks;
            miSystemUplodadResults.Text = GeneralResources.Main_Menu_SystemUploadResults;
            miSystemImport.Text = GeneralResources.Main_Menu_SystemImport;
            miSystemExit.Text = GeneralResources.Main_Menu_SystemExit;

            miTask.Text = GeneralResources.Main_Menu_Task;
            miTaskActivate.Text = GeneralResources.Main_Menu_TaskActivate;
            miTaskApprove.Text = GeneralResources.Main_Menu_TaskApprove;
            miTaskConfigure.Text = GeneralResources.Main_Menu_TaskConfig;
            miTaskDeactivate.Text = GeneralResources.Main_Menu_TaskDeactivate;
            miTaskReject.Text = GeneralResources.Main_Menu_TaskReject;
            miTaskUninstall.Text = GeneralResources.Main_Menu_TaskUninstall;

            miView.Text = GeneralResources.Main_Menu_View;
            miViewActiveTasks.Text = GeneralResources.Main_Menu_ViewActiveTasks;
            miViewInactiveTasks.Text = GeneralResources.Main_Menu_ViewInactiveTasks;
            miViewIncomingTasks.Text = GeneralResources.Main_Menu_ViewIncomingTasks;
            miViewUninstalledTasks.Text = GeneralResources.Main_Menu_ViewUninstalledTasks;

            miViewAllResults.Text = GeneralResources.Main_Menu_ViewAllResults;
            miViewOutbox.Text = GeneralResources.Main_Menu_ViewOutbox;
            miViewRejectedResults.Text = GeneralResources.Main_Menu_ViewRejectedResults;
            miViewRejectedTasks.Text = GeneralResources.Main_Menu_ViewRejectedTasks;
            miViewToBeConfirmedResults.Text = GeneralResources.Main_Menu_ViewTBCResults;
            miViewUploadedResults.Text = GeneralResources.Main_Menu_ViewUploadedResults;

            miConfig.Text = GeneralResources.Main_Menu_Config;
            miConfigAccounts.Text = GeneralResources.Main_Menu_ConfigAccounts;
            miConfigApproval.Text = GeneralResources.Main_Menu_ConfigApprovals;
            miConfigCompanies.Text = GeneralResources.Main_Menu_ConfigCompanies;
            miConfigConnection.Text = GeneralResources.Main_Menu_ConfigConnection;
            miConfigGeneral.Text = GeneralResources.Main_Menu_ConfigGeneral;
            miConfigChannels.Text = GeneralResources.Main_Menu_ConfigChannels;

            miHelp.Text = GeneralResources.Main_Menu_Help;
            miHelpAbout.Text = GeneralResources.Main_Menu_HelpAbout;
            miHelpOnline.Text = GeneralResources.Main_Menu_HelpOnline;

            //Context Menu
            cmExit.Text = GeneralResources.Main_ContextMenu_Exit;
            cmHelp.Text = GeneralResources.Main_ContextMenu_Help;
            cmLogout.Text = GeneralResources.Main_ContextMenu_Logout;
            cmOpenConsole.Text = GeneralResources.Main_ContextMenu_OpenConsole;
        }

        #endregion

        #region Overview Handlers
        /// <summary>
        /// Binds the system status handler's data to its grid. No header label is updated for this
        /// grid.
        /// </summary>
        private void systemStatusHandler_OnRefreshed(AbstractHandler handler)
        {
            UpdateGridData(grdOverview_SystemStatus, handler.DisplayData);
        }

        private void lastLogonHandler_OnRefreshed(AbstractHandler handler)
        {
            UpdateGridData(grdOverview_LastLogon, handler.DisplayData);
        }

        /// <summary>
        /// Updates the label first, because the handler's HeaderText is used for the
        /// to-be-confirmed results caption, then binds the grid.
        /// </summary>
        private void openResultsHandler_OnRefreshed(AbstractHandler handler)
        {
            UpdateControlText(lblOverviewToBeComfirmedwResults, handler.HeaderText);
            UpdateGridData(grdOverview_OpenTaskResults, handler.DisplayData);
        }

        private void incomingTasksHandler_OnRefreshed(AbstractHandler handler)
        {
            UpdateControlText(lblOverviewIncomingTasks, handler.HeaderText);
            UpdateGridData(grdOverview_IncomingTasks, handler.DisplayData);
        }

        /// <summary>
        /// Whenever the task list's handler refreshes, the overview's incoming-tasks handler is
        /// refreshed too, so both views show the same task set.
        /// </summary>
        private void ctrlTaskList_OnHandlerRefreshed(object sender, EventArgs e)
        {
            incomingTasksHandler.Refresh();
        }

        /// <summary>
        /// Pushes the task handler's current Count to the task navigator.
        /// </summary>
        private void ctrlTaskList_OnCountRefreshed(object sender, EventArgs e)
        {
            ctrlTaskNavigator.RefreshCount(this.TaskHandler.Count);
        }

        private void ctrlResultList_OnHandlerRefreshed(object sender, EventArgs e)
        {
            openResultsHandler.Refresh();
        }

        private void ctrlResultList_OnCountRefreshed(object sender, EventArgs e)
        {
            ctrlResultNavigator.RefreshCount(this.ResultHandler.Count);
        }

        #endregion

        #region Display Helper Methods

        /// <summary>
        /// Null-tolerant setter. A null control is skipped silently.
        /// </summary>
        private void UpdateControlText(Control control, string text)
        {
            if (control != null)
            {
                control.Text = text;
            }
        }

        /// <summary>
        /// Null-tolerant checkbox setter. No code shown here calls it.
        /// </summary>
        private void UpdateCheckboxValue(CheckBox check, bool selected)
        {
            if (check != null)
            {
                check.Checked = selected;
            }
        }

        /// <summary>
        /// Turning off AutoGenerateColumns keeps only the designer columns, which bind by
        /// DataPropertyName (for example Name, Priority, Version, PublishDate and GUID on the
        /// incoming-tasks grid). Without it, every public property of the bound items would appear
        /// as an extra column.
        /// </summary>
        private void UpdateGridData(DataGridView grid, object data)
        {
            if (grid != null)
            {
                grid.AutoGenerateColumns = false;
                grid.DataSource = data;
            }
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Database reachability with a lazy retry. A true value is returned without further
        /// checks, while a false value triggers a new ping on every read.
        /// </summary>
        public bool DbAvailable
        {
            get
            {
                // Once true, the value stays true until CheckDbAvailability stores a failed ping
                // again, which happens after a connection save or a DbConnectionRefreshed event.
                if (dbAvailable)
                {
                    return true;
                }
                else
                {
                    // Pings through the setter, then returns the stored result. For example, if
                    // the database comes back after a failed start, the next read returns true
                    // without any user action.
                    CheckDbAvailability();
                    return dbAvailable;
                }
            }
            set
            {
                dbAvailable = value;
            }
        }

        /// <summary>
        /// Stores the result of TaskService.PingDbServer through the DbAvailable setter.
        /// </summary>
        private void CheckDbAvailability()
        {
            DbAvailable = TaskService.PingDbServer();
        }

        /// <summary>
        /// Runs inside base.OnLoad. It checks the database first so that later reads of DbAvailable
        /// start from a fresh value, then builds the navigator and loads all overview data.
        /// </summary>
        private void MainConsole_Load(object sender, EventArgs e)
        {
            CheckDbAvailability();

            LogManager.Logger.Info("MainConsole loading");

            // Logging around this call brackets the whole initial navigator and overview refresh.
            RefreshContents();

            LogManager.Logger.Info("MainConsole loaded");

            // Clears the selection that binding leaves in the three grids, so no row appears
            // highlighted when the form opens.
            grdOverview_IncomingTasks.ClearSelection();
            grdOverview_OpenTaskResults.ClearSelection();
            grdOverview_LastLogon.ClearSelection();

        }

        /// <summary>
        /// Forces the navigator into the current page's layout and handler flags, then reloads all
        /// four overview handlers. It is used once at load time.
        /// </summary>
        private void RefreshContents()
        {
            InitNavigator();

            incomingTasksHandler.Refresh();
            openResultsHandler.Refresh();
            lastLogonHandler.Refresh();
            systemStatusHandler.Refresh();
        }

        /// <summary>
        /// Requests the application exit first, then logs out, logs the close and removes the tray
        /// icon from the notification area.
        /// </summary>
        private void MainConsole_FormClosed(object sender, FormClosedEventArgs e)
        {
            System.Windows.Forms.Application.Exit();
            Logout();

            LogManager.Logger.Info("MainConsole closed");

            sysNotifyIcon.Visible = false;
        }

        /// <summary>
        /// Runs after the form first appears. If the database cannot be reached, the user is asked
        /// whether to go to the connection settings.
        /// </summary>
        private void MainConsole_Shown(object sender, EventArgs e)
        {
            //Task mgnt services not available, go to config page.
            if (!DbAvailable)
            {
                DialogResult res = MessageHelper.ShowConfirmation(GeneralResources.Main_Error_DbUnavailable);
                // Yes switches to the configuration page, marks Connection in the config navigator
                // and shows that tab. SelectTab is called with false because the navigator was
                // already set on the line before it.
                if (res == DialogResult.Yes)
                {
                    RefreshNavigator(NavButtonClickType.Configuration);
                    ctrlConfigNavigator.SetConfigPage(ConfigTabType.Connection);
                    SelectTab(ConfigTabType.Connection, false);
                }
            }
        }

        //Confirm if user wish to save the configuration changes
        private void MainConsole_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the configuration page can hold unsaved edits, so closing from any other page
            // goes ahead without a prompt.
            if (curNavButtonType != NavButtonClickType.Configuration)
            {
                return;
            }

            // A Failed result means the user chose to save but validation rejected the data.
            // Cancelling keeps the form open so the entries can be corrected. None, Reset and
            // Saved all let the close continue.
            if (ConfigOperationResult.Failed == CheckConfigDirty())
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Action Event Handlers

        /// <summary>
        /// Handles the tray context menu items. Each item's Tag string, such as System\OpenConsole
        /// or System\Logout, is turned into an Action and run.
        /// </summary>
        public void AppIcon_Click(object sender, EventArgs e)
        {
            ToolStripItem tsi = sender as ToolStripItem;
            if (tsi == null)
            {
                return;
            }

            // The notify icon's own Click is also wired here. A NotifyIcon is not a ToolStripItem,
            // so that case returns at the check above and never reaches this line.
            Action action = Action.Create(tsi.Tag as string);

            action.Execute();
        }

        /// <summary>
        /// A double click on the tray icon runs the same OpenConsole action as the context menu
        /// item.
        /// </summary>
        private void sysNotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            Action action = Action.Create("System\\OpenConsole");

            action.Execute();
        }

        /// <summary>
        /// Leaves the console only after the context reports a successful logout. The form is then
        /// hidden, not closed, and the login form is reset for the next sign-in.
        /// </summary>
        private void Logout()
        {
            if (!BELTARIAContext.Instance.Logout())
            {
                return;
            }
            this.Hide();
            FormLogin.Instance.ResetForm();
        }

        #endregion

        #region Menu Event Handers
        /// <summary>
        /// Runs when the main menu is activated. Outside the Task page all six task action items
        /// are disabled. On the Task page their enabled state is left as it is, so it comes from
        /// whatever last set those items.
        /// </summary>
        private void menuStrip_MenuActivate(object sender, EventArgs e)
        {
            if (curNavButtonType != NavButtonClickType.Task)
            {
                miTaskApprove.Enabled = false;
                miTaskReject.Enabled = false;
                miTaskActivate.Enabled = false;
                miTaskDeactivate.Enabled = false;
                miTaskUninstall.Enabled = false;
                miTaskConfigure.Enabled = false;
            }
        }

        /// <summary>
        /// Shared handler for the System, Task, Configuration and Help menu items, which pass their
        /// Tag command (for example TaskAction\Approve) to RSPUIHelper.HandleAction.
        /// </summary>
        private void menuItem_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripItem))
            {
                return;
            }

            string cmd = (sender as ToolStripItem).Tag as string;

            // Separators are wired to this handler but have no Tag, so clicking one logs a warning
            // and does nothing.
            if (cmd == null)
            {
                LogManager.Logger.Warning("Cannot get the tag from sender");
                return;
            }

            RSPUIHelper.HandleAction(cmd);
        }

        //For vieww menu, pop to different pages
        private void viewMenuItem_Click(object sender, EventArgs e)
        {
            // The View menu separator is a ToolStripSeparator, not a ToolStripMenuItem, so it is
            // filtered out here.
            if (!(sender is ToolStripMenuItem))
            {
                return;
            }

            string cmd = (sender as ToolStripMenuItem).Tag as string;

            // Tags with Tasks-Menu go to the task navigator and all other tags go to the result
            // navigator. For example, View\Tasks-Menu\Active goes to tasks and
            // View\Results-Menu\Outbox goes to results.
            if (cmd.Contains("Tasks-Menu"))
            {
                this.ctrlTaskNavigator.TriggerFromMenu(cmd);
            }
            else
            {
                ctrlResultNavigator.TriggerFromMenu(cmd);
            }
        }

        #endregion

        #region Navigator Events

        /// <summary>
        /// Switches to the overview page, then reloads all four overview grids. The switch comes
        /// first so that EnableHanders has already turned refreshing on for these handlers.
        /// </summary>
        private void btnOverview_Click(object sender, EventArgs e)
        {
            RefreshNavigator(NavButtonClickType.Overview);
            incomingTasksHandler.Refresh();
            openResultsHandler.Refresh();
            lastLogonHandler.Refresh();
            systemStatusHandler.Refresh();
        }

        /// <summary>
        /// Switches to the task page first, which enables the task handler's refresh flag, then
        /// reloads the task list.
        /// </summary>
        private void btnTasks_Click(object sender, EventArgs e)
        {
            RefreshNavigator(NavButtonClickType.Task);
            this.TaskHandler.Refresh();
        }

        /// <summary>
        /// Same order as btnTasks_Click for the results page: the navigator switch enables
        /// ResultHandler before it refreshes.
        /// </summary>
        private void btnTaskResults_Click(object sender, EventArgs e)
        {
            RefreshNavigator(NavButtonClickType.TaskResult);
            this.ResultHandler.Refresh();
        }

        /// <summary>
        /// Switches to the configuration page, then loads the current tab's data into its control.
        /// </summary>
        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            RefreshNavigator(NavButtonClickType.Configuration);
            InitConfigPanel();
        }

        #endregion

        #region Overview Grids Events


        /// <summary>
        /// Rows 0 to 5 hold task entries, and row 6 is the Show More row handled by
        /// CellContentClick. A double click on a task row opens that task by its Guid in a modal
        /// FormTask that shares this form's task and result handlers.
        /// </summary>
        private void gridIncomingTasks_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= 6)
            {
                return;
            }

            // The grid row index is used directly as an index into the handler's InnerData, so the
            // grid order must match the InnerData order.
            TaskEntity entity = incomingTasksHandler.InnerData[e.RowIndex] as TaskEntity;

            FormTask taskForm = new FormTask(this.TaskHandler, this.ResultHandler, entity.Guid);

            taskForm.ShowDialog();
        }

        /// <summary>
        /// Rows 0 to 5 are results, and row 6 is Show More. Nothing happens while the database is
        /// unreachable or when the row does not hold a ResultEntity. Otherwise the handler shows
        /// the result's HTML report.
        /// </summary>
        private void gridOpenResults_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= 6)
            {
                return;
            }

            if (!DbAvailable)
            {
                return;
            }

            ResultEntity entity = openResultsHandler.InnerData[e.RowIndex] as ResultEntity;

            if (entity == null)
            {
                return;
            }
            //Result DblClick
            openResultsHandler.ViewHTMLReport(entity);
        }

        //Show More
        private void gridOpenResults_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the Show More row (index 6) acts on a single click. It opens the results page
            // filtered to ToBeConfirmed.
            if (e.RowIndex != 6)
            {
                return;
            }

            RefreshNavigator(NavButtonClickType.TaskResult);


            // The filter is set after the page switch and before the refresh, so the reload uses
            // the ToBeConfirmed filter.
            ctrlResultNavigator.SetResultStatus(TaskResultFilterType.ToBeConfirmed);

            this.ResultHandler.Refresh();
        }

        //Show More
        private void gridIncomingTasks_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // This grid reacts to CellContentClick rather than CellClick, so the Show More row
            // opens the task page with the New status only when its content is clicked.
            if (e.RowIndex != 6)
            {
                return;
            }

            RefreshNavigator(NavButtonClickType.Task);
            ctrlTaskNavigator.SetTaskStatus(TaskStatus.New);
            this.TaskHandler.Refresh();
        }

        //Text of Show More
        private void gridIncomingTasks_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // On the Show More row every column except the first is blanked, so that row shows
            // only the text of its first cell.
            if (e.RowIndex == 6 && e.ColumnIndex != 0)
            {
                e.Value = "";
            }
        }

        //Text of Show More
        private void gridOpenResults_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex == 6 && e.ColumnIndex != 0)
            {
                e.Value = "";
            }
        }

        /// <summary>
        /// Only a click on the report date link column acts. It opens the company's last system
        /// status report through the ResultAction\View action.
        /// </summary>
        private void grdOverview_SystemStatus_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (grdOverview_SystemStatus.Columns[e.ColumnIndex].Name == colOverview_SystemStatus_ReportDate.Name)
            {
                // Checks that the row still exists in InnerData, because the grid and the handler
                // data can differ in length after a refresh.
                if (systemStatusHandler.InnerData == null || e.RowIndex >= systemStatusHandler.InnerData.Count)
                {
                    LogManager.Logger.Warning(string.Format("Company not found, row: {0}", e.RowIndex));
                    return;
                }

                CompanyEntity company = systemStatusHandler.InnerData[e.RowIndex] as CompanyEntity;
                if (company == null || company.LastSystemStatusReport == null)
                {
                    LogManager.Logger.Warning(string.Format("Company not found or no system status report, row: {0}", e.RowIndex));
                    return;
                }

                // The context that Action.Create attaches is used as a ResultActionContext, and
                // the report is placed in it before Execute.
                Action action = Action.Create("ResultAction\\View");

                ResultActionContext ctx = action.Context as ResultActionContext;

                ctx.ResultEntity = company.LastSystemStatusReport;

                action.Execute();
            }
        }

        /// <summary>
        /// A company with corruption flags opens the healing (database update) wizard; the list is
        /// refreshed once the wizard has finished.
        /// </summary>
        private void grdOverview_SystemStatus_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || systemStatusHandler.InnerData == null || e.RowIndex >= systemStatusHandler.InnerData.Count)
            {
                return;
            }

            CompanyEntity company = systemStatusHandler.InnerData[e.RowIndex] as CompanyEntity;
            if (company == null || company.CorruptionFlags == null || company.CorruptionFlags.Count == 0)
            {
                return;
            }

            BELTARIA.Agent.Console.Wizards.HealingWizard wizard = new BELTARIA.Agent.Console.Wizards.HealingWizard(company);
            // Refreshes the system status data after the wizard reports that it has finished, so
            // the company's new state appears in the grid.
            wizard.OnHealingFinished += delegate { systemStatusHandler.Refresh(); };
            wizard.ShowDialog();
        }

        /// <summary>
        /// For the report date column, companies without a system status report get a plain-looking
        /// cell: no underline, and the link color taken from the grid's default cell fore color.
        /// Cells with a report keep the normal link look.
        /// </summary>
        private void grdOverview_SystemStatus_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            if (grdOverview_SystemStatus.Columns[e.ColumnIndex].Name == colOverview_SystemStatus_ReportDate.Name)
            {
                if (systemStatusHandler.InnerData == null || e.RowIndex >= systemStatusHandler.InnerData.Count)
                {
                    LogManager.Logger.Warning(string.Format("Company not found, row: {0}", e.RowIndex));
                    return;
                }

                CompanyEntity company = systemStatusHandler.InnerData[e.RowIndex] as CompanyEntity;
                if (company == null)
                {
                    LogManager.Logger.Warning(string.Format("Company not found, row: {0}", e.RowIndex));
                    return;
                }

                // Reached only for a non-null company, because the null case returned above. The
                // link cell is restyled only when there is no report to open.
                if (company == null || company.LastSystemStatusReport == null)
                {
                    DataGridViewCell cell = this.grdOverview_SystemStatus.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    DataGridViewLinkCell linkCell = cell as DataGridViewLinkCell;
                    linkCell.LinkBehavior = LinkBehavior.NeverUnderline;
                    linkCell.LinkColor = grdOverview_SystemStatus.DefaultCellStyle.ForeColor;
                }
            }
        }

        #endregion

        #region Configuration Event Handlers

        //Save to database
        private void btnConfigrationSave_Click(object sender, EventArgs e)
        {
            // A save with nothing changed shows the no-change message as an error and stops.
            // Otherwise the data is saved only if the current config control accepts it.
            if (!IsDirtyConfig())
            {
                MessageHelper.ShowError(GeneralResources.Config_Info_NoChange);
                return;
            }

            if (ValidateConfig())
            {
                SaveConfig();
            }
        }

        /// <summary>
        /// Restores the approval settings control to its defaults. The button is visible only on
        /// the Approvals tab, as set in SelectTab.
        /// </summary>
        private void btnConfig_ResetApprovals_Click(object sender, EventArgs e)
        {
            ucApproval.Reset();
        }

        //Re-check db availability
        private void ucConnection_DbConnectionRefreshed(object sender, EventArgs e)
        {
            // Raised by the connection control. Pinging again here makes DbAvailable reflect the
            // changed connection straight away.
            CheckDbAvailability();
        }

        #endregion

        #region Public Methods

        #region For Tasks
        //Change the display task table without refreshing data grid, 
        internal void SetTaskStatus(TaskStatus status)
        {
            // Forwards to the task navigator. No data refresh is triggered here.
            ctrlTaskNavigator.SetTaskStatus(status);
        }
        #endregion

        #region For Task Results
        //Re-Display the task result table with filter type
        internal void SetResultStatus(TaskResultFilterType filterType)
        {
            this.ctrlResultNavigator.SetResultStatus(filterType);
        }

        //For delete
        internal int GetSelectedResultID()
        {
            // Forwards to the result list control and returns its selected result ID.
            return ctrlResultList.GetSelectedResultID();
        }
        //For Delete
        internal string GetSelectedTaskGuid()
        {
            return ctrlTaskList.GetSelectedTaskGuid();
        }

        internal List<int> GetAllResultIDList()
        {
            return ctrlResultList.GetAllResultIDList();
        }

        /// <summary>
        /// Page settings of the result list, read and written directly on ctrlResultList.
        /// </summary>
        public PageSettings ResultPageSettings
        {
            get
            {
                return ctrlResultList.PageSettings;
            }
            set
            {
                ctrlResultList.PageSettings = value;
            }
        }

        #endregion

        #endregion

        #region Private Methods

        #region Navigator
        /// <summary>
        /// Forces a full redraw for the current page even though the type has not changed, then
        /// sets the handler refresh flags for that page.
        /// </summary>
        private void InitNavigator()
        {
            LogManager.Logger.Info("Init navigator");
            RefreshNavigator(curNavButtonType, true);

            EnableHanders(curNavButtonType);
        }

        /// <summary>
        /// Public page switch. It sets the handler flags for the target page first, and when
        /// leaving Configuration it runs the unsaved-changes check. A Failed result keeps the
        /// configuration page on screen.
        /// </summary>
        internal void RefreshNavigator(NavButtonClickType clickType)
        {
            EnableHanders(clickType);

            // The check runs only when the configuration page is being left, not when
            // Configuration is chosen again.
            if (curNavButtonType == NavButtonClickType.Configuration && clickType != NavButtonClickType.Configuration)
            {
                LogManager.Logger.Info("Check if configuration is changed");
                if (ConfigOperationResult.Failed == CheckConfigDirty())
                {
                    return;
                }
            }
            RefreshNavigator(clickType, false);
        }

        /// <summary>
        /// Allows refreshing only for the handlers behind the given page. For example, Overview
        /// enables all six handlers (task, result and the four overview ones), Task enables only
        /// TaskHandler, and Configuration enables none.
        /// </summary>
        internal void EnableHanders(NavButtonClickType clickType)
        {
            // TaskHandler and ResultHandler also stay enabled on Overview, because the overview
            // grids are refreshed together with the task and result lists through the
            // OnHandlerRefreshed events.
            this.TaskHandler.RefreshEnabled = clickType == NavButtonClickType.Task || clickType == NavButtonClickType.Overview;
            this.ResultHandler.RefreshEnabled = clickType == NavButtonClickType.TaskResult || clickType == NavButtonClickType.Overview;
            incomingTasksHandler.RefreshEnabled = clickType == NavButtonClickType.Overview;
            openResultsHandler.RefreshEnabled = clickType == NavButtonClickType.Overview;
            lastLogonHandler.RefreshEnabled = clickType == NavButtonClickType.Overview;
            systemStatusHandler.RefreshEnabled = clickType == NavButtonClickType.Overview;
        }

        /// <summary>
        /// Performs the page switch itself. It returns at once when the page is unchanged, unless
        /// forceRefresh is set.
        /// </summary>
        private void RefreshNavigator(NavButtonClickType clickType, bool forceRefresh)
        {
            if (!forceRefresh && clickType == curNavButtonType)
            {
                return;
            }

            // For a detail page, only that page's navigator is made visible and raised. The others
            // stay visible behind it and are hidden only when Overview is chosen.
            switch (clickType)
            {
                case NavButtonClickType.Configuration:
                    ctrlConfigNavigator.Visible = true;
                    ctrlConfigNavigator.BringToFront();
                    break;
                case NavButtonClickType.Task:
                    ctrlTaskNavigator.Visible = true;
                    ctrlTaskNavigator.BringToFront();
                    break;
                case NavButtonClickType.TaskResult:
                    ctrlResultNavigator.Visible = true;
                    ctrlResultNavigator.BringToFront();
                    break;
                case NavButtonClickType.Overview:
                    ctrlConfigNavigator.Visible = false;
                    ctrlTaskNavigator.Visible = false;
                    ctrlResultNavigator.Visible = false;
                    break;
            }

            // Every navigator button is reset on each switch, so only the chosen page's button
            // shows the selected background image.
            SetNavigatorButtonBackImage(btnOverview, clickType == NavButtonClickType.Overview);
            SetNavigatorButtonBackImage(btnTasks, clickType == NavButtonClickType.Task);
            SetNavigatorButtonBackImage(btnTaskResults, clickType == NavButtonClickType.TaskResult);
            SetNavigatorButtonBackImage(btnConfiguration, clickType == NavButtonClickType.Configuration);

            // All four page panels are updated, so exactly one stays visible and docked to fill
            // the area.
            DisplayChild(this.plOverview, clickType == NavButtonClickType.Overview);
            DisplayChild(this.plTasks, clickType == NavButtonClickType.Task);
            DisplayChild(this.plTaskResults, clickType == NavButtonClickType.TaskResult);
            DisplayChild(this.plConfiguration, clickType == NavButtonClickType.Configuration);

            // Recorded last, after the layout has changed. The early return above depends on this
            // value on the next call.
            curNavButtonType = clickType;
        }

        private void SetNavigatorButtonBackImage(Button button, bool selected)
        {
            button.BackgroundImage = selected ? Resources.BtnSelected : Resources.BtnNormal;
        }

        /// <summary>
        /// A hidden panel also loses its fill docking, so it takes no part in the layout of
        /// plMainArea.
        /// </summary>
        private void DisplayChild(Panel child, bool display)
        {
            child.Visible = display;
            child.Dock = display ? DockStyle.Fill : DockStyle.None;
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Reloads the current tab's data from its sources and shows that tab without changing the
        /// config navigator. CheckConfigDirty also calls it to throw away unsaved edits.
        /// </summary>
        private void InitConfigPanel()
        {
            LogManager.Logger.Debug("Init General config");
            RefreshConfig();
            SelectTab(curConfigTabType, false);
        }

        /// <summary>
        /// Makes a tab the current one. The tab type is stored first because CurrentConfigControl
        /// and RefreshConfig both read it, then the control, title and reset button are updated and
        /// the data is reloaded. Any unsaved edits in the new tab's control are replaced.
        /// </summary>
        internal void SelectTab(ConfigTabType tabType, bool triggeredByMenu)
        {
            curConfigTabType = tabType;
            CurrentConfigControl.BringToFront();
            this.lblConfigurationTitle.Text = FormatConfigType(tabType);
            // The reset-to-defaults button appears only for approvals.
            this.btnConfig_ResetApprovals.Visible = tabType == ConfigTabType.Approvals;

            if (triggeredByMenu)
            {
                RefreshConfigurationMenu(tabType);
            }

            // The reload comes last, after curConfigTabType has changed, so the new tab's control
            // receives its own data.
            RefreshConfig();
        }

        /// <summary>
        /// Maps a tab to its localized title. Any value not listed gives an empty title.
        /// </summary>
        private string FormatConfigType(ConfigTabType tabType)
        {
            switch (tabType)
            {
                case ConfigTabType.Accounts:
                    return GeneralResources.Config_Title_Accounts;
                case ConfigTabType.Approvals:
                    return GeneralResources.Config_Title_Approvals;
                case ConfigTabType.Channels:
                    return GeneralResources.Config_Title_Channels;
                case ConfigTabType.Companies:
                    return GeneralResources.Config_Title_Companies;
                case ConfigTabType.Connection:
                    return GeneralResources.Config_Title_Connection;
                case ConfigTabType.General:
                    return GeneralResources.Config_Title_General;
                default:
                    return "";
            }            
        }

        private void RefreshConfigurationMenu(ConfigTabType tabType)
        {
            ctrlConfigNavigator.SetConfigPage(tabType);
        }

        /// <summary>
        /// Asks the user about unsaved configuration edits and reports the result: None when
        /// nothing changed, Reset when the user declined and the panel was reloaded, Failed when
        /// validation rejected the data, and Saved otherwise. Callers block navigation or closing
        /// only on Failed.
        /// </summary>
        internal ConfigOperationResult CheckConfigDirty()
        {
            LogManager.Logger.Debug("Check config data if it's modified");
            if (!IsDirtyConfig())
            {
                return ConfigOperationResult.None;
            }

            // Any answer other than Yes discards the edits by reloading the current tab from its
            // sources.
            if (MessageHelper.ShowConfirmation(GeneralResources.Config_Confirm_Save) != System.Windows.Forms.DialogResult.Yes)
            {
                LogManager.Logger.Debug("Reset the config");
                InitConfigPanel();
                return ConfigOperationResult.Reset;
            }

            LogManager.Logger.Debug("Validate the config");
            // Validation failure leaves the edits in the control, so the user can correct them on
            // the page they are still viewing.
            if (!ValidateConfig())
            {
                return ConfigOperationResult.Failed;
            }

            LogManager.Logger.Debug("Save the config");
            SaveConfig();
            return ConfigOperationResult.Saved;
            
        }

        //Get Configs from Database
        private void RefreshConfig()
        {
            // Builds the list of config objects for the current tab and binds it to that tab's
            // control. Failures are logged and passed to ExceptionHelper, and the control's
            // previous data is left in place.
            try
            {
                List<ConfigEntity> configs = new List<ConfigEntity>();

                // The order of entries per tab is a contract with SaveConfig, which reads them
                // back by index: for General, index 0 is the general config and index 1 is the
                // console config; for Connection, index 0 is the database connection and index 1
                // is the B1 server config.
                switch (curConfigTabType)
                {
                    case ConfigTabType.General:
                        configs.Add(ConfigService.GenConfig);
                        configs.Add((new ConfigProvider<ConsoleGeneralConfig>()).GetConfig());
                        break;
                    case ConfigTabType.Accounts:
                        UserConfig uconfig = new UserConfig();
                        uconfig.Users = TaskService.GetUserList();
                        configs.Add(uconfig);
                        break;
                    case ConfigTabType.Approvals:
                        configs.Add(ConfigService.ApprovalConfig);
                        break;
                    case ConfigTabType.Channels:
                        configs.Add(ConfigService.ChannelConfig);
                        break;
                    case ConfigTabType.Companies:
                        B1CompanyConfig ccconfig = new B1CompanyConfig();
                        ccconfig.Companies = GetCompanies();
                        configs.Add(ccconfig);
                        break;
                    case ConfigTabType.Connection:
                        configs.Add(ConfigService.DbConnectionConfig);
                        configs.Add(ConfigService.B1SvrConfig);
                        break;
                    default:
                        break;
                }

                // A tab value not covered above binds an empty list, which SaveConfig then refuses
                // to save.
                CurrentConfigControl.BindingData = configs;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Load config failed", ex);
                (new ExceptionHelper(ex)).Process();
            }
        }

        //Get companies from database
        private List<CompanyEntity> GetCompanies()
        {
            // Starts as an empty list, so an unreachable database or a failed query shows no
            // companies rather than stopping the tab from loading.
            List<CompanyEntity> companies = new List<CompanyEntity>();
            if (!DbAvailable)
            {
                return companies;
            }

            try
            {               
                // The cast with as yields null if TaskService returns a collection that is not a
                // List<CompanyEntity>.
                companies = TaskService.GetCompanies() as List<CompanyEntity>;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Failed to get companies", ex);
                (new ExceptionHelper(ex)).Process();
            }
            // After an exception this is still the empty list created above, because the
            // assignment never happened.
            return companies;
        }

        //Save Data to Database
        private void SaveConfig()
        {
            LogManager.Logger.Debug("Save the config");

            // Reads back the list that RefreshConfig bound. An empty or non-list value logs a
            // warning and nothing is saved.
            List<ConfigEntity> configs = CurrentConfigControl.BindingData as List<ConfigEntity>;

            if (configs == null || configs.Count < 1)
            {
                LogManager.Logger.Warning("Cannot save configurations, NULL value");
                return;
            }

            try
            {
                switch (curConfigTabType)
                {
                    case ConfigTabType.General:
                        // Indices match the order used in RefreshConfig. Swapping the entries
                        // there would make these casts produce null.
                        ConfigService.GenConfig = configs[0] as GeneralConfig;
                        ConsoleGeneralConfig spconfig = configs[1] as ConsoleGeneralConfig;
                        (new ConfigProvider<ConsoleGeneralConfig>()).SetConfig(spconfig);
                        break;
                    case ConfigTabType.Accounts:
                        UserConfig uconfig = configs[0] as UserConfig;
                        // Only the first user in the list is saved.
                        TaskService.SaveUser(uconfig.Users[0]);
                        break;
                    case ConfigTabType.Approvals:
                        ConfigService.ApprovalConfig = configs[0] as ApprovalConfig;
                        break;
                    case ConfigTabType.Connection:
                        ConfigService.DbConnectionConfig = configs[0] as DbConnectionConfig;
                        ConfigService.B1SvrConfig = configs[1] as B1ServerConfig;
                        // The database is pinged again right after the connection settings change,
                        // so DbAvailable reflects the new target.
                        CheckDbAvailability();
                        break;
                    case ConfigTabType.Companies:
                        B1CompanyConfig ccconfig = configs[0] as B1CompanyConfig;
                        TaskService.SaveCompanies(ccconfig.Companies);
                        break;
                    case ConfigTabType.Channels:
                        ConfigService.ChannelConfig = configs[0] as ChannelConfig;
                        break;
                    default:
                        break;
                }

                // The control's saved hook and the success message run only if every write above
                // succeeded. Dirty flags are cleared afterwards, so a failed save keeps the edits
                // marked as changed.
                CurrentConfigControl.OnSaved();
                MessageHelper.ShowInformation(GeneralResources.Config_Info_SaveSuccess);

                foreach(ConfigEntity config in configs)
                {
                    config.ResetDirty();
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Save config failed", ex);
                (new ExceptionHelper(ex)).Process();
            }
        }

        //Validation
        private bool ValidateConfig()
        {
            LogManager.Logger.Debug("Validate config");

            // With no bound data there is nothing to reject, so validation counts as passed.
            if (CurrentConfigControl.BindingData == null)
            {
                LogManager.Logger.Warning("Cannot validate configurations, NULL value");
                return true;
            }
            return CurrentConfigControl.IsValid();
        }

        //Check whether config is modified
        private bool IsDirtyConfig()
        {
            LogManager.Logger.Debug("Check whether the config is changed");

            // With no bound data the tab counts as unchanged, so the save and close prompts are
            // skipped.
            if (CurrentConfigControl.BindingData == null)
            {
                LogManager.Logger.Warning("Cannot check dirty for configurations, NULL value");
                return false;
            }

            return CurrentConfigControl.IsDirty();
        }

        /// <summary>
        /// Maps curConfigTabType to its config control and writes a debug line on each access. An
        /// unknown tab type logs a warning and returns null.
        /// </summary>
        private BasicConfigControl CurrentConfigControl
        {
            get
            {
                LogManager.Logger.Debug("Check whether the config is changed");

                switch (curConfigTabType)
                {
                    case ConfigTabType.General:
                        return ucGeneral;
                    case ConfigTabType.Accounts:
                        return ucAccount;
                    case ConfigTabType.Approvals:
                        return ucApproval;
                    case ConfigTabType.Connection:
                        return ucConnection;
                    case ConfigTabType.Companies:
                        return ucCompany;
                    case ConfigTabType.Channels:
                        return ucChannel;
                }

                LogManager.Logger.Warning("Invalid config tab type:" + curConfigTabType);
                return null;
            }
        }
        #endregion
        #endregion
    }
}
