/*
 * A WinForms control for editing self-service settings: six checkboxes switch features on or off,
 * and a grid lists the directory objects the settings apply to, each a users/groups entry or an
 * OU. Grid rows are added from the toolbar drop-down and edited or deleted through the two image
 * columns. The object and scope pickers query the directory through FormMain.adminClient, using
 * the SearchClick and ScopeExpand callbacks. SetToUI turns stored GUIDs into rows, and GetFromUI
 * turns the rows back into GUIDs. Each add, edit, delete or checkbox change sets ChangesOccure,
 * and this class never clears it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GeneralLib.DesktopControls;
using System.Windows.Forms;
using SelfServiceComman;
using ISSManager;
using ValriRix;
using System.Drawing;
using AdminConsole.Properties;

namespace AdminConsole
{
    /// <summary>
    /// GetFromUI and SetToUI carry data in both directions between an SSSelfService and the
    /// controls.
    /// </summary>
    public class UCSelfService : UserControl, CommonUInterfaceMethod<SSSelfService>
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.DataGridView dgvSelfService;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.BindingNavigator bindingNavigator1;
        private System.Windows.Forms.ToolStripDropDownButton tscAddObject;
        private System.Windows.Forms.ToolStripMenuItem addUsersGroupsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addOrganizationalUnitToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbMyRequest;
        private System.Windows.Forms.CheckBox cbFindLogonName;
        private System.Windows.Forms.CheckBox cbChangePassword;
        private System.Windows.Forms.CheckBox cbUnlock;
        private System.Windows.Forms.CheckBox cbReset;
        private System.Windows.Forms.CheckBox cbProfileUpdation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        /// <summary>
        /// Edit and Delete sit at grid column indexes 0 and 1. dgvSelfService_CellClick tests those
        /// numbers, not these fields, so reordering the columns changes what a click does.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn Edit;
        private System.Windows.Forms.DataGridViewImageColumn Delete;
        /// <summary>
        /// Type is column 2 and AppliedObject is column 3. The edit path reads column 2, and
        /// GetFromUI reads column 3.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn AppliedObject;

        /// <summary>
        /// Set to true by any user edit and never set back to false here, so it records that
        /// something changed since construction, not a count of changes.
        /// </summary>
        public bool ChangesOccure = false;

        public UCSelfService()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because bindingNavigator1 does not exist until that
            // call creates it.
            bindingNavigator1.Renderer = new ASNRenderer();
        }

        #region Desktop_Methods&Events

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintHeaderLabel(sender, e);
        }

        private void addObjectsToolStripMenuItem_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Chooses the action by comparing the clicked item's Text, so renaming a menu item's Text
        /// silently disables its branch. Rows.Add fills Edit, Delete, Type and AppliedObject in
        /// that order; the nulls leave the image columns to their column images. Several selections
        /// are joined with "; ", so picking A and B stores "A; B" in one row.
        /// </summary>
        private void toolStripComboBox1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Text == "Add User Groups")
            {
                ObjectType[] types = new ObjectType[2];
                types[0] = ObjectType.User;
                types[1] = ObjectType.Group;
                FormObjectPicker objectPicker = new FormObjectPicker(types, true);
                objectPicker.searchAdObjects = new SearchADObjects(SearchClick);
                objectPicker.Scope_Expand = new ExpandEventHandler(ScopeExpand);
                objectPicker.ShowInTaskbar = false;
                objectPicker.Icon = this.ParentForm.Icon;
                if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, objectPicker))
                {
                    this.dgvSelfService.Rows.Add(null, null, objectPicker.SelectedType.ToString(),
                        string.Join("; ", objectPicker.SelectedObjects));
                    ChangesOccure = true;
                }
            }
            else if (e.ClickedItem.Text == "Add Organizational Unit")
            {
                FormScopePicker objPicker = new FormScopePicker();
                objPicker.Scope_Expand = new ExpandEventHandler(ScopeExpand);
                objPicker.ShowInTaskbar = false;
                objPicker.Icon = this.ParentForm.Icon;
                if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, objPicker))
                {
                    this.dgvSelfService.Rows.Add(null, null, "OU", objPicker.SelectedScope);
                    ChangesOccure = true;
                }
            }
        }

        /// <summary>
        /// A -1 index means a header was clicked, which has no row to act on. Deletion is confirmed
        /// first, and Cancel leaves the grid and ChangesOccure untouched. Edit reopens the picker
        /// that matches the row's Type cell, and on OK replaces both Type and AppliedObject.
        /// </summary>
        private void dgvSelfService_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (-1 == e.ColumnIndex || -1 == e.RowIndex)
                return;

            if(1 == e.ColumnIndex)
            {
                if (DialogResult.OK != MessageBox.Show("Do you want to delete?", SSCommanVariables.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    return;
                dgvSelfService.Rows.RemoveAt(e.RowIndex);
                ChangesOccure = true;
            }
            else if (0 == e.ColumnIndex)
            {
                ObjectType[] types = new ObjectType[2];
                types[0] = ObjectType.User;
                types[1] = ObjectType.Group;
                FormObjectPicker objectPicker = new FormObjectPicker(types, true);
                objectPicker.Scope_Expand = new ExpandEventHandler(ScopeExpand);
                objectPicker.searchAdObjects = new SearchADObjects(SearchClick);
                if (dgvSelfService.Rows[e.RowIndex].Cells[2].Value.ToString() == "OU")
                {
                    FormScopePicker objPicker = new FormScopePicker();
                    objPicker.Scope_Expand = new ExpandEventHandler(ScopeExpand);
                    objPicker.ShowInTaskbar = false;
                    objPicker.Icon = this.ParentForm.Icon;
                    if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, objPicker))
                    {
                        dgvSelfService.Rows[e.RowIndex].Cells[2].Value = "OU";
                        dgvSelfService.Rows[e.RowIndex].Cells[3].Value = objPicker.SelectedScope;
                        ChangesOccure = true;
                    }
                }
                else
                {
                    objectPicker.ShowInTaskbar = false;
                    objectPicker.Icon = this.ParentForm.Icon;
                    if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, objectPicker))
                    {
                        // Stores SelectedType itself, whereas the add path stores its ToString().
                        // The OU test above calls ToString() on the cell, so either form compares
                        // the same way.
                        dgvSelfService.Rows[e.RowIndex].Cells[2].Value = objectPicker.SelectedType;
                        dgvSelfService.Rows[e.RowIndex].Cells[3].Value = string.Join("; ", objectPicker.SelectedObjects);
                        ChangesOccure = true;
                    }
                }
            }
        }

        /// <summary>
        /// Search callback for FormObjectPicker. Without an admin client it returns an empty table
        /// named "Result", so the picker shows no matches instead of failing.
        /// </summary>
        private DataTable SearchClick(string scope, string keyWord, ObjectType objType)
        {
            if (FormMain.adminClient != null)
            {
                return FormMain.adminClient.GetADobjProperties(scope, objType, keyWord, FormBase.CurrentDomainScope);
            }
            else
            {
                return new DataTable("Result"); 
            }
        }

        /// <summary>
        /// Loads a node's children only when the node is expanded. The node Text is passed as the
        /// parent's name. Each child gets one empty placeholder child so that it shows an expand
        /// glyph, and the Clear call removes that placeholder before the real children are added.
        /// Without a client, the node keeps whatever it had.
        /// </summary>
        private void ScopeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (FormMain.adminClient != null)
            {
                e.Node.Nodes.Clear();
                foreach (string uletoBeRemoved in FormMain.adminClient.GetOUAndContainerObjPropertiesFromDN((string)e.Node.Text, FormBase.CurrentDomainScope))
                {
                    e.Node.Nodes.Add(uletoBeRemoved).Nodes.Add("");
                }
            }
        }

        /// <summary>
        /// Shared CheckedChanged handler for all six checkboxes.
        /// </summary>
        private void cbUnlock_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
        }

        /// <summary>
        /// Performs no checks and always reports success.
        /// </summary>
        public bool UIValidation()
        {
            return true;
        }

        public bool FindLogonName
        {
            get { return cbFindLogonName.Checked; }
        }

        #region CommonUInterfaceMethod<SSSelfService> Members

        /// <summary>
        /// Checkbox states are copied one to one. For each row, column 3 is split on ';' into a
        /// list of names, GetObjectGuidFromDn resolves the list, and only the Value of each
        /// returned pair is appended. OU rows and users/groups rows are treated alike. Unlike
        /// SearchClick, this requires FormMain.adminClient to be non-null.
        /// </summary>
        public SSSelfService GetFromUI()
        {
            SSSelfService t = new SSSelfService();

            t.ShowChangePassword = cbChangePassword.Checked;
            t.ShowFinLogOnName = cbFindLogonName.Checked;
            t.ShowProfileUpdation = cbProfileUpdation.Checked;
            t.ShowReset = cbReset.Checked;
            t.ShowUnlock = cbUnlock.Checked;

            t.ShowMyRequest = cbMyRequest.Checked;
            
            foreach (DataGridViewRow item in dgvSelfService.Rows)
            {
                foreach (KeyValuePair<string, string> val in FormMain.adminClient.GetObjectGuidFromDn(item.Cells[ 3 ].Value.ToString().Split(new char[] { ';' }).ToList<string>(), FormBase.CurrentDomainScope))
                {
                    t.ListSelfService.Add(val.Value);
                }
            }
            return t;
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged whenever the value differs from the current one,
        /// so loading settings can itself set ChangesOccure. The grid is cleared first, so repeated
        /// loads do not duplicate rows.
        /// </summary>
        public void SetToUI(SSSelfService t)
        {
            cbChangePassword.Checked = t.ShowChangePassword;
            cbFindLogonName.Checked = t.ShowFinLogOnName;
            cbProfileUpdation.Checked = t.ShowProfileUpdation;
            cbReset.Checked = t.ShowReset;
            cbUnlock.Checked = t.ShowUnlock;

            cbMyRequest.Checked = t.ShowMyRequest;

            dgvSelfService.Rows.Clear();
            foreach (KeyValuePair<string, string> item in FormMain.adminClient.GetobjectClassAndDNFormObjectGuid(t.ListSelfService, FormBase.CurrentDomainScope))
            {
                 // Value goes to Type and Key to AppliedObject. GetFromUI later reads column 3, so
                 // the Key is what round-trips back to a GUID.
                 dgvSelfService.Rows.Add(null, null, item.Value, item.Key);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The layout has three fixed rows: a 30-pixel toolbar, a 180-pixel grid and a 140-pixel
        /// checkbox panel. The grid allows programmatic edits only and hides the blank new-row
        /// line, so every row passes through a picker and has a column 3 value for GetFromUI to
        /// split. All six checkboxes start checked and share one change handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.dgvSelfService = new System.Windows.Forms.DataGridView();
            this.Edit = new System.Windows.Forms.DataGridViewImageColumn();
            this.Delete = new System.Windows.Forms.DataGridViewImageColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AppliedObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.bindingNavigator1 = new System.Windows.Forms.BindingNavigator(this.components);
            this.tscAddObject = new System.Windows.Forms.ToolStripDropDownButton();
            this.addUsersGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addOrganizationalUnitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbProfileUpdation = new System.Windows.Forms.CheckBox();
            this.cbMyRequest = new System.Windows.Forms.CheckBox();
            this.cbFindLogonName = new System.Windows.Forms.CheckBox();
            this.cbChangePassword = new System.Windows.Forms.CheckBox();
            this.cbUnlock = new System.Windows.Forms.CheckBox();
            this.cbReset = new System.Windows.Forms.CheckBox();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.tlpMain.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelfService)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator1)).BeginInit();
            this.bindingNavigator1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlContainer, 0, 1);
            this.tlpMain.Controls.Add(this.pnlHeader, 0, 0);
            this.tlpMain.Controls.Add(this.panel1, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpMain.Size = new System.Drawing.Size(740, 356);
            this.tlpMain.TabIndex = 0;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.dgvSelfService);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(0, 30);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(740, 180);
            this.pnlContainer.TabIndex = 1;
            // 
            // dgvSelfService
            // 
            this.dgvSelfService.AllowUserToAddRows = false;
            this.dgvSelfService.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelfService.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Edit,
            this.Delete,
            this.Type,
            this.AppliedObject});
            this.dgvSelfService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelfService.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvSelfService.Location = new System.Drawing.Point(0, 0);
            this.dgvSelfService.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSelfService.Name = "dgvSelfService";
            this.dgvSelfService.RowHeadersVisible = false;
            this.dgvSelfService.Size = new System.Drawing.Size(740, 180);
            this.dgvSelfService.TabIndex = 0;
            this.dgvSelfService.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSelfService_CellClick);
            // 
            // Edit
            // 
            this.Edit.Image = AdminConsole.Properties.Resources.edit;
            this.Edit.Name = "Edit";
            this.Edit.Width = 50;
            // 
            // Delete
            // 
            this.Delete.Image = AdminConsole.Properties.Resources.Delete;
            this.Delete.Name = "Delete";
            this.Delete.Width = 50;
            // 
            // Type
            // 
            this.Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Type.Name = "Type";
            this.Type.Width = 56;
            // 
            // AppliedObject
            // 
            this.AppliedObject.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AppliedObject.Name = "AppliedObject";
            this.AppliedObject.Width = 99;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.bindingNavigator1);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(740, 30);
            this.pnlHeader.TabIndex = 2;
            // 
            // bindingNavigator1
            // 
            this.bindingNavigator1.AddNewItem = null;
            this.bindingNavigator1.CountItem = null;
            this.bindingNavigator1.DeleteItem = null;
            this.bindingNavigator1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscAddObject});
            this.bindingNavigator1.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigator1.MoveFirstItem = null;
            this.bindingNavigator1.MoveLastItem = null;
            this.bindingNavigator1.MoveNextItem = null;
            this.bindingNavigator1.MovePreviousItem = null;
            this.bindingNavigator1.Name = "bindingNavigator1";
            this.bindingNavigator1.PositionItem = null;
            this.bindingNavigator1.Size = new System.Drawing.Size(740, 25);
            this.bindingNavigator1.TabIndex = 1;
            // 
            // tscAddObject
            // 
            this.tscAddObject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addUsersGroupsToolStripMenuItem,
            this.addOrganizationalUnitToolStripMenuItem});
            this.tscAddObject.Name = "tscAddObject";
            this.tscAddObject.Size = new System.Drawing.Size(72, 22);
            this.tscAddObject.Text = "Add Object";
            this.tscAddObject.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripComboBox1_DropDownItemClicked);
            // 
            // addUsersGroupsToolStripMenuItem
            // 
            this.addUsersGroupsToolStripMenuItem.Name = "addUsersGroupsToolStripMenuItem";
            this.addUsersGroupsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.addUsersGroupsToolStripMenuItem.Text = "Add User Groups";
            // 
            // addOrganizationalUnitToolStripMenuItem
            // 
            this.addOrganizationalUnitToolStripMenuItem.Name = "addOrganizationalUnitToolStripMenuItem";
            this.addOrganizationalUnitToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.addOrganizationalUnitToolStripMenuItem.Text = "Add Organizational Unit";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cbProfileUpdation);
            this.panel1.Controls.Add(this.cbMyRequest);
            this.panel1.Controls.Add(this.cbFindLogonName);
            this.panel1.Controls.Add(this.cbChangePassword);
            this.panel1.Controls.Add(this.cbUnlock);
            this.panel1.Controls.Add(this.cbReset);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 213);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(734, 140);
            this.panel1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font(this.label1.Font.FontFamily, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 15);
            this.label1.TabIndex = 6;
            // 
            // cbProfileUpdation
            // 
            this.cbProfileUpdation.AutoSize = true;
            this.cbProfileUpdation.Checked = true;
            this.cbProfileUpdation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbProfileUpdation.Location = new System.Drawing.Point(379, 47);
            this.cbProfileUpdation.Name = "cbProfileUpdation";
            this.cbProfileUpdation.Text = "Update Profile";
            this.cbProfileUpdation.Size = new System.Drawing.Size(160, 17);
            this.cbProfileUpdation.TabIndex = 5;
            this.cbProfileUpdation.UseVisualStyleBackColor = true;
            this.cbProfileUpdation.CheckedChanged += new System.EventHandler(this.cbUnlock_CheckedChanged);
            // 
            // cbMyRequest
            // 
            this.cbMyRequest.AutoSize = true;
            this.cbMyRequest.Checked = true;
            this.cbMyRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMyRequest.Location = new System.Drawing.Point(379, 115);
            this.cbMyRequest.Name = "cbMyRequest";
            this.cbMyRequest.Text = "My Requests";
            this.cbMyRequest.Size = new System.Drawing.Size(142, 17);
            this.cbMyRequest.TabIndex = 4;
            this.cbMyRequest.UseVisualStyleBackColor = true;
            this.cbMyRequest.CheckedChanged += new System.EventHandler(this.cbUnlock_CheckedChanged);
            // 
            // cbFindLogonName
            // 
            this.cbFindLogonName.AutoSize = true;
            this.cbFindLogonName.Checked = true;
            this.cbFindLogonName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFindLogonName.Location = new System.Drawing.Point(33, 115);
            this.cbFindLogonName.Name = "cbFindLogonName";
            this.cbFindLogonName.Text = "Find Logon Name";
            this.cbFindLogonName.Size = new System.Drawing.Size(173, 17);
            this.cbFindLogonName.TabIndex = 3;
            this.cbFindLogonName.UseVisualStyleBackColor = true;
            this.cbFindLogonName.CheckedChanged += new System.EventHandler(this.cbUnlock_CheckedChanged);
            // 
            // cbChangePassword
            // 
            this.cbChangePassword.AutoSize = true;
            this.cbChangePassword.Checked = true;
            this.cbChangePassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbChangePassword.Location = new System.Drawing.Point(377, 81);
            this.cbChangePassword.Name = "cbChangePassword";
            this.cbChangePassword.Text = "Change Password";
            this.cbChangePassword.Size = new System.Drawing.Size(180, 17);
            this.cbChangePassword.TabIndex = 2;
            this.cbChangePassword.UseVisualStyleBackColor = true;
            this.cbChangePassword.CheckedChanged += new System.EventHandler(this.cbUnlock_CheckedChanged);
            // 
            // cbUnlock
            // 
            this.cbUnlock.AutoSize = true;
            this.cbUnlock.Checked = true;
            this.cbUnlock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUnlock.Location = new System.Drawing.Point(33, 81);
            this.cbUnlock.Name = "cbUnlock";
            this.cbUnlock.Text = "Unlock Account";
            this.cbUnlock.Size = new System.Drawing.Size(189, 17);
            this.cbUnlock.TabIndex = 1;
            this.cbUnlock.UseVisualStyleBackColor = true;
            this.cbUnlock.CheckedChanged += new System.EventHandler(this.cbUnlock_CheckedChanged);
            // 
            // cbReset
            // 
            this.cbReset.AutoSize = true;
            this.cbReset.Checked = true;
            this.cbReset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbReset.Location = new System.Drawing.Point(33, 47);
            this.cbReset.Name = "cbReset";
            this.cbReset.Text = "Reset Password";
            this.cbReset.Size = new System.Drawing.Size(189, 17);
            this.cbReset.TabIndex = 0;
            this.cbReset.UseVisualStyleBackColor = true;
            this.cbReset.CheckedChanged += new System.EventHandler(this.cbUnlock_CheckedChanged);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.Image = AdminConsole.Properties.Resources.edit;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Width = 50;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.Image = AdminConsole.Properties.Resources.Delete;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Width = 50;
            // 
            // UCSelfService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "UCSelfService";
            this.Size = new System.Drawing.Size(740, 356);
            this.tlpMain.ResumeLayout(false);
            this.pnlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelfService)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator1)).EndInit();
            this.bindingNavigator1.ResumeLayout(false);
            this.bindingNavigator1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
