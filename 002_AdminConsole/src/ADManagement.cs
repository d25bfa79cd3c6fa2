/*
 * Edits a help desk settings object (HDMgr) through a grid of help desk and member pairs and a
 * panel of feature check boxes. SetToUI loads an HDMgr by resolving its stored identifiers through
 * FormMain.adminClient and filling the grid. GetFromUI does the reverse: it resolves each row's
 * names and reads the boxes back into a new HDMgr. The Add button and the grid's edit and delete
 * columns change rows through FormNewHelpDesk dialogs. The public ChangesOccure flag records those
 * changes and changes to the wired boxes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ValriRix;
using GeneralLib;
using SelfServiceComman;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ServiceModel.Description;

namespace AdminConsole
{
    public class UCHelpDesk : System.Windows.Forms.UserControl, SelfServiceComman.CommonUInterfaceMethod<SelfServiceComman.HDMgr>
    {
        /// <summary>
        /// Set to true after any row add, edit or delete, and on CheckedChanged of the boxes wired
        /// to the handlers below. Nothing in this class sets it back to false, so any reset is up
        /// to the owner.
        /// </summary>
        public bool ChangesOccure = false;

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintHeaderLabel(sender, e);
        }

        public UCHelpDesk()
        {
            InitializeComponent();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FormNewHelpDesk frm = new FormNewHelpDesk();
            frm.ShowInTaskbar = false;
            // Each key/value pair the dialog returns becomes its own row, with the key under
            // HelpDesk and the value under ManageObject. The two leading nulls fill the image
            // columns. A cancelled dialog adds nothing.
            if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, frm))
            {
                ChangesOccure = true;
                foreach (var i in frm.GetFromUI())
                    dgvHelpDesk.Rows.Add(null, null, i.Key, i.Value);
            }
        }

        private void dgvHelpDesk_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            Dictionary<string, string> helpdeskRoles;

            // A column index of -1 is the row header and a row index below 0 is the column header
            // row, so clicks there are ignored.
            if (e.ColumnIndex == -1 || e.RowIndex < 0)
                return;

            // Column 0 is the Edit image column and column 1 the Delete column, following the
            // designer's column order.
            if (e.ColumnIndex == 0)
            {
                helpdeskRoles = new Dictionary<string, string>();
                // The row's HelpDesk text becomes the key and its ManageObject text the value, so
                // the dialog opens prefilled with this one pair.
                helpdeskRoles[dgvHelpDesk.Rows[e.RowIndex].Cells[2].Value.ToString()] = dgvHelpDesk.Rows[e.RowIndex].Cells[3].Value.ToString();
                FormNewHelpDesk frm = new FormNewHelpDesk();
                frm.ShowInTaskbar = false;
                frm.SetToUI(helpdeskRoles);

                if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, frm))
                {
                    helpdeskRoles = frm.GetFromUI();
                    // Every returned pair is written into the same row. If the dialog returns two
                    // pairs, the row ends with whichever is enumerated last.
                    foreach (var i in helpdeskRoles)
                    {
                        dgvHelpDesk.Rows[e.RowIndex].Cells[2].Value = i.Key;
                        dgvHelpDesk.Rows[e.RowIndex].Cells[3].Value = i.Value;
                    }
                    ChangesOccure = true;
                }
            }
            else if (e.ColumnIndex == 1)
            {
                // Only OK removes the row; Cancel leaves both the grid and the flag unchanged.
                if (System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show(ValriRix.Translator.GetMessageString("ASNResource",Constants.deleteOnRow), SelfServiceComman.SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question))
                {
                    dgvHelpDesk.Rows.RemoveAt(e.RowIndex);
                    ChangesOccure = true;
                }
            }
        }

        public SelfServiceComman.HDMgr GetFromUI()
        {
            SelfServiceComman.HDMgr tempHD = new SelfServiceComman.HDMgr();
            tempHD.ShowFinLogOnName = cbFindLogonName.Checked;
            tempHD.allowDirectMembersToAccessHD = cbAllowDirectMembrsToHDF.Checked;
            tempHD.ShowReset = cbReset.Checked;
            // Maps a joined string of help desk identifiers to a joined string of member
            // identifiers, and is stored as helpdeskRolesDic.
            Dictionary<string, string> temp=new Dictionary<string,string>();
            foreach (DataGridViewRow item in dgvHelpDesk.Rows)
            {
                Dictionary<string, string> helpdeskGuids;
                // Both cells hold ';'-separated names. The service call resolves the ManageObject
                // names (cell 3) into its returned dictionary and the HelpDesk names (cell 2) into
                // helpdeskGuids, using the current domain scope. The returned values are then
                // joined with LDAPAttributeValueSEPARATOR.
                string members = string.Join(ASNParameterManagement.ParameterCommons.ParameterManipulationCommon.LDAPAttributeValueSEPARATOR,
                    FormMain.adminClient.GetObjectGuidFromDnForHD(
                    item.Cells[3].Value.ToString().Split(';').ToList(),
                    item.Cells[2].Value.ToString().Split(';').ToList(),
                    out helpdeskGuids,
                    FormBase.CurrentDomainScope).Values.ToList());
                string helpdesks = string.Join(ASNParameterManagement.ParameterCommons.ParameterManipulationCommon.LDAPAttributeValueSEPARATOR, helpdeskGuids.Values.ToList());
                // Rows whose help desks resolve to the same joined string share one key, so their
                // member lists are concatenated rather than overwritten. For example, rows A then
                // B for the same help desk give B's list, the separator, then A's list.
                if (temp.Keys.Contains(helpdesks))
                    members = string.Format("{0}" + ASNParameterManagement.ParameterCommons.ParameterManipulationCommon.LDAPAttributeValueSEPARATOR + "{1}", members, temp[helpdesks]);
                temp[helpdesks] = members;

            }
            tempHD.ShowChangePassword = cbChangePassword.Checked;
            tempHD.ShowProfileUpdation = cbProfileUpdation.Checked;
            tempHD.ShowUnlock = cbUnlock.Checked;
            // cbVerify and cbAllowDirectMembersToHDR start hidden in the designer. Unless cbVerify
            // is made visible, these two fields keep whatever the new HDMgr was constructed with.
            if (cbVerify.Visible)
            {
                tempHD.isVerifyNeed = cbVerify.Checked;
                tempHD.allowDirectMembersToHDRequest = cbAllowDirectMembersToHDR.Checked;
            }
            tempHD.allowAllChildToHDRequest = cbAllowDirectObjectsToHDR.Checked;
            tempHD.ShowCheckRequestStatus = cbCheckStatus.Checked;
            tempHD.ShowMyRequest = cbMyRequest.Checked;
            tempHD.helpdeskRolesDic = temp;
            return tempHD;

        }

        public void SetToUI(SelfServiceComman.HDMgr  tempHD)
        {
            cbMyRequest.Checked = tempHD.ShowMyRequest;
            // Existing rows are cleared first, so loading replaces the grid contents instead of
            // appending to them.
            dgvHelpDesk.Rows.Clear();
            foreach (KeyValuePair<string, string> item in tempHD.helpdeskRolesDic)
            {
                Dictionary<string, string> helpdeskNames;
                // Each dictionary entry becomes one row. Its key is split on ';' as help desk
                // identifiers and its value as member identifiers, both are resolved through
                // FormMain.adminClient, and the results are joined with
                // LDAPAttributeValueSEPARATOR for display.
                string member = string.Join(ASNParameterManagement.ParameterCommons.ParameterManipulationCommon.LDAPAttributeValueSEPARATOR,
                    FormMain.adminClient.GetDNFromObjectGuidForHD(
                    item.Value.Split(';').ToList(),
                    item.Key.Split(';').ToList(),
                    out helpdeskNames,
                    FormBase.CurrentDomainScope).Values.ToList());
                string roles = string.Join(ASNParameterManagement.ParameterCommons.ParameterManipulationCommon.LDAPAttributeValueSEPARATOR, helpdeskNames.Values.ToList());
                dgvHelpDesk.Rows.Add(null, null, roles, member);
            }

            // These boxes are set here even while hidden, but GetFromUI reads them back only when
            // cbVerify is visible.
            cbVerify.Checked = tempHD.isVerifyNeed;
            cbFindLogonName.Checked = tempHD.ShowFinLogOnName;
            cbProfileUpdation.Checked = tempHD.ShowProfileUpdation;
            cbUnlock.Checked = tempHD.ShowUnlock;
            cbCheckStatus.Checked = tempHD.ShowCheckRequestStatus;
            cbAllowDirectMembrsToHDF.Checked = tempHD.allowDirectMembersToAccessHD;
            cbReset.Checked = tempHD.ShowReset;
            cbAllowDirectMembersToHDR.Checked = tempHD.allowDirectMembersToHDRequest;
            cbAllowDirectObjectsToHDR.Checked = tempHD.allowAllChildToHDRequest;
            cbChangePassword.Checked = tempHD.ShowChangePassword;
            return;
        }

        /// <summary>
        /// No checks are made; callers always get true.
        /// </summary>
        public bool UIValidation()
        {
            return true;
        }

        /// <summary>
        /// Reads the live check box, so it reflects unsaved edits rather than the last loaded
        /// HDMgr.
        /// </summary>
        public bool FindLogonName
        {
            get
            {
                return cbFindLogonName.Checked;
            }
        }

        /// <summary>
        /// Also wired to cbProfileUpdation, cbMyRequest, cbFindLogonName, cbChangePassword and
        /// cbUnlock in InitializeComponent, so it marks a change for all six boxes.
        /// </summary>
        private void cbReset_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
        }

        private void cbAllowDirectMembrsToHDF_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
        }

        private void cbAllowDirectObjectsToHDR_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
        }

        private void cbCheckStatus_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Edit = new System.Windows.Forms.DataGridViewImageColumn();
            this.Delete = new System.Windows.Forms.DataGridViewImageColumn();
            this.HelpDesk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ManageObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbAllowDirectMembrsToHDF = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbVerify = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbProfileUpdation = new System.Windows.Forms.CheckBox();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.cbMyRequest = new System.Windows.Forms.CheckBox();
            this.cbFindLogonName = new System.Windows.Forms.CheckBox();
            this.cbChangePassword = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.cbUnlock = new System.Windows.Forms.CheckBox();
            this.cbAllowDirectMembersToHDR = new System.Windows.Forms.CheckBox();
            this.cbReset = new System.Windows.Forms.CheckBox();
            this.cbCheckStatus = new System.Windows.Forms.CheckBox();
            this.cbAllowDirectObjectsToHDR = new System.Windows.Forms.CheckBox();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.dgvHelpDesk = new System.Windows.Forms.DataGridView();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.tblMain.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHelpDesk)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // Edit
            // 
            this.Edit.HeaderText = "";
            this.Edit.Image = global::AdminConsole.Properties.Resources.edit;
            this.Edit.Name = "Edit";
            this.Edit.Width = 50;
            // 
            // Delete
            // 
            this.Delete.HeaderText = "";
            this.Delete.Image = global::AdminConsole.Properties.Resources.Delete;
            this.Delete.Name = "Delete";
            this.Delete.Width = 50;
            // 
            // HelpDesk
            // 
            this.HelpDesk.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.HelpDesk.HeaderText = "HelpDesk";
            this.HelpDesk.Name = "HelpDesk";
            this.HelpDesk.Width = 77;
            // 
            // ManageObject
            // 
            this.ManageObject.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ManageObject.HeaderText = "ManageObject";
            this.ManageObject.Name = "ManageObject";
            this.ManageObject.Width = 95;
            // 
            // cbAllowDirectMembrsToHDF
            // 
            this.cbAllowDirectMembrsToHDF.AutoSize = true;
            this.cbAllowDirectMembrsToHDF.Checked = true;
            this.cbAllowDirectMembrsToHDF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowDirectMembrsToHDF.Location = new System.Drawing.Point(391, 105);
            this.cbAllowDirectMembrsToHDF.Name = "cbAllowDirectMembrsToHDF";
            this.cbAllowDirectMembrsToHDF.Size = new System.Drawing.Size(402, 17);
            this.cbAllowDirectMembrsToHDF.TabIndex = 9;
            this.cbAllowDirectMembrsToHDF.Text = "AllowDirectMembersToAccessHelpDeskFeatures";
            this.cbAllowDirectMembrsToHDF.UseVisualStyleBackColor = true;
            this.cbAllowDirectMembrsToHDF.CheckedChanged += new System.EventHandler(this.cbAllowDirectMembrsToHDF_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(370, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 14);
            this.label2.TabIndex = 11;
            this.label2.Text = "FeatureFlags";
            // 
            // cbVerify
            // 
            this.cbVerify.AutoSize = true;
            this.cbVerify.Location = new System.Drawing.Point(391, 137);
            this.cbVerify.Name = "cbVerify";
            this.cbVerify.Size = new System.Drawing.Size(200, 17);
            this.cbVerify.TabIndex = 6;
            this.cbVerify.Text = "AllowUserVerificationBeforeOperation";
            this.cbVerify.UseVisualStyleBackColor = true;
            this.cbVerify.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(370, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 14);
            this.label1.TabIndex = 10;
            this.label1.Text = "AdditionalFeatureFlags";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(214, 14);
            this.label3.TabIndex = 12;
            this.label3.Text = "AdminMemberNameAndObjectToManage";
            // 
            // cbProfileUpdation
            // 
            this.cbProfileUpdation.AutoSize = true;
            this.cbProfileUpdation.Checked = true;
            this.cbProfileUpdation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbProfileUpdation.Location = new System.Drawing.Point(24, 137);
            this.cbProfileUpdation.Name = "cbProfileUpdation";
            this.cbProfileUpdation.Size = new System.Drawing.Size(177, 17);
            this.cbProfileUpdation.TabIndex = 18;
            this.cbProfileUpdation.Text = "AllowProfileUpdationByUser";
            this.cbProfileUpdation.UseVisualStyleBackColor = true;
            this.cbProfileUpdation.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Image = global::AdminConsole.Properties.Resources.edit;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Width = 50;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.HeaderText = "";
            this.dataGridViewImageColumn2.Image = global::AdminConsole.Properties.Resources.Delete;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Width = 50;
            // 
            // cbMyRequest
            // 
            this.cbMyRequest.AutoSize = true;
            this.cbMyRequest.Checked = true;
            this.cbMyRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMyRequest.Location = new System.Drawing.Point(24, 207);
            this.cbMyRequest.Name = "cbMyRequest";
            this.cbMyRequest.Size = new System.Drawing.Size(142, 17);
            this.cbMyRequest.TabIndex = 17;
            this.cbMyRequest.Text = "AllowUserMyRequest";
            this.cbMyRequest.UseVisualStyleBackColor = true;
            this.cbMyRequest.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // cbFindLogonName
            // 
            this.cbFindLogonName.AutoSize = true;
            this.cbFindLogonName.Checked = true;
            this.cbFindLogonName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFindLogonName.Location = new System.Drawing.Point(24, 105);
            this.cbFindLogonName.Name = "cbFindLogonName";
            this.cbFindLogonName.Size = new System.Drawing.Size(173, 17);
            this.cbFindLogonName.TabIndex = 16;
            this.cbFindLogonName.Text = "AllowIdentifyingUsernameByS";
            this.cbFindLogonName.UseVisualStyleBackColor = true;
            this.cbFindLogonName.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // cbChangePassword
            // 
            this.cbChangePassword.AutoSize = true;
            this.cbChangePassword.Checked = true;
            this.cbChangePassword.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbChangePassword.Location = new System.Drawing.Point(24, 171);
            this.cbChangePassword.Name = "cbChangePassword";
            this.cbChangePassword.Size = new System.Drawing.Size(180, 17);
            this.cbChangePassword.TabIndex = 15;
            this.cbChangePassword.Text = "AllowUserToChangePassword";
            this.cbChangePassword.UseVisualStyleBackColor = true;
            this.cbChangePassword.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(0, 3);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cbUnlock
            // 
            this.cbUnlock.AutoSize = true;
            this.cbUnlock.Checked = true;
            this.cbUnlock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUnlock.Location = new System.Drawing.Point(24, 71);
            this.cbUnlock.Name = "cbUnlock";
            this.cbUnlock.Size = new System.Drawing.Size(189, 17);
            this.cbUnlock.TabIndex = 14;
            this.cbUnlock.Text = "AllowUserToUnlockOwnAccount";
            this.cbUnlock.UseVisualStyleBackColor = true;
            this.cbUnlock.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // cbAllowDirectMembersToHDR
            // 
            this.cbAllowDirectMembersToHDR.AutoSize = true;
            this.cbAllowDirectMembersToHDR.Location = new System.Drawing.Point(391, 171);
            this.cbAllowDirectMembersToHDR.Name = "cbAllowDirectMembersToHDR";
            this.cbAllowDirectMembersToHDR.Size = new System.Drawing.Size(420, 17);
            this.cbAllowDirectMembersToHDR.TabIndex = 8;
            this.cbAllowDirectMembersToHDR.Text = "AllowDirectMembersManageObjectsToCreateHelpDeskRequest";
            this.cbAllowDirectMembersToHDR.UseVisualStyleBackColor = true;
            this.cbAllowDirectMembersToHDR.Visible = false;
            // 
            // cbReset
            // 
            this.cbReset.AutoSize = true;
            this.cbReset.Checked = true;
            this.cbReset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbReset.Location = new System.Drawing.Point(24, 37);
            this.cbReset.Name = "cbReset";
            this.cbReset.Size = new System.Drawing.Size(189, 17);
            this.cbReset.TabIndex = 13;
            this.cbReset.Text = "AllowUserToResetOwnPassword";
            this.cbReset.UseVisualStyleBackColor = true;
            this.cbReset.CheckedChanged += new System.EventHandler(this.cbReset_CheckedChanged);
            // 
            // cbCheckStatus
            // 
            this.cbCheckStatus.AutoSize = true;
            this.cbCheckStatus.Location = new System.Drawing.Point(24, 238);
            this.cbCheckStatus.Name = "cbCheckStatus";
            this.cbCheckStatus.Size = new System.Drawing.Size(195, 17);
            this.cbCheckStatus.TabIndex = 19;
            this.cbCheckStatus.Text = "DisplayMainPageAfterOperationLog";
            this.cbCheckStatus.UseVisualStyleBackColor = true;
            this.cbCheckStatus.CheckedChanged += new System.EventHandler(this.cbCheckStatus_CheckedChanged);
            // 
            // cbAllowDirectObjectsToHDR
            // 
            this.cbAllowDirectObjectsToHDR.AutoSize = true;
            this.cbAllowDirectObjectsToHDR.Checked = true;
            this.cbAllowDirectObjectsToHDR.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowDirectObjectsToHDR.Location = new System.Drawing.Point(391, 37);
            this.cbAllowDirectObjectsToHDR.Name = "cbAllowDirectObjectsToHDR";
            this.cbAllowDirectObjectsToHDR.Size = new System.Drawing.Size(375, 17);
            this.cbAllowDirectObjectsToHDR.TabIndex = 7;
            this.cbAllowDirectObjectsToHDR.Text = "AllowDirectManageObjectsUsersValidUPNToRequestHelpDesk";
            this.cbAllowDirectObjectsToHDR.UseVisualStyleBackColor = true;
            this.cbAllowDirectObjectsToHDR.CheckedChanged += new System.EventHandler(this.cbAllowDirectObjectsToHDR_CheckedChanged);
            // 
            // tblMain
            // 
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.pnlContainer, 0, 1);
            this.tblMain.Controls.Add(this.btnAdd, 0, 0);
            this.tblMain.Controls.Add(this.pnlFooter, 0, 2);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 3;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 305F));
            this.tblMain.Size = new System.Drawing.Size(824, 419);
            this.tblMain.TabIndex = 0;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.dgvHelpDesk);
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(0, 30);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(824, 128);
            this.pnlContainer.TabIndex = 1;
            // 
            // dgvHelpDesk
            // 
            this.dgvHelpDesk.AllowUserToAddRows = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvHelpDesk.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvHelpDesk.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHelpDesk.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Edit,
            this.Delete,
            this.HelpDesk,
            this.ManageObject});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvHelpDesk.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvHelpDesk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHelpDesk.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvHelpDesk.Location = new System.Drawing.Point(0, 0);
            this.dgvHelpDesk.Margin = new System.Windows.Forms.Padding(0);
            this.dgvHelpDesk.Name = "dgvHelpDesk";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvHelpDesk.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvHelpDesk.RowHeadersVisible = false;
            this.dgvHelpDesk.Size = new System.Drawing.Size(824, 128);
            this.dgvHelpDesk.TabIndex = 0;
            this.dgvHelpDesk.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvHelpDesk_CellClick);
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.cbMyRequest);
            this.pnlFooter.Controls.Add(this.cbReset);
            this.pnlFooter.Controls.Add(this.label1);
            this.pnlFooter.Controls.Add(this.cbVerify);
            this.pnlFooter.Controls.Add(this.label2);
            this.pnlFooter.Controls.Add(this.cbAllowDirectMembrsToHDF);
            this.pnlFooter.Controls.Add(this.cbCheckStatus);
            this.pnlFooter.Controls.Add(this.cbAllowDirectMembersToHDR);
            this.pnlFooter.Controls.Add(this.cbUnlock);
            this.pnlFooter.Controls.Add(this.label3);
            this.pnlFooter.Controls.Add(this.cbAllowDirectObjectsToHDR);
            this.pnlFooter.Controls.Add(this.cbFindLogonName);
            this.pnlFooter.Controls.Add(this.cbProfileUpdation);
            this.pnlFooter.Controls.Add(this.cbChangePassword);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(0, 158);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(824, 305);
            this.pnlFooter.TabIndex = 2;
            // 
            // UCHelpDesk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tblMain);
            this.Name = "UCHelpDesk";
            this.Size = new System.Drawing.Size(824, 419);
            this.tblMain.ResumeLayout(false);
            this.pnlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHelpDesk)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stays null unless designer-managed components are added; Dispose checks for that before
        /// disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel pnlContainer;
        /// <summary>
        /// Code reads cells by position, so the Edit, Delete, HelpDesk, ManageObject column order
        /// set in InitializeComponent must stay as it is.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvHelpDesk;
        private System.Windows.Forms.Button btnAdd;
        /// <summary>
        /// Hidden by default and given no CheckedChanged handler, so toggling it does not set
        /// ChangesOccure.
        /// </summary>
        private System.Windows.Forms.CheckBox cbVerify;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.CheckBox cbAllowDirectMembrsToHDF;
        /// <summary>
        /// Like cbVerify, hidden by default with no CheckedChanged handler; GetFromUI reads it only
        /// when cbVerify is visible.
        /// </summary>
        private System.Windows.Forms.CheckBox cbAllowDirectMembersToHDR;
        private System.Windows.Forms.CheckBox cbAllowDirectObjectsToHDR;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbProfileUpdation;
        private System.Windows.Forms.CheckBox cbMyRequest;
        private System.Windows.Forms.CheckBox cbFindLogonName;
        private System.Windows.Forms.CheckBox cbChangePassword;
        private System.Windows.Forms.CheckBox cbUnlock;
        private System.Windows.Forms.CheckBox cbReset;
        private System.Windows.Forms.CheckBox cbCheckStatus;
        private System.Windows.Forms.DataGridViewImageColumn Edit;
        private System.Windows.Forms.DataGridViewImageColumn Delete;
        private System.Windows.Forms.DataGridViewTextBoxColumn HelpDesk;
        private System.Windows.Forms.DataGridViewTextBoxColumn ManageObject;

    }
}
