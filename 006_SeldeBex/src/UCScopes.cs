/*
 * Shows configured scopes in a read-only grid and lets the user add, edit and check each one. Rows
 * come from the host's populateScopes delegate when it is set, otherwise from the domain settings
 * file. On load a background worker marshals the grid fill back to the UI thread while a progress
 * form is shown, and the worker's completion closes that form. Clicks on the Edit column open an
 * editor and clicks on the CheckStatus column write a result into Status. Each host delegate that
 * is set replaces the matching settings-file behaviour.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ADLibrary;
using StorageUtil;
using GeneralLib;
using System.ServiceProcess;
using System.Collections.Generic;
using SelfServiceComman;
using ValriRix;
using System.Linq;
using ServiceController.Properties;
using Resources = ServiceController.Properties.Resources;

namespace ServiceController
{
    public class UCScopes : UserControl
    {
        #region Fields

        /// <summary>
        /// Shared by the load and status-check paths: each run replaces it, and each completion
        /// handler closes whichever form is current.
        /// </summary>
        private FormProgress formProgress;
        /// <summary>
        /// When set, edit clicks call it with the row's scope string instead of opening the
        /// built-in dialog, and the grid is reloaded afterwards.
        /// </summary>
        public SSCommanVariables.EditScope editscope;
        /// <summary>
        /// When set, called on the UI thread with the scope string, and its return value goes
        /// straight into the Status cell without a background worker.
        /// </summary>
        public SSCommanVariables.ScopeStatus scopeStatus;
        /// <summary>
        /// When set, its table's columns 0–3 and 5 fill the grid, and column 4 is skipped.
        /// </summary>
        public SSCommanVariables.PopulateScopes populateScopes;
        /// <summary>
        /// Handed only to the new-scope form; the edit dialog in gvScopes_CellClick does not
        /// receive it.
        /// </summary>
        public SSCommanVariables.SaveScope saveScope;

        private System.ComponentModel.IContainer components;
        private ErrorProvider errorProvider1;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btnNewScope;
        private DataGridView gvScopes;
        private System.ComponentModel.BackgroundWorker bgwLoad;
        private System.ComponentModel.BackgroundWorker bgwCheckStatus;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewImageColumn Edit;
        private DataGridViewTextBoxColumn DomainName;
        private DataGridViewTextBoxColumn colScopeName;
        private DataGridViewTextBoxColumn Scope;
        private DataGridViewTextBoxColumn UserName;
        private DataGridViewTextBoxColumn DomainControllers;
        private DataGridViewButtonColumn CheckStatus;
        private DataGridViewTextBoxColumn Status;

        #endregion

        #region Constructor

        public UCScopes()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Hosts the new-scope control in a borderless FormBase and reloads the grid only when the
        /// dialog returns OK.
        /// </summary>
        private void btnNewScope_Click(object sender, EventArgs e)
        {
            FormNewScopeManagement newscope = new FormNewScopeManagement();
            newscope.ShowHelp = false;
            newscope.saveScope = saveScope; 
            Form form = new FormBase();
            form.Name = SSCommanVariables.NewScopeFormName;
            form.Size = newscope.Size;
            form.FormBorderStyle = FormBorderStyle.None;
            newscope.Dock = DockStyle.Fill;
            // Set after copying the control's size, so the height is 450 whatever the control's
            // own height is.
            form.Height = 450;
            form.Controls.Add(newscope);
            newscope.Show();
            form.ShowInTaskbar = false;
            if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, form))
            {
                PopulateGrid();
            }
        }
        /// <summary>
        /// The worker is started before the progress form is shown, so its completion handler has
        /// that form to close.
        /// </summary>
        private void UCScopes_Load(object sender, EventArgs e)
        {
            formProgress = new FormProgress("Scopes", false);
            bgwLoad.RunWorkerAsync();
            FormBase.ShowChildDialog(this.ParentForm, formProgress);
        }
        private void gvScopes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DomainSettings domainsettings;
            ScopeManagement scopeman;
            string scope;
            // A click on the column header row reports RowIndex -1 and is ignored.
            if (e.RowIndex == -1)
            {
                return;
            }
            domainsettings = DomainSettings.ConvertStringToInstance(SSCommonMethods.LoadSettings(SSCommanVariables.DomainSettingsFileName));
            // The Scope cell's text is the lookup key for both the edit and status branches.
            scope = gvScopes.Rows[e.RowIndex].Cells[Scope.Name].Value.ToString();
            // Column 0 is the Edit image column, following the column order in
            // InitializeComponent.
            if (e.ColumnIndex == 0)
            {
                if (editscope != null)
                {
                    editscope(scope);
                    PopulateGrid();
                    return;
                }
                // Matching ignores case, so "OU=Sales" finds "ou=sales". The first match is used,
                // and with no match the click does nothing.
                scopeman = domainsettings.Scopes.Find(s => s.Scope.Equals(scope, StringComparison.InvariantCultureIgnoreCase));
                if (scopeman == null)
                {
                    return;
                }
                FormNewScopeManagement newscope = new FormNewScopeManagement();
                newscope.ShowHelp = false;
                newscope.SetToUI(scopeman);
                Form form = new FormBase();
                form.Name = SSCommanVariables.NewScopeFormName;
                form.Size = newscope.Size;
                form.Height = 450;
                form.FormBorderStyle = FormBorderStyle.None;
                newscope.Dock = DockStyle.Fill;
                newscope.HeaderText = string.Format(Resources.MSScopeEditDetails, scope);
                form.Controls.Add(newscope);
                form.ShowInTaskbar = false;
                newscope.Show();
                if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, form))
                {
                    PopulateGrid();
                }
                return;
            }
            // Column 6 is the CheckStatus button column.
            if (e.ColumnIndex == 6)
            {
                if (scopeStatus != null)
                {
                    gvScopes.Rows[e.RowIndex].Cells["Status"].Value = scopeStatus(scope);
                }
                else
                {
                    formProgress = new FormProgress("Checking scope status", false);
                    // The row index is passed as the worker argument so the result can be written
                    // back to the same row.
                    bgwCheckStatus.RunWorkerAsync(e.RowIndex);
                    FormBase.ShowChildDialog(this.ParentForm, formProgress);
                }
            }
        }

        /// <summary>
        /// Only calls Invoke, so the whole grid fill runs on the UI thread, which owns the grid,
        /// while the worker thread waits.
        /// </summary>
        private void bgwLoad_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
            {
                PopulateGrid();
            }));
        }
        private void bgwLoad_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }

        /// <summary>
        /// Clears the grid, then adds eight values per row in column order: null for Edit, five
        /// text fields, DcUnknown in CheckStatus and an empty Status.
        /// </summary>
        private void PopulateGrid()
        {
            gvScopes.Rows.Clear();
            if (populateScopes != null)
            {
                foreach (DataRow row in populateScopes().Rows)
                {
                    gvScopes.Rows.Add(null, row[0], row[1], row[2], row[3], row[5], Resources.DcUnknown, "");
                }
            }
            else
            {
                DomainSettings settings = DomainSettings.ConvertStringToInstance(SSCommonMethods.LoadSettings(SSCommanVariables.DomainSettingsFileName));
                foreach (ScopeManagement sm in settings.Scopes)
                {
                    // Domain controllers are joined into one cell with
                    // Resources.DelimiterForScope.
                    gvScopes.Rows.Add(null, sm.DomainName, sm.ScopeName, sm.Scope, sm.Username, string.Join(Resources.DelimiterForScope, sm.DomainControllers), Resources.DcUnknown, "");
                }
            }
        }

        /// <summary>
        /// Reads the scope cell through Invoke, runs the settings load and scope check on the
        /// worker thread, then writes the result back through Invoke. When no scope matches, the
        /// Status cell is left unchanged.
        /// </summary>
        private void bgwCheckStatus_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int index;
            DomainSettings settings;
            ScopeManagement scope = null;
            string scopename = string.Empty;
            string scopevalue = null;
                      // The argument arrives boxed as an object, so it is turned back into a row
                      // index through its string form.
                      index = int.Parse(e.Argument.ToString());
                      this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                      {
                          scopevalue = gvScopes.Rows[index].Cells[Scope.Name].Value.ToString();
                      }));
                      settings = DomainSettings.ConvertStringToInstance(SSCommonMethods.LoadSettings(SSCommanVariables.DomainSettingsFileName));
                      scope = settings.Scopes.Find(s => s.Scope.Equals(scopevalue, StringComparison.InvariantCultureIgnoreCase));
                      if (scope != null)
                      {
                          // A true result shows "Success"; otherwise the text returned in the out
                          // parameter is shown.
                          string status = ADCommonMethods.CheckScopeStatus(scope, null, out scopename) ? "Success" : scopename;
                          this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
                          {
                              gvScopes.Rows[index].Cells["Status"].Value = status;
                          }));
                      }
        }

        /// <summary>
        /// Closes the progress form opened by the status-check branch of gvScopes_CellClick.
        /// </summary>
        private void bgwCheckStatus_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of columns in AddRange fixes the indices 0 and 6 that gvScopes_CellClick
        /// tests.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.btnNewScope = new Button();
            this.gvScopes = new DataGridView();
            this.Edit = new DataGridViewImageColumn();
            this.DomainName = new DataGridViewTextBoxColumn();
            this.colScopeName = new DataGridViewTextBoxColumn();
            this.Scope = new DataGridViewTextBoxColumn();
            this.UserName = new DataGridViewTextBoxColumn();
            this.DomainControllers = new DataGridViewTextBoxColumn();
            this.CheckStatus = new DataGridViewButtonColumn();
            this.Status = new DataGridViewTextBoxColumn();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwCheckStatus = new System.ComponentModel.BackgroundWorker();
            this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvScopes)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnNewScope, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gvScopes, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(645, 305);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnNewScope
            // 
            this.btnNewScope.Location = new System.Drawing.Point(0, 3);
            this.btnNewScope.Margin = new Padding(0, 3, 3, 3);
            this.btnNewScope.Name = "btnNewScope";
            this.btnNewScope.Size = new System.Drawing.Size(121, 23);
            this.btnNewScope.TabIndex = 0;
            this.btnNewScope.Text = "Create New Scope";
            this.btnNewScope.UseVisualStyleBackColor = true;
            this.btnNewScope.Click += new EventHandler(this.btnNewScope_Click);
            // 
            // gvScopes
            // 
            this.gvScopes.AllowUserToAddRows = false;
            this.gvScopes.AllowUserToDeleteRows = false;
            this.gvScopes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.gvScopes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvScopes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvScopes.Columns.AddRange(new DataGridViewColumn[] {
            this.Edit,
            this.DomainName,
            this.colScopeName,
            this.Scope,
            this.UserName,
            this.DomainControllers,
            this.CheckStatus,
            this.Status});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.gvScopes.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvScopes.Dock = DockStyle.Fill;
            this.gvScopes.Location = new System.Drawing.Point(3, 33);
            this.gvScopes.Name = "gvScopes";
            this.gvScopes.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.gvScopes.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvScopes.RowHeadersVisible = false;
            this.gvScopes.Size = new System.Drawing.Size(639, 269);
            this.gvScopes.TabIndex = 1;
            this.gvScopes.CellClick += new DataGridViewCellEventHandler(this.gvScopes_CellClick);
            // 
            // Edit
            // 
            this.Edit.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.Edit.FillWeight = 177.665F;
            this.Edit.HeaderText = "Edit";
            this.Edit.Image = Resources.edit;
            this.Edit.Name = "Edit";
            this.Edit.ReadOnly = true;
            this.Edit.Width = 50;
            // 
            // DomainName
            // 
            this.DomainName.DataPropertyName = "DomainName";
            this.DomainName.FillWeight = 87.05584F;
            this.DomainName.HeaderText = "Domain Name";
            this.DomainName.Name = "DomainName";
            this.DomainName.ReadOnly = true;
            this.DomainName.Width = 89;
            // 
            // colScopeName
            // 
            this.colScopeName.DataPropertyName = "ScopeName";
            this.colScopeName.HeaderText = "Scope Name";
            this.colScopeName.Name = "colScopeName";
            this.colScopeName.ReadOnly = true;
            this.colScopeName.Width = 85;
            // 
            // Scope
            // 
            this.Scope.DataPropertyName = "Scope";
            this.Scope.FillWeight = 87.05584F;
            this.Scope.HeaderText = "Scope";
            this.Scope.Name = "Scope";
            this.Scope.ReadOnly = true;
            this.Scope.Width = 63;
            // 
            // UserName
            // 
            this.UserName.DataPropertyName = "UserName";
            this.UserName.FillWeight = 87.05584F;
            this.UserName.HeaderText = "User Name";
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            this.UserName.Width = 77;
            // 
            // DomainControllers
            // 
            this.DomainControllers.DataPropertyName = "DomainControllers";
            this.DomainControllers.FillWeight = 87.05584F;
            this.DomainControllers.HeaderText = "Domain Controllers";
            this.DomainControllers.Name = "DomainControllers";
            this.DomainControllers.ReadOnly = true;
            this.DomainControllers.Width = 109;
            // 
            // CheckStatus
            // 
            this.CheckStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.CheckStatus.FillWeight = 87.05584F;
            this.CheckStatus.HeaderText = "Check Status";
            this.CheckStatus.Name = "CheckStatus";
            this.CheckStatus.ReadOnly = true;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Status.DataPropertyName = "Status";
            this.Status.FillWeight = 87.05584F;
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 62;
            // 
            // bgwLoad
            // 
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoad_RunWorkerCompleted);
            // 
            // bgwCheckStatus
            // 
            this.bgwCheckStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCheckStatus_DoWork);
            this.bgwCheckStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCheckStatus_RunWorkerCompleted);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewImageColumn1.FillWeight = 177.665F;
            this.dataGridViewImageColumn1.HeaderText = "Edit";
            this.dataGridViewImageColumn1.Image = Resources.edit;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Width = 40;
            // 
            // UCScopes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(0);
            this.Name = "UCScopes";
            this.Size = new System.Drawing.Size(645, 305);
            this.Load += new EventHandler(this.UCScopes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvScopes)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
