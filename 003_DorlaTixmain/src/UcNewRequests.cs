/*
 * Shows help-desk requests in a grid and lets the operator filter, reload, process or inspect
 * them. On load, LoadControls adds hidden date-range pickers and a Load button to the toolbar and
 * binds an initial list. Choosing Custom in the date filter shows those pickers. Load, Refresh and
 * RefreshReports each open a modal progress dialog and start bgwLoadRequest. Its work runs on the
 * UI thread to read the filters and rebind the grid, and its completion closes that dialog.
 * Clicking a Process or Details image cell reads the token from the first column. Process claims
 * the request and opens FormResetRequest; Details opens FormRequestDetails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ISSManager;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public partial class UcNewRequests : UcHelpDeskBase
    {
        /// <summary>
        /// Toolbar items built in LoadControls that are visible only while the date filter is
        /// Custom.
        /// </summary>
        List<ToolStripItem> dynamicControl = new List<ToolStripItem>();
        /// <summary>
        /// Name recorded as the handler when a request is claimed, both on the server and in the
        /// Handled By column.
        /// </summary>
        string helpDeskName;
        /// <summary>
        /// Progress dialog shared by the handlers that start a worker and the worker completion
        /// handlers. Each start replaces it, and completion closes whichever instance is current.
        /// </summary>
        FormProgress formProgress;

        public UcNewRequests()
        {
            InitializeComponent();
        }

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke(new EventHandler(delegate
            {
            }));
        }

        private void dgvRequests_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the column header was clicked, so there is no token to
            // read.
            if (e.RowIndex < 0)
                return;

            int token;
            SydaVan.TokenManagement tm;
            FormResetRequest frmReset;

            // Column 0 is the Token column; int.Parse throws if its displayed text is not an
            // integer.
            token = int.Parse(dgvRequests.Rows[e.RowIndex].Cells[0].FormattedValue.ToString());

            // Column indexes follow the designer order: 6 is the Process image column and 7 is the
            // Details column. An unlicensed click on column 6 matches neither branch and does
            // nothing.
            if (e.ColumnIndex == 6 && ValriRix.FormBase.IsLicensed)
            {
                // The token is fetched from the server so the checks below use its current
                // approval and status values.
                tm = FormHDClient.hdClient.GetTokenObjectByToken(token);

                if (!string.IsNullOrWhiteSpace(tm.ApprovalBy))
                {
                    MessageBox.Show("You cannot perform any action on approval request.", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (tm.Status != SSStatus.Requested)
                {
                    MessageBox.Show("Token must be in 'Requested' mode to process in this action.", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Permission is decided from the Action cell's value; for example, "Reset" maps to
                // FormHDClient.reset.
                if (!Permission(dgvRequests.Rows[e.RowIndex].Cells["colAction"].Value.ToString()))
                {
                    MessageBox.Show("Permission denied for performing this action.", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Claims the request on the server as InProcess under helpDeskName. If the call
                // returns false, the grid is left unchanged.
                if (!FormHDClient.hdClient.HDProcessRequest(token, ValriRix.FormBase.CurrentDomainScope, helpDeskName, ClientInterface.HelpDesk, Environment.MachineName, SSStatus.InProcess, String.Empty))
                    return;

                dgvRequests.Rows[e.RowIndex].Cells["colHelpDesk"].Value = helpDeskName;
                dgvRequests.Rows[e.RowIndex].Cells["colStatus"].Value = SSStatus.InProcess;

                frmReset = new FormResetRequest(int.Parse(dgvRequests.Rows[e.RowIndex].Cells[0].FormattedValue.ToString()));
                // Cancelling the dialog releases the claim: the grid row and the server record
                // both go back to Requested with an empty handler.
                if (frmReset.ShowDialog() == DialogResult.Cancel)
                {
                    dgvRequests.Rows[e.RowIndex].Cells["colHelpDesk"].Value = string.Empty;
                    dgvRequests.Rows[e.RowIndex].Cells["colStatus"].Value = SSStatus.Requested;
                    FormHDClient.hdClient.HDProcessRequest(token, ValriRix.FormBase.CurrentDomainScope, string.Empty, ClientInterface.HelpDesk, Environment.MachineName, SSStatus.Requested, String.Empty);
                    return;
                }

                // On any other dialog result, the row shows the status that FormResetRequest ended
                // with.
                dgvRequests.Rows[e.RowIndex].Cells["colStatus"].Value = frmReset.Status;
            }
            else if (e.ColumnIndex == 7)
            {
                FormRequestDetails objReqDetails = new FormRequestDetails(int.Parse(dgvRequests.Rows[e.RowIndex].Cells[0].FormattedValue.ToString()));
                objReqDetails.ShowDialog();
            }
        }

        private void dgvRequests_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvRequests_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private void tsbtnLoad_Click(object sender, EventArgs e)
        {
            // The worker starts before ShowDialog because the modal call blocks until
            // bgwLoadRequest_RunWorkerCompleted closes the dialog.
            formProgress = new FormProgress("Loading... Please wait.", false);
            bgwLoadRequest.RunWorkerAsync();
            formProgress.ShowDialog();
        }

        private void tsddbActions_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag, such as "UPDATE PROFILE", feeds the SSActions parse in
            // bgwLoadRequest_DoWork, which compares the Text with "All".
            tsddbActions.Text = e.ClickedItem.Text;
            tsddbActions.Tag = e.ClickedItem.Tag;
        }

        private void tscmbFilter_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            tscmbFilter.Text = e.ClickedItem.Text;
            // Only the Custom choice shows the date pickers; the filter itself is read from
            // tscmbFilter.Text when loading.
            ShowHideDynamicControls(e.ClickedItem.Text == "Custom");
        }

        private void ShowHideDynamicControls(bool show)
        {
            foreach (ToolStripItem item in dynamicControl)
                item.Visible = show;
        }

        #region EventHandler
        private void bgwLoadRequest_DoWork(object sender, DoWorkEventArgs e)
        {
            // The whole body runs on the UI thread through Invoke because it reads toolbar
            // controls and rebinds the grid.
            Invoke(new EventHandler(delegate
            {
                DateTime? fromDate, toDate;
                SSActions actionFilter;
                string actReq = "";
                // Each case sends both bounds with the current time of day. For example, Last 3
                // Days on the 10th sends the 7th through the 10th; the default case (All) sends
                // two nulls.
                switch (tscmbFilter.Text)
                {
                    case "Today":
                        fromDate = DateTime.Now; toDate = DateTime.Now; break;
                    case "Yesterday":
                        fromDate = DateTime.Now.AddDays(-1);
                        toDate = DateTime.Now.AddDays(-1);
                        break;
                    case "Last 3 Days":
                        fromDate = DateTime.Now.AddDays(-3);
                        toDate = DateTime.Now;
                        break;
                    case "Custom":
                        // These items exist only after LoadControls has added them under these
                        // names; if either is missing, the casts yield null.
                        fromDate = ((bnFilter.Items["cmbFromDate"] as ToolStripControlHost).Control as DateTimePicker).Value;
                        toDate = ((bnFilter.Items["cmbToDate"] as ToolStripControlHost).Control as DateTimePicker).Value;
                        break;
                    default:
                        fromDate = default(DateTime?); toDate = default(DateTime?); break;
                }

                // Spaces are stripped and case is ignored, so the Tag "UPDATE PROFILE" is matched
                // to an SSActions member named UPDATEPROFILE in any letter case. Enum.Parse throws
                // if no member matches.
                if (tsddbActions.Text != "All")
                    actionFilter = (SSActions)Enum.Parse(typeof(SSActions), tsddbActions.Tag.ToString().Replace(" ", ""), true);
                else
                    actionFilter = SSActions.ALL;
                actReq = string.Empty;

                dgvRequests.DataSource = null;
                dgvRequests.DataSource = FormHDClient.hdClient.GetHelpDeskRequests(FormHDClient.LoggedInHelpDesk, ValriRix.FormBase.CurrentDomainScope, actionFilter, fromDate, toDate, out actReq);

            }));
        }

        private void bgwLoadRequest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the dialog opened by whichever of Load, Refresh or RefreshReports started
            // this run.
            formProgress.Close();
        }

        private void bgwProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke(new EventHandler(delegate
            {
                // The argument is read as {column index, row index}; a negative row index ends the
                // work.
                int[] cell = (int[])e.Argument;
                if (cell[1] < 0)
                    return;

                int token = int.Parse(dgvRequests.Rows[cell[1]].Cells[0].FormattedValue.ToString());

                // Follows the Process branch of dgvRequests_CellContentClick, but returns without
                // a message on each failed check and has no permission check. On a non-cancel
                // result it sets the status to InProcess rather than the dialog's status.
                if (cell[0] == 6)
                {
                    SydaVan.TokenManagement tm = FormHDClient.hdClient.GetTokenObjectByToken(token);
                    if (!string.IsNullOrWhiteSpace(tm.ApprovalBy))
                        return;
                    if (tm.Status != SSStatus.Requested)
                        return;

                    if (!FormHDClient.hdClient.HDProcessRequest(token, ValriRix.FormBase.CurrentDomainScope, helpDeskName, ClientInterface.HelpDesk, Environment.MachineName, SSStatus.InProcess, String.Empty))
                        return;

                    dgvRequests.Rows[cell[1]].Cells["colHelpDesk"].Value = helpDeskName;

                    FormResetRequest frmReset = new FormResetRequest(token);
                    if (frmReset.ShowDialog() == DialogResult.Cancel)
                    {
                        dgvRequests.Rows[cell[1]].Cells["colHelpDesk"].Value = string.Empty;
                        dgvRequests.Rows[cell[1]].Cells["colStatus"].Value = SSStatus.Requested;
                        FormHDClient.hdClient.HDProcessRequest(token, ValriRix.FormBase.CurrentDomainScope, string.Empty, ClientInterface.HelpDesk, Environment.MachineName, SSStatus.Requested, String.Empty);
                    }
                    else
                    {
                        dgvRequests.Rows[cell[1]].Cells["colStatus"].Value = SSStatus.InProcess;
                    }
                }
                else if (cell[0] == 7)
                {
                    FormRequestDetails objReqDetails = new FormRequestDetails(token);
                    objReqDetails.ShowDialog();
                }
            }));
        }

        private void bgwProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }
        #endregion

        #region Actions
        private void tsbtnRefresh_Click(object sender, EventArgs e)
        {
            formProgress = new FormProgress("Refreshing... Please wait.", false);
            bgwLoadRequest.RunWorkerAsync();
            formProgress.ShowDialog();
        }
        #endregion

        #region Custom Methods
        /// <summary>
        /// public method to refresh reports
        /// </summary>
        public void RefreshReports()
        {
            // Runs the same sequence as the Refresh button, for callers outside the control.
            formProgress = new FormProgress("Refreshing... Please wait.", false);
            bgwLoadRequest.RunWorkerAsync();
            formProgress.ShowDialog();
        }

        /// <summary>
        /// Custom method to check whether user has permission or not
        /// </summary>
        /// <param name="action">Request Action</param>
        private bool Permission(string action)
        {
            bool retValue;
            // Matches the Action cell's value exactly; any value not listed is allowed by the
            // default branch.
            switch (action)
            {
                case "Reset":
                    retValue = FormHDClient.reset;
                    break;
                case "Unlock":
                    retValue = FormHDClient.unlock;
                    break;
                case "UpdateProfile":
                    retValue = FormHDClient.updateprofile;
                    break;
                case "User Management":
                    retValue = FormHDClient.other;
                    break;
                default:
                    retValue = true;
                    break;
            }
            
            return retValue;
        }

        #endregion

        #region User Controls Events
        private void UcNewRequests_Load(object sender, EventArgs e)
        {
            // LoadControls must run first because the two lines below look up the picker items it
            // adds by name. They then set the Custom range to two days ago through now.
            LoadControls();
            ((bnFilter.Items["cmbFromDate"] as ToolStripControlHost).Control as DateTimePicker).Value = DateTime.Now.AddDays(-2);
            ((bnFilter.Items["cmbToDate"] as ToolStripControlHost).Control as DateTimePicker).Value = DateTime.Now;
        }

        /// <summary>
        /// Custom user controls
        /// </summary>
        private void LoadControls()
        {
            string errMsg = string.Empty;
            ToolStripSeparator t;
            ToolStripButton btnLoad;
            DateTimePicker dt;
            ToolStripLabel label3;
            ToolStripControlHost cmbFromDate;
            ToolStripLabel label5;

            #region ToolStrip upper controls
            t = new ToolStripSeparator();

            //Button for Load Events
            btnLoad = new ToolStripButton("Load");
            // Load is enabled only when licensed.
            btnLoad.Enabled = ValriRix.FormBase.IsLicensed;
            btnLoad.Click += new EventHandler(tsbtnLoad_Click);
            btnLoad.Name = "btnLoad";

            dt = new DateTimePicker();
            dt.Value = DateTime.Now.AddDays(-2);

            label5 = new ToolStripLabel("from");
            dynamicControl.Add(label5);
            bnFilter.Items.Add(label5);

            cmbFromDate = new ToolStripControlHost(dt, "cmbFromDate");
            bnFilter.Items.Add(cmbFromDate);
            dynamicControl.Add(cmbFromDate);
            dynamicControl.Add(t);
            bnFilter.Items.Add(t);

            label3 = new ToolStripLabel("to");
            bnFilter.Items.Add(label3);
            dynamicControl.Add(label3);

            DateTimePicker dt1 = new DateTimePicker();
            ToolStripControlHost cmbToDate = new ToolStripControlHost(dt1, "cmbToDate");
            bnFilter.Items.Add(cmbToDate);
            dynamicControl.Add(cmbToDate);
            bnFilter.Items.Add(t);
            dynamicControl.Add(t);

            bnFilter.Items.Add(btnLoad);

            // The date controls start hidden because tscmbFilter starts on All.
            ShowHideDynamicControls(false);
            #endregion

            // The first binding covers one day ago through now for all actions, independent of the
            // toolbar filters.
            dgvRequests.DataSource = FormHDClient.hdClient.GetHelpDeskRequests(FormHDClient.LoggedInHelpDesk, ValriRix.FormBase.CurrentDomainScope, SSActions.ALL,  DateTime.Now.AddDays(-1), DateTime.Now, out errMsg);
        }

        #endregion
	}
}
