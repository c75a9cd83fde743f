/*
 * Side panel of radio buttons that filters task results by status. Each button's Tag holds an
 * action path such as "Results\Outbox", and checking a button sends that tag to
 * RSPUIHelper.HandleAction. RefreshCount rewrites the button labels with counts. SetResultStatus
 * and TriggerFromMenu select a button from code, which raises the same CheckedChanged handler as a
 * user click.
 */
using System;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Controls
{
    public partial class ResultNavigatorControl : BELTARIABasicControl
    {        
        #region Constructor(s)

        public ResultNavigatorControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Override Method(s)
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Replaces the designer's "Task View:" text with the resource string once the control
            // loads.
            this.lblNavigatorTitle.Text = GeneralResources.Navigator_Title_Result;
        }
        #endregion

        #region Public Method(s)
        public void RefreshCount(ResultCount count)
        {
            // Overwrites every designer label with a resource format filled from count, so count
            // must not be null.
            rbAll.Text = string.Format(GeneralResources.Result_Status_All, count.All);
            rbToBeConfirmed.Text = string.Format(GeneralResources.Result_Status_ToBeConfirmed, count.ToBeconfirmed);
            rbOutbox.Text = string.Format(GeneralResources.Result_Status_Outbox, count.Outbox);
            rbRejected.Text = string.Format(GeneralResources.Result_Status_Rejected, count.Rejected);
            rbUploaded.Text = string.Format(GeneralResources.Result_Status_Uploaded, count.Uploaded);
        }

        internal void SetResultStatus(TaskResultFilterType filterType)
        {
            // Setting Checked raises CheckedChanged, so this also runs the matching filter action;
            // a value with no case leaves the selection as it is.
            switch (filterType)
            {
                case TaskResultFilterType.All:
                    rbAll.Checked = true;
                    break;
                case TaskResultFilterType.Outbox:
                    rbOutbox.Checked = true;
                    break;
                case TaskResultFilterType.Rejected:
                    rbRejected.Checked = true;
                    break;
                case TaskResultFilterType.ToBeConfirmed:
                    rbToBeConfirmed.Checked = true;
                    break;
                case TaskResultFilterType.Uploaded:
                    rbUploaded.Checked = true;
                    break;
            }
        }

        public void TriggerFromMenu(string menuTag)
        {
            // The third backslash-separated segment names the status, so a tag shaped like
            // A\Results\Uploaded selects rbUploaded; the tag needs at least three segments and a
            // listed status name.
            string[] tagParser = menuTag.Split('\\');
            RadioButton radio = null;
            switch (tagParser[2])
            {
                case "All":
                    radio = this.rbAll;
                    break;
                case "ToBeConfirmed":
                    radio = this.rbToBeConfirmed;
                    break;
                case "Outbox":
                    radio = this.rbOutbox;
                    break;
                case "Rejected":
                    radio = this.rbRejected;
                    break;
                case "Uploaded":
                    radio = this.rbUploaded;
                    break;
            }
            // Checking an unchecked button runs the action through radioButton_SelectedChanged; an
            // already checked button raises no event, so the menu action is executed directly to
            // run it again.
            if (!radio.Checked)
            {
                radio.Checked = true;
            }
            else
            {
                Action.Create(menuTag).Execute();
            }
        }
        #endregion

        #region Event Handler(s)
        private void radioButton_SelectedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button being cleared and the one being set; only
            // the newly checked one acts, so each switch runs one action.
            if (sender is RadioButton && (sender as RadioButton).Checked)
                RSPUIHelper.HandleAction((sender as RadioButton).Tag as string);
        }
        #endregion
    }
}
