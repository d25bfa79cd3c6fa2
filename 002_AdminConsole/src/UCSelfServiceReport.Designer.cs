namespace AdminConsole
{
    using System.Windows.Forms;
    using System;
    using AdminConsole;
    using ValriRix;
    using global::AdminConsole.Properties;

    public partial class UCSelfServiceReport : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private BindingNavigator bnFilter;
        private DataGridView dgvReports;
        private Panel pnlFilter;
        private Panel pnlRightContainer;
        private BindingNavigator bnExports;
        private ToolStripDropDownButton ddnExport;
        private ToolStripMenuItem hToolStripMenuItem;
        private ToolStripMenuItem hTMLToolStripMenuItem;
        private ToolStripMenuItem eXCELToolStripMenuItem;
        private ToolStripMenuItem pDFToolStripMenuItem;
        private ToolStripMenuItem wORDToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripTextBox tbSearch;
        private ToolStripButton btnSearch;
        private Panel pnlLeftFilter;
        private System.ComponentModel.BackgroundWorker bgwReportLoad;
        private System.ComponentModel.BackgroundWorker bgwSearch;
        private ToolStripButton tsbtnGraphical;
        private Label lblResult;
        private DataGridViewTextBoxColumn Token;
        private DataGridViewTextBoxColumn ComputerName;
        private DataGridViewTextBoxColumn DomainName;
        private DataGridViewTextBoxColumn Interface;
        private DataGridViewTextBoxColumn UserName;
        private DataGridViewTextBoxColumn Action;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn ApprovalBy;
        private DataGridViewTextBoxColumn ApprovedTime;
        private DataGridViewTextBoxColumn ApprovalInterface;
        private DataGridViewTextBoxColumn ApprovalComp;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewTextBoxColumn Message;
        private DataGridViewTextBoxColumn AuditType;
        private DataGridViewButtonColumn Details;
        private Label lblSelectedReport;
        private BindingNavigator bnReport;
        private System.Collections.Generic.List<ToolStripItem> dynamicControl;
        public string info;
        private SelfServiceComman.SSActions selectedAction;
        private SelfServiceComman.SSStatus selectedStatus;
        private SelfServiceComman.Features selectedFeature;
        private FormProgress formprogress;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
