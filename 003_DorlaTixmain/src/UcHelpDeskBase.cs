using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System;
using System.Windows.Forms;
#if OTHER_VERSION
using Util;
#endif
using System.ComponentModel;
using System.Data;
using System.Linq;
#if OTHER_VERSION
using AdSecurityCtrl;
#endif
using ValriRix;
using SelfServiceComman;

namespace HelpDeskClient
{
    public partial class UcHDReports : UcHelpDeskBase
    {
        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            string message = string.Empty;
            this.Invoke((EventHandler)delegate
            {
                if (requests == null)
                {
                    LoadRequests();
                }
            });
        }

        private void dgvRequests_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex is 6)
            {
                new FormRequestDetails(dgvRequests.Rows[e.RowIndex].Cells[0].Value.ToString().Trim()).Show();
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
            formProgress = new FormProgress("Loading Requests", false);
            bgwLoadRequest.RunWorkerAsync();
            formProgress.Show();
        }

        private void tscmbFilter_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            tscmbFilter.Text = e.ClickedItem.Text;
            ShowHideDynamicControls(e.ClickedItem.Text == "Custom");
        }

        private void ShowHideDynamicControls(bool show)
        {
            foreach (var control in dynamicControl)
            {
                control.Visible = show;
            }
        }

        private void bgwLoadRequest_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke((EventHandler)delegate
           {
               requests.Clear();
               LoadRequests();
           });
        }

        private void bgwLoadRequest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Dispose();
            tsbddSearchCols.DropDownItems.Clear();
            tsbddSearchCols.DropDownItems.Add("All Fields");
            foreach (DataGridViewColumn col in dgvRequests.Columns)
            {
                if (col.DataPropertyName != "Requester No")
                {
                    tsbddSearchCols.DropDownItems.Add(col.DataPropertyName);
                }
            }
        }

        private void tsbSearch_Click(object sender, EventArgs e)
        {
            dgvRequests.CurrentCell = null;
            if (string.IsNullOrEmpty(tstbKeyword.Text))
            {
                return;
            }
            if (tsbSearch.Text == "Show Less")
            {
                tsbSearch.Text = "Show More";
                tsbSearch.Image = Properties.Resources.ClearSearch;
                int count = 0;
                bool negated = tsbddSearchFilters.Text.ToLower() == "notcontains" || tsbddSearchFilters.Text.ToLower() == "notequals";
                // Mono lets no row at the binding's position be hidden: the grid is bound to the matching rows instead
                DataTable found = requests == null ? null : requests.Clone();

                foreach (DataGridViewRow row in dgvRequests.Rows)
                {
                    bool show = false;

                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (!string.Equals(tsbddSearchCols.Text, "All Fields", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (tsbddSearchCols.Text != cell.OwningColumn.DataPropertyName && tsbddSearchCols.Text != cell.OwningColumn.HeaderText)
                                continue;
                        }
                        if (cell.Value == null)
                            continue;
                        switch (tsbddSearchFilters.Text.ToLower())
                        {
                            case "contains":
                                show = cell.Value.ToString().ToLower().Contains(tstbKeyword.Text.ToLower());
                                break;
                            case "startswith":
                                show = cell.Value.ToString().StartsWith(tstbKeyword.Text, StringComparison.InvariantCultureIgnoreCase);
                                break;
                            case "endswith":
                                show = cell.Value.ToString().EndsWith(tstbKeyword.Text, StringComparison.InvariantCultureIgnoreCase);
                                break;
                            case "is":
                                show = string.Equals(cell.Value.ToString(), tstbKeyword.Text, StringComparison.InvariantCultureIgnoreCase);
                                break;
                            case "notcontains":
                                show = !cell.Value.ToString().ToLower().Contains(tstbKeyword.Text.ToLower());
                                break;
                            case "notequals":
                                show = !string.Equals(cell.Value.ToString(), tstbKeyword.Text, StringComparison.InvariantCultureIgnoreCase);
                                break;
                        }
                        if (negated ? !show : show)
                        {
                            break;
                        }
                    }
                    if (show)
                        count++;
                    if (found == null)
                        row.Visible = show;
                    else if (show)
                        found.ImportRow(((DataRowView)row.DataBoundItem).Row);
                }
                if (found != null)
                    dgvRequests.DataSource = found;
                lblSearchcount.Text = "Count: " + count;
            }
            else
            {
                lblSearchcount.Text = "";
                tsbSearch.Text = "Show Less";
                tsbSearch.Image = Properties.Resources.Search;
                tstbKeyword.Text = "";
                dgvRequests.DataSource = requests;
                foreach (DataGridViewRow row in dgvRequests.Rows)
                {
                    row.Visible = true;
                }
            }
        }

        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            tstbKeyword.Text = "";
            foreach (DataGridViewRow row in dgvRequests.Rows)
            {
                row.Visible = true;
            }
        }

#if OTHER_VERSION
        private void lnk_MouseLeave(object sender, EventArgs e)
        {
            var l = sender as LinkLabel;
            l.ForeColor = LinkLabel.DefaultForeColor;
        }

        private void lnk_MouseEnter(object sender, EventArgs e)
        {
            var l = sender as LinkLabel;
            l.ForeColor = FormBase.themeManager.ThemeColor;
            l.ForeColor = ThemeManager._menuThemeColor;
        }

        private void lnk_Click(object sender, EventArgs e)
        {
            var lnk = sender as LinkLabel;
            KeyValuePair<SSActions, SSStatus> actions = (KeyValuePair<SSActions, SSStatus>)lnk.Tag;
            selectedAction = actions.Key;
            selectedStatus = actions.Value;
            string rqid ="";
            if (selectedAction == SSActions.Reject || selectedAction == SSActions.Cancel || selectedAction == SSActions.Approve)
            {
                rqid = "TabControlRequest" + selectedAction;
            }
            lblSelectedReport.Text = $"Report: {SelfServiceComman.SSCommanVariables.FeatursDisplayNames[(SelfServiceComman.Features)Enum.Parse(typeof(SelfServiceComman.Features), selectedFeature.ToString())]} has the request id: {rqid.ToLower()}, Acstion {lnk.Text.ToLower()}";
            if (lnk.ContextMenuStrip != null)
            {
                var ddmenu = lnk.ContextMenuStrip as ToolStripDropDownMenu;
                ddmenu.Show();
            }
        }
#endif
    }
}
