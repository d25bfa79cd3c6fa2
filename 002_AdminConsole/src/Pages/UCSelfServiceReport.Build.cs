// A piece of UCSelfServiceReport written for the build. The first commit's Designer piece
// (UCSelfServiceReport.Designer.cs) declares the fields but has no InitializeComponent; this one creates them
// (grid columns and export items as the Designer names them) and wires the handlers the other pieces define. It also holds the
// members the pieces call but that exist nowhere: getRSM, bgwSearch_Invoke, and this version's bgwReportLoad_DoWork (the WCF
// loader of UCSelfServiceReport.ChartAndSearch.cs:85 replaces the other version's local data source).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AdminConsole
{
    public partial class UCSelfServiceReport : UserControl
    {
        private string getRSM(string key, params object[] args)
        {
            object[] values = new object[Math.Max(args.Length, 3)];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = i < args.Length ? args[i] : string.Empty;
            }
            return string.Format(Admin.Resources.GetString(key), values);
        }

        private void bgwSearch_Invoke(object sender, EventArgs e)
        {
            SearchGrid(dgvReports, tbSearch.Text);
        }

        private void bgwReportLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new EventHandler(dgvReports_DataBindingComplete));
        }

        private DataGridViewTextBoxColumn NewColumn(string name, string header)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = name;
            column.DataPropertyName = name;
            column.HeaderText = header;
            column.ReadOnly = true;
            return column;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.dynamicControl = new System.Collections.Generic.List<ToolStripItem>();
            // the report starts on every action and status of the chosen feature (a report link or a Home link narrows it)
            this.selectedAction = SelfServiceComman.SSActions.All;
            this.selectedStatus = SelfServiceComman.SSStatus.All;
            this.tlpMain = new TableLayoutPanel();
            this.lblHeader = new Label();
            this.lblSelectedReport = new Label();
            this.pnlFilter = new Panel();
            this.pnlLeftFilter = new Panel();
            this.pnlRightContainer = new Panel();
            this.bnReport = new BindingNavigator(true);
            this.bnFilter = new BindingNavigator(true);
            this.bnExports = new BindingNavigator(true);
            this.ddnExport = new ToolStripDropDownButton();
            this.hToolStripMenuItem = new ToolStripMenuItem();
            this.hTMLToolStripMenuItem = new ToolStripMenuItem();
            this.eXCELToolStripMenuItem = new ToolStripMenuItem();
            this.pDFToolStripMenuItem = new ToolStripMenuItem();
            this.wORDToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tbSearch = new ToolStripTextBox();
            this.btnSearch = new ToolStripButton();
            this.tsbtnGraphical = new ToolStripButton();
            this.lblResult = new Label();
            this.dgvReports = new DataGridView();
            this.bgwReportLoad = new BackgroundWorker();
            this.bgwSearch = new BackgroundWorker();
            this.Token = NewColumn("Token", "Token");
            this.ComputerName = NewColumn("ComputerName", "Computer Name");
            this.DomainName = NewColumn("DomainName", "Domain Name");
            this.Interface = NewColumn("Interface", "Interface");
            this.UserName = NewColumn("UserName", "User Name");
            this.Action = NewColumn("Action", "Action");
            this.Time = NewColumn("Time", "Time");
            this.ApprovalBy = NewColumn("ApprovalBy", "Approval By");
            this.ApprovedTime = NewColumn("ApprovedTime", "Approved Time");
            this.ApprovedTime.DataPropertyName = SelfServiceComman.DBVariables.ApprovalTime;
            this.ApprovalInterface = NewColumn("ApprovalInterface", "Approval Interface");
            this.ApprovalComp = NewColumn("ApprovalComp", "Approval Computer");
            this.Status = NewColumn("Status", "Status");
            this.Message = NewColumn("Message", "Message");
            this.AuditType = NewColumn("AuditType", "Audit Type");
            this.Details = new DataGridViewButtonColumn();
            ((ISupportInitialize)(this.bnReport)).BeginInit();
            ((ISupportInitialize)(this.bnFilter)).BeginInit();
            ((ISupportInitialize)(this.bnExports)).BeginInit();
            ((ISupportInitialize)(this.dgvReports)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();

            // tlpMain: header, report types, filter, search/export, grid, result
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.RowCount = 6;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpMain.Controls.Add(this.lblHeader, 0, 0);
            this.tlpMain.Controls.Add(this.bnReport, 0, 1);
            this.tlpMain.Controls.Add(this.pnlFilter, 0, 2);
            this.tlpMain.Controls.Add(this.pnlRightContainer, 0, 3);
            this.tlpMain.Controls.Add(this.dgvReports, 0, 4);
            this.tlpMain.Controls.Add(this.lblResult, 0, 5);
            this.tlpMain.Name = "tlpMain";

            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Text = "Reports";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            this.lblHeader.Paint += new PaintEventHandler(this.lblHeader_Paint);

            this.bnReport.AddNewItem = null;
            this.bnReport.CountItem = null;
            this.bnReport.DeleteItem = null;
            this.bnReport.MoveFirstItem = null;
            this.bnReport.MoveLastItem = null;
            this.bnReport.MoveNextItem = null;
            this.bnReport.MovePreviousItem = null;
            this.bnReport.PositionItem = null;
            this.bnReport.Items.Clear();
            this.bnReport.Dock = DockStyle.Fill;
            this.bnReport.GripStyle = ToolStripGripStyle.Hidden;
            this.bnReport.Name = "bnReport";

            // pnlFilter: the selected report on the left, the date filter on the right
            this.pnlFilter.Dock = DockStyle.Fill;
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Controls.Add(this.bnFilter);
            this.pnlFilter.Controls.Add(this.pnlLeftFilter);
            this.pnlLeftFilter.Dock = DockStyle.Left;
            this.pnlLeftFilter.Width = 300;
            this.pnlLeftFilter.Name = "pnlLeftFilter";
            this.pnlLeftFilter.Controls.Add(this.lblSelectedReport);
            this.lblSelectedReport.Dock = DockStyle.Fill;
            this.lblSelectedReport.Name = "lblSelectedReport";
            this.lblSelectedReport.TextAlign = ContentAlignment.MiddleLeft;

            this.bnFilter.AddNewItem = null;
            this.bnFilter.CountItem = null;
            this.bnFilter.DeleteItem = null;
            this.bnFilter.MoveFirstItem = null;
            this.bnFilter.MoveLastItem = null;
            this.bnFilter.MoveNextItem = null;
            this.bnFilter.MovePreviousItem = null;
            this.bnFilter.PositionItem = null;
            this.bnFilter.Items.Clear();
            this.bnFilter.Dock = DockStyle.Fill;
            this.bnFilter.GripStyle = ToolStripGripStyle.Hidden;
            this.bnFilter.Name = "bnFilter";

            // pnlRightContainer: search and export
            this.pnlRightContainer.Dock = DockStyle.Fill;
            this.pnlRightContainer.Name = "pnlRightContainer";
            this.pnlRightContainer.Controls.Add(this.bnExports);
            this.bnExports.AddNewItem = null;
            this.bnExports.CountItem = null;
            this.bnExports.DeleteItem = null;
            this.bnExports.MoveFirstItem = null;
            this.bnExports.MoveLastItem = null;
            this.bnExports.MoveNextItem = null;
            this.bnExports.MovePreviousItem = null;
            this.bnExports.PositionItem = null;
            this.bnExports.Items.Clear();
            this.bnExports.Dock = DockStyle.Fill;
            this.bnExports.GripStyle = ToolStripGripStyle.Hidden;
            this.bnExports.Name = "bnExports";
            this.bnExports.Items.AddRange(new ToolStripItem[] { this.tbSearch, this.btnSearch, this.toolStripSeparator5, this.ddnExport, this.tsbtnGraphical });

            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new Size(180, 25);
            this.tbSearch.TextBox.MinimumSize = new Size(180, 0);   // Mono sizes a strip's text box by its text: empty, it is 0 wide
            this.btnSearch.Image = global::AdminConsole.Properties.Resources.Search;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.toolStripSeparator5.Name = "toolStripSeparator5";

            this.ddnExport.Name = "ddnExport";
            this.ddnExport.Text = "Export";
            this.ddnExport.DropDownItems.AddRange(new ToolStripItem[] { this.hToolStripMenuItem, this.hTMLToolStripMenuItem, this.eXCELToolStripMenuItem, this.pDFToolStripMenuItem, this.wORDToolStripMenuItem });
            this.ddnExport.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.ddnExport_DropDownItemClicked);
            this.hToolStripMenuItem.Name = "hToolStripMenuItem";
            this.hToolStripMenuItem.Text = "CSV";
            this.hToolStripMenuItem.Tag = "CSV";
            this.hTMLToolStripMenuItem.Name = "hTMLToolStripMenuItem";
            this.hTMLToolStripMenuItem.Text = "HTML";
            this.hTMLToolStripMenuItem.Tag = "HTML";
            this.eXCELToolStripMenuItem.Name = "eXCELToolStripMenuItem";
            this.eXCELToolStripMenuItem.Text = "EXCEL";
            this.eXCELToolStripMenuItem.Tag = "XLS";
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Text = "PDF";
            this.pDFToolStripMenuItem.Tag = "PDF";
            this.wORDToolStripMenuItem.Name = "wORDToolStripMenuItem";
            this.wORDToolStripMenuItem.Text = "WORD";
            this.wORDToolStripMenuItem.Tag = "DOC";

            this.tsbtnGraphical.Name = "tsbtnGraphical";
            this.tsbtnGraphical.Text = "Graphical View";
            this.tsbtnGraphical.Click += new EventHandler(this.tsbtnGraphical_Click);

            // dgvReports
            this.Details.Name = "Details";
            this.Details.HeaderText = "Details";
            this.Details.Text = "View Details";
            this.Details.UseColumnTextForButtonValue = true;
            this.dgvReports.AllowUserToAddRows = false;
            this.dgvReports.AllowUserToDeleteRows = false;
            this.dgvReports.AutoGenerateColumns = false;
            this.dgvReports.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvReports.BackgroundColor = Color.White;
            this.dgvReports.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReports.Columns.AddRange(new DataGridViewColumn[] { this.Token, this.ComputerName, this.DomainName, this.Interface, this.UserName, this.Action, this.Time, this.ApprovalBy, this.ApprovedTime, this.ApprovalInterface, this.ApprovalComp, this.Status, this.Message, this.AuditType, this.Details });
            this.dgvReports.Dock = DockStyle.Fill;
            this.dgvReports.Name = "dgvReports";
            this.dgvReports.ReadOnly = true;
            this.dgvReports.RowHeadersVisible = false;
            this.dgvReports.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvReports.CellClick += new DataGridViewCellEventHandler(this.dgvReports_CellClick);
            this.dgvReports.CellContentDoubleClick += new DataGridViewCellEventHandler(this.dgvReports_CellContentDoubleClick);
            this.dgvReports.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgvReports_DataBindingComplete);
            this.dgvReports.NewRowNeeded += new DataGridViewRowEventHandler(this.dgvReports_NewRowNeeded);

            this.lblResult.Dock = DockStyle.Fill;
            this.lblResult.Name = "lblResult";
            this.lblResult.TextAlign = ContentAlignment.MiddleLeft;

            this.bgwReportLoad.DoWork += new DoWorkEventHandler(this.bgwReportLoad_DoWork);
            this.bgwReportLoad.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwReportLoad_RunWorkerCompleted);
            this.bgwSearch.DoWork += new DoWorkEventHandler(this.bgwSearch_DoWork);
            this.bgwSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgwSearch_RunWorkerCompleted);

            this.Controls.Add(this.tlpMain);
            this.Name = "UCSelfServiceReport";
            this.Size = new Size(900, 560);
            this.Load += new EventHandler(this.UCSelfServiceReport_Load);
            ((ISupportInitialize)(this.bnReport)).EndInit();
            ((ISupportInitialize)(this.bnFilter)).EndInit();
            ((ISupportInitialize)(this.bnExports)).EndInit();
            ((ISupportInitialize)(this.dgvReports)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>UCStatistics.LoadReport (UCSelfServiceReport.Search.cs:83): applies the report's action and status to the filters.</summary>
    public partial class UCStatistics : ValriRix.FormBase
    {
        public void LoadReport(bool loadChart)
        {
            if (this.status != SelfServiceComman.SSStatus.All)
            {
                this.tsddnStatus.Text = status.ToString();
            }
            if (this.action != SelfServiceComman.SSActions.All)
            {
                this.tsddnAction.Text = action.ToString();
            }
            if (loadChart)
            {
                this.IntializeChart();
            }
        }
    }

    /// <summary>CommonMethods.PaintHeader (UCSelfServiceReport.cs:124): the header painter of FormBase.</summary>
    internal static class CommonMethods
    {
        internal static void PaintHeader(object sender, PaintEventArgs e)
        {
            ValriRix.FormBase.PaintHeaderLabel(sender, e);
        }
    }
}
