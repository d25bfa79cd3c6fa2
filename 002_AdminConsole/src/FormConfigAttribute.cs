/*
 * Shows a dialog for defining or editing one profile attribute of an object type. A constructor
 * first builds the controls, then fills the type list from ADPropertyType and the LDAP attribute
 * list from FormMain.adminClient's schema for the connected scope. In edit mode it also copies an
 * existing ADPropertyParameters into the controls. When OK passes validation the dialog closes,
 * and the caller reads GetAttribute and GetPosition, which write the control values back into that
 * object and give the chosen index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValriRix;
using GeneralLib.DesktopControls;

namespace AdminConsole
{
    public partial class FormConfigAttribute : ValriRix.FormBase
    {
        /// <summary>
        /// Passed to the schema load so that only attributes for this object type are offered.
        /// </summary>
        private ObjectType objType;
        /// <summary>
        /// In edit mode this is the caller's own object, so reading GetAttribute changes that
        /// instance in place rather than a copy.
        /// </summary>
        private ADPropertyParameters adAttr;
        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox tbAttrDisplay;
        private TextBox tbAttrHelpText;
        private Label label3;
        private Label label4;
        private Label label5;
        private CheckBox cbAllowEdit;
        private Label label6;
        private ListBox lbOptions;
        private TextBox tbAttrOption;
        private Button btnAdd;
        private Button btnRemove;
        private Label label7;
        private Button btnCancel;
        private Button btnOK;
        private ErrorProvider err;
        private NumericUpDown nudPosition;
        private Label label8;
        private ASNComboBox cmbAttrType;
        private ASNComboBox cmbLdapAttribute;

        /// <summary>
        /// Add mode: position can range from 0 to existingAttrsCount and defaults to the end, so
        /// with 3 attributes the range is 0..3 and the value is 3.
        /// </summary>
        public FormConfigAttribute(ObjectType objType, int existingAttrsCount)
        {
            PrepareForm(this);
            // fontMode is assigned through the type name, so it is static and applies to every
            // FormBase, not only this dialog.
            ValriRix.FormBase.fontMode = FontMode.Normal;
            // Must run before LoadAttributeTypes, because the combo boxes don't exist until it
            // does.
            InitializeComponent();
            this.objType = objType;
            LoadAttributeTypes();
            nudPosition.Minimum = new Decimal(0);
            nudPosition.Maximum = (Decimal)existingAttrsCount;
            nudPosition.Value = (Decimal)existingAttrsCount;
        }

        public FormConfigAttribute(ADPropertyParameters attr, ObjectType objType, int existingAttrsCount, int currentIndex)
        {
            PrepareForm(this);
            ValriRix.FormBase.fontMode = FontMode.Normal;
            InitializeComponent();
            this.objType = objType;
            LoadAttributeTypes();
            // Comes after LoadAttributeTypes so that the type and LDAP combos already hold items
            // the stored values can select.
            SetAttribute = attr;
            nudPosition.Minimum = new Decimal(0);
            // Edit mode: the attribute already occupies a slot, so with 3 attributes the range is
            // 0..2 and starts at currentIndex.
            nudPosition.Maximum = (Decimal)(existingAttrsCount - 1);
            nudPosition.Value = (Decimal)currentIndex;
        }

        private void LoadAttributeTypes()
        {
            string message = string.Empty;
            foreach (ADPropertyType adPropertyType in Enum.GetValues(typeof(ADPropertyType)))
            {
                this.cmbAttrType.Items.Add((object)adPropertyType);
            }
            try
            {
                // If the call throws, message holds whatever the call set before it failed, or its
                // initial empty value.
                this.cmbLdapAttribute.Items.AddRange((object[])FormMain.adminClient.LoadSchemaAttributes(SelfServiceComman.GlobalVariables.ConnectedScope ?? string.Empty, this.objType, out message).ToArray());
                if (this.cmbLdapAttribute.Items.Count > 0)
                {
                    this.cmbLdapAttribute.SelectedIndex = 0;
                    // Seeds the display name from the first LDAP name so that a new attribute
                    // starts with a usable label.
                    this.tbAttrDisplay.Text = this.cmbLdapAttribute.Text;
                }
            }
            catch
            {
                MessageBox.Show(message, SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public ADPropertyParameters GetAttribute
        {
            get
            {
                if (this.adAttr == null)
                    this.adAttr = new ADPropertyParameters();
                this.adAttr.DisplayName = this.tbAttrDisplay.Text;
                this.adAttr.Editable = this.cbAllowEdit.Checked;
                this.adAttr.HelpInfo = this.tbAttrHelpText.Text;
                this.adAttr.LdapName = this.cmbLdapAttribute.Text;
                // Options are rebuilt from the list box on each read, so items removed in the
                // dialog are dropped from the object.
                this.adAttr.Options.Clear();
                foreach (object item in this.lbOptions.Items)
                {
                    this.adAttr.Options.Add(item.ToString());
                }
                // The cast needs a selected type; btnOK_Click sets OK only when cmbAttrType has a
                // selection.
                this.adAttr.PropertyType = (ADPropertyType)this.cmbAttrType.SelectedItem;
                return this.adAttr;
            }
        }

        public int GetPosition
        {
            get
            {
                return (int)this.nudPosition.Value;
            }
        }

        private ADPropertyParameters SetAttribute
        {
            set
            {
                this.adAttr = value;
                if (this.adAttr == null)
                    return;
                this.tbAttrDisplay.Text = this.adAttr.DisplayName;
                this.cbAllowEdit.Checked = this.adAttr.Editable;
                this.tbAttrHelpText.Text = this.adAttr.HelpInfo;
                // Both combos use DropDownList, so setting Text selects the matching item if one
                // exists.
                this.cmbLdapAttribute.Text = this.adAttr.LdapName;
                this.lbOptions.Items.Clear();
                foreach (string str in this.adAttr.Options)
                {
                    this.lbOptions.Items.Add((object)str);
                }
                this.cmbAttrType.SelectedItem = (object)this.adAttr.PropertyType;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.tbAttrOption.Text))
                return;
            // Skips exact duplicates, compared as strings, so each option appears once.
            if (this.lbOptions.Items.Contains((object)this.tbAttrOption.Text))
                return;
            this.lbOptions.Items.Add((object)this.tbAttrOption.Text);
            this.tbAttrOption.Text = string.Empty;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (this.lbOptions.SelectedItem == null)
                return;
            this.lbOptions.Items.Remove(this.lbOptions.SelectedItem);
        }

        /// <summary>
        /// Checks every required field before deciding, so all failing controls are flagged at
        /// once; DialogResult is set only when all pass.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            bool flag = true;
            if (string.IsNullOrEmpty(this.cmbLdapAttribute.Text))
            {
                flag = false;
                this.err.SetError(this.cmbLdapAttribute, "");
            }
            if (string.IsNullOrEmpty(this.tbAttrDisplay.Text))
            {
                flag = false;
                this.err.SetError(this.tbAttrDisplay, "");
            }
            if (-1 == this.cmbAttrType.SelectedIndex)
            {
                flag = false;
                this.err.SetError(this.cmbAttrType, "");
            }
            if (flag)
                this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and sets each control's position, tab order and click
        /// handler; err is created in components, so Dispose releases it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormConfigAttribute));
            this.cmbLdapAttribute = new ASNComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.label7 = new Label();
            this.btnRemove = new Button();
            this.btnAdd = new Button();
            this.tbAttrOption = new TextBox();
            this.lbOptions = new ListBox();
            this.label6 = new Label();
            this.cbAllowEdit = new CheckBox();
            this.label5 = new Label();
            this.cmbAttrType = new ASNComboBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.tbAttrHelpText = new TextBox();
            this.tbAttrDisplay = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.err = new ErrorProvider(this.components);
            this.label8 = new Label();
            this.nudPosition = new NumericUpDown();
            ((ISupportInitialize)this.err).BeginInit();
            ((ISupportInitialize)this.nudPosition).BeginInit();
            this.SuspendLayout();
            // cmbLdapAttribute
            this.cmbLdapAttribute.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbLdapAttribute.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLdapAttribute.FormattingEnabled = true;
            this.cmbLdapAttribute.Location = new Point(159, 14);
            this.cmbLdapAttribute.Name = "cmbLdapAttribute";
            this.cmbLdapAttribute.Size = new Size(329, 21);
            this.cmbLdapAttribute.TabIndex = 19;
            // btnOK
            this.btnOK.Location = new Point(332, 326);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(413, 326);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // label7
            this.label7.BorderStyle = BorderStyle.FixedSingle;
            this.label7.Location = new Point(12, 322);
            this.label7.Name = "label7";
            this.label7.Size = new Size(476, 1);
            this.label7.TabIndex = 16;
            // btnRemove
            this.btnRemove.Location = new Point(413, 194);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 15;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // btnAdd
            this.btnAdd.Location = new Point(413, 165);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // tbAttrOption
            this.tbAttrOption.Location = new Point(159, 167);
            this.tbAttrOption.Name = "tbAttrOption";
            this.tbAttrOption.Size = new Size(248, 20);
            this.tbAttrOption.TabIndex = 13;
            // lbOptions
            this.lbOptions.FormattingEnabled = true;
            this.lbOptions.Location = new Point(159, 193);
            this.lbOptions.Name = "lbOptions";
            this.lbOptions.Size = new Size(248, 69);
            this.lbOptions.TabIndex = 12;
            // label6
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 178);
            this.label6.Name = "label6";
            this.label6.Size = new Size(83, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Options";
            // cbAllowEdit
            this.cbAllowEdit.AutoSize = true;
            this.cbAllowEdit.Location = new Point(159, 147);
            this.cbAllowEdit.Name = "cbAllowEdit";
            this.cbAllowEdit.Size = new Size(15, 14);
            this.cbAllowEdit.TabIndex = 10;
            this.cbAllowEdit.UseVisualStyleBackColor = true;
            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 148);
            this.label5.Name = "label5";
            this.label5.Size = new Size(64, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Editable";
            // cmbAttrType
            this.cmbAttrType.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbAttrType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbAttrType.FormattingEnabled = true;
            this.cmbAttrType.Location = new Point(159, 120);
            this.cmbAttrType.Name = "cmbAttrType";
            this.cmbAttrType.Size = new Size(329, 21);
            this.cmbAttrType.TabIndex = 8;
            // label4
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 123);
            this.label4.Name = "label4";
            this.label4.Size = new Size(69, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Type";
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 70);
            this.label3.Name = "label3";
            this.label3.Size = new Size(89, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Help Text";
            // tbAttrHelpText
            this.tbAttrHelpText.Location = new Point(159, 67);
            this.tbAttrHelpText.Multiline = true;
            this.tbAttrHelpText.Name = "tbAttrHelpText";
            this.tbAttrHelpText.Size = new Size(329, 47);
            this.tbAttrHelpText.TabIndex = 5;
            // tbAttrDisplay
            this.tbAttrDisplay.Location = new Point(159, 41);
            this.tbAttrDisplay.Name = "tbAttrDisplay";
            this.tbAttrDisplay.Size = new Size(329, 20);
            this.tbAttrDisplay.TabIndex = 4;
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new Size(110, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Display Name";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(101, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "LDAP Attribute";
            // err
            this.err.ContainerControl = this;
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new Point(12, 298);
            this.label8.Name = "label8";
            this.label8.Size = new Size(85, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "Position";
            // nudPosition
            this.nudPosition.Location = new Point(159, 296);
            this.nudPosition.Name = "nudPosition";
            this.nudPosition.Size = new Size(328, 20);
            this.nudPosition.TabIndex = 21;
            // FormConfigAttribute
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(513, 356);
            this.Controls.Add((Control)this.nudPosition);
            this.Controls.Add((Control)this.label8);
            this.Controls.Add((Control)this.cmbLdapAttribute);
            this.Controls.Add((Control)this.btnOK);
            this.Controls.Add((Control)this.btnCancel);
            this.Controls.Add((Control)this.label7);
            this.Controls.Add((Control)this.btnRemove);
            this.Controls.Add((Control)this.btnAdd);
            this.Controls.Add((Control)this.tbAttrOption);
            this.Controls.Add((Control)this.lbOptions);
            this.Controls.Add((Control)this.label6);
            this.Controls.Add((Control)this.cbAllowEdit);
            this.Controls.Add((Control)this.label5);
            this.Controls.Add((Control)this.cmbAttrType);
            this.Controls.Add((Control)this.label4);
            this.Controls.Add((Control)this.label3);
            this.Controls.Add((Control)this.tbAttrHelpText);
            this.Controls.Add((Control)this.tbAttrDisplay);
            this.Controls.Add((Control)this.label2);
            this.Controls.Add((Control)this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfigAttribute";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Profile Attribute";
            ((ISupportInitialize)this.err).EndInit();
            ((ISupportInitialize)this.nudPosition).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
