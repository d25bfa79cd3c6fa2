/*
 * Lets a help desk operator reset a user's password in two steps: choose a user on pnlUser, then
 * fill in pnlReset. Next, Reset Password and Cancel each start a BackgroundWorker and then show a
 * modal FormProgress. Each worker's DoWork uses Invoke to run ResetInitialize, Reset or Cancel
 * back on the UI thread. The matching completion handler closes the progress form and shows any
 * exception message in lblMessage. The token field links the steps: ResetInitialize sets it, Reset
 * passes it to the server, and a confirmed Cancel sets it back to 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib.DesktopControls;
using ISSManager;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public class UcResetPassword : UcHelpDeskBase
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The designer code never assigns components, so this null check is what keeps
                // disposal from failing.
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCancelReset = new System.Windows.Forms.Button();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectUser = new System.Windows.Forms.Button();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlReset = new System.Windows.Forms.Panel();
            this.cbEnableUser = new System.Windows.Forms.CheckBox();
            this.cbUnlockUser = new System.Windows.Forms.CheckBox();
            this.cbChangePwdNxtLogon = new System.Windows.Forms.CheckBox();
            this.tbVerify = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbPwd = new System.Windows.Forms.TextBox();
            this.cbShowPassword = new System.Windows.Forms.CheckBox();
            this.llblGeneratePassword = new System.Windows.Forms.LinkLabel();
            this.lblResetInfo = new System.Windows.Forms.Label();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.bgwInitialize = new System.ComponentModel.BackgroundWorker();
            this.bgwReset = new System.ComponentModel.BackgroundWorker();
            this.bgwCancel = new System.ComponentModel.BackgroundWorker();
            this.tlpContainer.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.pnlReset.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpContainer
            // 
            this.tlpContainer.ColumnCount = 3;
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 627F));
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.tlpContainer.Controls.Add(this.pnlContent, 1, 2);
            this.tlpContainer.Controls.Add(this.lblResetInfo, 2, 2);
            this.tlpContainer.Controls.Add(this.lblMessage, 1, 1);
            this.tlpContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContainer.Location = new System.Drawing.Point(0, 0);
            this.tlpContainer.Margin = new System.Windows.Forms.Padding(4);
            this.tlpContainer.Name = "tlpContainer";
            this.tlpContainer.RowCount = 4;
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.tlpContainer.Size = new System.Drawing.Size(838, 413);
            this.tlpContainer.TabIndex = 1;
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.pnlUser);
            this.pnlContent.Controls.Add(this.pnlReset);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(31, 51);
            this.pnlContent.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(627, 300);
            this.pnlContent.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(34, 6);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(621, 45);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancelReset
            // 
            this.btnCancelReset.Location = new System.Drawing.Point(377, 245);
            this.btnCancelReset.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancelReset.Name = "btnCancelReset";
            this.btnCancelReset.Size = new System.Drawing.Size(83, 30);
            this.btnCancelReset.TabIndex = 13;
            this.btnCancelReset.Text = "Cancel";
            this.btnCancelReset.UseVisualStyleBackColor = true;
            this.btnCancelReset.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlUser
            // 
            this.pnlUser.Controls.Add(this.btnSelectUser);
            this.pnlUser.Controls.Add(this.btnCancel);
            this.pnlUser.Controls.Add(this.tbUser);
            this.pnlUser.Controls.Add(this.btnNext);
            this.pnlUser.Controls.Add(this.label2);
            this.pnlUser.Location = new System.Drawing.Point(3, 9);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(530, 244);
            this.pnlUser.TabIndex = 0;
            this.pnlUser.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlReset_Paint);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(69, 50);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 19);
            this.label2.TabIndex = 11;
            this.label2.Text = "User Name";
            // 
            // btnSelectUser
            // 
            this.btnSelectUser.Location = new System.Drawing.Point(466, 43);
            this.btnSelectUser.Name = "btnSelectUser";
            this.btnSelectUser.Size = new System.Drawing.Size(36, 30);
            this.btnSelectUser.TabIndex = 16;
            this.btnSelectUser.Text = "...";
            this.btnSelectUser.UseVisualStyleBackColor = true;
            this.btnSelectUser.Click += new System.EventHandler(this.btnSelectUser_Click);
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(176, 47);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(284, 25);
            this.tbUser.TabIndex = 13;
            // 
            // btnNext
            // 
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnNext.Location = new System.Drawing.Point(286, 89);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(83, 30);
            this.btnNext.TabIndex = 12;
            this.btnNext.Text = "Next";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlReset
            // 
            this.pnlReset.Controls.Add(this.llblGeneratePassword);
            this.pnlReset.Controls.Add(this.cbShowPassword);
            this.pnlReset.Controls.Add(this.cbUnlockUser);
            this.pnlReset.Controls.Add(this.tbPwd);
            this.pnlReset.Controls.Add(this.btnBack);
            this.pnlReset.Controls.Add(this.cbEnableUser);
            this.pnlReset.Controls.Add(this.btnCancelReset);
            this.pnlReset.Controls.Add(this.cbChangePwdNxtLogon);
            this.pnlReset.Controls.Add(this.btnReset);
            this.pnlReset.Controls.Add(this.tbVerify);
            this.pnlReset.Controls.Add(this.label3);
            this.pnlReset.Controls.Add(this.label4);
            this.pnlReset.Location = new System.Drawing.Point(3, 15);
            this.pnlReset.Name = "pnlReset";
            this.pnlReset.Size = new System.Drawing.Size(621, 282);
            this.pnlReset.TabIndex = 14;
            this.pnlReset.Visible = false;
            this.pnlReset.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlReset_Paint);
            // 
            // cbEnableUser
            // 
            this.cbEnableUser.AutoEllipsis = true;
            this.cbEnableUser.Location = new System.Drawing.Point(14, 158);
            this.cbEnableUser.Name = "cbEnableUser";
            this.cbEnableUser.Size = new System.Drawing.Size(446, 27);
            this.cbEnableUser.TabIndex = 15;
            this.cbEnableUser.Text = "Enable user at next logon";
            this.cbEnableUser.UseVisualStyleBackColor = true;
            // 
            // cbUnlockUser
            // 
            this.cbUnlockUser.AutoEllipsis = true;
            this.cbUnlockUser.Location = new System.Drawing.Point(14, 191);
            this.cbUnlockUser.Name = "cbUnlockUser";
            this.cbUnlockUser.Size = new System.Drawing.Size(446, 27);
            this.cbUnlockUser.TabIndex = 18;
            this.cbUnlockUser.Text = "Unlock user";
            this.cbUnlockUser.UseVisualStyleBackColor = true;
            // 
            // cbChangePwdNxtLogon
            // 
            this.cbChangePwdNxtLogon.AutoEllipsis = true;
            this.cbChangePwdNxtLogon.Location = new System.Drawing.Point(14, 120);
            this.cbChangePwdNxtLogon.Name = "cbChangePwdNxtLogon";
            this.cbChangePwdNxtLogon.Size = new System.Drawing.Size(446, 27);
            this.cbChangePwdNxtLogon.TabIndex = 14;
            this.cbChangePwdNxtLogon.Text = "User must change password at next logon";
            this.cbChangePwdNxtLogon.UseVisualStyleBackColor = true;
            // 
            // tbVerify
            // 
            this.tbVerify.Location = new System.Drawing.Point(176, 63);
            this.tbVerify.Name = "tbVerify";
            this.tbVerify.PasswordChar = '*';
            this.tbVerify.Size = new System.Drawing.Size(284, 25);
            this.tbVerify.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 66);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 19);
            this.label3.TabIndex = 11;
            this.label3.Text = "Verify Password";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 26);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 19);
            this.label4.TabIndex = 9;
            this.label4.Text = "New Password";
            // 
            // tbPwd
            // 
            this.tbPwd.Location = new System.Drawing.Point(176, 23);
            this.tbPwd.Name = "tbPwd";
            this.tbPwd.PasswordChar = '*';
            this.tbPwd.Size = new System.Drawing.Size(284, 25);
            this.tbPwd.TabIndex = 17;
            // 
            // cbShowPassword
            // 
            this.cbShowPassword.AutoSize = true;
            this.cbShowPassword.Location = new System.Drawing.Point(467, 26);
            this.cbShowPassword.Name = "cbShowPassword";
            this.cbShowPassword.Size = new System.Drawing.Size(123, 23);
            this.cbShowPassword.TabIndex = 19;
            this.cbShowPassword.Text = "Show Password";
            this.cbShowPassword.UseVisualStyleBackColor = true;
            this.cbShowPassword.CheckedChanged += new System.EventHandler(this.cbShowPassword_CheckedChanged);
            // 
            // llblGeneratePassword
            // 
            this.llblGeneratePassword.AutoSize = true;
            this.llblGeneratePassword.Location = new System.Drawing.Point(467, 66);
            this.llblGeneratePassword.Name = "llblGeneratePassword";
            this.llblGeneratePassword.Size = new System.Drawing.Size(127, 19);
            this.llblGeneratePassword.TabIndex = 20;
            this.llblGeneratePassword.TabStop = true;
            this.llblGeneratePassword.Tag = "20";
            this.llblGeneratePassword.Text = "Generate password";
            this.llblGeneratePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblGeneratePassword_LinkClicked);
            // 
            // lblResetInfo
            // 
            this.lblResetInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblResetInfo.Location = new System.Drawing.Point(661, 51);
            this.lblResetInfo.Name = "lblResetInfo";
            this.lblResetInfo.Size = new System.Drawing.Size(174, 300);
            this.lblResetInfo.TabIndex = 1;
            this.lblResetInfo.Text = "Use this helpdesk to help a user change their password or unlock an account.";
            this.lblResetInfo.Visible = false;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(226, 245);
            this.btnReset.Margin = new System.Windows.Forms.Padding(4);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(143, 30);
            this.btnReset.TabIndex = 12;
            this.btnReset.Text = "Reset Password";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(377, 89);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 30);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(139, 245);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(80, 30);
            this.btnBack.TabIndex = 16;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // bgwInitialize
            // 
            this.bgwInitialize.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwInitialize_DoWork);
            this.bgwInitialize.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwInitialize_RunWorkerCompleted);
            // 
            // bgwReset
            // 
            this.bgwReset.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwReset_DoWork);
            this.bgwReset.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwReset_RunWorkerCompleted);
            // 
            // bgwCancel
            // 
            this.bgwCancel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCancel_DoWork);
            this.bgwCancel.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCancel_RunWorkerCompleted);
            // 
            // UcResetPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.Name = "UcResetPassword";
            this.Size = new System.Drawing.Size(838, 413);
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.pnlUser.ResumeLayout(false);
            this.pnlUser.PerformLayout();
            this.pnlReset.ResumeLayout(false);
            this.pnlReset.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
  
        private System.Windows.Forms.TableLayoutPanel tlpContainer;
        private Panel pnlContent;
        private Button btnCancelReset;
        private Panel pnlUser;
        private Panel pnlReset;
        private CheckBox cbEnableUser;
        private CheckBox cbChangePwdNxtLogon;
        private TextBox tbVerify;
        private Label label3;
        private Label label4;
        private TextBox tbUser;
        private Button btnNext;
        private Label label2; 
        private Button btnReset; 
        private Button btnCancel;
        private Button btnBack;
        private Label lblResetInfo;
        private Button btnSelectUser;
        private TextBox tbPwd;
        private Label lblMessage;
        private BackgroundWorker bgwInitialize;
        private BackgroundWorker bgwReset;
        private BackgroundWorker bgwCancel;
        private LinkLabel llblGeneratePassword;
        private CheckBox cbShowPassword;
        private CheckBox cbUnlockUser;
        /// <summary>
        /// Help desk name given to the constructor and passed to HDPasswordResetInit when a reset
        /// session starts.
        /// </summary>
        private string helpDeskName;
        /// <summary>
        /// Request token from HDPasswordResetInit; 0 or less means no active request, and the
        /// cancel paths act only when it is greater than 0.
        /// </summary>
        private int token = 0;
        /// <summary>
        /// Progress dialog for the current background operation; each click creates a new one, and
        /// the matching RunWorkerCompleted handler closes it.
        /// </summary>
        private FormProgress formProgress = null;

        public UcResetPassword(string helpDeskName)
        {
            InitializeComponent();
            this.helpDeskName = helpDeskName;
        }

        /// <summary>
        /// RunWorkerAsync must come before ShowDialog, because ShowDialog blocks this handler until
        /// the completion handler closes the dialog; in the reverse order the worker would not
        /// start until the dialog was closed by hand.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            formProgress = new FormProgress("Retrieving User information...", false);
            bgwInitialize.RunWorkerAsync();
            formProgress.ShowDialog();
        }
 
        /// <summary>
        /// Both Cancel buttons share this handler; when token is 0 the click does nothing, so the
        /// else branch of Cancel is not reached from here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {            
            if (token > 0)
            {
                formProgress = new FormProgress("Please wait while your requesting is cancelled...", false);
                bgwCancel.RunWorkerAsync();
                formProgress.ShowDialog();
            }
        }

        /// <summary>
        /// Only swaps panels back; token and the entered passwords stay as they were.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            pnlReset.Visible = false;            
            lblResetInfo.Visible = false;
            pnlUser.Visible = true;
        }

        /// <summary>
        /// Wired to the Paint event of both pnlUser and pnlReset, so the sender is whichever panel
        /// is repainting.
        /// </summary>
        private void pnlReset_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintTextBoxes(sender as Control, e);
        }

        /// <summary>
        /// Opens a picker limited to User objects; tree expansion goes to ScopeExpand and searches
        /// go to SearchClick, and any text already in tbUser is searched straight away.
        /// </summary>
        private void btnSelectUser_Click(object sender, EventArgs e)
        {
            FormObjectPicker objPickerForm = new FormObjectPicker(new ObjectType[] { ObjectType.User }, false);
            objPickerForm.Scope_Expand = new ValriRix.ExpandEventHandler(ScopeExpand);
            objPickerForm.searchAdObjects = new SearchADObjects(SearchClick);
            objPickerForm.Size = new Size(700, 600);
            objPickerForm.Icon = (this.ParentForm as Form).Icon; 
            if (!String.IsNullOrEmpty(tbUser.Text))
                objPickerForm.SearchFromOutSide(tbUser.Text); 
            if (DialogResult.OK == objPickerForm.ShowDialog())
            {
                string usrName;
                // Only the first selected object is converted to a logon name; the usrName out
                // value is not used.
                tbUser.Text = FormHDClient.hdClient.GetUserLogonName(objPickerForm.SelectedObjects[0], FormBase.CurrentDomainScope, out usrName);
            }
        }

        /// <summary>
        /// With no hdClient, returns an empty table named "RESULT", so the picker gets an empty
        /// result rather than null.
        /// </summary>
        private System.Data.DataTable SearchClick(string scope, string keyWord, GeneralLib.DesktopControls.ObjectType objType)
        {
            if (FormHDClient.hdClient != null)
                return FormHDClient.hdClient.GetADobjProperties(scope, objType, keyWord, FormBase.CurrentDomainScope);
            else
                return new System.Data.DataTable("RESULT");
        }

        private void ScopeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (FormHDClient.hdClient == null)
                return;

            // Clearing first drops the empty placeholder child; each new child gets its own empty
            // placeholder so it shows an expand arrow and runs this handler again when opened.
            e.Node.Nodes.Clear();
            foreach (string str in FormHDClient.hdClient.GetOUAndContainerObjPropertiesFromDN((e.Node).Text, FormBase.CurrentDomainScope))
                e.Node.Nodes.Add(str).Nodes.Add("");
        }

        /// <summary>
        /// Same start-worker-then-block pattern as btnNext_Click, but runs Reset.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            formProgress = new FormProgress("Please wait while password reset in Progress...", false);
            bgwReset.RunWorkerAsync();
            formProgress.ShowDialog();
        }

        private void bgwReset_DoWork(object sender, DoWorkEventArgs e)
        {
            // No work runs off the UI thread: Invoke runs Reset synchronously on the UI thread,
            // and an exception it throws is rethrown here and reaches the completion handler as
            // e.Error.
            this.Invoke(new EventHandler(Reset));
        }

        private void bgwReset_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Validation and server messages are written by Reset itself; this handler adds only
            // exception text.
            formProgress.Close();
            if (e.Error != null)
            {
                lblMessage.Visible = true;
                lblMessage.Text = e.Error.Message;
            }
        }

        private void bgwInitialize_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new EventHandler(ResetInitialize));
        }

        private void bgwInitialize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
            // On failure, returns to the user panel so a partly set-up reset panel is not left
            // showing.
            if (e.Error != null)
            {
                pnlReset.Visible = false;
                lblResetInfo.Visible = false;
                pnlUser.Visible = true;
                lblMessage.Visible = true;
                lblMessage.Text = e.Error.Message;
            }
        }

        private void bgwCancel_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new EventHandler(Cancel));
        }

        /// <summary>
        /// Same close-then-report pattern as the other completion handlers, for Cancel.
        /// </summary>
        private void bgwCancel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {            
            formProgress.Close();            
            if (e.Error != null)
            {
                lblMessage.Visible = true;
                lblMessage.Text = e.Error.Message;
            }
        }


        /// <summary>
        /// Method for loading the Autocomplete content of the controls.
        /// </summary>
        private void SetAutoCompletion()
        {
            List<Control> cntrlsList = new List<System.Windows.Forms.Control>();
            cntrlsList.Add(tbUser);
            
            // Parsing the enum member's own name and calling ToString gives back that same name,
            // "HelpDesk", which together with this control's Name keys the stored suggestions.
            Dictionary<string, List<string>> strContentDic = SelfServiceComman.AutoCompletionContent.GetControlContent(Enum.Parse(typeof(SelfServiceComman.AutoContentApllication), SelfServiceComman.AutoContentApllication.HelpDesk.ToString()).ToString(), this.Name);
            foreach (Control cntrl in cntrlsList)
            {
                // A control gets a SuggestAppend custom source only if the stored content has an
                // entry under its Name; otherwise its autocomplete settings stay unchanged.
                if (strContentDic.ContainsKey(cntrl.Name))
                {
                    TextBox tb = cntrl as TextBox;
                    tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    AutoCompleteStringCollection oReportsCollection = new AutoCompleteStringCollection();
                    oReportsCollection.AddRange(strContentDic[cntrl.Name].ToArray());
                    tb.AutoCompleteCustomSource = oReportsCollection;
                }                
            }
        }

        /// <summary>
        /// Method used for getting the autoComplete control content that is to be saved.
        /// </summary>
        private Dictionary<string, string> GetAutoCompletionControlContent()
        {         
            //Getting the list controls which has the Autofill content.
            Dictionary<string, string> strDic = new Dictionary<string, string>();
            List<Control> cntrlList = new List<System.Windows.Forms.Control>();
            cntrlList.Add(tbUser);
            foreach (Control cntrl in cntrlList)
            {
                // Empty text is skipped, so an empty tbUser produces an empty dictionary.
                if (!string.IsNullOrEmpty(cntrl.Text))
                {
                    strDic[cntrl.Name] = cntrl.Text;
                }
            }
            return strDic;
        }


        private void Cancel(object e, System.EventArgs o)
        {
            if (token > 0)
            {
                // Because of the short-circuit, UpdateToken is called only after the user
                // confirms, and the UI is reset and token cleared only if UpdateToken returns
                // true.
                if (DialogResult.OK == MessageBox.Show("Do you want to cancel the current request?", SSCommanVariables.ApplicationName,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) &&
                    FormHDClient.hdClient.UpdateToken(token, SelfServiceComman.SSStatus.Cancelled, SelfServiceComman.ClientInterface.HelpDesk, "",
                    DateTime.Now, System.Environment.MachineName, FormHDClient.LoggedInHelpDesk, string.Empty) == true)
                {
                    pnlReset.Visible = false;
                    pnlUser.Visible = true;
                    lblResetInfo.Visible = false;
                    tbUser.Text = "";
                    token = 0;
                    (this.ParentForm as FormHDClient).SetHeader("Reset Password");
                }
            }
            else
            {
                // With no active token there is nothing to cancel on the server, so only the
                // entered user name is cleared.
                tbUser.Text = "";
            }
        }

        private void ResetInitialize(object e, System.EventArgs o)
        {
            string message = string.Empty, info = string.Empty;
            int pwdOpt = 0;
            ISSManager.ICommonClient client;
            SSPasswordResetSettings settings;

            // Returning here throws no exception, so bgwInitialize_RunWorkerCompleted only closes
            // the progress form and pnlUser stays showing.
            if (tbUser.Text == string.Empty)
            {
                lblMessage.Text = "Please specify a user.";
                return;
            }

            // get the settings
            token = FormHDClient.hdClient.HDPasswordResetInit((string)tbUser.Text, (string)FormBase.CurrentDomainScope,
                helpDeskName, ClientInterface.HelpDesk, System.Environment.MachineName, out info, out message);
            // A token of 0 or less means initialization was refused; the out message explains why
            // and the reset panel is not shown.
            if (token <= 0)
            {
                lblMessage.Visible = true;
                lblMessage.Text = message;
                return;
            }

            //write the content to the XML file.
            SelfServiceComman.AutoCompletionContent.SaveContent(Enum.Parse(typeof(SelfServiceComman.AutoContentApllication), SelfServiceComman.AutoContentApllication.HelpDesk.ToString()).ToString(), this.Name,
                GetAutoCompletionControlContent(), out message);
            // Saves before reloading, so the reloaded suggestions come from the store after this
            // save.
            SetAutoCompletion();
            lblMessage.Text = "";
            pnlReset.Visible = true;
            pnlUser.Visible = false;
            lblResetInfo.Visible = true;
            lblResetInfo.Text = info;
            FormHDClient.processuser = (string)tbUser.Text;
            client = FormHDClient.client.GetCommonClient(out message);
            // pwdOpt from this call is used both for the locked random password below and, through
            // the link label's Tag, for later Generate password clicks.
            settings = client.GetPasswordResetSettings((String)tbUser.Text,
                (String)FormBase.CurrentDomainScope, ClientInterface.HelpDesk, SSActions.Unlock, String.Empty, out pwdOpt, out message);

            // Each option maps the same way: Editable gives visible, enabled and unchecked; Locked
            // gives visible, disabled and checked; any other value hides the box.
            cbEnableUser.Visible = settings.EnableDisableUser == VisibleTypes.Editable || settings.EnableDisableUser == VisibleTypes.Locked;
            cbUnlockUser.Visible = settings.UnlockLockedUser == VisibleTypes.Editable || settings.UnlockLockedUser == VisibleTypes.Locked;
            cbEnableUser.Enabled = settings.EnableDisableUser != VisibleTypes.Locked;
            cbUnlockUser.Enabled = settings.UnlockLockedUser != VisibleTypes.Locked;
            cbEnableUser.Checked = settings.EnableDisableUser == VisibleTypes.Locked;
            cbUnlockUser.Checked = settings.UnlockLockedUser == VisibleTypes.Locked;

            cbShowPassword.Visible = settings.ShowPassword;

            // A Locked random password fills both fields with the same generated value and makes
            // them read-only, so Reset's match check passes.
            if (settings.RandomPasswordSettings == VisibleTypes.Locked)
            {
                tbPwd.ReadOnly = tbVerify.ReadOnly = true;
                tbPwd.Text = tbVerify.Text = client.GetRandomPassword(pwdOpt);
            }

            cbChangePwdNxtLogon.Visible = settings.PasswordChangeOption == VisibleTypes.Editable || settings.PasswordChangeOption == VisibleTypes.Locked;
            cbChangePwdNxtLogon.Enabled = settings.PasswordChangeOption != VisibleTypes.Locked;
            cbChangePwdNxtLogon.Checked = settings.PasswordChangeOption == VisibleTypes.Locked;

            llblGeneratePassword.Visible = settings.RandomPasswordSettings == VisibleTypes.Editable || settings.RandomPasswordSettings == VisibleTypes.Locked;
            // Replaces the designer's Tag value "20" with the option returned by the server.
            llblGeneratePassword.Tag = pwdOpt;

            (this.ParentForm as FormHDClient).SetHeader(string.Format("Reset Password - {0}", tbUser.Text));
        }
       
        private void Reset(object e, System.EventArgs o)
        {  
            string message = string.Empty;
            // Runs on the UI thread through bgwReset; for example, a password of "a" with an empty
            // verify box gives "Please verify the new password." and no server call.
            if (String.IsNullOrEmpty(tbPwd.Text) || !String.Equals(tbPwd.Text, tbVerify.Text))
            {
                if (String.IsNullOrEmpty(tbPwd.Text) && String.IsNullOrEmpty(tbVerify.Text))
                    lblMessage.Text = "Please enter and verify the new password.";
                else if (String.IsNullOrEmpty(tbPwd.Text))
                    lblMessage.Text = "Please enter the new password.";
                else if (String.IsNullOrEmpty(tbVerify.Text))
                    lblMessage.Text = "Please verify the new password.";
                else
                    lblMessage.Text = "The passwords do not match.";
                return;
            }

            // Ticking change-at-next-logon sends PasswordChangeOptions.ChallengeResponse,
            // otherwise Zero; token is the one from ResetInitialize.
            if (FormHDClient.hdClient.HDPasswordReset((String)tbUser.Text, (String)FormBase.CurrentDomainScope, token, cbEnableUser.Checked,
                cbUnlockUser.Checked, tbPwd.Text, cbChangePwdNxtLogon.Checked == true ? PasswordChangeOptions.ChallengeResponse : PasswordChangeOptions.Zero, out message) == true)
            {
                (this.ParentForm as FormHDClient).SetHeader("Reset Password");
                (this.ParentForm as FormHDClient).ClearUsers();
                // On success, returns to pnlUser and clears all three text boxes; token keeps its
                // value.
                pnlReset.Visible = false;
                pnlUser.Visible = true;
                lblResetInfo.Visible = false;
                tbPwd.Text = ""; tbVerify.Text = ""; tbUser.Text = "";
            }
            // The server message is shown whether the reset succeeded or failed.
            lblMessage.Text = message;
            return;
        }

        private void llblGeneratePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ICommonClient client;
            string message = string.Empty;
            // Falls back to 5 when Tag is null; int.Parse needs Tag to be numeric, which holds for
            // the designer's "20" and for the int set in ResetInitialize.
            int pwdOpt = llblGeneratePassword.Tag == null ? 5 : int.Parse(llblGeneratePassword.Tag.ToString());

            client = FormHDClient.client.GetCommonClient(out message);
            string generatedPwd = client.GetRandomPassword(pwdOpt);
            // Both fields get the same value, so verification matches without retyping.
            tbPwd.Text = tbVerify.Text = generatedPwd;
        }

        private void cbShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            List<TextBox> tbs = new List<TextBox>();
            tbs.Add(tbVerify);
            tbs.Add(tbPwd);
            // A PasswordChar of '\0' shows the text in plain form, while '*' masks it; both
            // password fields always change together.
            char pwdChar = cbShowPassword.Checked == true ? '\0' : '*';
            foreach (TextBox tb in tbs)
                tb.PasswordChar = pwdChar;
        }
    }
}
