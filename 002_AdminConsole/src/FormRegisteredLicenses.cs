/*
 * Lists the licenses reported by the shared FormMain.adminClient in a grid and lets the user
 * refresh a domain's status or open a license request for it. LoadLicenses runs on load and after
 * a new registration. It first fills the grid from the XML license info. It then appends rows from
 * the GetLicInfo table for domains not already shown. Only those appended rows get a "Request"
 * value in the last column. A successful FormLicense dialog also makes the parent FormMain recheck
 * licensing and refresh its UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using ValriRix;
using ISSManager;
using SelfServiceComman;
using System.Xml.Linq;

namespace AdminConsole
{
    public class FormRegisteredLicenses : FormBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblTitle;
        private Button btnNew;
        private DataGridView dgvLics;
        private DataGridViewTextBoxColumn colDomain;
        private DataGridViewTextBoxColumn colFrom;
        private DataGridViewTextBoxColumn colTo;
        private DataGridViewTextBoxColumn colNoOfLics;
        private DataGridViewButtonColumn Refresh;
        private DataGridViewTextBoxColumn Status;
        private DataGridViewButtonColumn Request;

        public FormRegisteredLicenses()
        {
            InitializeComponent();
        }

        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            PaintHeaderLabel(sender, e);
        }
        
        private void FormRegisteredLicenses_Load(object sender, EventArgs e)
        {
            LoadLicenses();
        }

        private void LoadLicenses()
        {
            // Without a connected admin client the grid is left untouched.
            if (FormMain.adminClient != null)
            {
                string r = FormMain.adminClient.GetLicenseInfo();
                if (!string.IsNullOrEmpty(r))
                {
                    try
                    {
                        // Any parse or conversion failure is swallowed, so the table pass below
                        // still runs and the grid keeps whatever rows it held before the failure.
                        XElement xml = XElement.Parse(r);
                        Licenses owner = Licenses.GetLicensesFromXml(xml);

                        dgvLics.Rows.Clear();
                        foreach (var License in owner.RegdLicenses)
                        {
                            // Only six values are passed, so these rows leave the Request cell
                            // empty.
                            dgvLics.Rows.Add(License.ScopeDn, License.ValidFrom, License.ValidUntil, License.NoOfLics, "Refresh", License.LicStatus);
                        }
                    }
                    catch { }
                }

                // This table is merged in after the XML rows, so a domain present in both sources
                // appears once, with its XML values.
                var dt = FormMain.adminClient.GetLicInfo().Rows;
                foreach (DataRow dr in dt)
                {
                    bool found = false;
                    if (dgvLics.Rows.Count > 0)
                    {
                        foreach (DataGridViewRow  row in dgvLics.Rows)
                        {
                            // The comparison ignores case, so "Corp.Local" in the table matches
                            // "corp.local" already in the grid and is skipped.
                            if (row.Cells[colDomain.Name].Value.ToString().ToLower().Equals(dr[0].ToString().ToLower()))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {
                        // Table columns 0–3 fill domain, dates and count, "Refresh" fills the
                        // button column, and dr[4] lands in Status.
                        dgvLics.Rows.Add(dr[0], dr[1], dr[2], dr[3], "Refresh", dr[4],"Request");
                    }
                }
            }
        }
      
        private void btnNew_Click(object sender, EventArgs e)
        {
            FormLicense frm = new FormLicense();

            if (DialogResult.OK == frm.ShowDialog())
            {
                LoadLicenses();
                // The cast yields null when the parent is not a FormMain.
                FormMain main = this.ParentForm as FormMain;
                main.CheckLicense();
                main.UIRefresh();
            }
        }

        private void dgvLics_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewRow dRow in dgvLics.Rows)
            {
                dRow.Cells[Status.Name].ReadOnly = true;
            }
        }

        private void dgvLics_CellClick(object sender, DataGridViewCellEventArgs e) 
        {
            string domain;
            // Clicks on the column header report row index -1 and are ignored.
            if (e.RowIndex == -1)
            {
                return;
            }
            if (dgvLics.Columns[e.ColumnIndex].Name.Equals(Refresh.Name))
            {
                domain = dgvLics.Rows[e.RowIndex].Cells[colDomain.Name].Value.ToString();
                // The Status cell shows whatever the refresh call returns for that domain.
                dgvLics.Rows[e.RowIndex].Cells[Status.Name].Value = FormMain.adminClient.RefreshDomainLicense(domain);
            }
            else if (dgvLics.Columns[e.ColumnIndex].Name.Equals(Request.Name))
            {
                domain = dgvLics.Rows[e.RowIndex].Cells[colDomain.Name].Value.ToString();
                if (!string.IsNullOrEmpty(domain))
                {
                    // The current licence count is passed along as text together with the domain.
                    FormLicenseRequest frm = new FormLicenseRequest(domain, dgvLics.Rows[e.RowIndex].Cells[colNoOfLics.Name].Value.ToString());
                    frm.ShowInTaskbar = false;
                    ShowChildDialog(this, frm);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblTitle = new Label();
            this.btnNew = new Button();
            this.dgvLics = new DataGridView();
            this.colDomain = new DataGridViewTextBoxColumn();
            this.colFrom = new DataGridViewTextBoxColumn();
            this.colTo = new DataGridViewTextBoxColumn();
            this.colNoOfLics = new DataGridViewTextBoxColumn();
            this.Refresh = new DataGridViewButtonColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.Request = new DataGridViewButtonColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvLics)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnNew, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.dgvLics, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 319);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = DockStyle.Fill;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Margin = new Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(640, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Registered Licenses";
            this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            this.lblTitle.Paint += new PaintEventHandler(this.lblTitle_Paint);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(3, 33);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(171, 23);
            this.btnNew.TabIndex = 1;
            this.btnNew.Text = "Register New License";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // dgvLics
            // 
            this.dgvLics.AllowUserToAddRows = false;
            this.dgvLics.AllowUserToDeleteRows = false;
            this.dgvLics.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvLics.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLics.Columns.AddRange(new DataGridViewColumn[] {
            this.colDomain,
            this.colFrom,
            this.colTo,
            this.colNoOfLics,
            this.Refresh,
            this.Status,
            this.Request});
            this.dgvLics.Dock = DockStyle.Fill;
            this.dgvLics.Location = new System.Drawing.Point(3, 63);
            this.dgvLics.Name = "dgvLics";
            this.dgvLics.ReadOnly = true;
            this.dgvLics.RowHeadersVisible = false;
            this.dgvLics.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvLics.Size = new System.Drawing.Size(634, 253);
            this.dgvLics.TabIndex = 2;
            this.dgvLics.CellClick += new DataGridViewCellEventHandler(this.dgvLics_CellClick);
            this.dgvLics.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgvLics_DataBindingComplete);
            // 
            // colDomain
            // 
            this.colDomain.HeaderText = "Domain";
            this.colDomain.Name = "colDomain";
            this.colDomain.ReadOnly = true;
            // 
            // colFrom
            // 
            this.colFrom.HeaderText = "Valid From";
            this.colFrom.Name = "colFrom";
            this.colFrom.ReadOnly = true;
            // 
            // colTo
            // 
            this.colTo.HeaderText = "Valid Until";
            this.colTo.Name = "colTo";
            this.colTo.ReadOnly = true;
            // 
            // colNoOfLics
            // 
            this.colNoOfLics.HeaderText = "Number of Licenses";
            this.colNoOfLics.Name = "colNoOfLics";
            this.colNoOfLics.ReadOnly = true;
            // 
            // Refresh
            // 
            this.Refresh.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Refresh.HeaderText = "Refresh";
            this.Refresh.Name = "Refresh";
            this.Refresh.ReadOnly = true;
            this.Refresh.Width = 70;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Resizable = DataGridViewTriState.True;
            this.Status.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Request
            // 
            this.Request.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Request.HeaderText = "Request";
            this.Request.Name = "Request";
            this.Request.ReadOnly = true;
            this.Request.Text = "Request";
            this.Request.Width = 150;
            // 
            // FormRegisteredLicenses
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 319);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FormRegisteredLicenses";
            this.Text = "Registered Licenses";
            this.Load += new EventHandler(this.FormRegisteredLicenses_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.dgvLics)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
