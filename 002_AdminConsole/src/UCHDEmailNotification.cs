/*
 * This WinForms user control lets an administrator turn e-mail notifications on or off for each
 * notification type and edit each one's subject and body. Every check box and "Edit" link has a
 * Tag naming an EmailNotifyType member. The handlers parse that tag to find the matching entry in
 * listEmailNotify, the dictionary shared between this control and its caller. Load calls
 * Initialize, so entries placed in the dictionary before the control loads decide the starting
 * check states. GetFromUI hands back the same dictionary, filled out with disabled, empty entries
 * for any tagged type that is missing.
 */
using ValriRix;
using SelfServiceComman;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace AdminConsole
{
    public class UCHDEmailNotification : UserControl
    {
        public AccountManagement _accountManagement;
        /// <summary>
        /// Maps each notification type to its settings. Handlers write entries back by key, so
        /// there is at most one entry per type.
        /// </summary>
        public Dictionary<SelfServiceComman.EmailNotifyType, EmailNotify> listEmailNotify;
        /// <summary>
        /// Becomes true when a check box changes a stored Status or a template dialog is accepted.
        /// Nothing in this control resets it to false.
        /// </summary>
        public bool ChangesOccure = false;

        #region UCEmailNotification Constructor/Destructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UCHDEmailNotification()
        {
            // The dictionary is created before the designer code attaches the handlers, so it
            // exists before any handler can read it.
            listEmailNotify = new Dictionary<SelfServiceComman.EmailNotifyType, EmailNotify>();
            InitializeComponent();
            FormBase fb = new FormBase();
            // A FormBase instance is used here only to apply the shared styling to this control
            // and its children.
            fb.SetControlStyles(this);
        }

        #endregion

        #region Email Notification Control API

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UCEmailNotification_Load(object sender, EventArgs e)
        {
            // Syncs the check boxes with the dictionary whenever the control is shown.
            Initialize();
        }
        /// <summary>
        /// Every check box uses this CheckedChanged handler. It finds the entry for the box's tag,
        /// or builds one with an empty subject and content. When the box is on, it requires mail
        /// server settings and a non-empty template, and it turns the box back off if either is
        /// refused. The entry is then stored back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbUBResetRequest_CheckedChanged(object sender, EventArgs e)
        {
            SelfServiceComman.EmailNotify emailNotify;
            // True when the outgoing mail settings are available
            bool mailConfigured;
            string mailSettings;
            UCMailConfiguration UCSMTPConnectionSettings;
            FormNotification formNotification;
            // With no admin client nothing can be checked or loaded, so the box is forced off and
            // nothing is recorded.
            if (FormMain.adminClient == null)
            {
                (sender as CheckBox).Checked = false;
                return;
            }
            emailNotify = new SelfServiceComman.EmailNotify();
            // Enum.Parse throws if a tag is not an EmailNotifyType member name.
            emailNotify.NotifyType = (EmailNotifyType)(Enum.Parse(typeof(SelfServiceComman.EmailNotifyType), (sender as CheckBox).Tag.ToString()));
            if (listEmailNotify != null && listEmailNotify.ContainsKey(emailNotify.NotifyType))
            {
                emailNotify = listEmailNotify[emailNotify.NotifyType];
                // ChangesOccure is set only when the toggle differs from the stored Status, not
                // for a type that has no entry yet.
                if (emailNotify.Status != (sender as CheckBox).Checked)
                {
                    ChangesOccure = true;
                }
            }
            else
            {
                // Empty text makes the template dialog below open the first time this type is
                // switched on.
                emailNotify.Subject = string.Empty;
                emailNotify.Content = string.Empty;
            }
            emailNotify.Status = (sender as CheckBox).Checked;
            if ((sender as CheckBox).Checked)
            {
                mailConfigured = false;
                // A null or empty settings string means no mail server has been configured for the
                // current domain scope.
                mailSettings = (string)(FormMain.adminClient.LoadSettings(Path.Combine(FormBase.CurrentDomainScope, GeneralLib.GeneralVariables.MailServerConfigurationFileName)));
                if (string.IsNullOrEmpty(mailSettings))
                {
                    MessageBox.Show("After saving, the default email configuration message for this parameter will not be shown.", SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    UCSMTPConnectionSettings = new UCMailConfiguration();
                    UCSMTPConnectionSettings.Text = "Mail Configuration";
                    UCSMTPConnectionSettings.GlobalChanges = false;
                    UCSMTPConnectionSettings.Icon = Properties.Resources.apm;
                    if (UCSMTPConnectionSettings.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        mailConfigured = true;
                    }
                }
                else
                {
                    mailConfigured = true;
                }
                // Setting Checked to false raises CheckedChanged again. That nested call takes the
                // unchecked path and stores Status false before this call continues.
                if (!mailConfigured)
                {
                    (sender as CheckBox).Checked = false;
                    emailNotify.Status = false;
                }
                else if (string.IsNullOrEmpty(emailNotify.Subject) || string.IsNullOrEmpty(emailNotify.Content))
                {
                    // Example: a new type with an empty subject and content is checked. The dialog
                    // opens, and Cancel unchecks the box, so the entry is saved with Status false.
                    // Text that is already filled in skips the dialog.
                    formNotification = new FormNotification();
                    formNotification.SetHeader = SSCommonClasses.EmailNotifyHeaderText[emailNotify.NotifyType];
                    formNotification.Subject = emailNotify.Subject;
                    formNotification.Content = emailNotify.Content;
                    formNotification.ShowInTaskbar = false;
                    if (FormBase.ShowChildDialog(this.ParentForm as FormAccountManagement, formNotification) == System.Windows.Forms.DialogResult.OK)
                    {
                        ChangesOccure = true;
                        emailNotify.Status = (sender as CheckBox).Checked;
                        emailNotify.Subject = formNotification.Subject;
                        emailNotify.Content = formNotification.Content;
                    }
                    else
                    {
                        (sender as CheckBox).Checked = false;
                        emailNotify.Status = false;
                    }
                }
            }
            // The entry is written back in every path that gets here, whether the box ended up on
            // or off.
            listEmailNotify[emailNotify.NotifyType] = emailNotify;
        }

        /// <summary>
        /// Every Edit link uses this handler. It opens the template dialog for the link's type
        /// whether or not that type is enabled. A type with no entry gets a fresh EmailNotify, and
        /// that entry is stored even if the dialog is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llUBResetEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SelfServiceComman.EmailNotify emailNotify;
            FormNotification formNotification;
            emailNotify = new SelfServiceComman.EmailNotify();
            emailNotify.NotifyType = (EmailNotifyType)(Enum.Parse(typeof(SelfServiceComman.EmailNotifyType), (sender as LinkLabel).Tag.ToString()));
            if (listEmailNotify.ContainsKey(emailNotify.NotifyType))
            {
                emailNotify = listEmailNotify[emailNotify.NotifyType];
            }
            formNotification = new FormNotification();
            formNotification.Subject = emailNotify.Subject;
            formNotification.Content = emailNotify.Content;
            formNotification.SetHeader = SSCommonClasses.EmailNotifyHeaderText[emailNotify.NotifyType];
            formNotification.ShowInTaskbar = false;
            if (FormBase.ShowChildDialog(this.ParentForm as FormAccountManagement, formNotification) == System.Windows.Forms.DialogResult.OK)
            {
                ChangesOccure = true;
                emailNotify.Subject = formNotification.Subject;
                emailNotify.Content = formNotification.Content;
            }
            listEmailNotify[emailNotify.NotifyType] = emailNotify;
        }

        //Main Initialize Starts
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // Sets each check box from its stored Status, and types with no entry end up
            // unchecked. Changing Checked here fires the CheckedChanged handler. Example: a box
            // the designer starts as checked, with a stored Status of false, is unchecked. The
            // handler stores false again, and ChangesOccure stays false because the status did not
            // change.
            SelfServiceComman.EmailNotifyType notifyType = 0;
            bool status = false;
            foreach (Control ctrl in GetControlsFromContainers())
            {
                if (ctrl is CheckBox)
                {
                    notifyType = (EmailNotifyType)(Enum.Parse(typeof(SelfServiceComman.EmailNotifyType), ctrl.Tag.ToString()));
                    if (listEmailNotify.ContainsKey(notifyType))
                    {
                        status = listEmailNotify[notifyType].Status;
                    }
                    (ctrl as CheckBox).Checked = status;
                    // The status is reset so a type without an entry does not inherit the previous
                    // box's value.
                    status = false;
                }
            }
        }
        #endregion

        //Return Updated Dictionary if Whole Controls Visited
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<SelfServiceComman.EmailNotifyType, EmailNotify> GetFromUI()
        {
            // Links and check boxes share tags, so each type is added once however many controls
            // carry it. The dictionary returned is the field itself, not a copy.
            SelfServiceComman.EmailNotifyType notifyType = 0;
            foreach (Control ctrl in GetControlsFromContainers())
            {
                // Controls without a tag are skipped rather than parsed.
                if (ctrl.Tag != null && ctrl.Tag.ToString() != string.Empty)
                {
                    notifyType = (EmailNotifyType)(Enum.Parse(typeof(SelfServiceComman.EmailNotifyType), ctrl.Tag.ToString()));
                    if (!(listEmailNotify.ContainsKey(notifyType)))
                    {
                        SelfServiceComman.EmailNotify emailNotify = new EmailNotify();
                        emailNotify.Content = string.Empty;
                        emailNotify.Subject = string.Empty;
                        emailNotify.Status = false;
                        emailNotify.NotifyType = notifyType;
                        listEmailNotify[notifyType] = emailNotify;
                    }
                }
            }
            return listEmailNotify;
        }

        //Updating Lables with Notification Details from the List
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Showlable()
        {
            // Shows each Edit link only while its type's stored Status is true. Links whose type
            // has no entry keep their current visibility.
            SelfServiceComman.EmailNotifyType notifyType = 0;
            foreach (Control ctrl in GetControlsFromContainers())
            {
                if (ctrl is LinkLabel)
                {
                    notifyType = (EmailNotifyType)(Enum.Parse(typeof(SelfServiceComman.EmailNotifyType), (ctrl as LinkLabel).Tag.ToString()));
                    if (!listEmailNotify.ContainsKey(notifyType))
                    {
                        continue;
                    }
                    bool status = listEmailNotify[notifyType].Status;
                    ctrl.Visible = status;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Control> GetControlsFromContainers()
        {
            // Only direct children are searched, and labels are left out. A check box or link
            // moved into a nested panel would be missed by Initialize, GetFromUI and Showlable.
            List<Control> controls = new List<Control>();
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is LinkLabel || ctrl is CheckBox)
                {
                    controls.Add(ctrl);
                }
            }
            return controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The components container owns errorProvider1, so disposing the container releases it
            // along with this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.llbChangePWD = new System.Windows.Forms.LinkLabel();
            this.cbCahangePwd = new System.Windows.Forms.CheckBox();
            this.llEntrolEdit = new System.Windows.Forms.LinkLabel();
            this.cbEntrolNot = new System.Windows.Forms.CheckBox();
            this.llHBProfileEdit = new System.Windows.Forms.LinkLabel();
            this.cbHBProfileRequest = new System.Windows.Forms.CheckBox();
            this.llUBProfileEdit = new System.Windows.Forms.LinkLabel();
            this.cbUBProfileRequest = new System.Windows.Forms.CheckBox();
            this.llHBProfileReplyEdit = new System.Windows.Forms.LinkLabel();
            this.llUBProfileReplyEdit = new System.Windows.Forms.LinkLabel();
            this.cbUBProfileReply = new System.Windows.Forms.CheckBox();
            this.cbHBProfileReply = new System.Windows.Forms.CheckBox();
            this.llHBUnlockReplyEdit = new System.Windows.Forms.LinkLabel();
            this.llUBUnlockReplyEdit = new System.Windows.Forms.LinkLabel();
            this.llHBUnlockEdit = new System.Windows.Forms.LinkLabel();
            this.llUBUnlockEdit = new System.Windows.Forms.LinkLabel();
            this.llHBResetEdit = new System.Windows.Forms.LinkLabel();
            this.cbUBUnlockReply = new System.Windows.Forms.CheckBox();
            this.cbHBUnlockReply = new System.Windows.Forms.CheckBox();
            this.cbUBUnlockRequest = new System.Windows.Forms.CheckBox();
            this.cbHBUnlockRequest = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.llUBResetReplyEdit = new System.Windows.Forms.LinkLabel();
            this.llHBResetReplyEdit = new System.Windows.Forms.LinkLabel();
            this.cbHBResetReply = new System.Windows.Forms.CheckBox();
            this.cbUBReplyReset = new System.Windows.Forms.CheckBox();
            this.cbHBResetRequest = new System.Windows.Forms.CheckBox();
            this.llUBResetEdit = new System.Windows.Forms.LinkLabel();
            this.cbUBResetRequest = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // llbChangePWD
            // 
            this.llbChangePWD.AutoSize = true;
            this.llbChangePWD.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llbChangePWD.Location = new System.Drawing.Point(322, 149);
            this.llbChangePWD.Name = "llbChangePWD";
            this.llbChangePWD.Size = new System.Drawing.Size(25, 13);
            this.llbChangePWD.TabIndex = 13;
            this.llbChangePWD.TabStop = true;
            this.llbChangePWD.Tag = "ChangePassword";
            this.llbChangePWD.Text = "Edit";
            this.llbChangePWD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbCahangePwd
            // 
            this.cbCahangePwd.AutoSize = true;
            this.cbCahangePwd.Checked = true;
            this.cbCahangePwd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCahangePwd.Location = new System.Drawing.Point(32, 147);
            this.cbCahangePwd.Name = "cbCahangePwd";
            this.cbCahangePwd.Size = new System.Drawing.Size(269, 17);
            this.cbCahangePwd.TabIndex = 12;
            this.cbCahangePwd.Tag = "ChangePassword";
            this.cbCahangePwd.Text = "SEND MAIL TO USER AFTER ANY PASSWORD CHANGE";
            this.cbCahangePwd.UseVisualStyleBackColor = true;
            this.cbCahangePwd.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llEntrolEdit
            // 
            this.llEntrolEdit.AutoSize = true;
            this.llEntrolEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llEntrolEdit.Location = new System.Drawing.Point(300, 54);
            this.llEntrolEdit.Name = "llEntrolEdit";
            this.llEntrolEdit.Size = new System.Drawing.Size(25, 13);
            this.llEntrolEdit.TabIndex = 8;
            this.llEntrolEdit.TabStop = true;
            this.llEntrolEdit.Tag = "EntrolNotify";
            this.llEntrolEdit.Text = "Edit";
            this.llEntrolEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbEntrolNot
            // 
            this.cbEntrolNot.AutoSize = true;
            this.cbEntrolNot.Checked = true;
            this.cbEntrolNot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEntrolNot.Location = new System.Drawing.Point(32, 52);
            this.cbEntrolNot.Name = "cbEntrolNot";
            this.cbEntrolNot.Size = new System.Drawing.Size(245, 17);
            this.cbEntrolNot.TabIndex = 4;
            this.cbEntrolNot.Tag = "EntrolNotify";
            this.cbEntrolNot.Text = "SEND MAIL TO USER AFTER ENROLLMENT COMPLETION";
            this.cbEntrolNot.UseVisualStyleBackColor = true;
            this.cbEntrolNot.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llHBProfileEdit
            // 
            this.llHBProfileEdit.AutoSize = true;
            this.llHBProfileEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llHBProfileEdit.Location = new System.Drawing.Point(350, 279);
            this.llHBProfileEdit.Name = "llHBProfileEdit";
            this.llHBProfileEdit.Size = new System.Drawing.Size(25, 13);
            this.llHBProfileEdit.TabIndex = 33;
            this.llHBProfileEdit.TabStop = true;
            this.llHBProfileEdit.Tag = "HBProfileRequestNotify";
            this.llHBProfileEdit.Text = "Edit";
            this.llHBProfileEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbHBProfileRequest
            // 
            this.cbHBProfileRequest.AutoSize = true;
            this.cbHBProfileRequest.Checked = true;
            this.cbHBProfileRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHBProfileRequest.Location = new System.Drawing.Point(31, 277);
            this.cbHBProfileRequest.Name = "cbHBProfileRequest";
            this.cbHBProfileRequest.Size = new System.Drawing.Size(296, 17);
            this.cbHBProfileRequest.TabIndex = 32;
            this.cbHBProfileRequest.Tag = "HBProfileRequestNotify";
            this.cbHBProfileRequest.Text = "HELP DESK BASED PROFILE UPDATE REQUEST NOTIFICATION";
            this.cbHBProfileRequest.UseVisualStyleBackColor = true;
            this.cbHBProfileRequest.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llUBProfileEdit
            // 
            this.llUBProfileEdit.AutoSize = true;
            this.llUBProfileEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llUBProfileEdit.Location = new System.Drawing.Point(332, 245);
            this.llUBProfileEdit.Name = "llUBProfileEdit";
            this.llUBProfileEdit.Size = new System.Drawing.Size(25, 13);
            this.llUBProfileEdit.TabIndex = 31;
            this.llUBProfileEdit.TabStop = true;
            this.llUBProfileEdit.Tag = "UBProfileRequestNotify";
            this.llUBProfileEdit.Text = "Edit";
            this.llUBProfileEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbUBProfileRequest
            // 
            this.cbUBProfileRequest.AutoSize = true;
            this.cbUBProfileRequest.Checked = true;
            this.cbUBProfileRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUBProfileRequest.Location = new System.Drawing.Point(31, 243);
            this.cbUBProfileRequest.Name = "cbUBProfileRequest";
            this.cbUBProfileRequest.Size = new System.Drawing.Size(274, 17);
            this.cbUBProfileRequest.TabIndex = 30;
            this.cbUBProfileRequest.Tag = "UBProfileRequestNotify";
            this.cbUBProfileRequest.Text = "USER BASED PROFILE UPDATE REQUEST NOTIFICATION";
            this.cbUBProfileRequest.UseVisualStyleBackColor = true;
            this.cbUBProfileRequest.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llHBProfileReplyEdit
            // 
            this.llHBProfileReplyEdit.AutoSize = true;
            this.llHBProfileReplyEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llHBProfileReplyEdit.Location = new System.Drawing.Point(348, 343);
            this.llHBProfileReplyEdit.Name = "llHBProfileReplyEdit";
            this.llHBProfileReplyEdit.Size = new System.Drawing.Size(25, 13);
            this.llHBProfileReplyEdit.TabIndex = 24;
            this.llHBProfileReplyEdit.TabStop = true;
            this.llHBProfileReplyEdit.Tag = "HBProfileReplyNotify";
            this.llHBProfileReplyEdit.Text = "Edit";
            this.llHBProfileReplyEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llUBProfileReplyEdit
            // 
            this.llUBProfileReplyEdit.AutoSize = true;
            this.llUBProfileReplyEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llUBProfileReplyEdit.Location = new System.Drawing.Point(321, 311);
            this.llUBProfileReplyEdit.Name = "llUBProfileReplyEdit";
            this.llUBProfileReplyEdit.Size = new System.Drawing.Size(25, 13);
            this.llUBProfileReplyEdit.TabIndex = 23;
            this.llUBProfileReplyEdit.TabStop = true;
            this.llUBProfileReplyEdit.Tag = "UBProfileReplyNotify";
            this.llUBProfileReplyEdit.Text = "Edit";
            this.llUBProfileReplyEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbUBProfileReply
            // 
            this.cbUBProfileReply.AutoSize = true;
            this.cbUBProfileReply.Checked = true;
            this.cbUBProfileReply.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUBProfileReply.Location = new System.Drawing.Point(32, 309);
            this.cbUBProfileReply.Name = "cbUBProfileReply";
            this.cbUBProfileReply.Size = new System.Drawing.Size(268, 17);
            this.cbUBProfileReply.TabIndex = 20;
            this.cbUBProfileReply.Tag = "UBProfileReplyNotify";
            this.cbUBProfileReply.Text = "USER BASED PROFILE UPDATE SUCCESSFUL NOTIFICATION";
            this.cbUBProfileReply.UseVisualStyleBackColor = true;
            this.cbUBProfileReply.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbHBProfileReply
            // 
            this.cbHBProfileReply.AutoSize = true;
            this.cbHBProfileReply.Checked = true;
            this.cbHBProfileReply.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHBProfileReply.Location = new System.Drawing.Point(32, 341);
            this.cbHBProfileReply.Name = "cbHBProfileReply";
            this.cbHBProfileReply.Size = new System.Drawing.Size(291, 17);
            this.cbHBProfileReply.TabIndex = 21;
            this.cbHBProfileReply.Tag = "HBProfileReplyNotify";
            this.cbHBProfileReply.Text = "HELP DESK BASED PROFILE UPDATE SUCCESSFUL NOTIFICATION";
            this.cbHBProfileReply.UseVisualStyleBackColor = true;
            this.cbHBProfileReply.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llHBUnlockReplyEdit
            // 
            this.llHBUnlockReplyEdit.AutoSize = true;
            this.llHBUnlockReplyEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llHBUnlockReplyEdit.Location = new System.Drawing.Point(820, 343);
            this.llHBUnlockReplyEdit.Name = "llHBUnlockReplyEdit";
            this.llHBUnlockReplyEdit.Size = new System.Drawing.Size(25, 13);
            this.llHBUnlockReplyEdit.TabIndex = 19;
            this.llHBUnlockReplyEdit.TabStop = true;
            this.llHBUnlockReplyEdit.Tag = "HBUnlockReplyNotify";
            this.llHBUnlockReplyEdit.Text = "Edit";
            this.llHBUnlockReplyEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llUBUnlockReplyEdit
            // 
            this.llUBUnlockReplyEdit.AutoSize = true;
            this.llUBUnlockReplyEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llUBUnlockReplyEdit.Location = new System.Drawing.Point(799, 311);
            this.llUBUnlockReplyEdit.Name = "llUBUnlockReplyEdit";
            this.llUBUnlockReplyEdit.Size = new System.Drawing.Size(25, 13);
            this.llUBUnlockReplyEdit.TabIndex = 18;
            this.llUBUnlockReplyEdit.TabStop = true;
            this.llUBUnlockReplyEdit.Tag = "UBUnlockReplyNotify";
            this.llUBUnlockReplyEdit.Text = "Edit";
            this.llUBUnlockReplyEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llHBUnlockEdit
            // 
            this.llHBUnlockEdit.AutoSize = true;
            this.llHBUnlockEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llHBUnlockEdit.Location = new System.Drawing.Point(811, 279);
            this.llHBUnlockEdit.Name = "llHBUnlockEdit";
            this.llHBUnlockEdit.Size = new System.Drawing.Size(25, 13);
            this.llHBUnlockEdit.TabIndex = 15;
            this.llHBUnlockEdit.TabStop = true;
            this.llHBUnlockEdit.Tag = "HBUnlockRequestNotify";
            this.llHBUnlockEdit.Text = "Edit";
            this.llHBUnlockEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llUBUnlockEdit
            // 
            this.llUBUnlockEdit.AutoSize = true;
            this.llUBUnlockEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llUBUnlockEdit.Location = new System.Drawing.Point(794, 245);
            this.llUBUnlockEdit.Name = "llUBUnlockEdit";
            this.llUBUnlockEdit.Size = new System.Drawing.Size(25, 13);
            this.llUBUnlockEdit.TabIndex = 14;
            this.llUBUnlockEdit.TabStop = true;
            this.llUBUnlockEdit.Tag = "UBUnlockRequestNotify";
            this.llUBUnlockEdit.Text = "Edit";
            this.llUBUnlockEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llHBResetEdit
            // 
            this.llHBResetEdit.AutoSize = true;
            this.llHBResetEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llHBResetEdit.Location = new System.Drawing.Point(800, 88);
            this.llHBResetEdit.Name = "llHBResetEdit";
            this.llHBResetEdit.Size = new System.Drawing.Size(25, 13);
            this.llHBResetEdit.TabIndex = 13;
            this.llHBResetEdit.TabStop = true;
            this.llHBResetEdit.Tag = "HBResetRequestNotify";
            this.llHBResetEdit.Text = "Edit";
            this.llHBResetEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbUBUnlockReply
            // 
            this.cbUBUnlockReply.AutoSize = true;
            this.cbUBUnlockReply.Checked = true;
            this.cbUBUnlockReply.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUBUnlockReply.Location = new System.Drawing.Point(455, 309);
            this.cbUBUnlockReply.Name = "cbUBUnlockReply";
            this.cbUBUnlockReply.Size = new System.Drawing.Size(316, 17);
            this.cbUBUnlockReply.TabIndex = 10;
            this.cbUBUnlockReply.Tag = "UBUnlockReplyNotify";
            this.cbUBUnlockReply.Text = "USER BASED UNLOCK SUCCESSFUL NOTIFICATION";
            this.cbUBUnlockReply.UseVisualStyleBackColor = true;
            this.cbUBUnlockReply.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbHBUnlockReply
            // 
            this.cbHBUnlockReply.AutoSize = true;
            this.cbHBUnlockReply.Checked = true;
            this.cbHBUnlockReply.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHBUnlockReply.Location = new System.Drawing.Point(455, 341);
            this.cbHBUnlockReply.Name = "cbHBUnlockReply";
            this.cbHBUnlockReply.Size = new System.Drawing.Size(337, 17);
            this.cbHBUnlockReply.TabIndex = 11;
            this.cbHBUnlockReply.Tag = "HBUnlockReplyNotify";
            this.cbHBUnlockReply.Text = "HELP DESK BASED UNLOCK SUCCESSFUL NOTIFICATION";
            this.cbHBUnlockReply.UseVisualStyleBackColor = true;
            this.cbHBUnlockReply.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbUBUnlockRequest
            // 
            this.cbUBUnlockRequest.AutoSize = true;
            this.cbUBUnlockRequest.Checked = true;
            this.cbUBUnlockRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUBUnlockRequest.Location = new System.Drawing.Point(455, 243);
            this.cbUBUnlockRequest.Name = "cbUBUnlockRequest";
            this.cbUBUnlockRequest.Size = new System.Drawing.Size(309, 17);
            this.cbUBUnlockRequest.TabIndex = 6;
            this.cbUBUnlockRequest.Tag = "UBUnlockRequestNotify";
            this.cbUBUnlockRequest.Text = "USER BASED ACCOUNT UNLOCK REQUEST NOTIFICATION";
            this.cbUBUnlockRequest.UseVisualStyleBackColor = true;
            this.cbUBUnlockRequest.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbHBUnlockRequest
            // 
            this.cbHBUnlockRequest.AutoSize = true;
            this.cbHBUnlockRequest.Checked = true;
            this.cbHBUnlockRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHBUnlockRequest.Location = new System.Drawing.Point(455, 277);
            this.cbHBUnlockRequest.Name = "cbHBUnlockRequest";
            this.cbHBUnlockRequest.Size = new System.Drawing.Size(328, 17);
            this.cbHBUnlockRequest.TabIndex = 7;
            this.cbHBUnlockRequest.Tag = "HBUnlockRequestNotify";
            this.cbHBUnlockRequest.Text = "HELP DESK BASED UNLOCK REQUEST NOTIFICATION";
            this.cbHBUnlockRequest.UseVisualStyleBackColor = true;
            this.cbHBUnlockRequest.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 14);
            this.label1.TabIndex = 34;
            this.label1.Text = "USER:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(404, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 14);
            this.label2.TabIndex = 35;
            this.label2.Text = "HELP DESK:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 199);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 14);
            this.label4.TabIndex = 37;
            this.label4.Text = "PROFILE UPDATE:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(116, 14);
            this.label5.TabIndex = 38;
            this.label5.Text = "NOTIFICATION:";
            // 
            // llUBResetReplyEdit
            // 
            this.llUBResetReplyEdit.AutoSize = true;
            this.llUBResetReplyEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llUBResetReplyEdit.Location = new System.Drawing.Point(796, 118);
            this.llUBResetReplyEdit.Name = "llUBResetReplyEdit";
            this.llUBResetReplyEdit.Size = new System.Drawing.Size(25, 13);
            this.llUBResetReplyEdit.TabIndex = 16;
            this.llUBResetReplyEdit.TabStop = true;
            this.llUBResetReplyEdit.Tag = "UBResetReplyNotify";
            this.llUBResetReplyEdit.Text = "Edit";
            this.llUBResetReplyEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llHBResetReplyEdit
            // 
            this.llHBResetReplyEdit.AutoSize = true;
            this.llHBResetReplyEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llHBResetReplyEdit.Location = new System.Drawing.Point(822, 149);
            this.llHBResetReplyEdit.Name = "llHBResetReplyEdit";
            this.llHBResetReplyEdit.Size = new System.Drawing.Size(25, 13);
            this.llHBResetReplyEdit.TabIndex = 17;
            this.llHBResetReplyEdit.TabStop = true;
            this.llHBResetReplyEdit.Tag = "HBResetReplyNotify";
            this.llHBResetReplyEdit.Text = "Edit";
            this.llHBResetReplyEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbHBResetReply
            // 
            this.cbHBResetReply.AutoSize = true;
            this.cbHBResetReply.Checked = true;
            this.cbHBResetReply.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHBResetReply.Location = new System.Drawing.Point(455, 147);
            this.cbHBResetReply.Name = "cbHBResetReply";
            this.cbHBResetReply.Size = new System.Drawing.Size(337, 17);
            this.cbHBResetReply.TabIndex = 9;
            this.cbHBResetReply.Tag = "HBResetReplyNotify";
            this.cbHBResetReply.Text = "HELP DESK BASED PASSWORD RESET SUCCESSFUL NOTIFICATION";
            this.cbHBResetReply.UseVisualStyleBackColor = true;
            this.cbHBResetReply.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbUBReplyReset
            // 
            this.cbUBReplyReset.AutoSize = true;
            this.cbUBReplyReset.Checked = true;
            this.cbUBReplyReset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUBReplyReset.Location = new System.Drawing.Point(455, 116);
            this.cbUBReplyReset.Name = "cbUBReplyReset";
            this.cbUBReplyReset.Size = new System.Drawing.Size(314, 17);
            this.cbUBReplyReset.TabIndex = 8;
            this.cbUBReplyReset.Tag = "UBResetReplyNotify";
            this.cbUBReplyReset.Text = "USER BASED PASSWORD RESET SUCCESSFUL NOTIFICATION";
            this.cbUBReplyReset.UseVisualStyleBackColor = true;
            this.cbUBReplyReset.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbHBResetRequest
            // 
            this.cbHBResetRequest.AutoSize = true;
            this.cbHBResetRequest.Checked = true;
            this.cbHBResetRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHBResetRequest.Location = new System.Drawing.Point(455, 86);
            this.cbHBResetRequest.Name = "cbHBResetRequest";
            this.cbHBResetRequest.Size = new System.Drawing.Size(319, 17);
            this.cbHBResetRequest.TabIndex = 5;
            this.cbHBResetRequest.Tag = "HBResetRequestNotify";
            this.cbHBResetRequest.Text = "HELP DESK BASED PASSWORD RESET REQUEST NOTIFICATION";
            this.cbHBResetRequest.UseVisualStyleBackColor = true;
            this.cbHBResetRequest.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llUBResetEdit
            // 
            this.llUBResetEdit.AutoSize = true;
            this.llUBResetEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.llUBResetEdit.Location = new System.Drawing.Point(785, 54);
            this.llUBResetEdit.Name = "llUBResetEdit";
            this.llUBResetEdit.Size = new System.Drawing.Size(25, 13);
            this.llUBResetEdit.TabIndex = 12;
            this.llUBResetEdit.TabStop = true;
            this.llUBResetEdit.Tag = "UBResetRequestNotify";
            this.llUBResetEdit.Text = "Edit";
            this.llUBResetEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbUBResetRequest
            // 
            this.cbUBResetRequest.AutoSize = true;
            this.cbUBResetRequest.Checked = true;
            this.cbUBResetRequest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUBResetRequest.Location = new System.Drawing.Point(455, 52);
            this.cbUBResetRequest.Name = "cbUBResetRequest";
            this.cbUBResetRequest.Size = new System.Drawing.Size(300, 17);
            this.cbUBResetRequest.TabIndex = 4;
            this.cbUBResetRequest.Tag = "UBResetRequestNotify";
            this.cbUBResetRequest.Text = "USER BASED PASSWORD RESET REQUEST NOTIFICATION";
            this.cbUBResetRequest.UseVisualStyleBackColor = true;
            this.cbUBResetRequest.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(404, 199);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 14);
            this.label3.TabIndex = 36;
            this.label3.Text = "ACCOUNT UNLOCK:";
            // 
            // UCHDEmailNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbUBResetRequest);
            this.Controls.Add(this.cbEntrolNot);
            this.Controls.Add(this.llUBResetReplyEdit);
            this.Controls.Add(this.llEntrolEdit);
            this.Controls.Add(this.cbHBProfileRequest);
            this.Controls.Add(this.llHBUnlockEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.llHBUnlockReplyEdit);
            this.Controls.Add(this.llHBResetReplyEdit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.llUBProfileEdit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.llbChangePWD);
            this.Controls.Add(this.llUBUnlockReplyEdit);
            this.Controls.Add(this.llUBUnlockEdit);
            this.Controls.Add(this.llUBResetEdit);
            this.Controls.Add(this.llHBProfileReplyEdit);
            this.Controls.Add(this.cbUBUnlockReply);
            this.Controls.Add(this.cbCahangePwd);
            this.Controls.Add(this.llHBResetEdit);
            this.Controls.Add(this.cbHBUnlockReply);
            this.Controls.Add(this.llUBProfileReplyEdit);
            this.Controls.Add(this.llHBProfileEdit);
            this.Controls.Add(this.cbUBProfileRequest);
            this.Controls.Add(this.cbUBProfileReply);
            this.Controls.Add(this.cbHBProfileReply);
            this.Controls.Add(this.cbHBResetRequest);
            this.Controls.Add(this.cbHBResetReply);
            this.Controls.Add(this.cbHBUnlockRequest);
            this.Controls.Add(this.cbUBReplyReset);
            this.Controls.Add(this.cbUBUnlockRequest);
            this.Name = "UCHDEmailNotification";
            this.Size = new System.Drawing.Size(882, 378);
            this.Load += new System.EventHandler(this.UCEmailNotification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Designer container holding components such as errorProvider1; Dispose disposes it when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel llEntrolEdit;
        private System.Windows.Forms.CheckBox cbEntrolNot;
        private System.Windows.Forms.LinkLabel llHBProfileReplyEdit;
        private System.Windows.Forms.LinkLabel llUBProfileReplyEdit;
        private System.Windows.Forms.CheckBox cbUBProfileReply;
        private System.Windows.Forms.CheckBox cbHBProfileReply;
        private System.Windows.Forms.LinkLabel llHBUnlockReplyEdit;
        private System.Windows.Forms.LinkLabel llUBUnlockReplyEdit;
        private System.Windows.Forms.LinkLabel llHBUnlockEdit;
        private System.Windows.Forms.LinkLabel llUBUnlockEdit;
        private System.Windows.Forms.LinkLabel llHBResetEdit;
        private System.Windows.Forms.CheckBox cbUBUnlockReply;
        private System.Windows.Forms.CheckBox cbHBUnlockReply;
        private System.Windows.Forms.CheckBox cbUBUnlockRequest;
        private System.Windows.Forms.CheckBox cbHBUnlockRequest;
        private System.Windows.Forms.LinkLabel llHBProfileEdit;
        private System.Windows.Forms.CheckBox cbHBProfileRequest;
        private System.Windows.Forms.LinkLabel llUBProfileEdit;
        private System.Windows.Forms.CheckBox cbUBProfileRequest;
        private System.Windows.Forms.LinkLabel llbChangePWD;
        private System.Windows.Forms.CheckBox cbCahangePwd;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbUBResetRequest;
        private System.Windows.Forms.LinkLabel llUBResetEdit;
        private System.Windows.Forms.CheckBox cbHBResetRequest;
        private System.Windows.Forms.CheckBox cbUBReplyReset;
        private System.Windows.Forms.CheckBox cbHBResetReply;
        private System.Windows.Forms.LinkLabel llHBResetReplyEdit;
        private System.Windows.Forms.LinkLabel llUBResetReplyEdit;
    }
}
