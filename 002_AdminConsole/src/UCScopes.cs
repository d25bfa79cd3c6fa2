/*
 * Displays one managed scope as a row of labels and lets the user edit or delete it, check its
 * connection status and manage its administrators. The labels filled by SetToUI are the scope each
 * action works on: edit and delete look up lblManagedScope.Text in the domain settings loaded
 * through FormMain.adminClient. Delete and status check run on background workers while the shared
 * modal formProgress is shown. The worker threads read and write controls only through Invoke, and
 * each completed handler closes the progress form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelfServiceComman;
using System.ComponentModel;
using ValriRix;
using GeneralLib;
using WelleTor;
using AdminConsole.Properties;

namespace AdminConsole
{
    public class UCScopes : FormBase
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button btnCheckStatus;
        private System.Windows.Forms.Label lblDomainController;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblManagedScope;
        private System.Windows.Forms.Label lblDomainName;
        private System.Windows.Forms.PictureBox pbxDelete;
        private System.Windows.Forms.PictureBox pbxEdit;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblStatus;
        private System.ComponentModel.BackgroundWorker bgwDelete;
        private System.ComponentModel.BackgroundWorker bgwConnectionTest;
        private System.Windows.Forms.TableLayoutPanel tlpAdmins;
        private System.Windows.Forms.LinkLabel lnlblAdmins;
        private System.Windows.Forms.ListView lvAdmins;
        private System.Windows.Forms.Label lblScopeName;
        /// <summary>
        /// Shared by both workers: each click creates a new one before starting its worker, and
        /// that worker's completed handler closes it.
        /// </summary>
        private FormProgress formProgress;
        #endregion

        #region Constructors
        public UCScopes()
        {
            fontMode = FontMode.NoResize;
            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The components container owns toolTip1, so disposing it releases the tooltip.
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bgwDelete = new System.ComponentModel.BackgroundWorker();
            this.bgwConnectionTest = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDomainController = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblManagedScope = new System.Windows.Forms.Label();
            this.lblDomainName = new System.Windows.Forms.Label();
            this.pbxEdit = new System.Windows.Forms.PictureBox();
            this.pbxDelete = new System.Windows.Forms.PictureBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.btnCheckStatus = new System.Windows.Forms.Button();
            this.tlpAdmins = new System.Windows.Forms.TableLayoutPanel();
            this.lnlblAdmins = new System.Windows.Forms.LinkLabel();
            this.lvAdmins = new System.Windows.Forms.ListView();
            this.lblScopeName = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDelete)).BeginInit();
            this.panel8.SuspendLayout();
            this.tlpAdmins.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // bgwDelete
            // 
            this.bgwDelete.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDelete_DoWork);
            this.bgwDelete.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDelete_RunWorkerCompleted);
            // 
            // bgwConnectionTest
            // 
            this.bgwConnectionTest.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwConnectionTest_DoWork);
            this.bgwConnectionTest.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwConnectionTest_RunWorkerCompleted);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11F));
            this.tableLayoutPanel1.Controls.Add(this.lblStatus, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDomainController, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblUserName, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblManagedScope, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDomainName, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.pbxEdit, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pbxDelete, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpAdmins, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblScopeName, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(897, 114);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(792, 0);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(105, 114);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDomainController
            // 
            this.lblDomainController.AutoSize = true;
            this.lblDomainController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDomainController.Location = new System.Drawing.Point(411, 0);
            this.lblDomainController.Name = "lblDomainController";
            this.lblDomainController.Size = new System.Drawing.Size(101, 114);
            this.lblDomainController.TabIndex = 1;
            this.lblDomainController.Text = "";
            this.lblDomainController.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserName.Location = new System.Drawing.Point(331, 0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(74, 114);
            this.lblUserName.TabIndex = 1;
            this.lblUserName.Text = "";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblManagedScope
            // 
            this.lblManagedScope.AutoSize = true;
            this.lblManagedScope.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblManagedScope.Location = new System.Drawing.Point(251, 0);
            this.lblManagedScope.Name = "lblManagedScope";
            this.lblManagedScope.Size = new System.Drawing.Size(74, 114);
            this.lblManagedScope.TabIndex = 1;
            this.lblManagedScope.Text = "";
            this.lblManagedScope.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDomainName
            // 
            this.lblDomainName.AutoSize = true;
            this.lblDomainName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDomainName.Location = new System.Drawing.Point(91, 0);
            this.lblDomainName.Name = "lblDomainName";
            this.lblDomainName.Size = new System.Drawing.Size(74, 114);
            this.lblDomainName.TabIndex = 0;
            this.lblDomainName.Text = "";
            this.lblDomainName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbxEdit
            // 
            this.pbxEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxEdit.Image = AdminConsole.Properties.Resources.edit;
            this.pbxEdit.Location = new System.Drawing.Point(47, 3);
            this.pbxEdit.Name = "pbxEdit";
            this.pbxEdit.Size = new System.Drawing.Size(38, 108);
            this.pbxEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxEdit.TabIndex = 1;
            this.pbxEdit.TabStop = false;
            this.pbxEdit.Click += new System.EventHandler(this.pbxEdit_Click);
            // 
            // pbxDelete
            // 
            this.pbxDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbxDelete.Image = AdminConsole.Properties.Resources.Delete;
            this.pbxDelete.Location = new System.Drawing.Point(3, 3);
            this.pbxDelete.Name = "pbxDelete";
            this.pbxDelete.Size = new System.Drawing.Size(38, 108);
            this.pbxDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxDelete.TabIndex = 0;
            this.pbxDelete.TabStop = false;
            this.pbxDelete.Click += new System.EventHandler(this.pbxDelete_Click);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.btnCheckStatus);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(697, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(92, 108);
            this.panel8.TabIndex = 7;
            this.panel8.SizeChanged += new System.EventHandler(this.panel8_SizeChanged);
            // 
            // btnCheckStatus
            // 
            this.btnCheckStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckStatus.Location = new System.Drawing.Point(3, 43);
            this.btnCheckStatus.Name = "btnCheckStatus";
            this.btnCheckStatus.Size = new System.Drawing.Size(84, 23);
            this.btnCheckStatus.TabIndex = 0;
            this.btnCheckStatus.Text = "Check Status";
            this.btnCheckStatus.UseVisualStyleBackColor = true;
            this.btnCheckStatus.Click += new System.EventHandler(this.btnCheckStatus_Click);
            // 
            // tlpAdmins
            // 
            this.tlpAdmins.ColumnCount = 1;
            this.tlpAdmins.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAdmins.Controls.Add(this.lnlblAdmins, 0, 0);
            this.tlpAdmins.Controls.Add(this.lvAdmins, 0, 1);
            this.tlpAdmins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAdmins.Location = new System.Drawing.Point(515, 0);
            this.tlpAdmins.Margin = new System.Windows.Forms.Padding(0);
            this.tlpAdmins.Name = "tlpAdmins";
            this.tlpAdmins.RowCount = 2;
            this.tlpAdmins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpAdmins.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAdmins.Size = new System.Drawing.Size(179, 114);
            this.tlpAdmins.TabIndex = 8;
            // 
            // lnlblAdmins
            // 
            this.lnlblAdmins.AutoSize = true;
            this.lnlblAdmins.Location = new System.Drawing.Point(0, 0);
            this.lnlblAdmins.Margin = new System.Windows.Forms.Padding(0);
            this.lnlblAdmins.Name = "lnlblAdmins";
            this.lnlblAdmins.Size = new System.Drawing.Size(97, 13);
            this.lnlblAdmins.TabIndex = 1;
            this.lnlblAdmins.TabStop = true;
            this.lnlblAdmins.Text = "Administrators";
            this.lnlblAdmins.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnlblAdmins_LinkClicked);
            // 
            // lvAdmins
            // 
            this.lvAdmins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAdmins.Enabled = false;
            this.lvAdmins.FullRowSelect = true;
            this.lvAdmins.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvAdmins.Location = new System.Drawing.Point(0, 13);
            this.lvAdmins.Margin = new System.Windows.Forms.Padding(0);
            this.lvAdmins.Name = "lvAdmins";
            this.lvAdmins.Size = new System.Drawing.Size(179, 101);
            this.lvAdmins.TabIndex = 2;
            this.lvAdmins.UseCompatibleStateImageBehavior = false;
            this.lvAdmins.View = System.Windows.Forms.View.List;
            // 
            // lblScopeName
            // 
            this.lblScopeName.AutoSize = true;
            this.lblScopeName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblScopeName.Location = new System.Drawing.Point(171, 0);
            this.lblScopeName.Name = "lblScopeName";
            this.lblScopeName.Size = new System.Drawing.Size(74, 114);
            this.lblScopeName.TabIndex = 9;
            this.lblScopeName.Text = "";
            this.lblScopeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UCScopes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(897, 114);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UCScopes";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDelete)).EndInit();
            this.panel8.ResumeLayout(false);
            this.tlpAdmins.ResumeLayout(false);
            this.tlpAdmins.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        #region Buttons
        private void btnCheckStatus_Click(object sender, EventArgs e)
        {
            formProgress = new FormProgress(string.Format(ASSresx.Connecting_To_0, lblDomainName.Text), false);

            // The worker starts before ShowDialog because ShowDialog blocks until
            // bgwConnectionTest_RunWorkerCompleted closes the form; the modal dialog also keeps
            // this row from being clicked again while the worker is busy.
            bgwConnectionTest.RunWorkerAsync();

            formProgress.ShowDialog();
        }

        private void pbxEdit_Click(object sender, EventArgs e)
        {
            List<ScopeManagement> scopes = DomainSettings.ConvertStringToInstance(FormMain.adminClient.LoadSettings(SSCommanVariables.DomainSettingsFileName)).Scopes;

            int scopeIndex;

            FormNewScopeManagement frmEditScopeManagement;
            string currentScope = lblManagedScope.Text;
            // Matching compares both sides lowercased, so a scope stored as "OU=Sales" matches a
            // label reading "ou=sales"; FindIndex gives -1 when nothing matches.
            scopeIndex = scopes.FindIndex(o => o.Scope.ToLower() == currentScope.ToLower());

            if (scopeIndex >= 0)
            {
                frmEditScopeManagement = new FormNewScopeManagement(string.Format(ASSresx.Edit_Scope_0, currentScope));
            }
            else
            {
                // No matching scope in the saved settings means no edit dialog is shown at all.
                return;
            }

            frmEditScopeManagement.SetToUI(scopes[scopeIndex]);
            frmEditScopeManagement.ShowInTaskbar = false;

            FormBase.ShowChildDialog(this.ParentForm, frmEditScopeManagement);

            // Only an OK result makes the parent, which must be a UCScopeManagement, reload its
            // scope list.
            if(frmEditScopeManagement.DialogResult == DialogResult.OK)
                ((UCScopeManagement)this.ParentForm).LoadScopes();
        }

        private void pbxDelete_Click(object sender, EventArgs e)
        {
            // The scope currently connected to cannot be deleted; the click is ignored without any
            // message.
            if (GlobalVariables.ConnectedScope.Equals(lblManagedScope.Text, StringComparison.InvariantCultureIgnoreCase))
                return;

            FormDialogBox frmDialogBox = new FormDialogBox(ASSresx.This_Wizard_Will_Delete_This_Scope_, SSCommanVariables.ApplicationName);
            frmDialogBox.Icon = AdminConsole.Properties.Resources.apm;
            DialogResult dr;
            dr = frmDialogBox.ShowDialog();

            if (dr != DialogResult.Yes)
                return;

            formProgress = new FormProgress(ASSresx.Deleting_Scope, false);
            // The dialog's complete-delete choice travels as a string and is parsed back to a bool
            // in bgwDelete_DoWork.
            bgwDelete.RunWorkerAsync(frmDialogBox.IsCompleteDelete.ToString());
            formProgress.ShowDialog();
        }
        #endregion
        #region Background worker
        private void bgwDelete_DoWork(object sender, DoWorkEventArgs e)
        {
                    bool isCompleteDelete = bool.Parse(e.Argument.ToString());

                    // DoWork runs off the UI thread, so the label is read through Invoke on the
                    // thread that owns it.
                    string scopeDn = (string)Invoke(new Func<string>(() => lblManagedScope.Text));

                    DomainSettings domainSettings = DomainSettings.ConvertStringToInstance(FormMain.adminClient.LoadSettings(SSCommanVariables.DomainSettingsFileName));

                    ScopeManagement currentScope = domainSettings.Scopes.Find(x => x.Scope.Equals(scopeDn, StringComparison.InvariantCultureIgnoreCase));
                    
                    // If the scope is no longer in the settings, nothing is removed and no reload
                    // or message follows; the completed handler still closes the progress form.
                    if ((object)currentScope == null)
                        return;

                    domainSettings.Scopes.Remove(currentScope);

                    // The settings are saved before anything else is deleted; if the save fails,
                    // the scope itself is left untouched and the lists are not reloaded.
                    if (!FormMain.adminClient.SaveSettings(domainSettings.ConvertInstanceToString(), SSCommanVariables.DomainSettingsFileName))
                        return;

                    // Only a complete delete removes the scope through DeleteScope; otherwise only
                    // its entry in the settings file is removed.
                    if (isCompleteDelete)
                    {
                        FormMain.adminClient.DeleteScope(scopeDn);
                    }

            // Both the grandparent FormMain and the parent UCScopeManagement reload their scope
            // lists before the confirmation is shown.
            Invoke(new MethodInvoker(delegate
                {
                    ((FormMain)this.ParentForm.ParentForm).LoadScopes();

                    ((UCScopeManagement)this.ParentForm).LoadScopes();

                    MessageBox.Show(string.Format(ASSresx.Scope_0_is_deleted_, scopeDn), SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                })
                );
        }

        private void bgwDelete_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
            // An exception thrown in bgwDelete_DoWork reaches this handler as e.Error instead of
            // crashing the worker thread.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void bgwConnectionTest_DoWork(object sender, DoWorkEventArgs e)
        {
            string status = string.Empty;
            string scopeDn = (string)Invoke(new Func<string>(() => lblManagedScope.Text));
            // status is used only when the check reports no connection; on success the label shows
            // the resource text instead.
            bool isConnected = FormMain.adminClient.CheckScopeStatus(scopeDn, out status);

            Invoke(new MethodInvoker(delegate
                    {
                        if (isConnected)
                            lblStatus.Text = ASSresx.Success;
                        else
                            lblStatus.Text = status;
                    })
                );
        }

        private void bgwConnectionTest_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
            // An exception during the check replaces whatever status text was set with the error
            // message.
            if (e.Error != null)
                lblStatus.Text = e.Error.Message;
        }
        #endregion
        private void panel8_SizeChanged(object sender, EventArgs e)
        {
            // Centers the button with integer division: for a 92x108 panel and an 84x23 button
            // this gives (46-42, 54-11) = (4, 43).
            btnCheckStatus.Location = new Point(panel8.Width / 2 - btnCheckStatus.Width / 2, panel8.Height / 2 - btnCheckStatus.Height / 2);
        }

        #region Link Labels
        private void lnlblAdmins_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UCRolemanagement rmUserControl = new UCRolemanagement();
            rmUserControl.ShowInTaskbar = false;
            // The admin list is refreshed only when the role dialog closes with OK, using the
            // admins it returns.
            if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, rmUserControl))
            {
                PopulateAdmins(rmUserControl.GetAdmins());
            }
        }
        #endregion
        #endregion

        #region Other Methods
        /// <summary>
        /// Builds a ScopeInfo from the labels as the reverse of SetToUI, but leaves Admins unset.
        /// </summary>
        private ScopeInfo GetFromUI()
        {
            ScopeInfo scopeInfo = new ScopeInfo();

            scopeInfo.DomainName = lblDomainName.Text;
            scopeInfo.ScopeName = lblScopeName.Text;
            scopeInfo.DomainController = lblDomainController.Text;
            scopeInfo.UserName = lblUserName.Text;
            scopeInfo.ManagedScope = lblManagedScope.Text;

            return scopeInfo;
        }

        public void SetToUI(ScopeInfo scopeInfo)
        {
            lblDomainName.Text = scopeInfo.DomainName;
            lblScopeName.Text = scopeInfo.ScopeName;
            lblDomainController.Text = scopeInfo.DomainController;
            lblUserName.Text = scopeInfo.UserName;
            lblManagedScope.Text = scopeInfo.ManagedScope;

            // The administrators link works only on the row whose scope matches
            // FormBase.CurrentDomainScope, ignoring case.
            lnlblAdmins.Enabled = FormBase.CurrentDomainScope.Equals(scopeInfo.ManagedScope, StringComparison.InvariantCultureIgnoreCase);

            PopulateAdmins(scopeInfo.Admins);
        }

        private void PopulateAdmins(List<string> admins)
        {
            // Clearing first stops repeated calls from appending duplicates; a null list leaves
            // the view empty.
            lvAdmins.Items.Clear();

            if (admins != null)
            {
                foreach (string admin in admins)
                {
                    lvAdmins.Items.Add(admin);
                }
            }
        }
        #endregion
    }
}
