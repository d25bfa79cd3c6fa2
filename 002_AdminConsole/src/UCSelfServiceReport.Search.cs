/*
 * Builds the report page's search controls and reacts to user actions on them. Each feature
 * drop-down is filled on first opening with a grid of link labels, six columns wide, and on later
 * openings only recoloured to the current theme. Opening a drop-down also sets selectedFeature,
 * which the load label and the details dialog later read. Clicking a row's Details cell gathers
 * that row's values, adds server data chosen by its action and status, and shows them in a modal
 * dialog. The graphical button lays a statistics view over the page, using the selected action and
 * status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValriRix;

using SelfServiceComman;
using ISSManager;

namespace AdminConsole
{
    /// <summary>
    /// Public class for user control to display all self service notification 
    /// </summary>
    public partial class UCSelfServiceReport : System.Windows.Forms.UserControl
    {
        #region Events

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void dgvReports_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header-row clicks report RowIndex -1, and only the Details column opens the dialog.
            if (e.RowIndex == -1)
                return;
            if (dgvReports.Columns[e.ColumnIndex].Name != "Details")
                return;

            Dictionary<string, object> dc = new Dictionary<string, object>();
            DataGridViewRow row = dgvReports.Rows[e.RowIndex];
            foreach (DataGridViewCell cell in row.Cells)
            {
                // Each non-empty cell value is kept under its column name, except the "View
                // Details" link text itself.
                if (cell.Value != null && cell.Value.ToString() != "View Details" && !string.IsNullOrEmpty(cell.Value.ToString()))
                    dc[dgvReports.Columns[cell.ColumnIndex].Name] = cell.Value;
            }

            string action = row.Cells[DBVariables.Action].Value.ToString();
            string status = row.Cells[DBVariables.Status].Value.ToString();
            int token = 0;
            // Extra data is fetched only when the Token cell holds an integer, so a row with a
            // missing or non-numeric token shows just its grid values.
            if (row.Cells[DBVariables.Token] != null && row.Cells[DBVariables.Token].Value != null
                && int.TryParse(row.Cells[DBVariables.Token].Value.ToString(), out token))
            {
                // Only one extra lookup is made: profile and other-request actions take priority,
                // and the token message is fetched only for failed rows of other actions.
                if (action == SSActions.UpdateProfile.ToString())
                    dc["Profile"] = FormMain.adminClient.GetUpdateProfileData(token);
                else if (action == SSActions.OtherRequest.ToString())
                    dc["Data"] = FormMain.adminClient.GetOtherRequestData(token);
                else if (status == SSStatus.Failed.ToString())
                    dc[DBVariables.Message] = FormMain.adminClient.GetTokenMessage(token);
            }

            FormDetails details = new FormDetails();
            details.SetUI(dc, row.Cells[DBVariables.Action].Value.ToString(), SSCommanVariables.FeatursDisplayNames[selectedFeature]);
            details.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UCSelfServiceReport_Load(object sender, EventArgs e)
        {
            // Without a license the grid is not populated and the selection label keeps its
            // designer text.
            if (!FormBase.IsLicensed)
                return;
            PopulateReport();
            lblSelectedReport.Text = DisplayLabel.LblSelectionStart.GetDescription() + " " + SSCommanVariables.FeatursDisplayNames[selectedFeature];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void bgwSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            // Invoke marshals bgwSearch_Invoke onto the UI thread, so the worker thread waits
            // there until that handler returns.
            Invoke(new EventHandler(bgwSearch_Invoke));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void bgwSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The progress form is closed once the work finishes.
            formprogress.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tsbtnGraphical_Click(object sender, EventArgs e)
        {
            // Each click creates and adds a new statistics view, which covers the page because it
            // is docked to fill and brought to the front.
            UCStatistics ucStatistics = new UCStatistics();
            ucStatistics.action = selectedAction;
            ucStatistics.status = selectedStatus;
            ucStatistics.LoadReport(false);
            ucStatistics.TopLevel = false; // a Form shown inside the report page
            ucStatistics.Dock = DockStyle.Fill;
            Controls.Add(ucStatistics);
            ucStatistics.BringToFront();
            ucStatistics.Show();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void dgvReports_NewRowNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // The new row's cell in the column named by AuditType.Name gets the row index as text,
            // so row 4 shows "4".
            e.Row.Cells[AuditType.Name].Value = string.Format("{0}", e.Row.Index);
        }


        /// <summary>
        /// Event fired when dropdown items are being loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tsddb_DropDownOpening(object sender, EventArgs e)
        {
            (sender as ToolStripDropDownButton).DropDown.BackColor = FormBase.themeManager.TsMenuBackColor;
            // Theme colour is applied before loading so a rebuilt or recoloured menu matches the
            // current theme.
            LoadReportItems(sender as ToolStripDropDownButton);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadReportItems(ToolStripDropDownButton tsddb)
        {
            try
            {
                // The button's Tag must hold a Features value; setting selectedFeature here means
                // merely opening a drop-down changes the feature used elsewhere on the page.
                Features feature = (Features)tsddb.Tag;
                selectedFeature = feature;
                // The link grid is built only once per button and restyled on later openings.
                if (tsddb.DropDownItems.Count == 0)
                {
                    TableLayoutPanel tlp = new TableLayoutPanel();
                    tlp.BackColor = Color.White;
                    tlp.Size = new Size(900, 600);
                    tlp.AutoSize = true;
                    tlp.Dock = DockStyle.Fill;
                    tlp.Padding = new Padding(5);

                    int index = 0;
                    List<KeyValuePair<KeyValuePair<SSActions, SSStatus>, string>> items = SSCommanVariables.GetRowDisplayFilterByCategory(feature);
                    // The row count is the item count divided by six, rounded up; 14 items give 2
                    // + 1 = 3 rows.
                    int rowCount = items.Count / 6 + (items.Count % 6 > 0 ? 1 : 0);
                    foreach (KeyValuePair<KeyValuePair<SSActions, SSStatus>, string> item in items)
                    {
                        LinkLabel lnk = new LinkLabel();
                        lnk.Font = new Font(lnk.Font, FontStyle.Regular);
                        lnk.FlatStyle = FlatStyle.Flat;
                        lnk.Dock = DockStyle.Fill;
                        lnk.AutoSize = false;
                        lnk.Text = item.Value;
                        lnk.BackColor = Color.White;
                        lnk.LinkColor = FormBase.themeManager.TsMenuLinkColor;
                        lnk.LinkBehavior = LinkBehavior.HoverUnderline;
                        lnk.MouseEnter += new EventHandler(lnk_MouseEnter);
                        lnk.MouseLeave += new EventHandler(lnk_MouseLeave);
                        lnk.Click += new EventHandler(lnk_Click);
                        // The action/status pair is kept in Tag so the click handler knows which
                        // filter the link stands for.
                        lnk.Tag = item.Key;
                        lnk.TextAlign = ContentAlignment.MiddleLeft;

                        // A None/None pair marks a category header, drawn as a disabled, bold,
                        // centred cell in the header colour.
                        if (item.Key.Key == SSActions.None && item.Key.Value == SSStatus.None)
                        {
                            lnk.Font = new Font(lnk.Font.FontFamily, 8.5f, FontStyle.Bold);
                            lnk.Enabled = false;
                            lnk.TextAlign = ContentAlignment.MiddleCenter;
                            lnk.BackColor = FormBase.themeManager.TsMenuHeaderColor;
                        }

                        lnk.Cursor = Cursors.Hand;
                        // Items fill the grid column by column; with 3 rows, item 7 goes to column
                        // 7 / 3 = 2 and row 7 % 3 = 1.
                        int column = index / rowCount;
                        int row = index >= rowCount ? index % rowCount : index;
                        tlp.Controls.Add(lnk, column, row);
                        index++;
                    }

                    // Six fixed 150-pixel columns match the divisor used for the row count.
                    for (int i = 0; i < 6; i++)
                        tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150f));
                    for (int i = 0; i < rowCount; i++)
                        tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 32f));

                    ToolStripControlHost host = new ToolStripControlHost(tlp);
                    host.BackColor = Color.White;
                    // The host is added first so the restyling branch can find it at
                    // DropDownItems[0].
                    tsddb.DropDownItems.Add(host);
                    tsddb.DropDownItems.Add(new ToolStripLabel(string.Empty));
                }
                else
                {
                    List<Control> controls = new List<Control>();
                    // Every control inside the hosted grid is collected so that a theme change
                    // reaches the links opened earlier.
                    FormBase.GetAllControl((tsddb.DropDownItems[0] as ToolStripControlHost).Control, controls);
                    foreach (Control ctrl in controls)
                    {
                        // Controls not painted white, such as the header cells, take the current
                        // header colour.
                        if (ctrl.BackColor != Color.White)
                            ctrl.BackColor = FormBase.themeManager.TsMenuHeaderColor;
                        if (ctrl is LinkLabel)
                            (ctrl as LinkLabel).LinkColor = FormBase.themeManager.TsMenuLinkColor;
                    }
                }
            }
            catch
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lnk_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel lnk = sender as LinkLabel;
            // Leaving a link restores the plain white background used by normal items.
            lnk.BackColor = Color.White;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void lnk_MouseEnter(object sender, EventArgs e)
        {
            LinkLabel lnk = sender as LinkLabel;
            lnk.BackColor = FormBase.themeManager.TsMenuMouseOverColor;
            lnk.BackColor = Color.Transparent;
        }
        #endregion

    }
}
