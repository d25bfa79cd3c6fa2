using System;
using System.Data;
using System.Windows.Forms;
using ValriRix;
using SelfServiceComman;
using WelleTor;
using GeneralLib;


namespace AdminConsole
{
    public partial class UCSelfServiceReport : UserControl
    {
        public UCSelfServiceReport()
        {
            InitializeComponent();

            #region Report Type
            foreach (SelfServiceComman.Features feature in System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Cast<SelfServiceComman.Features>(Enum.GetValues(typeof(SelfServiceComman.Features))))) // one button per feature (the enum has alias names)
            {
                ToolStripDropDownButton tsddb = new ToolStripDropDownButton(string.Format("    {0}    ", SelfServiceComman.SSCommanVariables.FeatursDisplayNames[feature]));
                string itemName = tsddb.Text.Replace(" ", string.Empty).Trim();
                tsddb.Tag = feature;
                tsddb.Name = itemName;
                tsddb.Font = new System.Drawing.Font(tsddb.Font, System.Drawing.FontStyle.Bold);
                tsddb.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
                tsddb.DropDownOpening += new EventHandler(tsddb_DropDownOpening);
                bnReport.Items.Add(tsddb);
            }
            #endregion

            ToolStripSeparator tsSep = new ToolStripSeparator();

            #region Duration
            ToolStripLabel tslblDurLabel = new ToolStripLabel();
            tslblDurLabel.Name = "tslblDurLabel";
            tslblDurLabel.Text = "Date Range:";
            bnFilter.Items.Add(tslblDurLabel);
            bnFilter.Items.Add(tsSep);

            ToolStripDropDownButton tsddbDuration = new ToolStripDropDownButton("Last 90 Days");
            tsddbDuration.Name = "tsddbDuration";
            tsddbDuration.DropDownItems.Add("All");
            tsddbDuration.DropDownItems.Add("Last 90 Days");
            tsddbDuration.DropDownItems.Add("Last Two Days");
            tsddbDuration.DropDownItems.Add("Date Wise");
            tsddbDuration.DropDownItems.Add("Date Range");

            tsddbDuration.DropDownItemClicked += new ToolStripItemClickedEventHandler(tsddbDuration_DropDownItemClicked);

            bnFilter.Items.Add(tsddbDuration);
            bnFilter.Items.Add(tsSep);
            #endregion

            #region Load
            tsSep = new ToolStripSeparator();
            ToolStripButton tsbtnLoad = new ToolStripButton("Load");
            tsbtnLoad.Font = new System.Drawing.Font(tsbtnLoad.Font.FontFamily, tsbtnLoad.Font.Size, System.Drawing.FontStyle.Bold);
            tsbtnLoad.ForeColor = System.Drawing.Color.Navy;
            tsbtnLoad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            tsbtnLoad.Enabled = FormBase.IsLicensed;
            btnSearch.Enabled = FormBase.IsLicensed;
            ddnExport.Enabled = FormBase.IsLicensed;
            tsbtnLoad.Click += new EventHandler(tsbtnLoad_Click);
            tsbtnLoad.Name = "btnLoad";
            #endregion

            #region Date Range DateTimePickers
            DateTimePicker dtpStart = new DateTimePicker();
            dtpStart.Format = DateTimePickerFormat.Custom;
            dtpStart.Width = 100;
            dtpStart.Value = DateTime.Now.AddDays(-2);

            ToolStripLabel tslbStart = new ToolStripLabel("From:");
            dynamicControl.Add(tslbStart);
            bnFilter.Items.Add(tslbStart);

            ToolStripControlHost tschStart = new ToolStripControlHost(dtpStart, "tscbStart");
            bnFilter.Items.Add(tschStart);
            dynamicControl.Add(tschStart);

            dynamicControl.Add(tsSep);
            bnFilter.Items.Add(tsSep);

            ToolStripLabel tslblEnd = new ToolStripLabel(" To: ");
            bnFilter.Items.Add(tslblEnd);
            dynamicControl.Add(tslblEnd);

            DateTimePicker dtpEnd = new DateTimePicker();
            dtpEnd.Format = DateTimePickerFormat.Custom;
            dtpEnd.Width = 100;
            ToolStripControlHost tschEnd = new ToolStripControlHost(dtpEnd, "tscbEnd");
            bnFilter.Items.Add(tschEnd);
            dynamicControl.Add(tschEnd);

            bnFilter.Items.Add(tsSep);
            dynamicControl.Add(tsSep);

            bnFilter.Items.Add(tsbtnLoad);

            ShowHideDynamicControls(false);
            #endregion

            dgvReports.AllowUserToAddRows = false;
        }
        private void tsbtnLoad_Click(object sender, EventArgs e)
        {
            PopulateReport();
        }

        private void tsddbDuration_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripDropDownButton tsddbDuration = (bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton);
            tsddbDuration.Text = e.ClickedItem.Text;
            if (e.ClickedItem.Text == "Date Range")
            {
                ShowHideDynamicControls(true);
                return;
            }
            ShowHideDynamicControls(false);
        }

        private void ShowHideDynamicControls(bool show)
        {
            foreach (ToolStripItem tsi in dynamicControl)
                tsi.Visible = show;
        }

#if OTHER_VERSION
        private void btnSearch_Click(object sender, EventArgs e)
        {
            formprogress = new FormProgress("Please wait...", false);
            bgwSearch.RunWorkerAsync();
            formprogress.ShowDialog();
        }
#endif


        private void ddnExport_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (dgvReports.Rows.Count <= 0)
            {
                return;
            }

            string ErrorMessage = string.Empty;
            WelleTor.FileType ft = (WelleTor.FileType)Enum.Parse(typeof(WelleTor.FileType), e.ClickedItem.Tag.ToString(), true);
            DataTable dtTable = dgvReports.DataSource as DataTable;

            ExportParameter epExport = new ExportParameter();
            epExport.tableDataSource = dtTable;
            epExport.FileType = ft;
            epExport.ReportTitle = selectedFeature + " - " + selectedAction + " Report";
            epExport.ReportScope = SelfServiceComman.GlobalVariables.ConnectedScope;
            epExport.Description = GetReportDescription();

            SaveFileDialog sfd = new SaveFileDialog();

            switch (ft)
            {
                case WelleTor.FileType.Excel_CSV:
                    sfd.Filter = "CSV Files (*.csv)|*.csv";
                    break;
                case WelleTor.FileType.Excel_XLS:
                    sfd.Filter = "Excel 97-2003 Files (*.xls)|*.xls";
                    break;
                case WelleTor.FileType.Excel_XLSX:
                    sfd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                    break;
                case WelleTor.FileType.PDF:
                    sfd.Filter = "PDF Files (*.pdf)|*.pdf";
                    break;
                case WelleTor.FileType.HTML:
                    sfd.Filter = "HTML Files (*.html)|*.html";
                    break;
            }

            if (DialogResult.OK != sfd.ShowDialog())
            {
                return;
            }
            epExport.FileName = sfd.FileName;
            ExportLib elExport = new ExportLib(epExport);

            if (!elExport.Export(out ErrorMessage))
            {
                MessageBox.Show(ErrorMessage, SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("Report exported successfully.", SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
