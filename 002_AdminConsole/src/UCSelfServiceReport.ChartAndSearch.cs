/*
 * Lets the user choose a self-service report and loads its rows into the grid. The shared fields
 * selectedFeature, selectedAction and selectedStatus are set either by a report link click or by
 * ShowChartReport. ShowChartReport then resets the date range and calls PopulateReport. When grid
 * binding completes, the handler uses the current selection and dates to fetch rows from the admin
 * client. The search button toggles between filtering the grid and clearing the filter.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ValriRix;
using SelfServiceComman;

namespace AdminConsole
{
    public partial class UCSelfServiceReport : UserControl
    {
        #region Events

        void lnk_Click(object sender, EventArgs e)
        {           
            LinkLabel l;            
            if ((l = sender as LinkLabel) != null)
            {
                // The link's Tag must hold a KeyValuePair<SSActions, SSStatus>, or this cast
                // throws. The pair becomes the selection that dgvReports_DataBindingComplete
                // passes to the report queries.
                KeyValuePair<SSActions, SSStatus> m = 
                    (KeyValuePair<SSActions, SSStatus>)l.Tag;
                selectedAction = m.Key;
                selectedStatus = m.Value;

                lblSelectedReport.Text = getRSM("GraphControl.SelectedReport", SSCommanVariables.FeatursDisplayNames[selectedFeature], l.Text);

                string s = "";
                // Only these three actions add a suffix to the caption, e.g. " - Helpdesk" for
                // SSActions.Helpdesk. Every other action leaves s empty.
                if (selectedAction == SSActions.TempAdmin || selectedAction == SSActions.TempAdminPM || selectedAction == SSActions.Helpdesk)
                {
                    s = " - " + selectedAction;
                }

                // selectedFeature is turned into its name and parsed back to Features before the
                // display-name lookup.
                lblSelectedReport.Text = getRSM("GraphControl.SelectedReport", SSCommanVariables.FeatursDisplayNames[(Features)Enum.Parse(typeof(Features), selectedFeature.ToString())], s, l.Text);

                if (l.Parent != null)
                {
                    // The link sits two levels below the dropdown menu, so closing that menu hides
                    // the popup once a report is picked.
                    ToolStripDropDownMenu tag = l.Parent.Parent as ToolStripDropDownMenu;
                    tag.Close();
                }
            }
        }

        public void ShowChartReport(Features feature, SSActions action)
        {
            selectedFeature = feature;
            selectedAction = action;

            ToolStripDropDownButton ddi = bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton;
            ddi.Text = "Date Range";

            DateTimePicker dtpFrom = (bnFilter.Items["tscbStart"] as ToolStripControlHost).Control as DateTimePicker;
            // The default range runs from ten days before now up to now.
            dtpFrom.Value = DateTime.Now.AddDays(-10);

            DateTimePicker dtpTo = (bnFilter.Items["tscbEnd"] as ToolStripControlHost).Control as DateTimePicker;
            dtpTo.Value = DateTime.Now;

            ShowHideDynamicControls(true);
            PopulateReport();
        }

        void btnSearch_Click(object sender, System.EventArgs e)
        {
            // An empty search box makes the click do nothing, whichever mode the button is in.
            if (tbSearch.Text != "")
            {
                // The button text serves as the mode flag. "Search" filters by the box text and
                // switches to "Reset"; "Reset" clears the box, reruns SearchGrid with empty text
                // and switches back.
                if (btnSearch.Text == "Search")
                {
                    btnSearch.Image = global::AdminConsole.Properties.Resources.Reset;
                    SearchGrid(dgvReports, tbSearch.Text);
                    btnSearch.Text = "Reset";
                }
                else
                {
                    btnSearch.Image = global::AdminConsole.Properties.Resources.Search;
                    tbSearch.Text = "";
                    SearchGrid(dgvReports, tbSearch.Text);
                    btnSearch.Text = "Search";
                }

                info = Admin.Resources.GetString("FormMain.TotalRecords") + dgvReports.RowCount.ToString();
                lblResult.Text = Admin.Resources.GetString("FormMain.Result") + " [" + dgvReports.RowCount.ToString() + "]";
            }
        }

        void dgvReports_DataBindingComplete(object sender, EventArgs e)
        {
            if (FormMain.adminClient != null)
            {
                DateTime? toDate = null;
                // GetFromToDate returns the start date and passes the end date back through the
                // out parameter; either may be null.
                DateTime? fromDate = GetFromToDate(out toDate);

                // The approval columns are shown only for Helpdesk. A feature other than these
                // three leaves the DataSource unchanged.
                if (selectedFeature == Features.SelfService)
                {
                    ApprovalBy.Visible = false;
                    ApprovedTime.Visible = false;
                    dgvReports.DataSource = FormMain.adminClient.GetSelfServiceReports(selectedAction, selectedStatus,
                        fromDate,
                        toDate,
                        FormBase.CurrentDomainScope);
                }
                else if (selectedFeature == Features.Helpdesk)
                {
                    ApprovalBy.Visible = true;
                    ApprovedTime.Visible = true;
                    dgvReports.DataSource = FormMain.adminClient.GetHelpDeskReports(selectedAction, selectedStatus,
                        fromDate,
                        toDate,
                        FormBase.CurrentDomainScope);
                }
                else if (selectedFeature == Features.PM)
                {
                    ApprovalBy.Visible = false;
                    ApprovedTime.Visible = false;
                    dgvReports.DataSource = FormMain.adminClient.GetAdminReports(selectedAction, selectedStatus,
                        fromDate,
                        toDate,
                        FormBase.CurrentDomainScope);
                }

                // The counts are read after the DataSource is assigned, so 42 rows shows "[42]"
                // after the Result text.
                info = Admin.Resources.GetString("FormMain.TotalRecords") + dgvReports.RowCount.ToString();
                lblResult.Text = Admin.Resources.GetString("FormMain.Result")+ " [" + dgvReports.RowCount.ToString() + "]";

                Token.Visible = false;
            }
        }
        #endregion
    }
}
