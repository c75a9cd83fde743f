/*
 * Shows task results in a grid bound to a ResultHandler and exposes the actions that fit the
 * selected result and the current filter. The constructor records the designer positions of the
 * six action buttons and subscribes to the handler's events. When the handler refreshes, the grid
 * is rebound and the event is passed on; its button and count events re-evaluate the buttons or
 * are forwarded to listeners. Button clicks send their Tag strings to RSPUIHelper.HandleAction,
 * and page navigation re-runs the "View\Results\<filter>" action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;
using System.Drawing;
using System.ComponentModel;

namespace BELTARIA.Agent.Console.Controls
{
    public partial class ResultListControl : BELTARIABasicControl
    {
        /// <summary>
        /// Both lists are filled in the same order (Confirm, ConfirmAll, Reject, View, Upload,
        /// UploadAll), so an index in one matches the same index in the other when both are passed
        /// to RSPUIHelper.DisplayButtons.
        /// </summary>
        private readonly List<Point> resultActionButtonLocationList = new List<Point>();
        private readonly List<Button> allResultActionButtons = new List<Button>();

        /// <summary>
        /// Created once in the constructor and never replaced, so the event subscriptions made
        /// there last for the control's lifetime.
        /// </summary>
        private ResultHandler resultHandler;

        public ResultHandler ResultHandler
        {
            get { return resultHandler; }
        }

        public event EventHandler OnHandlerRefreshed;
        public event EventHandler OnCountRefreshed;

        public ResultListControl()
        {
            InitializeComponent();

            // Must come after InitializeComponent so the designer locations are captured; their X
            // values (3, 85, 166, 247, 328, 409) follow the same left-to-right order as the list.
            resultActionButtonLocationList.Add(btnTaskResultsConfirm.Location);
            resultActionButtonLocationList.Add(btnTaskResultsConfirmAll.Location);
            resultActionButtonLocationList.Add(btnTaskResultsReject.Location);
            resultActionButtonLocationList.Add(btnTaskResultsView.Location);
            resultActionButtonLocationList.Add(btnTaskResultsUpload.Location);
            resultActionButtonLocationList.Add(btnTaskResultsUploadAll.Location);

            allResultActionButtons.Add(btnTaskResultsConfirm);
            allResultActionButtons.Add(btnTaskResultsConfirmAll);
            allResultActionButtons.Add(btnTaskResultsReject);
            allResultActionButtons.Add(btnTaskResultsView);
            allResultActionButtons.Add(btnTaskResultsUpload);
            allResultActionButtons.Add(btnTaskResultsUploadAll);

            resultHandler = new ResultHandler();
            resultHandler.ButtonRefresh += resultHandler_ButtonRefresh;
            resultHandler.CountRefresh += resultHandler_CountRefresh;
            resultHandler.OnRefreshed += resultHandler_OnRefreshed;
            grdTaskResults.Tag = resultHandler;
            grdTaskResults.AdjustDatagridStyle();
            // Replaces the designer location (3, 103) at runtime.
            lblEmptyMessage.Location = new Point(10, 40);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Overwrites the designer's literal texts with resource strings once the control
            // loads.
            lblEmptyMessage.Text = GeneralResources.Result_Label_EmptyMessage;
            btnTaskResultsConfirm.Text = GeneralResources.Button_Confirm;
            btnTaskResultsConfirmAll.Text = GeneralResources.Button_ConfirmAll;
            btnTaskResultsReject.Text = GeneralResources.Button_Reject;
            btnTaskResultsUpload.Text = GeneralResources.Button_Upload;
            btnTaskResultsUploadAll.Text = GeneralResources.Button_UploadAll;
            btnTaskResultsView.Text = GeneralResources.Button_View;
            colTaskResults_Name.HeaderText = GeneralResources.Result_Column_Name;
            colTaskResults_Description.HeaderText = GeneralResources.Result_Column_Description;
            colTaskResults_Status.HeaderText = GeneralResources.Result_Column_Status;
            colTaskResults_CreateTime.HeaderText = GeneralResources.Result_Column_CreateTime;
        }

        [ReadOnly(true)]
        public PageSettings PageSettings
        {
            get { return resultPageFooter.PageSettings; }
            set
            {
                resultPageFooter.PageSettings = value;
                // The pager is shown only for more than one page; null settings or a PageCount of
                // 1 hide it.
                bool showFooter = resultPageFooter.PageSettings != null && resultPageFooter.PageSettings.PageCount > 1;
                plResultPager.Visible = showFooter;
            }
        }

        private void resultHandler_OnRefreshed(AbstractHandler handler)
        {
            lblTaskResultsTitle.Text = resultHandler.HeaderText;
            this.grdTaskResults.AutoGenerateColumns = false;
            // With AutoGenerateColumns off, only the seven designer columns appear, each bound
            // through its DataPropertyName.
            this.grdTaskResults.DataSource = resultHandler.DisplayData;

            if (OnHandlerRefreshed != null)
            {
                OnHandlerRefreshed(this, new EventArgs());
            }
        }

        private void resultHandler_CountRefresh(object sender, EventArgs e)
        {
            // Re-raised with this control as sender, so listeners never see the handler.
            if (OnCountRefreshed != null)
            {
                OnCountRefreshed(this, new EventArgs());
            }
        }

        private void resultHandler_ButtonRefresh(object sender, EventArgs e)
        {
            RefreshResultButtonStatus();
        }

        /// <summary>
        /// MultiSelect is off and selection is by full row, so at most one row is selected; returns
        /// null when none is.
        /// </summary>
        private DataGridViewRow GetSelectedResultRow()
        {
            if (this.grdTaskResults.SelectedRows.Count == 0)
            {
                return null;
            }

            return this.grdTaskResults.SelectedRows[0];
        }

        /// <summary>
        /// Returns -1 when nothing is selected; otherwise it parses the hidden ID column, and
        /// int.Parse throws if that cell's text is not an integer.
        /// </summary>
        internal int GetSelectedResultID()
        {
            DataGridViewRow row = GetSelectedResultRow();
            if (row == null)
            {
                return -1;
            }

            return int.Parse(row.Cells["colTaskResults_Id"].Value.ToString());
        }

        /// <summary>
        /// Covers every grid row in row order and returns an empty list when there are none; the
        /// grid allows no new-row placeholder, so each row carries an ID.
        /// </summary>
        internal List<int> GetAllResultIDList()
        {
            List<int> resultList = new List<int>();
            foreach (DataGridViewRow row in this.grdTaskResults.Rows)
            {
                resultList.Add(int.Parse(row.Cells["colTaskResults_Id"].Value.ToString()));
            }

            return resultList;
        }

        private void ViewResult(int rowIndex)
        {
            // A negative index (a header) is ignored; otherwise the entity is looked up by the
            // row's hidden ID and passed to ViewHTMLReport.
            if (rowIndex < 0)
            {
                return;
            }

            DataGridViewRow row = this.grdTaskResults.Rows[rowIndex];
            ResultEntity result = this.resultHandler.GetResult(int.Parse(row.Cells["colTaskResults_Id"].Value.ToString()));
            this.resultHandler.ViewHTMLReport(result);
        }

        #region Events

        private void buttons_Clicked(object sender, EventArgs e)
        {
            // Only buttons are handled; a non-string Tag reaches HandleAction as null.
            if (!(sender is Button))
            {
                return;
            }

            string action = (sender as Button).Tag as string;
            RSPUIHelper.HandleAction(action);
        }

        private void grdTaskResults_SelectionChanged(object sender, EventArgs e)
        {
            RefreshResultButtonStatus();
        }

        private void grdTaskResultsList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a column header gives RowIndex -1, which is ignored here.
            if (e.RowIndex < 0)
            {
                return;
            }

            this.ViewResult(e.RowIndex);
        }

        private void resultPageFooter_OnPageNavigation(object sender, PageEventArgs e)
        {
            // The action name is built from the current filter, e.g. "View\Results\Outbox", and it
            // runs only when its Context is a FilterResultActionContext.
            Action action = Action.Create(@"View\Results\" + this.resultHandler.CurrentFilterType);
            var filterContext = action.Context as FilterResultActionContext;
            if (filterContext != null)
            {
                action.Execute();
            }
        }

        /// <summary>
        /// Works out which buttons to show from the selected result's status and the handler's
        /// filter, then lays them out and switches between the grid and the empty message.
        /// </summary>
        private void RefreshResultButtonStatus()
        {
            bool confirm = false;
            bool reject = false;
            bool report = false;
            bool uploadSelected = false;
            bool showConfirmAll = this.resultHandler.CurrentFilterType == TaskResultFilterType.ToBeConfirmed ||
                this.resultHandler.CurrentFilterType == TaskResultFilterType.Rejected;
            bool showUploadAll = this.resultHandler.CurrentFilterType == TaskResultFilterType.Outbox;

            if (this.grdTaskResults.SelectedRows.Count > 0)
            {
                DataGridViewRow row = this.grdTaskResults.SelectedRows[0];
                ResultEntity result = this.resultHandler.GetResult(int.Parse(row.Cells["colTaskResults_Id"].Value.ToString()));
                if (result != null)
                {
                    // New allows Confirm and Reject; Approved allows Reject and Upload; Rejected
                    // allows Confirm; UploadFailed allows Upload and Reject; any other status,
                    // such as Uploaded, allows none of these, though View still appears.
                    switch (result.Status)
                    {
                        case ResultStatus.New:
                            confirm = true;
                            reject = true;
                            break;
                        case ResultStatus.Approved:
                            reject = true;
                            uploadSelected = true;
                            break;
                        case ResultStatus.Rejected:
                            confirm = true;
                            break;
                        case ResultStatus.UploadFailed:
                            uploadSelected = true;
                            reject = true;
                            break;
                    }

                    // View is offered whenever the selected row's entity is found, whatever its
                    // status.
                    report = true;
                }
            }

            // The bulk buttons need at least one row. For example, an Approved row under the
            // Outbox filter yields Reject, View, Upload and Upload All.
            var hasResult = this.grdTaskResults.Rows.Count > 0;
            // Buttons are added in the same order as allResultActionButtons.
            var actionButtons = new List<Button>();
            if (confirm)
            {
                actionButtons.Add(btnTaskResultsConfirm);
            }

            if (hasResult && showConfirmAll)
            {
                actionButtons.Add(btnTaskResultsConfirmAll);
            }

            if (reject)
            {
                actionButtons.Add(btnTaskResultsReject);
            }

            if (report)
            {
                actionButtons.Add(btnTaskResultsView);
            }

            if (uploadSelected)
            {
                actionButtons.Add(btnTaskResultsUpload);
            }

            if (hasResult && showUploadAll)
            {
                actionButtons.Add(btnTaskResultsUploadAll);
            }

            RSPUIHelper.DisplayButtons(allResultActionButtons, actionButtons, resultActionButtonLocationList);

            // The button strip follows the button count, while grid visibility follows the row
            // count. Any button implies at least one row, so the empty message never shows
            // together with the button strip.
            bool displayActionArea = actionButtons.Count > 0;
            this.plButtonArea.Visible = displayActionArea;
            this.grdTaskResults.Visible = hasResult;
            this.lblEmptyMessage.Visible = !hasResult;
        }

        private void grdTaskResults_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Rows are matched to InnerData by index, so a row beyond InnerData's count is left
            // with its bound value.
            if (e.RowIndex < 0 || e.RowIndex >= this.ResultHandler.InnerData.Count)
            {
                return;
            }

            ResultEntity result = this.ResultHandler.InnerData[e.RowIndex] as ResultEntity;
            if (result == null)
            {
                return;
            }

            // Index 2 is the Status column in the designer's column order; only that column is
            // reformatted, with its enum shown as localized text.
            switch (e.ColumnIndex)
            {
                case 2:
                    e.Value = FormatStatus(result.Status);
                    break;
            }
        }

        /// <summary>
        /// The default branch maps any status not listed above, not only UploadFailed, to the
        /// upload-failed text.
        /// </summary>
        private object FormatStatus(ResultStatus resultStatus)
        {
            switch (resultStatus)
            {
                case ResultStatus.New:
                    return GeneralResources.ResultStatus_New;
                case ResultStatus.Approved:
                    return GeneralResources.ResultStatus_Approved;
                case ResultStatus.Rejected:
                    return GeneralResources.ResultStatus_Rejected;
                case ResultStatus.Uploaded:
                    return GeneralResources.ResultStatus_Uploaded;
                default:
                    return GeneralResources.ResultStatus_UploadFailed;
            }
        }
        #endregion
    }
}
