// The parts of UcHDReports that the first commit lacks: the constructor its callers use
// (COL/.../FormHDClient.cs:94/133), InitializeComponent (UcHDReports.Designer.cs has an empty designer region and
// declares the controls), the `requests` list and LoadRequests (UcHelpDeskBase.cs:22-24/70-71) that reload the
// process report for the chosen dates.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public partial class UcHDReports
    {
        DataTable requests;

        public UcHDReports(string helpDeskName)
        {
            InitializeComponent();
            this.helpDeskName = helpDeskName;
            Constructor();
            requests = dgvRequests.DataSource as DataTable;
        }

        private void LoadRequests()
        {
            string message;
            DateTime? fromDate, toDate;
            switch (tscmbFilter.Text)
            {
                case "Today":
                    fromDate = DateTime.Now; toDate = DateTime.Now; break;
                case "Yesterday":
                    fromDate = DateTime.Now.AddDays(-1); toDate = DateTime.Now.AddDays(-1); break;
                case "Last 3 Days":
                    fromDate = DateTime.Now.AddDays(-3); toDate = DateTime.Now; break;
                case "Custom":
                    fromDate = ((bnFilter.Items["tsDateHostFrom"] as ToolStripControlHost).Control as DateTimePicker).Value;
                    toDate = ((bnFilter.Items["tsDateHostTo"] as ToolStripControlHost).Control as DateTimePicker).Value;
                    break;
                default:
                    fromDate = default(DateTime?); toDate = default(DateTime?); break;
            }

            requests = FormHDClient.hdClient.GetHelpDeskProcessReports(helpDeskName, FormBase.CurrentDomainScope, SSActions.HelpDeskReports, SSStatus.All, fromDate, toDate, out message);
            dgvRequests.DataSource = requests;
            lblResult.Text = string.Format("Records : {0}", dgvRequests.Rows.Count);
        }

        /// <summary>Export menu (HTML / EXCEL / PDF / WORD): asks for the file and exports the loaded report.</summary>
        private void ExportClick(object sender, EventArgs e)
        {
            string message;
            WelleTor.FileType type = sender == hTMLToolStripMenuItem ? WelleTor.FileType.HTML : sender == eXCELToolStripMenuItem ? WelleTor.FileType.XLS
                : sender == pDFToolStripMenuItem ? WelleTor.FileType.PDF : WelleTor.FileType.DOC;
            string extension = type == WelleTor.FileType.HTML ? "html" : type.ToString().ToLower();
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = string.Format("{0} Files (*.{1})|*.{1}", ((ToolStripItem)sender).Text, extension);
            if (DialogResult.OK != sfd.ShowDialog())
                return;
            if (ExportReport(type, sfd.FileName, out message))
                MessageBox.Show("Report exported successfully.", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(message, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private bool ExportReport(WelleTor.FileType type, string fileName, out string message)
        {
            WelleTor.ExportParameter export = new WelleTor.ExportParameter();
            export.tableDataSource = requests == null ? new DataTable("ReportData") : requests.Copy();
            export.FileType = type;
            export.FileName = fileName;
            export.ReportTitle = "Help Desk Report";
            export.ReportScope = FormBase.CurrentDomainScope;
            export.Theme = FormBase.themeManager.theme.ToString();
            return new WelleTor.ExportLib(export).Export(out message);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpContainer = new TableLayoutPanel();
            this.bnFilter = new BindingNavigator(this.components);
            this.toolStripLabel2 = new ToolStripLabel();
            this.tscmbFilter = new ToolStripDropDownButton();
            this.allToolStripMenuItem1 = new ToolStripMenuItem();
            this.todayToolStripMenuItem = new ToolStripMenuItem();
            this.yesterdayToolStripMenuItem = new ToolStripMenuItem();
            this.last3DaysToolStripMenuItem = new ToolStripMenuItem();
            this.customToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.bnReports = new BindingNavigator(this.components);
            this.tsbddSearchCols = new ToolStripDropDownButton();
            this.tsbddSearchFilters = new ToolStripDropDownButton();
            this.containsToolStripMenuItem = new ToolStripMenuItem();
            this.startsWithToolStripMenuItem = new ToolStripMenuItem();
            this.endsWithToolStripMenuItem = new ToolStripMenuItem();
            this.isToolStripMenuItem = new ToolStripMenuItem();
            this.notContainsToolStripMenuItem = new ToolStripMenuItem();
            this.notEqualsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.tstbKeyword = new ToolStripTextBox();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tsbSearch = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.ddnExport = new ToolStripDropDownButton();
            this.hToolStripMenuItem = new ToolStripMenuItem();
            this.hTMLToolStripMenuItem = new ToolStripMenuItem();
            this.eXCELToolStripMenuItem = new ToolStripMenuItem();
            this.pDFToolStripMenuItem = new ToolStripMenuItem();
            this.wORDToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.dgvRequests = new DataGridView();
            this.colToken = new DataGridViewTextBoxColumn();
            this.colTime = new DataGridViewTextBoxColumn();
            this.colUser = new DataGridViewTextBoxColumn();
            this.colAction = new DataGridViewTextBoxColumn();
            this.colHelpDesk = new DataGridViewTextBoxColumn();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.colDetails = new DataGridViewImageColumn();
            this.panel1 = new Panel();
            this.lblResult = new Label();
            this.lblSearchcount = new Label();
            this.lblSelectedReport = new Label();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadRequest = new System.ComponentModel.BackgroundWorker();
            this.tlpContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRequests)).BeginInit();
            this.SuspendLayout();
            // tlpContainer
            this.tlpContainer.ColumnCount = 1;
            this.tlpContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpContainer.RowCount = 4;
            this.tlpContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tlpContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tlpContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpContainer.Controls.Add(this.bnFilter, 0, 0);
            this.tlpContainer.Controls.Add(this.bnReports, 0, 1);
            this.tlpContainer.Controls.Add(this.dgvRequests, 0, 2);
            this.tlpContainer.Controls.Add(this.panel1, 0, 3);
            this.tlpContainer.Dock = DockStyle.Fill;
            this.tlpContainer.Name = "tlpContainer";
            // bnFilter
            this.bnFilter.AddNewItem = null;
            this.bnFilter.CountItem = null;
            this.bnFilter.DeleteItem = null;
            this.bnFilter.MoveFirstItem = null;
            this.bnFilter.MoveLastItem = null;
            this.bnFilter.MoveNextItem = null;
            this.bnFilter.MovePreviousItem = null;
            this.bnFilter.PositionItem = null;
            this.bnFilter.Dock = DockStyle.Fill;
            this.bnFilter.Name = "bnFilter";
            this.bnFilter.Items.AddRange(new ToolStripItem[] { this.toolStripLabel2, this.tscmbFilter, this.toolStripSeparator1 });
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Text = "Processed";
            this.tscmbFilter.DropDownItems.AddRange(new ToolStripItem[] {
                this.allToolStripMenuItem1, this.todayToolStripMenuItem, this.yesterdayToolStripMenuItem,
                this.last3DaysToolStripMenuItem, this.customToolStripMenuItem });
            this.tscmbFilter.Name = "tscmbFilter";
            this.tscmbFilter.Text = "All";
            this.tscmbFilter.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.tscmbFilter_DropDownItemClicked);
            this.allToolStripMenuItem1.Text = "All";
            this.todayToolStripMenuItem.Text = "Today";
            this.yesterdayToolStripMenuItem.Text = "Yesterday";
            this.last3DaysToolStripMenuItem.Text = "Last 3 Days";
            this.customToolStripMenuItem.Text = "Custom";
            // bnReports
            this.bnReports.AddNewItem = null;
            this.bnReports.CountItem = null;
            this.bnReports.DeleteItem = null;
            this.bnReports.MoveFirstItem = null;
            this.bnReports.MoveLastItem = null;
            this.bnReports.MoveNextItem = null;
            this.bnReports.MovePreviousItem = null;
            this.bnReports.PositionItem = null;
            this.bnReports.Dock = DockStyle.Fill;
            this.bnReports.Name = "bnReports";
            this.bnReports.Items.AddRange(new ToolStripItem[] {
                this.tsbddSearchCols, this.tsbddSearchFilters, this.toolStripSeparator4, this.tstbKeyword,
                this.toolStripSeparator5, this.tsbSearch, this.toolStripSeparator6, this.ddnExport, this.toolStripSeparator8 });
            this.tsbddSearchCols.Name = "tsbddSearchCols";
            this.tsbddSearchCols.Text = "All Fields";
            this.tsbddSearchFilters.DropDownItems.AddRange(new ToolStripItem[] {
                this.containsToolStripMenuItem, this.startsWithToolStripMenuItem, this.endsWithToolStripMenuItem,
                this.isToolStripMenuItem, this.notContainsToolStripMenuItem, this.notEqualsToolStripMenuItem });
            this.tsbddSearchFilters.Name = "tsbddSearchFilters";
            this.tsbddSearchFilters.Text = "contains";
            this.tsbddSearchFilters.DropDownItemClicked += (s, e) => this.tsbddSearchFilters.Text = e.ClickedItem.Text;
            this.tsbddSearchCols.DropDownItemClicked += (s, e) => this.tsbddSearchCols.Text = e.ClickedItem.Text;
            this.containsToolStripMenuItem.Text = "contains";
            this.startsWithToolStripMenuItem.Text = "startsWith";
            this.endsWithToolStripMenuItem.Text = "endsWith";
            this.isToolStripMenuItem.Text = "is";
            this.notContainsToolStripMenuItem.Text = "notContains";
            this.notEqualsToolStripMenuItem.Text = "notEquals";
            this.tstbKeyword.Name = "tstbKeyword";
            this.tstbKeyword.TextBox.MinimumSize = new Size(150, 0); // Mono lays a tool-strip text box out at its text's width
            this.tsbSearch.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsbSearch.Name = "tsbSearch";
            this.tsbSearch.Text = "Show Less";
            this.tsbSearch.Click += new EventHandler(this.tsbSearch_Click);
            this.ddnExport.DropDownItems.AddRange(new ToolStripItem[] {
                this.hToolStripMenuItem, this.hTMLToolStripMenuItem, this.eXCELToolStripMenuItem,
                this.pDFToolStripMenuItem, this.wORDToolStripMenuItem });
            this.ddnExport.Name = "ddnExport";
            this.ddnExport.Text = "Export";
            this.hToolStripMenuItem.Text = "Export as";
            this.hToolStripMenuItem.Enabled = false;
            this.hTMLToolStripMenuItem.Text = "HTML";
            this.eXCELToolStripMenuItem.Text = "EXCEL";
            this.pDFToolStripMenuItem.Text = "PDF";
            this.wORDToolStripMenuItem.Text = "WORD";
            this.hTMLToolStripMenuItem.Click += new EventHandler(this.ExportClick);
            this.eXCELToolStripMenuItem.Click += new EventHandler(this.ExportClick);
            this.pDFToolStripMenuItem.Click += new EventHandler(this.ExportClick);
            this.wORDToolStripMenuItem.Click += new EventHandler(this.ExportClick);
            // dgvRequests
            this.dgvRequests.AllowUserToAddRows = false;
            this.dgvRequests.AllowUserToDeleteRows = false;
            this.dgvRequests.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRequests.Columns.AddRange(new DataGridViewColumn[] {
                this.colToken, this.colTime, this.colUser, this.colAction, this.colHelpDesk, this.colStatus, this.colDetails });
            this.dgvRequests.Dock = DockStyle.Fill;
            this.dgvRequests.Name = "dgvRequests";
            this.dgvRequests.ReadOnly = true;
            this.dgvRequests.RowHeadersVisible = false;
            this.dgvRequests.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRequests.CellContentClick += new DataGridViewCellEventHandler(this.dgvRequests_CellContentClick);
            this.dgvRequests.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvRequests_CellDoubleClick);
            this.dgvRequests.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvRequests_CellFormatting);
            this.colToken.DataPropertyName = "TOKEN";
            this.colToken.HeaderText = "Token";
            this.colToken.Name = "colToken";
            this.colTime.DataPropertyName = "Time";
            this.colTime.HeaderText = "Time";
            this.colTime.Name = "colTime";
            this.colUser.DataPropertyName = "UserName";
            this.colUser.HeaderText = "User";
            this.colUser.Name = "colUser";
            this.colAction.DataPropertyName = "ACTION";
            this.colAction.HeaderText = "Action";
            this.colAction.Name = "colAction";
            this.colHelpDesk.DataPropertyName = "ApprovalBy";
            this.colHelpDesk.HeaderText = "Handled By";
            this.colHelpDesk.Name = "colHelpDesk";
            this.colStatus.DataPropertyName = "Status";
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colDetails.HeaderText = "Details";
            this.colDetails.Image = global::HelpDeskClient.Properties.Resources.search;
            this.colDetails.Name = "colDetails";
            // panel1
            this.panel1.Controls.Add(this.lblSelectedReport);
            this.panel1.Controls.Add(this.lblSearchcount);
            this.panel1.Controls.Add(this.lblResult);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.lblResult.AutoSize = true;
            this.lblResult.Dock = DockStyle.Left;
            this.lblResult.Name = "lblResult";
            this.lblSearchcount.AutoSize = true;
            this.lblSearchcount.Dock = DockStyle.Left;
            this.lblSearchcount.Name = "lblSearchcount";
            this.lblSelectedReport.AutoSize = true;
            this.lblSelectedReport.Dock = DockStyle.Right;
            this.lblSelectedReport.Name = "lblSelectedReport";
            // workers
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoadRequest.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadRequest_DoWork);
            this.bgwLoadRequest.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadRequest_RunWorkerCompleted);
            // UcHDReports
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.Name = "UcHDReports";
            this.Size = new Size(958, 422);
            this.tlpContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bnFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRequests)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
