/*
 * A dialog for searching directory objects by keyword and returning the rows the user selects. The
 * user picks an object type and scope, and a BackgroundWorker runs the search. If a
 * searchAdObjects delegate is supplied, its result is bound as the grid's DataSource. Otherwise
 * ObjectPickerUtil adds rows one at a time through callbacks that marshal onto the UI thread. The
 * shared state flag carries a stop request from btnStop into the running search, and
 * RunWorkerCompleted clears it. Callers read SelectedType and SelectedObjects after the dialog
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;

namespace ValriRix
{
    public class FormObjectPicker : FormBase
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Label label1;
        private Panel panel2;
        private Button btnScope;
        private TextBox tbScope;
        private Label label2;
        private Panel panel3;
        private Label lblResult;
        private Button btnSearch;
        private TextBox tbKeyword;
        private Label label3;
        private DataGridView dgvData;
        private Panel panel4;
        private Button btnOK;
        private Button btnCancel;
        private BELLARIAComboBox cmbCategory;
        private BELLARIAProgressBar apbProgress;
        private BackgroundWorker bgwSearch;
        private Button btnStop;
        private Label lblSelectedRecord;

        /// <summary>
        /// Passed on to the scope dialog only when searchAdObjects is set.
        /// </summary>
        public ExpandEventHandler Scope_Expand;
        /// <summary>
        /// When non-null, this replaces the built-in search: its return value becomes the grid's
        /// DataSource.
        /// </summary>
        public SearchADObjects searchAdObjects;

        public Image IconSearch             { set                           { btnSearch.Image                   = value; } }
        public Image IconCancel             { set                           { btnCancel.Image                   = value; } }
        public Image IconOK                 { set                           { btnOK.Image                       = value; } }

        private bool searchOnStartup;
        /// <summary>
        /// Stop flag shared with the background search: btnStop_Click sets it, DoWork passes it by
        /// ref, and completion resets it.
        /// </summary>
        private bool state;
        private ObjectType objType;

        /// <summary>
        /// Name of the grid column whose formatted cell values SelectedObjects returns, one per
        /// selected row.
        /// </summary>
        public static string SelectColumn = "objectDN";
        public ObjectType SelectedType { get { return objType; } }
        public List<string> SelectedObjects
        {
            get
            {
                List<string> o = new List<string>();
                foreach (DataGridViewRow row in dgvData.SelectedRows)
                    o.Add(row.Cells[SelectColumn].FormattedValue.ToString());

                return o;
            }
        }

        /// <summary>
        /// Each type becomes a combo item, and the first one is preselected when any exist. The
        /// scope defaults to the current domain.
        /// </summary>
        public FormObjectPicker(ObjectType[] types, bool multiSelect)
        {
            InitializeComponent();

            foreach (ObjectType type in types)
                cmbCategory.Items.Add(type);

            if (cmbCategory.Items.Count > 0)
                cmbCategory.SelectedIndex = 0;

            dgvData.MultiSelect = multiSelect;
            tbScope.Text = CurrentDomainScope;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without a selection the dialog stays open. Setting DialogResult closes a modal
            // dialog with OK.
            if (dgvData.SelectedRows.Count == 0)
                MessageBox.Show("選取欲操作之物件", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnScope_Click(object sender, EventArgs e)
        {
            FormScopePicker frmDlg = new FormScopePicker();
            if (Text.Contains("LDAP://"))
                frmDlg.Text = string.Format("", Text.Replace("LDAP://", ""));

            frmDlg.Icon = Icon;

            // The expand handler is forwarded only in delegate mode; otherwise the scope dialog
            // gets null.
            frmDlg.Scope_Expand = searchAdObjects != null ? Scope_Expand : null;

            if (frmDlg.ShowDialog() == DialogResult.OK)
                tbScope.Text = frmDlg.SelectedScope;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchObjects();
        }

        private void SetProgressText(string progressText)
        {
            // Called from the worker thread, so the label is updated through Invoke on the UI
            // thread.
            Invoke(new EventHandler(delegate(object c, EventArgs e) { lblResult.Text = progressText; }));
        }

        private void SearchObjects()
        {
            // When the button caption equals this literal, the grid and captions are reset and no
            // search starts.
            if (btnSearch.Text == "搜尋")
            {
                if (searchAdObjects != null)
                    dgvData.DataSource = null;
                else
                    dgvData.Rows.Clear();

                btnSearch.Text = "";
                lblResult.Text = "";
                return;
            }

            // The type is captured before the keyword check, so SelectedType follows the combo
            // even when an empty keyword stops the search.
            objType = (ObjectType)cmbCategory.SelectedItem;

            if (string.IsNullOrWhiteSpace(tbKeyword.Text))
                return;

            lblResult.Text = "搜尋中 !!!";

            // These stay disabled until bgwSearch_RunWorkerCompleted re-enables them.
            btnSearch.Enabled = btnScope.Enabled = cmbCategory.Enabled = false;

            if (searchAdObjects != null)
                dgvData.DataSource = null;
            else
            {
                dgvData.Rows.Clear();
                dgvData.Columns.Clear();

                GeneralLib.SearchSetting setting = (GeneralLib.SearchSetting)GeneralLib.SearchSetting.Load(CurrentDomainScope);

                // Columns come from the saved search settings for the chosen type: each key
                // becomes a column name and each value its header text.
                foreach (KeyValuePair<string, string> pair in setting.searchPars[(ObjectType)cmbCategory.SelectedItem].propColList)
                    dgvData.Columns.Add(pair.Key, pair.Value);
            }

            bgwSearch.RunWorkerAsync();
        }

        /// <summary>
        /// The first record reveals the progress bar, sized to resultCount, and the stop button.
        /// Each record then adds one step, so with resultCount 3, three records bring Value to 3.
        /// Each new row is scrolled into view.
        /// </summary>
        private void SetRecord(List<string> vals, int resultCount)
        {
            Invoke(new EventHandler(delegate(object c, EventArgs e)
                {
                    dgvData.Rows.Add(vals.ToArray());
                    dgvData.FirstDisplayedScrollingRowIndex = dgvData.Rows.Count - 1;

                    if (!apbProgress.Visible)
                    {
                        apbProgress.Visible = true;
                        apbProgress.Maximum = resultCount;
                        btnSearch.Text = "";
                        btnStop.Visible = true;
                    }

                    apbProgress.PerformStep();
                }));
        }

        private void bgwSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            // In delegate mode the whole query runs inside Invoke, on the UI thread rather than
            // the worker thread.
            if (searchAdObjects != null)
                Invoke(new EventHandler(delegate(object c, EventArgs e1) 
                { 
                    dgvData.DataSource = searchAdObjects.Invoke(tbScope.Text, tbKeyword.Text, objType); 
                    lblResult.Text = string.Format("關鍵字比對結果數({0})", dgvData.Rows.Count);
                }));
            else
            {
                GeneralLib.ProgressDelegate progressDeleg = new GeneralLib.ProgressDelegate(SetProgressText);
                GeneralLib.AddRecordDelegate addRecordDeleg = new GeneralLib.AddRecordDelegate(SetRecord);
                // state is passed by reference, so the callee works on the same field that
                // btnStop_Click sets.
                ObjectPickerUtil.SearchADObjects(tbScope.Text, CurrentDomainScope, objType, GeneralLib.ScopeMgmtUtil.GetScopeMgmtInstance(CurrentDomainScope), tbKeyword.Text, progressDeleg, addRecordDeleg, ref state);
            }
        }

        /// <summary>
        /// Runs on the UI thread after either search path ends or throws, and restores the idle
        /// layout. An exception from DoWork arrives here as e.Error.
        /// </summary>
        private void bgwSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnSearch.Enabled = true;
            btnScope.Enabled = true;
            cmbCategory.Enabled = true;

            apbProgress.Visible = false;
            apbProgress.Value = 0;
            btnStop.Visible = false;

            state = false;

            if (e.Error != null)
            {
                lblResult.Text = e.Error.Message;
                MessageBox.Show(e.Error.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            state = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintTextBoxes(sender as Control, e);
        }

        /// <summary>
        /// Must be called before the form loads, because the flag is read only in the Load handler.
        /// </summary>
        public void SearchFromOutSide(string keyword)
        {
            searchOnStartup = true;
            tbKeyword.Text = keyword;
        }

        private void FormObjectPicker_Load(object sender, EventArgs e)
        {
            if (searchOnStartup)
                SearchObjects();
        }

        private void dgvData_SelectionChanged(object sender, EventArgs e)
        {
            lblSelectedRecord.Text = string.Format("已選取記錄數(0/{0})", dgvData.SelectedRows.Count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows from top to bottom hold the category, scope, keyword panel, progress bar (row 3),
        /// grid (stretching) and OK/Cancel panel.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            cmbCategory = new BELLARIAComboBox();
            label1 = new Label();
            panel2 = new Panel();
            btnScope = new Button();
            tbScope = new TextBox();
            label2 = new Label();
            panel3 = new Panel();
            btnStop = new Button();
            lblResult = new Label();
            btnSearch = new Button();
            tbKeyword = new TextBox();
            label3 = new Label();
            dgvData = new DataGridView();
            panel4 = new Panel();
            btnOK = new Button();
            btnCancel = new Button();
            apbProgress = new BELLARIAProgressBar();
            bgwSearch = new BackgroundWorker();
            lblSelectedRecord = new Label();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            ((ISupportInitialize)dgvData).BeginInit();
            panel4.SuspendLayout();
            SuspendLayout();

            // tableLayoutPanel1
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Controls.Add(panel2, 0, 1);
            tableLayoutPanel1.Controls.Add(panel3, 0, 2);
            tableLayoutPanel1.Controls.Add(dgvData, 0, 4);
            tableLayoutPanel1.Controls.Add(panel4, 0, 5);
            tableLayoutPanel1.Controls.Add(apbProgress, 0, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.Size = new Size(528, 355);
            tableLayoutPanel1.TabIndex = 0;

            // panel1
            panel1.Controls.Add(cmbCategory);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(528, 25);
            panel1.TabIndex = 0;

            // cmbCategory
            cmbCategory.DrawMode = DrawMode.OwnerDrawFixed;
            cmbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCategory.FormattingEnabled = true;
            cmbCategory.Location = new Point(116, 3);
            cmbCategory.Name = "cmbCategory";
            cmbCategory.Size = new Size(205, 21);
            cmbCategory.TabIndex = 1;

            // label1
            label1.AutoSize = true;
            label1.Location = new Point(4, 6);
            label1.Name = "label1";
            label1.Size = new Size(82, 13);
            label1.TabIndex = 0;
            label1.Text = "";

            // panel2
            panel2.Controls.Add(btnScope);
            panel2.Controls.Add(tbScope);
            panel2.Controls.Add(label2);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 25);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new Size(528, 25);
            panel2.TabIndex = 1;
            panel2.Paint += new PaintEventHandler(panel2_Paint);

            // btnScope
            btnScope.Location = new Point(327, 1);
            btnScope.Name = "btnScope";
            btnScope.Size = new Size(118, 23);
            btnScope.TabIndex = 2;
            btnScope.Text = "";
            btnScope.UseVisualStyleBackColor = true;
            btnScope.Click += new EventHandler(btnScope_Click);

            // tbScope
            tbScope.Location = new Point(116, 3);
            tbScope.Name = "tbScope";
            tbScope.ReadOnly = true;
            tbScope.Size = new Size(205, 20);
            tbScope.TabIndex = 1;

            // label2
            label2.AutoSize = true;
            label2.Location = new Point(4, 6);
            label2.Name = "label2";
            label2.Size = new Size(38, 13);
            label2.TabIndex = 0;
            label2.Text = "";

            // panel3
            panel3.Controls.Add(lblSelectedRecord);
            panel3.Controls.Add(btnStop);
            panel3.Controls.Add(lblResult);
            panel3.Controls.Add(btnSearch);
            panel3.Controls.Add(tbKeyword);
            panel3.Controls.Add(label3);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 50);
            panel3.Margin = new Padding(0);
            panel3.Name = "panel3";
            panel3.Size = new Size(528, 50);
            panel3.TabIndex = 2;
            panel3.Paint += new PaintEventHandler(panel2_Paint);

            // btnStop
            btnStop.Location = new Point(451, 2);
            btnStop.Name = "btnStop";
            btnStop.Size = new Size(75, 23);
            btnStop.TabIndex = 4;
            btnStop.Text = "";
            btnStop.UseVisualStyleBackColor = true;
            btnStop.Visible = false;
            btnStop.Click += new EventHandler(btnStop_Click);

            // lblResult
            lblResult.AutoSize = true;
            lblResult.Font = new Font("", 8.25F, FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            lblResult.Location = new Point(4, 33);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(91, 13);
            lblResult.TabIndex = 3;
            lblResult.Text = "";

            // btnSearch
            btnSearch.Location = new Point(327, 2);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(118, 23);
            btnSearch.TabIndex = 2;
            btnSearch.Text = "";
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += new EventHandler(btnSearch_Click);

            // tbKeyword
            tbKeyword.Location = new Point(116, 4);
            tbKeyword.Name = "tbKeyword";
            tbKeyword.Size = new Size(205, 20);
            tbKeyword.TabIndex = 1;

            // label3
            label3.AutoSize = true;
            label3.Location = new Point(4, 7);
            label3.Name = "label3";
            label3.Size = new Size(84, 13);
            label3.TabIndex = 0;
            label3.Text = "";

            // dgvData
            dgvData.AllowUserToAddRows = false;
            dgvData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvData.Dock = DockStyle.Fill;
            dgvData.Location = new Point(0, 120);
            dgvData.Margin = new Padding(0);
            dgvData.Name = "dgvData";
            dgvData.ReadOnly = true;
            dgvData.RowHeadersVisible = false;
            dgvData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvData.Size = new Size(528, 210);
            dgvData.TabIndex = 3;
            dgvData.SelectionChanged += new EventHandler(dgvData_SelectionChanged);

            // panel4
            panel4.Controls.Add(btnOK);
            panel4.Controls.Add(btnCancel);
            panel4.Dock = DockStyle.Right;
            panel4.Location = new Point(328, 330);
            panel4.Margin = new Padding(0);
            panel4.Name = "panel4";
            panel4.Size = new Size(200, 25);
            panel4.TabIndex = 4;

            // btnOK
            btnOK.Location = new Point(42, 1);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);

            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(123, 1);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 0;
            btnCancel.Text = "";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // apbProgress
            apbProgress.Dock = DockStyle.Fill;
            apbProgress.Location = new Point(3, 103);
            apbProgress.Name = "apbProgress";
            apbProgress.Size = new Size(522, 14);
            apbProgress.Step = 1;
            apbProgress.Style = ProgressBarStyle.Continuous;
            apbProgress.TabIndex = 6;
            apbProgress.Visible = false;

            // bgwSearch
            bgwSearch.WorkerReportsProgress = true;
            bgwSearch.WorkerSupportsCancellation = true;
            bgwSearch.DoWork += new DoWorkEventHandler(bgwSearch_DoWork);
            bgwSearch.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSearch_RunWorkerCompleted);

            // lblSelectedRecord
            lblSelectedRecord.AutoSize = true;
            lblSelectedRecord.Location = new Point(413, 33);
            lblSelectedRecord.Name = "lblSelectedRecord";
            lblSelectedRecord.Size = new Size(103, 13);
            lblSelectedRecord.TabIndex = 5;
            lblSelectedRecord.Text = "";
            lblSelectedRecord.TextAlign = ContentAlignment.MiddleRight;

            // FormObjectPicker
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(528, 355);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4, 5, 4, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormObjectPicker";
            Text = "";
            Load += new EventHandler(FormObjectPicker_Load);
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((ISupportInitialize)dgvData).EndInit();
            panel4.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
