/*
 * Edits one object type's search settings: a grid of quick-search attributes with their
 * conditions, a list of attributes shown as result columns, and an AND flag. SetToUI fills the
 * grid from a DataTable built from the setting's attribute-to-mode dictionary, and fills the list
 * from the column keys. GetFromUI reads both back, turning each row's comma-joined condition names
 * into one integer by summing parsed SearchMode values. The add, edit and delete handlers open
 * FormAddNewAttribute, then rebuild a fresh DataTable from the current grid rows and rebind it
 * rather than editing grid rows in place. Every accepted change sets ChangesOccure, and
 * _objectType should be set before the dialogs open or GetFromUI runs, since both pass it on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ValriRix;
using GeneralLib;

namespace AdminConsole
{
    public class UCSubSearchSettings : UserControl
    {
        /// <summary>
        /// Object type handed to each FormAddNewAttribute and copied into the setting that
        /// GetFromUI returns.
        /// </summary>
        public GeneralLib.DesktopControls.ObjectType _objectType;
        /// <summary>
        /// Set true by every accepted add, edit or remove; this control never resets it, so
        /// clearing it is left to the host.
        /// </summary>
        public bool ChangesOccure;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tbllopnlUserSearchSetting;
        private System.Windows.Forms.GroupBox gbxUserSearchQS;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView dgvAttribute;
        private System.Windows.Forms.Button btnAddNewAttrfrQS;
        private System.Windows.Forms.GroupBox gbxSearchSR;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddNewAttrfrSRS;
        private System.Windows.Forms.ListBox lstbxUAttr;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox cbSatisfyQuery;
        private System.Windows.Forms.DataGridViewImageColumn Edit;
        private System.Windows.Forms.DataGridViewImageColumn Delete;
        private System.Windows.Forms.DataGridViewTextBoxColumn Attribute;
        private System.Windows.Forms.DataGridViewTextBoxColumn Conditions;

        /// <summary>
        /// SetControlStyles runs after InitializeComponent so the child controls it styles already
        /// exist.
        /// </summary>
        public UCSubSearchSettings()
        {
            InitializeComponent();
            new FormBase().SetControlStyles(this);
        }


        /// <summary>
        /// Adds a quick-search row: the dialog receives the attribute names already in the grid
        /// through existAttributes, and on OK the new attribute and its checked conditions are
        /// appended as one comma-joined row.
        /// </summary>
        private void btnAddNewAttrfrQS_Click(object sender, EventArgs e)
        {
            FormAddNewAttribute form = new FormAddNewAttribute(true, _objectType);
            form.SetHeader = this.Text;
            DataGridViewRow row;
            foreach (var item in dgvAttribute.Rows)
            {
                row = (DataGridViewRow)item;
                // Cell index 2 is the Attribute column, because the Edit and Delete image columns
                // occupy indexes 0 and 1.
                form.existAttributes.Add(row.Cells[2].Value.ToString());
            }
            form.ShowInTaskbar = false;
            FormBase.ShowChildDialog(this.ParentForm, form);
            if (form.DialogResult == DialogResult.OK)
            {
                ChangesOccure = true;
                // The new row goes into a copy of the grid's rows that is then rebound, so rows A
                // and B plus a new C give a three-row table.
                DataTable dt = GetSourceFromGrid();
                SelfServiceComman.AttributeInfo attrInfo = form.GetFromUI();
                dt.Rows.Add(attrInfo.Attribute, string.Join(",", attrInfo.CheckedItems.ToArray()));
                dgvAttribute.DataSource = dt;
            }
        }

        /// <summary>
        /// Column 0 (edit image) opens the dialog prefilled with this row, and column 1 (delete
        /// image) removes the row; any other column does nothing, and so do header clicks, where
        /// RowIndex is -1.
        /// </summary>
        private void dgvAttribute_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            FormAddNewAttribute form = null;
            DataTable dt = null;
            SelfServiceComman.AttributeInfo attrInfo = null;
            int rowindex = e.RowIndex;

            if (rowindex == -1)
            { return; }

            int cellNumber = e.ColumnIndex;

            switch (cellNumber)
            {
                case 0:
                    form = new FormAddNewAttribute(true, _objectType);
                    dt = GetSourceFromGrid();
                    break;
                case 1:
                    dt = GetSourceFromGrid();       // Mono: Rows.RemoveAt on the bound grid drops the last row, not this one
                    dt.Rows.RemoveAt(rowindex);
                    dgvAttribute.DataSource = dt;
                    ChangesOccure = true;
                    return;
                default:
                    return;
            }
            attrInfo = new SelfServiceComman.AttributeInfo();
            attrInfo.Attribute = dgvAttribute.Rows[rowindex].Cells["Attribute"].Value.ToString();
            // The Conditions text is split back into a list so the dialog can show each condition
            // as checked.
            attrInfo.CheckedItems = dgvAttribute.Rows[rowindex].Cells["Conditions"].Value.ToString().Split(new char[] { ',', ' ' }).ToList<string>();
            form.SetToUI(attrInfo);
            form.ShowInTaskbar = false;
            FormBase.ShowChildDialog(this.ParentForm as UCMainSearchSettings, form);
            if (form.DialogResult == DialogResult.OK)
            {
                ChangesOccure = true;
                attrInfo = form.GetFromUI();
                // Only the edited row's values are replaced in the rebuilt table, so the row order
                // is kept.
                dt.Rows[rowindex].ItemArray = new object[] { attrInfo.Attribute, string.Join(",", attrInfo.CheckedItems.ToArray()) };
                dgvAttribute.DataSource = dt;
            }
        }

        /// <summary>
        /// Adds a result column: the list's current items go to existAttributes, and an accepted
        /// dialog that returns an empty attribute adds nothing.
        /// </summary>
        void btnAddNewAttrfrSRS_Click(object sender, EventArgs e)
        {
            FormAddNewAttribute form = null;
            form = new FormAddNewAttribute(false, _objectType);
            foreach (var item in lstbxUAttr.Items)
            {
                form.existAttributes.Add(item.ToString());
            }
            form.ShowInTaskbar = false;
            form.SetHeader = this.Text;
            FormBase.ShowChildDialog(this.ParentForm, form);
            if (form.DialogResult == DialogResult.OK)
            {
                ChangesOccure = true;
                if (!string.IsNullOrEmpty(form.GetFromUI().Attribute))
                {
                    lstbxUAttr.Items.Add(form.GetFromUI().Attribute);
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // With nothing selected the click does nothing and ChangesOccure is left unchanged.
            if (lstbxUAttr.SelectedItem == null)
                return;
            lstbxUAttr.Items.Remove(lstbxUAttr.SelectedItem);
            ChangesOccure = true;
        }

        /// <summary>
        /// Snapshots the grid into a new two-column table whose column names match the grid
        /// columns' DataPropertyName, so binding it fills Attribute and Conditions while the image
        /// columns stay unbound.
        /// </summary>
        private DataTable GetSourceFromGrid()
        {
            DataTable dtSource = new DataTable("UserProperty");
            dtSource.Columns.Add("Attribute");
            dtSource.Columns.Add("Conditions");
            foreach (Object obj in dgvAttribute.Rows)
            {
                DataGridViewRow row = (DataGridViewRow)obj;
                dtSource.Rows.Add(row.Cells["Attribute"].Value.ToString(), row.Cells["Conditions"].Value.ToString());
            }
            return dtSource;
        }

        public void SetToUI(GeneralLib.ObjTypeSearchSetting setting)
        {
            DataTable dtSource = new DataTable("UserProperty");
            dtSource.Columns.Add("Attribute");
            dtSource.Columns.Add("Conditions");
            // Each mode integer is turned back into names and joined with ", ", the text that
            // GetModeValue later splits on commas.
            foreach (KeyValuePair<string, int> keyValuePair in setting.propertyWidSearchMode)
            {
                dtSource.Rows.Add(keyValuePair.Key, string.Join(", ", ObjTypeSearchSetting.GetStringModesFromInt(keyValuePair.Value)));
            }
            dgvAttribute.DataSource = dtSource;
            // The list is cleared first so repeated calls do not stack columns; the grid needs no
            // clearing because its DataSource is replaced.
            lstbxUAttr.Items.Clear();
            foreach (var item in setting.propColList.Keys)
            {
                this.lstbxUAttr.Items.Add(item);
            }
            this.cbSatisfyQuery.Checked = setting.isNeedAnd;
        }

        /// <summary>
        /// Builds a new setting from the current UI state, so no field of the object passed to
        /// SetToUI is carried over.
        /// </summary>
        public ObjTypeSearchSetting GetFromUI()
        {
            ObjTypeSearchSetting setting = new ObjTypeSearchSetting();
            setting.objType = _objectType;
            setting.propColList = GetAttrs();
            setting.propertyWidSearchMode = GetAttrWithMode();
            setting.isNeedAnd = cbSatisfyQuery.Checked;
            return setting;
        }

        private Dictionary<string, int> GetAttrWithMode()
        {
            Dictionary<string, int> GetAttrWithMode = new Dictionary<string, int>();
            foreach (DataGridViewRow row in dgvAttribute.Rows)
            {
                // Because the indexer assigns rather than adds, a repeated attribute keeps the
                // mode of its last row.
                GetAttrWithMode[row.Cells["Attribute"].Value.ToString()] = GetModeValue(row.Cells["Conditions"].Value.ToString());
            }
            return GetAttrWithMode;
        }

        /// <summary>
        /// Sums the SearchMode values named in a comma list; the parse ignores case and trims the
        /// space left by ", ". For example, two modes valued 1 and 4 give 5, and an unknown name
        /// makes Enum.Parse throw.
        /// </summary>
        private int GetModeValue(string modes)
        {
            int GetModeValue = 0;
            string[] modeArr = modes.Split(',');
            GeneralLib.SearchMode sm;
            for (int i = 0; i < modeArr.Length; i++)
            {
                string item = modeArr[i];
                sm = (SearchMode)Enum.Parse(typeof(SearchMode), item, true);
                GetModeValue += (int)sm;
            }
            return GetModeValue;
        }

        private Dictionary<string, string> GetAttrs()
        {
            Dictionary<string, string> GetAttrs = new Dictionary<string, string>();
            foreach (var item in lstbxUAttr.Items)
            {
                // Key and value are the same attribute name, so duplicate list items collapse into
                // one entry.
                GetAttrs[item.ToString()] = item.ToString();
            }
            return GetAttrs;
        }

        /// <summary>
        /// Disposes the designer container, which owns toolTip1, before the base class disposes the
        /// child controls.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.tbllopnlUserSearchSetting = new System.Windows.Forms.TableLayoutPanel();
            this.gbxUserSearchQS = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dgvAttribute = new System.Windows.Forms.DataGridView();
            this.Edit = new System.Windows.Forms.DataGridViewImageColumn();
            this.Delete = new System.Windows.Forms.DataGridViewImageColumn();
            this.Attribute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Conditions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddNewAttrfrQS = new System.Windows.Forms.Button();
            this.gbxSearchSR = new System.Windows.Forms.GroupBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddNewAttrfrSRS = new System.Windows.Forms.Button();
            this.lstbxUAttr = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSatisfyQuery = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbllopnlUserSearchSetting.SuspendLayout();
            this.gbxUserSearchQS.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttribute)).BeginInit();
            this.gbxSearchSR.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbllopnlUserSearchSetting
            // 
            this.tbllopnlUserSearchSetting.ColumnCount = 1;
            this.tbllopnlUserSearchSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbllopnlUserSearchSetting.Controls.Add(this.gbxUserSearchQS, 0, 0);
            this.tbllopnlUserSearchSetting.Controls.Add(this.gbxSearchSR, 0, 2);
            this.tbllopnlUserSearchSetting.Controls.Add(this.cbSatisfyQuery, 0, 1);
            this.tbllopnlUserSearchSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbllopnlUserSearchSetting.Location = new System.Drawing.Point(0, 0);
            this.tbllopnlUserSearchSetting.Name = "tbllopnlUserSearchSetting";
            this.tbllopnlUserSearchSetting.RowCount = 3;
            this.tbllopnlUserSearchSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tbllopnlUserSearchSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tbllopnlUserSearchSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tbllopnlUserSearchSetting.Size = new System.Drawing.Size(643, 445);
            this.tbllopnlUserSearchSetting.TabIndex = 1;
            // 
            // gbxUserSearchQS
            // 
            this.gbxUserSearchQS.Controls.Add(this.tableLayoutPanel1);
            this.gbxUserSearchQS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxUserSearchQS.Location = new System.Drawing.Point(3, 3);
            this.gbxUserSearchQS.Name = "gbxUserSearchQS";
            this.gbxUserSearchQS.Size = new System.Drawing.Size(637, 267);
            this.gbxUserSearchQS.TabIndex = 0;
            this.gbxUserSearchQS.TabStop = false;
            this.gbxUserSearchQS.Text = "Quick Search Attributes";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.dgvAttribute, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnAddNewAttrfrQS, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(631, 248);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // dgvAttribute
            // 
            this.dgvAttribute.AllowUserToAddRows = false;
            this.dgvAttribute.BackgroundColor = System.Drawing.Color.White;
            this.dgvAttribute.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAttribute.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Edit,
            this.Delete,
            this.Attribute,
            this.Conditions});
            this.dgvAttribute.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAttribute.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvAttribute.Location = new System.Drawing.Point(3, 33);
            this.dgvAttribute.Name = "dgvAttribute";
            this.dgvAttribute.RowHeadersVisible = false;
            this.dgvAttribute.Size = new System.Drawing.Size(625, 212);
            this.dgvAttribute.TabIndex = 1;
            this.dgvAttribute.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAttribute_CellClick);
            // 
            // Edit
            // 
            this.Edit.HeaderText = "";
            this.Edit.Image = global::AdminConsole.Properties.Resources.edit;
            this.Edit.Name = "Edit";
            this.Edit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Edit.Width = 50;
            // 
            // Delete
            // 
            this.Delete.HeaderText = "";
            this.Delete.Image = global::AdminConsole.Properties.Resources.Delete;
            this.Delete.Name = "Delete";
            this.Delete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Delete.Width = 50;
            // 
            // Attribute
            // 
            this.Attribute.DataPropertyName = "Attribute";
            this.Attribute.HeaderText = "";
            this.Attribute.Name = "Attribute";
            // 
            // Conditions
            // 
            this.Conditions.DataPropertyName = "Conditions";
            this.Conditions.HeaderText = "";
            this.Conditions.Name = "Conditions";
            // 
            // btnAddNewAttrfrQS
            // 
            this.btnAddNewAttrfrQS.Location = new System.Drawing.Point(3, 3);
            this.btnAddNewAttrfrQS.Name = "btnAddNewAttrfrQS";
            this.btnAddNewAttrfrQS.Size = new System.Drawing.Size(140, 23);
            this.btnAddNewAttrfrQS.TabIndex = 0;
            this.btnAddNewAttrfrQS.Text = "Add Attribute";
            this.btnAddNewAttrfrQS.UseVisualStyleBackColor = true;
            this.btnAddNewAttrfrQS.Click += new System.EventHandler(this.btnAddNewAttrfrQS_Click);
            // 
            // gbxSearchSR
            // 
            this.gbxSearchSR.Controls.Add(this.btnRemove);
            this.gbxSearchSR.Controls.Add(this.btnAddNewAttrfrSRS);
            this.gbxSearchSR.Controls.Add(this.lstbxUAttr);
            this.gbxSearchSR.Controls.Add(this.label2);
            this.gbxSearchSR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxSearchSR.Location = new System.Drawing.Point(3, 301);
            this.gbxSearchSR.Name = "gbxSearchSR";
            this.gbxSearchSR.Size = new System.Drawing.Size(637, 141);
            this.gbxSearchSR.TabIndex = 1;
            this.gbxSearchSR.TabStop = false;
            this.gbxSearchSR.Text = "Search Result Columns";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(298, 73);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(113, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddNewAttrfrSRS
            // 
            this.btnAddNewAttrfrSRS.Location = new System.Drawing.Point(298, 44);
            this.btnAddNewAttrfrSRS.Name = "btnAddNewAttrfrSRS";
            this.btnAddNewAttrfrSRS.Size = new System.Drawing.Size(113, 23);
            this.btnAddNewAttrfrSRS.TabIndex = 2;
            this.btnAddNewAttrfrSRS.Text = "Add Column";
            this.btnAddNewAttrfrSRS.UseVisualStyleBackColor = true;
            this.btnAddNewAttrfrSRS.Click += new System.EventHandler(this.btnAddNewAttrfrSRS_Click);
            // 
            // lstbxUAttr
            // 
            this.lstbxUAttr.FormattingEnabled = true;
            this.lstbxUAttr.Location = new System.Drawing.Point(10, 44);
            this.lstbxUAttr.Name = "lstbxUAttr";
            this.lstbxUAttr.Size = new System.Drawing.Size(282, 82);
            this.lstbxUAttr.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Attributes shown in the search result:";
            // 
            // cbSatisfyQuery
            // 
            this.cbSatisfyQuery.AutoSize = true;
            this.cbSatisfyQuery.Location = new System.Drawing.Point(3, 276);
            this.cbSatisfyQuery.Name = "cbSatisfyQuery";
            this.cbSatisfyQuery.Size = new System.Drawing.Size(158, 17);
            this.cbSatisfyQuery.TabIndex = 2;
            this.cbSatisfyQuery.Text = "Match all conditions (AND)";
            this.cbSatisfyQuery.UseVisualStyleBackColor = true;
            // 
            // UCSubSearchSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tbllopnlUserSearchSetting);
            this.Name = "UCSubSearchSettings";
            this.Size = new System.Drawing.Size(643, 445);
            this.tbllopnlUserSearchSetting.ResumeLayout(false);
            this.tbllopnlUserSearchSetting.PerformLayout();
            this.gbxUserSearchQS.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttribute)).EndInit();
            this.gbxSearchSR.ResumeLayout(false);
            this.gbxSearchSR.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
