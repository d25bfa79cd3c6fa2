/*
 * A dialog for building one help desk assignment: a list of help desk users on the left and a list
 * of managed directory objects on the right, each shown in a two-column grid whose first column is
 * a delete image and whose second holds the object's text. Users arrive either by typed names that
 * the admin client checks, or through an object picker. Managed objects come from an object picker
 * or a scope picker opened from the toolbar drop-down. Both pickers query the directory through
 * the shared static FormMain.adminClient. GetFromUI packs both lists into one ';'-joined key/value
 * pair, SetToUI unpacks such pairs back into the grids, and OK closes the dialog only when both
 * grids hold rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValriRix;
using GeneralLib.DesktopControls;
using SelfServiceComman;

using Resources = AdminConsole.Properties.Resources;

namespace AdminConsole
{
    /// <summary>
    /// GetFromUI and SetToUI form the round trip for this form: a dictionary produced by GetFromUI,
    /// when passed back to SetToUI, rebuilds the same rows.
    /// </summary>
    public class FormNewHelpDesk : FormBase, CommonUInterfaceMethod<Dictionary<string, string>>
    {
        private IContainer components;
        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private Label label2;
        private Label label1;
        private Button btnOK;
        private Button btnCancel;
        private Panel pnlFooter;
        private TableLayoutPanel tlpContainer;
        private Panel panel2;
        private Button btnAddobj;
        private Panel panel1;
        /// <summary>
        /// Grid of managed objects; column 1 holds each object's text and column 0 is the delete
        /// image.
        /// </summary>
        private DataGridView dgvMO;
        /// <summary>
        /// Grid of help desk users; column 1 holds each user or object name and column 0 is the
        /// delete image.
        /// </summary>
        private DataGridView dgvHD;
        private BindingNavigator bindingNavigator1;
        private ToolStripDropDownButton tscAddObject;
        private ToolStripMenuItem addUsersGroupsToolStripMenuItem;
        private ToolStripMenuItem addOrganizationalUnitToolStripMenuItem;
        private DataGridViewImageColumn Delete;
        private DataGridViewTextBoxColumn Objects;
        private Button btnAddHDUsers;
        private TextBox tbHDUser;
        private ToolTip toolTip1;
        /// <summary>
        /// Shows input errors next to tbHDUser only.
        /// </summary>
        private ErrorProvider errorProvider1;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

        public FormNewHelpDesk()
        {
            // The shared static font mode is assigned before InitializeComponent builds the
            // controls.
            ValriRix.FormBase.fontMode = FontMode.ASNStandard;
            InitializeComponent();
            // This must come after InitializeComponent, because bindingNavigator1 is created there
            // and is null before that call.
            bindingNavigator1.Renderer = new ASNRenderer();

        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            ValriRix.FormBase.PaintHeaderLabel(sender, e);
        }

        /// <summary>
        /// Adds picked domains or OUs to the help desk grid. It skips names already present,
        /// compared against a snapshot of the rows taken before the picker opens.
        /// </summary>
        private void btnAddobj_Click(object sender, EventArgs e)
        {
            List<string> lstUserAlreadyAdded = new List<string>();
            foreach (DataGridViewRow dr in dgvHD.Rows)
            {
                lstUserAlreadyAdded.Add(dr.Cells[1].Value.ToString());
            }

            FormObjectPicker obj = new FormObjectPicker(new ObjectType[] { ObjectType.Domain, ObjectType.OrganizationalUnit }, true);
            obj.Text = "Select Objects";
            obj.searchAdObjects = new SearchADObjects(SearchClick);
            obj.Scope_Expand = new ExpandEventHandler(ScopeExpand);
            obj.ShowInTaskbar = false;
            obj.Icon = this.Icon;
            if (DialogResult.OK == FormBase.ShowChildDialog(this, obj))
            {
                foreach (string strObjName in obj.SelectedObjects)
                {
                    if (!lstUserAlreadyAdded.Contains(strObjName))
                    {
                        dgvHD.Rows.Add(new object[] { null, strObjName });
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the clicked menu item's text, so these literals must match the Text values
        /// set in InitializeComponent. Neither branch checks for duplicates before adding to dgvMO.
        /// </summary>
        private void toolStripComboBox1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            FormObjectPicker obj = null;
            string clickedProp = e.ClickedItem.Text as string;

            if (clickedProp == null)
                return;

            if (clickedProp == "Add Managed Object")
            {
                ObjectType[] objType = new ObjectType[] { ObjectType.Domain, ObjectType.OrganizationalUnit};
                obj = new FormObjectPicker(objType, true);
                obj.Text = "Select Managed Objects";
                obj.searchAdObjects += new SearchADObjects(SearchClick);
                obj.Scope_Expand += new ExpandEventHandler(ScopeExpand);
                obj.ShowInTaskbar = false;
                obj.Icon = this.Icon;
                if (DialogResult.OK == FormBase.ShowChildDialog(this, obj))
                {
                    foreach (string scope in obj.SelectedObjects)
                    {
                        dgvMO.Rows.Add(null, scope);
                    }
                }
            }
            else if (clickedProp == "Add Organization Unit")
            {
                FormScopePicker scopePicker = new FormScopePicker();
                scopePicker.Text = "Select Organization Unit";
                scopePicker.ShowInTaskbar = false;
                scopePicker.Icon = this.Icon;
                scopePicker.Scope_Expand += new ExpandEventHandler(ScopeExpand);
                if (DialogResult.OK == FormBase.ShowChildDialog(this, scopePicker))
                {
                    dgvMO.Rows.Add(new object[] { null, scopePicker.SelectedScope });
                }
            }
        }

        /// <summary>
        /// Column 0 is the delete image column. A RowIndex of -1 is the header row and is ignored.
        /// The row is removed only after the user confirms.
        /// </summary>
        private void dgvHD_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //capture the exact cell on which user has clicked
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                if (DialogResult.OK == MessageBox.Show(Resources.titleareusure, SSCommanVariables.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    dgvHD.Rows.RemoveAt(e.RowIndex);
                }
            }
        }

        private void dgvMO_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //capture the exact cell on which user has clicked
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                if (DialogResult.OK == MessageBox.Show(Resources.titleareusure, SSCommanVariables.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                {
                    dgvMO.Rows.RemoveAt(e.RowIndex);
                }
            }

        }

        /// <summary>
        /// Sets DialogResult, which closes the modal dialog, only when both grids have rows;
        /// otherwise it stays open and explains what is missing. The checks run in order. For
        /// example, 2 user rows and 0 object rows skip the first two branches and show
        /// titleResourceRequired.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dgvHD.Rows.Count > 0 && dgvMO.Rows.Count > 0)
            {
                this.DialogResult = DialogResult.OK;
            }
            else if (dgvHD.Rows.Count == 0 && dgvMO.Rows.Count == 0)
            {
                MessageBox.Show(Resources.titleNoValidation, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (dgvMO.Rows.Count == 0)
            {
                MessageBox.Show(Resources.titleResourceRequired, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (dgvHD.Rows.Count == 0)
            {
                MessageBox.Show(Resources.titleUser_selectedgroup, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Search callback for FormObjectPicker. When there is no admin client, it returns an empty
        /// table named "Empty" instead of null.
        /// </summary>
        private DataTable SearchClick(string scope, string keyWord, ObjectType objType)
        {
            if (FormMain.adminClient != null)
            {
                return FormMain.adminClient.GetADobjProperties(scope, objType, keyWord, CurrentDomainScope);
            }
            return new DataTable("Empty");
        }

        /// <summary>
        /// Lazily fills a tree node when it expands: old children are cleared, then each returned
        /// DN is added. Each DN gets one blank child so the tree shows an expand marker, and
        /// expanding it calls this handler again.
        /// </summary>
        private void ScopeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (FormMain.adminClient != null)
            {
                e.Node.Nodes.Clear();
                foreach (string dn in FormMain.adminClient.GetOUAndContainerObjPropertiesFromDN(e.Node.Text, CurrentDomainScope))
                {
                    e.Node.Nodes.Add(dn).Nodes.Add("");
                }
            }

        }

        /// <summary>
        /// Returns a single entry whose key is the user names joined by ';' and whose value is the
        /// managed objects joined by ';'. For example, user rows "a" and "b" with object row "x"
        /// give {"a;b": "x"}.
        /// </summary>
        public Dictionary<string, string> GetFromUI()
        {
            Dictionary<string, string> dick = new Dictionary<string, string>();
            List<string> lstobj = new List<string>();
            foreach (DataGridViewRow dRow in dgvHD.Rows)
            {
                lstobj.Add(dRow.Cells[1].Value.ToString());
            }

            List<string> lstsc = new List<string>();
            foreach (DataGridViewRow dRow in dgvMO.Rows)
            {
                lstsc.Add(dRow.Cells[1].Value.ToString());
            }

            dick[string.Join(";", lstobj.ToArray())] = string.Join(";", lstsc.ToArray());

            return dick;

        }

        /// <summary>
        /// Clears both grids, then splits every key and value on ';' and appends the pieces, so
        /// several entries all land in the same two grids. An empty key or value adds one row
        /// holding an empty string.
        /// </summary>
        public void SetToUI(Dictionary<string, string> t)
        {
            dgvHD.Rows.Clear();
            dgvMO.Rows.Clear();

            foreach (KeyValuePair<string, string> item in t)
            {
                string HDUsers = item.Key as string;
                foreach (string userToUI in HDUsers.Split(';').ToList())
                {
                    dgvHD.Rows.Add(new object[] { null, userToUI });
                }

                string strMangedObjects = item.Value as string;

                foreach (string MOToUI in strMangedObjects.Split(';').ToList())
                {
                    dgvMO.Rows.Add(new object[] { null, MOToUI });
                }
            }

        }

        /// <summary>
        /// Always returns true; the checks on row counts are done in btnOK_Click.
        /// </summary>
        public bool UIValidation()
        {
            return true;
        }

        /// <summary>
        /// Splits the typed text on ';' and drops empty pieces, so "alice;;bob" becomes ["alice",
        /// "bob"]. That list is then checked in the connected scope. On success, the returned names
        /// not already in the grid are added and the box is cleared. A failed check, or no admin
        /// client, shows titleUserAddError instead.
        /// </summary>
        private void btnAddHDUsers_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbHDUser.Text ))
            {
                errorProvider1.SetError(tbHDUser, Resources.titleUser_addusingbutton);
                return;
            }
            errorProvider1.Clear();
            string outputValue = string.Empty;
            List<string> lstUsers = new List<string>();
            if (FormMain.adminClient != null && FormMain.adminClient.CheckUserExist(tbHDUser.Text.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries).ToList(), SelfServiceComman.GlobalVariables.ConnectedScope, out lstUsers, out outputValue))
            {
                List<string> lstUserAlreadyAdded = new List<string>();
                foreach (DataGridViewRow dr in dgvHD.Rows)
                {
                    lstUserAlreadyAdded.Add(dr.Cells[1].Value.ToString());
                }

                foreach (string item in lstUsers)
                {
                    if (lstUserAlreadyAdded.Contains(item)) continue;
                    dgvHD.Rows.Add(new object[] { null, item });
                }
                tbHDUser.Text = "";
            }
            else
            {
                errorProvider1.SetError(tbHDUser, Resources.titleUserAddError);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns bindingNavigator1, errorProvider1 and
        /// toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. tlpMain stacks a 20-pixel header, the content table and a 29-pixel
        /// footer. tlpContainer splits the content into two 50% columns, each holding a label, a
        /// button row and a grid. Cancel closes the dialog through its DialogResult with no
        /// handler, while OK relies on btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            tlpContainer = new TableLayoutPanel();
            bindingNavigator1 = new BindingNavigator(components);
            tscAddObject = new ToolStripDropDownButton();
            addUsersGroupsToolStripMenuItem = new ToolStripMenuItem();
            addOrganizationalUnitToolStripMenuItem = new ToolStripMenuItem();
            panel2 = new Panel();
            tbHDUser = new TextBox();
            btnAddHDUsers = new Button();
            dgvHD = new DataGridView();
            Delete = new DataGridViewImageColumn();
            Objects = new DataGridViewTextBoxColumn();
            panel1 = new Panel();
            btnAddobj = new Button();
            dgvMO = new DataGridView();
            dataGridViewImageColumn1 = new DataGridViewImageColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            label2 = new Label();
            label1 = new Label();
            lblHeader = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            pnlFooter = new Panel();
            tlpMain = new TableLayoutPanel();
            errorProvider1 = new ErrorProvider(components);
            toolTip1 = new ToolTip(components);
            tlpMain.SuspendLayout();
            pnlFooter.SuspendLayout();
            ((ISupportInitialize) (bindingNavigator1)).BeginInit();
            bindingNavigator1.SuspendLayout();
            tlpContainer.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize) (dgvHD)).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize) (dgvMO)).BeginInit();
            ((ISupportInitialize) (errorProvider1)).BeginInit();
            SuspendLayout();
            // 
            // tlpContainer
            // 
            tlpContainer.ColumnCount = 2;
            tlpContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            tlpContainer.Controls.Add(panel2, 0, 1);
            tlpContainer.Controls.Add(panel1, 1, 1);
            tlpContainer.Controls.Add(dgvMO, 1, 2);
            tlpContainer.Controls.Add(label2, 1, 0);
            tlpContainer.Controls.Add(label1, 0, 0);
            tlpContainer.Controls.Add(dgvHD, 0, 2);
            tlpContainer.Dock = DockStyle.Fill;
            tlpContainer.Location = new System.Drawing.Point(0, 20);
            tlpContainer.Margin = new Padding(0);
            tlpContainer.Name = "tlpContainer";
            tlpContainer.RowCount = 3;
            tlpContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            tlpContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            tlpContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tlpContainer.Size = new System.Drawing.Size(851, 357);
            tlpContainer.TabIndex = 3;
            // 
            // bindingNavigator1
            // 
            bindingNavigator1.AddNewItem = null;
            bindingNavigator1.CountItem = null;
            bindingNavigator1.DeleteItem = null;
            bindingNavigator1.Items.AddRange(new ToolStripItem[] {tscAddObject});
            bindingNavigator1.Location = new System.Drawing.Point(0, 0);
            bindingNavigator1.MoveFirstItem = null;
            bindingNavigator1.MoveLastItem = null;
            bindingNavigator1.MoveNextItem = null;
            bindingNavigator1.MovePreviousItem = null;
            bindingNavigator1.Name = "bindingNavigator1";
            bindingNavigator1.PositionItem = null;
            bindingNavigator1.Size = new System.Drawing.Size(426, 25);
            bindingNavigator1.TabIndex = 0;
            bindingNavigator1.Text = "bindingNavigator1";
            // 
            // tscAddObject
            // 
            tscAddObject.DropDownItems.AddRange(new ToolStripItem[] {addUsersGroupsToolStripMenuItem, addOrganizationalUnitToolStripMenuItem});
            tscAddObject.Name = "tscAddObject";
            tscAddObject.Size = new System.Drawing.Size(72, 22);
            tscAddObject.Text = "Add Object";
            tscAddObject.DropDownItemClicked += new ToolStripItemClickedEventHandler(toolStripComboBox1_DropDownItemClicked);
            // 
            // addUsersGroupsToolStripMenuItem
            // 
            addUsersGroupsToolStripMenuItem.Name = "addUsersGroupsToolStripMenuItem";
            addUsersGroupsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            addUsersGroupsToolStripMenuItem.Text = "Add Managed Object";
            // 
            // addOrganizationalUnitToolStripMenuItem
            // 
            addOrganizationalUnitToolStripMenuItem.Name = "addOrganizationalUnitToolStripMenuItem";
            addOrganizationalUnitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            addOrganizationalUnitToolStripMenuItem.Text = "Add Organization Unit";
            // 
            // panel2
            // 
            panel2.Controls.Add(tbHDUser);
            panel2.Controls.Add(btnAddHDUsers);
            panel2.Controls.Add(btnAddobj);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 20);
            panel2.Margin = new Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(425, 30);
            panel2.TabIndex = 8;
            // 
            // tbHDUser
            // 
            tbHDUser.Location = new System.Drawing.Point(3, 6);
            tbHDUser.Name = "tbHDUser";
            tbHDUser.Size = new System.Drawing.Size(215, 20);
            tbHDUser.TabIndex = 7;
            toolTip1.SetToolTip(tbHDUser, Resources.titleforexample);
            // 
            // btnAddHDUsers
            // 
            btnAddHDUsers.Location = new System.Drawing.Point(224, 4);
            btnAddHDUsers.Name = "btnAddHDUsers";
            btnAddHDUsers.Size = new System.Drawing.Size(75, 23);
            btnAddHDUsers.TabIndex = 8;
            btnAddHDUsers.Text = "Add...";
            btnAddHDUsers.UseVisualStyleBackColor = true;
            btnAddHDUsers.Click += new EventHandler(btnAddHDUsers_Click);
            // 
            // dgvHD
            // 
            dgvHD.AllowUserToAddRows = false;
            dgvHD.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvHD.Columns.AddRange(new DataGridViewColumn[] {dataGridViewImageColumn1, dataGridViewTextBoxColumn1});
            dgvHD.Dock = DockStyle.Fill;
            dgvHD.Location = new System.Drawing.Point(0, 50);
            dgvHD.Margin = new Padding(0, 0, 5, 0);
            dgvHD.Name = "dgvHD";
            dgvHD.RowHeadersVisible = false;
            dgvHD.Size = new System.Drawing.Size(420, 307);
            dgvHD.TabIndex = 10;
            dgvHD.CellClick += new DataGridViewCellEventHandler(dgvHD_CellClick);
            // 
            // Delete
            // 
            Delete.HeaderText = "";
            Delete.Image = Resources.Delete;
            Delete.Name = "Delete";
            Delete.Width = 50;
            // 
            // Objects
            // 
            Objects.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Objects.HeaderText = "Objects";
            Objects.Name = "Objects";
            // 
            // panel1
            // 
            panel1.Controls.Add(bindingNavigator1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(425, 20);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(426, 30);
            panel1.TabIndex = 7;
            // 
            // btnAddobj
            // 
            btnAddobj.AutoSize = true;
            btnAddobj.Location = new System.Drawing.Point(308, 4);
            btnAddobj.Margin = new Padding(0);
            btnAddobj.Name = "btnAddobj";
            btnAddobj.Size = new System.Drawing.Size(106, 23);
            btnAddobj.TabIndex = 6;
            btnAddobj.Text = "Add objects...";
            btnAddobj.UseVisualStyleBackColor = true;
            btnAddobj.Click += new EventHandler(btnAddobj_Click);
            // 
            // dgvMO
            // 
            dgvMO.AllowUserToAddRows = false;
            dgvMO.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvMO.Columns.AddRange(new DataGridViewColumn[] {Delete, Objects});
            dgvMO.Dock = DockStyle.Fill;
            dgvMO.Location = new System.Drawing.Point(430, 50);
            dgvMO.Margin = new Padding(5, 0, 0, 0);
            dgvMO.Name = "dgvMO";
            dgvMO.RowHeadersVisible = false;
            dgvMO.Size = new System.Drawing.Size(421, 307);
            dgvMO.TabIndex = 9;
            dgvMO.CellClick += new DataGridViewCellEventHandler(dgvMO_CellClick);
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewImageColumn1.DataPropertyName = "Delete";
            dataGridViewImageColumn1.HeaderText = "";
            dataGridViewImageColumn1.Image = Resources.Delete;
            dataGridViewImageColumn1.Name = "Delete";
            dataGridViewImageColumn1.Width = 50;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn1.HeaderText = "Managed Objects";
            dataGridViewTextBoxColumn1.Name = "Objects";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.Location = new System.Drawing.Point(425, 0);
            label2.Margin = new Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(426, 20);
            label2.TabIndex = 3;
            label2.Text = "Managed Objects";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(425, 20);
            label1.TabIndex = 0;
            label1.Text = "Help Desk Users";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHeader
            // 
            lblHeader.AutoSize = true;
            lblHeader.Dock = DockStyle.Fill;
            lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            lblHeader.Location = new System.Drawing.Point(0, 0);
            lblHeader.Margin = new Padding(0);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new System.Drawing.Size(851, 20);
            lblHeader.TabIndex = 0;
            lblHeader.Text = "Add help desk users";
            lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblHeader.Paint += new PaintEventHandler(lblHeader_Paint);
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(191, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 8;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(272, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 7;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(btnOK);
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Dock = DockStyle.Right;
            pnlFooter.Location = new System.Drawing.Point(498, 377);
            pnlFooter.Margin = new Padding(0);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new System.Drawing.Size(353, 29);
            pnlFooter.TabIndex = 2;
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 1;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tlpMain.Controls.Add(lblHeader, 0, 0);
            tlpMain.Controls.Add(tlpContainer, 0, 1);
            tlpMain.Controls.Add(pnlFooter, 0, 2);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new System.Drawing.Point(0, 0);
            tlpMain.Margin = new Padding(0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 3;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 29));
            tlpMain.Size = new System.Drawing.Size(851, 406);
            tlpMain.TabIndex = 0;
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // FormNewHelpDesk
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(851, 406);
            Controls.Add(tlpMain);
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormNewHelpDesk";
            Text = "Security Privileges";
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            pnlFooter.ResumeLayout(false);
            tlpContainer.ResumeLayout(false);
            tlpContainer.PerformLayout();
            ((ISupportInitialize) (dgvHD)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize) (bindingNavigator1)).EndInit();
            bindingNavigator1.ResumeLayout(false);
            bindingNavigator1.PerformLayout();
            ((ISupportInitialize) (dgvMO)).EndInit();
            ((ISupportInitialize) (errorProvider1)).EndInit();
            ResumeLayout(false);
        }
    }
}
