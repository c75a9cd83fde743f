/*
 * A sidebar of radio buttons that chooses a configuration page. On a left mouse-down, the handler
 * asks MainConsole.Instance.CheckConfigDirty and checks the button itself only when the result is
 * not Failed. The resulting CheckedChanged passes the button's Tag, such as
 * "Configuration\\General", to RSPUIHelper.HandleAction. SetConfigPage selects a page from code.
 */
using System;
using System.Windows.Forms;

using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;

namespace BELTARIA.Agent.Console.Controls
{
    public partial class ConfigNavigatorControl : BELTARIABasicControl
    {
        #region Constructor

        public ConfigNavigatorControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The title and button texts set in the designer are replaced from GeneralResources on
            // load.
            lblNavigatorTitle.Text = GeneralResources.Navigator_Title_Config;

            rbConfig_Accounts.Text = GeneralResources.Navigator_Radio_Accounts;
            rbConfig_Approval.Text = GeneralResources.Navigator_Radio_Approval;
            rbConfig_Channels.Text = GeneralResources.Navigator_Radio_Channels;
            rbConfig_Companies.Text = GeneralResources.Navigator_Radio_Companies;
            rbConfig_Connection.Text = GeneralResources.Navigator_Radio_Connection;
            rbConfig_General.Text = GeneralResources.Navigator_Radio_General;
        }

        #endregion

        #region Public Methods

        public void SetConfigPage(ConfigTabType tabType)
        {
            // Each button is set from its own comparison, so at most one stays checked, and a
            // value matching none clears all six. A button that newly becomes checked raises
            // CheckedChanged, so its page action runs too.
            rbConfig_General.Checked = (tabType == ConfigTabType.General);
            rbConfig_Accounts.Checked = (tabType == ConfigTabType.Accounts);
            rbConfig_Approval.Checked = (tabType == ConfigTabType.Approvals);
            rbConfig_Connection.Checked = (tabType == ConfigTabType.Connection);
            rbConfig_Companies.Checked = (tabType == ConfigTabType.Companies);
            rbConfig_Channels.Checked = (tabType == ConfigTabType.Channels);
        }

        #endregion

        #region Private Methods

        private void radioButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Right and middle clicks, and senders that are not RadioButtons, are ignored.
            if ((e.Button != MouseButtons.Left) || !(sender is RadioButton))
            {
                return;
            }
            
            // A Failed dirty check keeps the current page; any other result checks the clicked
            // button.
            if (MainConsole.Instance.CheckConfigDirty() != ConfigOperationResult.Failed)
            {
                ((RadioButton)sender).Checked = true;
            }
        }

        private void radioButton_SelectedChanged(object sender, EventArgs e)
        {
            // The button being unchecked also raises CheckedChanged; only the newly checked one
            // acts, so each switch runs a single action.
            if (!(sender is RadioButton) || !((RadioButton)sender).Checked)
            {
                return;
            }

            // The Tag string set in the designer names the page to open.
            RSPUIHelper.HandleAction((sender as RadioButton).Tag as string);
        }

        #endregion
    }
}
