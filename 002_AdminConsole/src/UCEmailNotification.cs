/*
 * Hosts a panel of check boxes and "Edit" links that turn per-event notification emails on or off
 * and edit their subject and body. Each control's Tag names an EmailNotifyType, and a check box
 * and link with the same Tag share one entry in listEmailNotify. Checking a box or clicking a link
 * first requires a mail server configuration to be loaded or set up, then opens FormNotification
 * to collect the subject and content. Initialize applies the dictionary to the check boxes when
 * the control loads, and GetFromUI returns the same dictionary with an empty, disabled entry added
 * for any type that has none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SelfServiceComman;
using ValriRix;
using ISSManager;

namespace AdminConsole
{
    public class UCEmailNotification : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel llUnlockEdit;
        private System.Windows.Forms.LinkLabel llPasswordResetEdit;
        private System.Windows.Forms.LinkLabel llEntrolEdit;
        private System.Windows.Forms.CheckBox cbResetNotify;
        private System.Windows.Forms.CheckBox cbUnlockNotify;
        private System.Windows.Forms.CheckBox cbEntrolNot;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox17;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel llbChangePWD;
        private System.Windows.Forms.CheckBox cbCahangePwd;
        private System.Windows.Forms.LinkLabel llProfileEdit;
        private System.Windows.Forms.CheckBox cbUpdateNotify;
        private System.Windows.Forms.Panel panel1;
        public AccountManagement _accountManagement;
        /// <summary>
        /// Filled by the caller before the control loads, read back through GetFromUI; keys come
        /// from the Tag strings of the panel's check boxes and links.
        /// </summary>
        public Dictionary<EmailNotifyType, EmailNotify> listEmailNotify = new Dictionary<EmailNotifyType, EmailNotify>();
        /// <summary>
        /// Set to true when a check box's Status differs from the stored one, or when a
        /// notification dialog is confirmed; nothing in this control sets it back to false.
        /// </summary>
        public bool ChangesOccure;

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
            this.llUnlockEdit = new System.Windows.Forms.LinkLabel();
            this.llPasswordResetEdit = new System.Windows.Forms.LinkLabel();
            this.llEntrolEdit = new System.Windows.Forms.LinkLabel();
            this.cbResetNotify = new System.Windows.Forms.CheckBox();
            this.cbUnlockNotify = new System.Windows.Forms.CheckBox();
            this.cbEntrolNot = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.cbUpdateNotify = new System.Windows.Forms.CheckBox();
            this.llProfileEdit = new System.Windows.Forms.LinkLabel();
            this.cbCahangePwd = new System.Windows.Forms.CheckBox();
            this.llbChangePWD = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.pictureBox17 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // llUnlockEdit
            // 
            this.llUnlockEdit.AutoSize = true;
            this.llUnlockEdit.Font = new System.Drawing.Font("", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llUnlockEdit.Location = new System.Drawing.Point(370, 265);
            this.llUnlockEdit.Name = "llUnlockEdit";
            this.llUnlockEdit.Size = new System.Drawing.Size(25, 13);
            this.llUnlockEdit.TabIndex = 10;
            this.llUnlockEdit.TabStop = true;
            this.llUnlockEdit.Tag = "UnlockNotify";
            this.llUnlockEdit.Text = "Edit";
            this.llUnlockEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llPasswordResetEdit
            // 
            this.llPasswordResetEdit.AutoSize = true;
            this.llPasswordResetEdit.Font = new System.Drawing.Font("", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llPasswordResetEdit.Location = new System.Drawing.Point(370, 171);
            this.llPasswordResetEdit.Name = "llPasswordResetEdit";
            this.llPasswordResetEdit.Size = new System.Drawing.Size(25, 13);
            this.llPasswordResetEdit.TabIndex = 9;
            this.llPasswordResetEdit.TabStop = true;
            this.llPasswordResetEdit.Tag = "ResetNotify";
            this.llPasswordResetEdit.Text = "Edit";
            this.llPasswordResetEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // llEntrolEdit
            // 
            this.llEntrolEdit.AutoSize = true;
            this.llEntrolEdit.Font = new System.Drawing.Font("", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llEntrolEdit.Location = new System.Drawing.Point(385, 79);
            this.llEntrolEdit.Name = "llEntrolEdit";
            this.llEntrolEdit.Size = new System.Drawing.Size(25, 13);
            this.llEntrolEdit.TabIndex = 8;
            this.llEntrolEdit.TabStop = true;
            this.llEntrolEdit.Tag = "EntrolNotify";
            this.llEntrolEdit.Text = "Edit";
            this.llEntrolEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbResetNotify
            // 
            this.cbResetNotify.AutoSize = true;
            this.cbResetNotify.Checked = true;
            this.cbResetNotify.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbResetNotify.Location = new System.Drawing.Point(123, 169);
            this.cbResetNotify.Name = "cbResetNotify";
            this.cbResetNotify.Size = new System.Drawing.Size(233, 17);
            this.cbResetNotify.TabIndex = 5;
            this.cbResetNotify.Tag = "ResetNotify";
            this.cbResetNotify.Text = "Password reset";
            this.cbResetNotify.UseVisualStyleBackColor = true;
            this.cbResetNotify.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbUnlockNotify
            // 
            this.cbUnlockNotify.AutoSize = true;
            this.cbUnlockNotify.Checked = true;
            this.cbUnlockNotify.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUnlockNotify.Location = new System.Drawing.Point(123, 263);
            this.cbUnlockNotify.Name = "cbUnlockNotify";
            this.cbUnlockNotify.Size = new System.Drawing.Size(236, 17);
            this.cbUnlockNotify.TabIndex = 6;
            this.cbUnlockNotify.Tag = "UnlockNotify";
            this.cbUnlockNotify.Text = "Account unlock";
            this.cbUnlockNotify.UseVisualStyleBackColor = true;
            this.cbUnlockNotify.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // cbEntrolNot
            // 
            this.cbEntrolNot.AutoSize = true;
            this.cbEntrolNot.Checked = true;
            this.cbEntrolNot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEntrolNot.Location = new System.Drawing.Point(123, 77);
            this.cbEntrolNot.Name = "cbEntrolNot";
            this.cbEntrolNot.Size = new System.Drawing.Size(241, 17);
            this.cbEntrolNot.TabIndex = 4;
            this.cbEntrolNot.Tag = "EntrolNotify";
            this.cbEntrolNot.Text = "Enrollment";
            this.cbEntrolNot.UseVisualStyleBackColor = true;
            this.cbEntrolNot.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(72, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 14);
            this.label1.TabIndex = 34;
            this.label1.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(72, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 14);
            this.label2.TabIndex = 35;
            this.label2.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(72, 219);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 14);
            this.label3.TabIndex = 36;
            this.label3.Text = "";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox2.Location = new System.Drawing.Point(96, 163);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(21, 26);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 40;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox1.Location = new System.Drawing.Point(96, 71);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(21, 27);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 39;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox7.Location = new System.Drawing.Point(96, 257);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(21, 26);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox7.TabIndex = 45;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.Visible = false;
            // 
            // cbUpdateNotify
            // 
            this.cbUpdateNotify.AutoSize = true;
            this.cbUpdateNotify.Checked = true;
            this.cbUpdateNotify.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUpdateNotify.Location = new System.Drawing.Point(537, 77);
            this.cbUpdateNotify.Name = "cbUpdateNotify";
            this.cbUpdateNotify.Size = new System.Drawing.Size(226, 17);
            this.cbUpdateNotify.TabIndex = 7;
            this.cbUpdateNotify.Tag = "ProfileUpdateNotify";
            this.cbUpdateNotify.Text = "Profile update";
            this.cbUpdateNotify.UseVisualStyleBackColor = true;
            this.cbUpdateNotify.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llProfileEdit
            // 
            this.llProfileEdit.AutoSize = true;
            this.llProfileEdit.Font = new System.Drawing.Font("", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llProfileEdit.Location = new System.Drawing.Point(779, 79);
            this.llProfileEdit.Name = "llProfileEdit";
            this.llProfileEdit.Size = new System.Drawing.Size(25, 13);
            this.llProfileEdit.TabIndex = 11;
            this.llProfileEdit.TabStop = true;
            this.llProfileEdit.Tag = "ProfileUpdateNotify";
            this.llProfileEdit.Text = "Edit";
            this.llProfileEdit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // cbCahangePwd
            // 
            this.cbCahangePwd.AutoSize = true;
            this.cbCahangePwd.Checked = true;
            this.cbCahangePwd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCahangePwd.Location = new System.Drawing.Point(537, 169);
            this.cbCahangePwd.Name = "cbCahangePwd";
            this.cbCahangePwd.Size = new System.Drawing.Size(246, 17);
            this.cbCahangePwd.TabIndex = 12;
            this.cbCahangePwd.Tag = "ChangePassword";
            this.cbCahangePwd.Text = "Password change";
            this.cbCahangePwd.UseVisualStyleBackColor = true;
            this.cbCahangePwd.CheckedChanged += new System.EventHandler(this.cbUBResetRequest_CheckedChanged);
            // 
            // llbChangePWD
            // 
            this.llbChangePWD.AutoSize = true;
            this.llbChangePWD.Font = new System.Drawing.Font("", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llbChangePWD.Location = new System.Drawing.Point(796, 171);
            this.llbChangePWD.Name = "llbChangePWD";
            this.llbChangePWD.Size = new System.Drawing.Size(25, 13);
            this.llbChangePWD.TabIndex = 13;
            this.llbChangePWD.TabStop = true;
            this.llbChangePWD.Tag = "ChangePassword";
            this.llbChangePWD.Text = "Edit";
            this.llbChangePWD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llUBResetEdit_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(486, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 14);
            this.label4.TabIndex = 37;
            this.label4.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(486, 125);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(116, 14);
            this.label5.TabIndex = 38;
            this.label5.Text = "";
            // 
            // pictureBox12
            // 
            this.pictureBox12.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox12.Location = new System.Drawing.Point(510, 72);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(21, 25);
            this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox12.TabIndex = 50;
            this.pictureBox12.TabStop = false;
            this.pictureBox12.Visible = false;
            // 
            // pictureBox17
            // 
            this.pictureBox17.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox17.Location = new System.Drawing.Point(510, 164);
            this.pictureBox17.Name = "pictureBox17";
            this.pictureBox17.Size = new System.Drawing.Size(21, 25);
            this.pictureBox17.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox17.TabIndex = 55;
            this.pictureBox17.TabStop = false;
            this.pictureBox17.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbUpdateNotify);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.pictureBox17);
            this.panel1.Controls.Add(this.llEntrolEdit);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.llPasswordResetEdit);
            this.panel1.Controls.Add(this.cbEntrolNot);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.llbChangePWD);
            this.panel1.Controls.Add(this.cbResetNotify);
            this.panel1.Controls.Add(this.pictureBox12);
            this.panel1.Controls.Add(this.llUnlockEdit);
            this.panel1.Controls.Add(this.cbCahangePwd);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cbUnlockNotify);
            this.panel1.Controls.Add(this.pictureBox7);
            this.panel1.Controls.Add(this.llProfileEdit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(911, 322);
            this.panel1.TabIndex = 56;
            // 
            // UCEmailNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.panel1);
            this.Name = "UCEmailNotification";
            this.Size = new System.Drawing.Size(911, 322);
            this.Load += new System.EventHandler(this.UCEmailNotification_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        public UCEmailNotification()
        {
            InitializeComponent();
            // Styling runs after InitializeComponent so every designer-created child control
            // already exists.
            new FormBase().SetControlStyles(this);
        }
        private void UCEmailNotification_Load(object sender, EventArgs e)
        {
            // Setting Checked here raises CheckedChanged only for boxes whose value actually
            // changes. Because the designer starts every box checked, only entries that are
            // missing or disabled reach the handler.
            Initialize();
        }
        private void cbUBResetRequest_CheckedChanged(object sender, EventArgs e)
        {
            EmailNotify emailNotify;
            bool noEmailContent;
            string domainPath;
            UCMailConfiguration ucMailConfiguration;
            FormNotification objFrmNotification;

            // Without an admin client no settings can be loaded, so the box is forced off; that
            // assignment raises this handler again, which returns here.
            if (FormMain.adminClient == null)
            {
                ((CheckBox)sender).Checked = false;
                return;
            }

            //get emailNotify from selected control
            emailNotify = new EmailNotify();
            // Enum.Parse throws if the Tag is not a member name of EmailNotifyType, so a new check
            // box needs a Tag that matches an enum value.
            emailNotify.NotifyType = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), ((CheckBox)sender).Tag.ToString());
            // An existing entry keeps its saved subject and content. A new one starts with empty
            // strings, which makes the content dialog below open on first enable.
            if (this.listEmailNotify != null && this.listEmailNotify.ContainsKey(emailNotify.NotifyType))
            {
                emailNotify = listEmailNotify[emailNotify.NotifyType];
                if (emailNotify.Status != ((CheckBox)sender).Checked)
                    this.ChangesOccure = true;
            }
            else
            {
                emailNotify.Subject = string.Empty;
                emailNotify.Content = string.Empty;
            }

            // Status is stored before the checks so that unchecking needs no further work; the
            // enable path below may still reset it to false.
            emailNotify.Status = ((CheckBox)sender).Checked;

            if (((CheckBox)sender).Checked)
            {
                noEmailContent = true;
                // A null or empty result means no mail server configuration exists for the current
                // domain scope. The user then gets one chance to create one in UCMailConfiguration
                // before the box is turned off.
                domainPath = (string)FormMain.adminClient.LoadSettings(System.IO.Path.Combine(FormBase.CurrentDomainScope, GeneralLib.GeneralVariables.MailServerConfigurationFileName));

                if (!string.IsNullOrEmpty(domainPath))
                {
                    noEmailContent = false;
                }
                else
                {
                    MessageBox.Show("Configure notification mailbox under email configuration section before enable for \t", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ucMailConfiguration = new UCMailConfiguration();
                    ucMailConfiguration.Text = "";
                    ucMailConfiguration.GlobalChanges = false;
                    ucMailConfiguration.Icon = Properties.Resources.apm;
                    if (DialogResult.OK == ucMailConfiguration.ShowDialog())
                    {
                        noEmailContent = false;
                    }
                }

                if (noEmailContent)
                {
                    ((CheckBox)sender).Checked = false;
                    emailNotify.Status = false;
                }
                else if (string.IsNullOrEmpty(emailNotify.Subject) || string.IsNullOrEmpty(emailNotify.Content))
                {
                    objFrmNotification = new FormNotification();
                    objFrmNotification.SetHeader = SelfServiceComman.SSCommonClasses.EmailNotifyHeaderText[emailNotify.NotifyType];
                    objFrmNotification.Subject = emailNotify.Subject;
                    objFrmNotification.Content = emailNotify.Content;
                    objFrmNotification.ShowInTaskbar = false;

                    if (System.Windows.Forms.DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm as FormAccountManagement, objFrmNotification))
                    {
                        this.ChangesOccure = true;
                        emailNotify.Status = ((CheckBox)sender).Checked;
                        emailNotify.Subject = (string)objFrmNotification.Subject;
                        emailNotify.Content = (string)objFrmNotification.Content;
                    }
                    else
                    {
                        ((CheckBox)sender).Checked = false;
                        emailNotify.Status = false;
                    }
                }
            }

            // Writes the entry back in every path, so even an unchecked box for a type seen for
            // the first time ends up in the dictionary.
            listEmailNotify[emailNotify.NotifyType] = emailNotify;
        }
        private void llUBResetEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EmailNotify emailNotify;
            bool noEmailContent;
            string domainPath;
            UCMailConfiguration ucMailConfiguration;
            FormNotification objFrmNotification;

            if (FormMain.adminClient == null)
                return;

            noEmailContent = true;
            // Uses the same mail configuration check as the check box handler. If it fails and the
            // setup dialog is cancelled, the link does nothing.
            domainPath = (string)FormMain.adminClient.LoadSettings(System.IO.Path.Combine(FormBase.CurrentDomainScope, GeneralLib.GeneralVariables.MailServerConfigurationFileName));
            if (!string.IsNullOrEmpty(domainPath))
            {
                noEmailContent = false;
            }
            else
            {
                MessageBox.Show("Configure notification mailbox under email configuration section before enable for \t", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ucMailConfiguration = new UCMailConfiguration();
                ucMailConfiguration.Text = "";
                ucMailConfiguration.GlobalChanges = false;
                ucMailConfiguration.Icon = Properties.Resources.apm;
                if (DialogResult.OK == ucMailConfiguration.ShowDialog())
                {
                    noEmailContent = false;
                }
            }

            if (noEmailContent)
                return;

            emailNotify = new EmailNotify();
            emailNotify.NotifyType = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), (sender as LinkLabel).Tag.ToString());
            // Unlike the check box handler, this handler does not test listEmailNotify for null
            // and does not set Subject and Content on a new entry, so a first edit starts from
            // EmailNotify's own defaults.
            if (this.listEmailNotify.ContainsKey(emailNotify.NotifyType))
            {
                emailNotify = listEmailNotify[emailNotify.NotifyType];
            }

            objFrmNotification = new FormNotification();
            objFrmNotification.Subject = emailNotify.Subject;
            objFrmNotification.Content = emailNotify.Content;
            objFrmNotification.SetHeader = SelfServiceComman.SSCommonClasses.EmailNotifyHeaderText[emailNotify.NotifyType];
            objFrmNotification.ShowInTaskbar = false;
            // Editing changes only subject and content, never Status, so the link can change text
            // for a notification that stays disabled.
            if (System.Windows.Forms.DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm as FormAccountManagement, objFrmNotification))
            {
                this.ChangesOccure = true;
                emailNotify.Subject = (string)objFrmNotification.Subject;
                emailNotify.Content = (string)objFrmNotification.Content;
            }
            // The entry is stored even when the dialog is cancelled, which adds the type to the
            // dictionary the first time its link is used.
            listEmailNotify[emailNotify.NotifyType] = emailNotify;
        }
        public void Initialize()
        {
            foreach (Control ctrl in GetControlsFromContainers())
            {
                if (ctrl is CheckBox)
                {
                    // Reads only check boxes; a type with no entry is shown unchecked, for example
                    // an empty dictionary clears all five boxes.
                    var key = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), ((CheckBox)ctrl).Tag.ToString());
                    bool status = false;
                    if (listEmailNotify.ContainsKey(key))
                    {
                        status = listEmailNotify[key].Status;
                    }
                    ((CheckBox)ctrl).Checked = status;
                }
            }
        }

        public Dictionary<EmailNotifyType, EmailNotify> GetFromUI()
        {
            EmailNotifyType key;
            EmailNotify obj;
            foreach (Control ctrl in GetControlsFromContainers())
            {
                // Every check box and link in the panel has a Tag, so each one of the five types
                // gets an entry. Check boxes and links that share a type add it only once.
                if (ctrl.Tag != null && ctrl.Tag.ToString()!=string.Empty)
                {
                    key = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), ctrl.Tag.ToString());
                    if (!listEmailNotify.ContainsKey(key))
                    {
                        obj = new EmailNotify();
                        obj.Content = string.Empty;
                        obj.Subject = string.Empty;
                        obj.Status = false;
                        obj.NotifyType = key;
                        listEmailNotify[key] = obj;
                    }
                }
            }
            // Returns the control's own dictionary, not a copy, so changes the caller makes to it
            // are seen here.
            return listEmailNotify;
        }
        /// <summary>
        /// Shows or hides each link to match its type's Status. A link whose type has no entry
        /// keeps its current visibility.
        /// </summary>
        void Showlable()
        {
            EmailNotifyType key;
            bool status = false;
            foreach (Control ctrl in GetControlsFromContainers())
            {
                if (ctrl is LinkLabel)
                {
                    key = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), (ctrl as LinkLabel).Tag.ToString());
                    if (listEmailNotify.ContainsKey(key))
                    {
                        status = listEmailNotify[key].Status;
                        ctrl.Visible = status;
                    }
                }
            }
        }
        /// <summary>
        /// Looks only at the direct children of panel1, in the order they were added, and keeps
        /// only LinkLabel and CheckBox controls; labels and picture boxes are left out.
        /// </summary>
        List<Control> GetControlsFromContainers()
        {
            List<Control> list = new List<Control>();
            foreach (Control item in panel1.Controls)
            {
                if (item is LinkLabel || item is CheckBox)
                {
                    list.Add(item);
                }
            }
            return list;
        }
    }
}
