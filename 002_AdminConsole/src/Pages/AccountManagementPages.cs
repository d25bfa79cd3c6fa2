// The account-management host and the dialogs its pages call that the first commit does not have (FormMain.cs:17,126-142;
// UCResetAndUnlock.cs:271-326; UCAllHelpDeskSettings.cs:16-72; UCEmailNotification.cs:446,509; UCHDEmailNotification.cs:97,127).
// Written from the callers: the pages are the first commit's; this file hosts them, loads and saves the scope's
// AccountManagement settings through the service, and gives FormConfigAttribute (the profile attribute dialog) its list.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GeneralLib;
using GeneralLib.DesktopControls;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    /// <summary>
    /// Account management (the menu's Account Management page, FormMain.cs:126-142): the scope's AccountManagement settings
    /// (Config\&lt;scope&gt;\AccountManagement.xml of the service, IAdminClient.LoadSettings) as tabs: self service (UCSelfService),
    /// reset and unlock verification (UCResetAndUnlock), help desk (UCAllHelpDeskSettings), user e-mail notifications
    /// (UCEmailNotification) and the profile attributes (UCProfileAttributes). Save checks every page (UIValidation), collects
    /// them (GetFromUI) and saves through IAdminClient.SaveAccountSettings; Cancel loads the saved settings again.
    /// </summary>
    public class FormAccountManagement : FormBase
    {
        private TabControl tcPages;
        private Label lblMessage;
        private UCSelfService ucSelfService;
        private UCResetAndUnlock ucResetAndUnlock;
        private UCAllHelpDeskSettings ucAllHelpDeskSettings;
        private UCEmailNotification ucEmailNotification;
        private UCProfileAttributes ucProfileAttributes;
        private AccountManagement accountManagement = new AccountManagement();
        private SSVerificationSettings verificationDefaults;

        public FormAccountManagement()
        {
            FormBorderStyle = FormBorderStyle.None;
            // the pages scale themselves (their own AutoScaleDimensions); FormBase's (9, 21) would scale them down a second time
            AutoScaleMode = AutoScaleMode.None;
            Text = "Account Management";
            ClientSize = new Size(900, 600);
            ucSelfService = new UCSelfService();
            ucResetAndUnlock = new UCResetAndUnlock();
            ucResetAndUnlock.AddFindLogonNameLink();
            verificationDefaults = ucResetAndUnlock.GetFromUI();
            ucAllHelpDeskSettings = new UCAllHelpDeskSettings();
            ucEmailNotification = new UCEmailNotification();
            ucProfileAttributes = new UCProfileAttributes();
            tcPages = new TabControl();
            tcPages.Name = "tcPages";
            tcPages.Dock = DockStyle.Fill;
            AddPage("Self Service", ucSelfService);
            AddPage("Reset and Unlock", ucResetAndUnlock);
            AddPage("Help Desk", ucAllHelpDeskSettings);
            AddPage("E-mail Notification", ucEmailNotification);
            AddPage("Profile Attributes", ucProfileAttributes);
            Controls.Add(tcPages);
            lblMessage = PlainPage.AddMessage(this);
            PlainPage.AddHeader(this, "Account Management");
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", btnCancel_Click), PlainPage.NewButton("btnSave", "Save", btnSave_Click));
            LoadSettings();
        }

        private void AddPage(string text, Control page)
        {
            TabPage tab = new TabPage(text);
            // the pages are laid out for the default font: set it on them, so that the host's larger font does not rescale them
            page.Font = Control.DefaultFont;
            page.Dock = DockStyle.Fill;
            tab.Controls.Add(page);
            tcPages.TabPages.Add(tab);
        }

        private string SettingsFile
        {
            get { return Path.Combine(CurrentDomainScope ?? string.Empty, SSCommanVariables.AccMgmtSettingsFileName); }
        }

        public string Message
        {
            get { return lblMessage.Text; }
        }

        /// <summary>Loads the scope's settings from the service and gives each page its part.</summary>
        public void LoadSettings()
        {
            if (FormMain.adminClient == null || string.IsNullOrEmpty(CurrentDomainScope))
            {
                return;
            }
            accountManagement = AccountManagement.GetInstanceFromXML(FormMain.adminClient.LoadSettings(SettingsFile));
            ucSelfService.SetToUI(accountManagement.ssSelfService);
            SSVerificationSettings verification = accountManagement.ssVerificationObj;
            // -1 = not set (AccountManagement's values when the scope has no settings yet): the page's own defaults stay
            verification.noofAnsNeeded = verification.noofAnsNeeded < 1 ? verificationDefaults.noofAnsNeeded : verification.noofAnsNeeded;
            verification.noofInvAttempt = verification.noofInvAttempt < 0 ? verificationDefaults.noofInvAttempt : verification.noofInvAttempt;
            verification.blocktime = verification.blocktime < 0 ? verificationDefaults.blocktime : verification.blocktime;
            ucResetAndUnlock.SetToUI(verification);
            ucResetAndUnlock.LogonSetting = accountManagement.ulogonSettings;
            ucAllHelpDeskSettings.SetToUI(accountManagement.hdMgrObj);
            ucEmailNotification.listEmailNotify = accountManagement.ssSelfService.emailNotify;
            ucEmailNotification.Initialize();
            ucProfileAttributes.SetToUI(accountManagement.propertiesObj);
            ucSelfService.ChangesOccure = ucResetAndUnlock.ChangesOccure = ucAllHelpDeskSettings.ChangesOccure = ucEmailNotification.ChangesOccure = false;
            SetMailConfigVisible();
            lblMessage.Text = string.Empty;
        }

        /// <summary>Checks every page, collects the settings and saves them through the service; false (and the page shown) when a page refuses.</summary>
        public bool SaveSettings()
        {
            if (FormMain.adminClient == null || string.IsNullOrEmpty(CurrentDomainScope))
            {
                lblMessage.Text = "The service could not save the account management settings.";
                return false;
            }
            if (!Validate(ucSelfService, ucSelfService.UIValidation(), "Check the self-service settings.")
                || !Validate(ucResetAndUnlock, ucResetAndUnlock.UIValidation(), "Check the verification settings: the e-mail needs a subject, the %VERIFICATION_CODE% macro in its content and the e-mail address attribute.")
                || !Validate(ucAllHelpDeskSettings, ucAllHelpDeskSettings.UIValidation(), "Check the help-desk settings."))
            {
                return false;
            }
            SSSelfService selfService = ucSelfService.GetFromUI();
            selfService.ssPasswordResetSettings = accountManagement.ssSelfService.ssPasswordResetSettings;
            selfService.ShowCheckRequestStatus = accountManagement.ssSelfService.ShowCheckRequestStatus;
            selfService.emailNotify = ucEmailNotification.GetFromUI();
            accountManagement.ssSelfService = selfService;
            accountManagement.ssVerificationObj = ucResetAndUnlock.GetFromUI();
            accountManagement.ulogonSettings = ucResetAndUnlock.LogonSetting;
            accountManagement.hdMgrObj = ucAllHelpDeskSettings.GetFromUI();
            accountManagement.propertiesObj = ucProfileAttributes.GetFromUI();
            string message;
            bool saved;
            try
            {
                saved = FormMain.adminClient.SaveAccountSettings(accountManagement.GetXMLFromInstance(), CurrentDomainScope, out message);
            }
            catch (Exception ex)
            {
                saved = false;
                message = ex.Message;
            }
            lblMessage.Text = !saved ? "The service could not save the account management settings." : string.IsNullOrEmpty(message) ? "Account management settings saved." : message;
            if (saved)
            {
                ucSelfService.ChangesOccure = ucResetAndUnlock.ChangesOccure = ucAllHelpDeskSettings.ChangesOccure = ucEmailNotification.ChangesOccure = false;
            }
            return saved;
        }

        private bool Validate(Control page, bool valid, string message)
        {
            if (!valid)
            {
                tcPages.SelectedTab = (TabPage)page.Parent;
                lblMessage.Text = message;
            }
            return valid;
        }

        /// <summary>
        /// Called after the mail server was configured from a settings page (UCResetAndUnlock.cs:324, the notification pages):
        /// the "Configure SMTP Settings" link of the verification page shows only while the scope has no mail server settings.
        /// </summary>
        public void SetMailConfigVisible()
        {
            if (FormMain.adminClient == null)
            {
                return;
            }
            string mailSettings = FormMain.adminClient.LoadSettings(Path.Combine(CurrentDomainScope ?? string.Empty, GeneralVariables.MailServerConfigurationFileName));
            ucResetAndUnlock.SetmailConficVisible = string.IsNullOrEmpty(mailSettings);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            LoadSettings();
        }
    }

    /// <summary>
    /// Profile attributes: the attributes a user may see and update in the profile page (AccountManagement.propertiesObj, the
    /// template the service fills with LoadTemplateWithValues). Add and Edit open FormConfigAttribute (its LDAP attributes come
    /// from the AD schema through IAdminClient.LoadSchemaAttributes); GetAttribute goes to GetPosition in the list.
    /// </summary>
    public class UCProfileAttributes : UserControl
    {
        private DataGridView dgvAttributes;
        private List<ADPropertyParameters> attributes = new List<ADPropertyParameters>();
        private ADPropertiesTemplate template = new ADPropertiesTemplate();
        public ObjectType ObjType = ObjectType.User;

        public UCProfileAttributes()
        {
            dgvAttributes = new DataGridView();
            dgvAttributes.Name = "dgvAttributes";
            dgvAttributes.Dock = DockStyle.Fill;
            dgvAttributes.ReadOnly = true;
            dgvAttributes.AllowUserToAddRows = false;
            dgvAttributes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvAttributes.MultiSelect = false;
            dgvAttributes.Columns.Add("LdapName", "LDAP attribute");
            dgvAttributes.Columns.Add("DisplayName", "Display name");
            dgvAttributes.Columns.Add("PropertyType", "Type");
            dgvAttributes.Columns.Add("Editable", "Editable");
            Controls.Add(dgvAttributes);
            PlainPage.AddButtons(this, PlainPage.NewButton("btnRemove", "Remove", btnRemove_Click), PlainPage.NewButton("btnEdit", "Edit", btnEdit_Click),
                PlainPage.NewButton("btnAdd", "Add", btnAdd_Click));
            PlainPage.AddHeader(this, "Profile Attributes");
        }

        public List<ADPropertyParameters> Attributes
        {
            get { return attributes; }
        }

        public void SetToUI(ADPropertiesTemplate value)
        {
            template = value ?? new ADPropertiesTemplate();
            attributes = new List<ADPropertyParameters>();
            foreach (ADPropertiesTabConfig tab in template.AdPropertyTabs)
            {
                attributes.AddRange(tab.AdPropertyParams);
            }
            ShowAttributes();
        }

        public ADPropertiesTemplate GetFromUI()
        {
            ADPropertiesTabConfig tab = template.AdPropertyTabs.Count > 0 ? template.AdPropertyTabs[0] : new ADPropertiesTabConfig { Name = "General" };
            tab.AdPropertyParams = new List<ADPropertyParameters>(attributes);
            template.AdPropertyTabs = new List<ADPropertiesTabConfig> { tab };
            template.AccType = ObjType;
            return template;
        }

        private void ShowAttributes()
        {
            dgvAttributes.Rows.Clear();
            foreach (ADPropertyParameters attribute in attributes)
            {
                dgvAttributes.Rows.Add(attribute.LdapName, attribute.DisplayName, attribute.PropertyType.ToString(), attribute.Editable.ToString());
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FormConfigAttribute form = new FormConfigAttribute(ObjType, attributes.Count);
            form.ShowInTaskbar = false;
            if (DialogResult.OK == FormBase.ShowChildDialog(ParentForm, form))
            {
                attributes.Insert(form.GetPosition, form.GetAttribute);
                ShowAttributes();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (dgvAttributes.CurrentRow == null)
            {
                return;
            }
            int index = dgvAttributes.CurrentRow.Index;
            FormConfigAttribute form = new FormConfigAttribute(attributes[index], ObjType, attributes.Count, index);
            form.ShowInTaskbar = false;
            if (DialogResult.OK == FormBase.ShowChildDialog(ParentForm, form))
            {
                ADPropertyParameters attribute = form.GetAttribute;
                attributes.RemoveAt(index);
                attributes.Insert(form.GetPosition, attribute);
                ShowAttributes();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (dgvAttributes.CurrentRow != null)
            {
                attributes.RemoveAt(dgvAttributes.CurrentRow.Index);
                ShowAttributes();
            }
        }
    }

    /// <summary>
    /// Edits one notification mail (UCEmailNotification.cs:446,509; UCHDEmailNotification.cs:97,127): subject and content of the
    /// notification type named in the header. OK closes only with a subject and a content.
    /// </summary>
    public class FormNotification : FormBase
    {
        private Label lblHeader;
        private Label lblMessage;
        private TextBox tbSubject;
        private TextBox tbContent;

        public FormNotification()
        {
            Text = "Notification";
            ClientSize = new Size(520, 340);
            tbContent = new TextBox();
            tbContent.Name = "tbContent";
            tbContent.Multiline = true;
            tbContent.ScrollBars = ScrollBars.Vertical;
            tbContent.Dock = DockStyle.Fill;
            Controls.Add(tbContent);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbSubject = PlainPage.AddField(grid, "Subject:", new TextBox());
            tbSubject.Name = "tbSubject";
            PlainPage.AddField(grid, "Content:", new Label());
            lblMessage = PlainPage.AddMessage(this);
            lblHeader = PlainPage.AddHeader(this, "Notification");
            Button ok = PlainPage.NewButton("btnOK", "OK", btnOK_Click);
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", (s, e) => DialogResult = DialogResult.Cancel), ok);
            AcceptButton = ok;
        }

        public string SetHeader
        {
            set { lblHeader.Text = value; }
        }

        public string Subject
        {
            get { return tbSubject.Text; }
            set { tbSubject.Text = value; }
        }

        public string Content
        {
            get { return tbContent.Text; }
            set { tbContent.Text = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tbSubject.Text.Trim().Length == 0 || tbContent.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter the subject and the content of the mail.";
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Help-desk reset / unlock options (the Reset Settings tab of UCAllHelpDeskSettings, HDMgr.ssPasswordResetSettings): how the
    /// help desk's reset page offers enabling the account, "change at next logon", a random password and unlocking (VisibleTypes),
    /// and whether it shows the password. Every option must be chosen.
    /// </summary>
    public class UCResetUnlockSettings : UserControl
    {
        public bool ChangesOccure;
        public string SetHelpCOntent;
        private ComboBox cmbEnableDisableUser, cmbPasswordChangeOption, cmbRandomPasswordSettings, cmbUnlockLockedUser;
        private CheckBox cbShowPassword;
        private Label lblMessage;

        public UCResetUnlockSettings()
        {
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            cmbEnableDisableUser = PlainPage.AddField(grid, "Enable the account:", NewCombo("cmbEnableDisableUser"));
            cmbPasswordChangeOption = PlainPage.AddField(grid, "Change password at next logon:", NewCombo("cmbPasswordChangeOption"));
            cmbRandomPasswordSettings = PlainPage.AddField(grid, "Random password:", NewCombo("cmbRandomPasswordSettings"));
            cmbUnlockLockedUser = PlainPage.AddField(grid, "Unlock the account:", NewCombo("cmbUnlockLockedUser"));
            cbShowPassword = PlainPage.AddField(grid, "", new CheckBox());
            cbShowPassword.Name = "cbShowPassword";
            cbShowPassword.Text = "Show the password to the help desk";
            cbShowPassword.CheckedChanged += (s, e) => ChangesOccure = true;
            PlainPage.AddHeader(this, "Reset / Unlock Settings");
        }

        private ComboBox NewCombo(string name)
        {
            ComboBox combo = new ComboBox();
            combo.Name = name;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(new object[] { VisibleTypes.Always, VisibleTypes.Never, VisibleTypes.Optional });
            combo.SelectedIndexChanged += (s, e) => ChangesOccure = true;
            return combo;
        }

        public SSPasswordResetSettings GetFromUI()
        {
            SSPasswordResetSettings settings = new SSPasswordResetSettings();
            settings.EnableDisableUser = (VisibleTypes)cmbEnableDisableUser.SelectedItem;
            settings.PasswordChangeOption = (VisibleTypes)cmbPasswordChangeOption.SelectedItem;
            settings.RandomPasswordSettings = (VisibleTypes)cmbRandomPasswordSettings.SelectedItem;
            settings.UnlockLockedUser = (VisibleTypes)cmbUnlockLockedUser.SelectedItem;
            settings.ShowPassword = cbShowPassword.Checked;
            return settings;
        }

        public void SetToUI(SSPasswordResetSettings value)
        {
            value = value ?? new SSPasswordResetSettings();
            cmbEnableDisableUser.SelectedItem = value.EnableDisableUser;
            cmbPasswordChangeOption.SelectedItem = value.PasswordChangeOption;
            cmbRandomPasswordSettings.SelectedItem = value.RandomPasswordSettings;
            cmbUnlockLockedUser.SelectedItem = value.UnlockLockedUser;
            cbShowPassword.Checked = value.ShowPassword;
            lblMessage.Text = string.Empty;
        }

        public bool UIValidation()
        {
            foreach (ComboBox combo in new[] { cmbEnableDisableUser, cmbPasswordChangeOption, cmbRandomPasswordSettings, cmbUnlockLockedUser })
            {
                if (combo.SelectedItem == null)
                {
                    lblMessage.Text = "Choose an option for every reset setting.";
                    return false;
                }
            }
            lblMessage.Text = string.Empty;
            return true;
        }
    }

    /// <summary>
    /// Find-logon-name settings (UCResetAndUnlock.cs:271, AccountManagement.ulogonSettings): the LDAP attribute a user is found by,
    /// the name the self-service page shows for it (the service's SearchLdapName), and the mail that sends the logon name (the
    /// e-mail attribute, subject and content). OK closes only with an attribute and its display name.
    /// </summary>
    public class FormConfigToFindLogonName : FormBase
    {
        private TextBox tbLdapAttribute, tbDisplayName, tbEmailAttribute, tbSubject, tbContent;
        private Label lblMessage;

        public FormConfigToFindLogonName()
        {
            Text = "Find Logon Name";
            ClientSize = new Size(520, 330);
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbLdapAttribute = PlainPage.AddField(grid, "Find the user by (LDAP attribute):", new TextBox { Name = "tbLdapAttribute" });
            tbDisplayName = PlainPage.AddField(grid, "Shown to the user as:", new TextBox { Name = "tbDisplayName" });
            tbEmailAttribute = PlainPage.AddField(grid, "E-mail address attribute:", new TextBox { Name = "tbEmailAttribute" });
            tbSubject = PlainPage.AddField(grid, "Mail subject:", new TextBox { Name = "tbSubject" });
            tbContent = PlainPage.AddField(grid, "Mail content:", new TextBox { Name = "tbContent", Multiline = true, Height = 80 });
            PlainPage.AddHeader(this, "Find Logon Name");
            Button ok = PlainPage.NewButton("btnOK", "OK", btnOK_Click);
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", (s, e) => DialogResult = DialogResult.Cancel), ok);
            AcceptButton = ok;
        }

        public void SetToUI(ULogonSetting value)
        {
            value = value ?? new ULogonSetting();
            tbLdapAttribute.Text = value.ldabAttr;
            tbDisplayName.Text = value.displayName;
            tbEmailAttribute.Text = value.emailattr;
            tbSubject.Text = value.subject;
            tbContent.Text = value.content;
        }

        public ULogonSetting GetFromUI()
        {
            ULogonSetting value = new ULogonSetting();
            value.ldabAttr = tbLdapAttribute.Text.Trim();
            value.displayName = tbDisplayName.Text.Trim();
            value.emailattr = tbEmailAttribute.Text.Trim();
            value.subject = tbSubject.Text;
            value.content = tbContent.Text;
            return value;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tbLdapAttribute.Text.Trim().Length == 0 || tbDisplayName.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter the LDAP attribute and the name shown for it.";
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The find-logon-name link of the verification page: its handler (lnklblConfig_LinkClicked) is in UCResetAndUnlock.cs, the
    /// link itself was not in its Designer; and the settings it edits, which the host saves in AccountManagement.ulogonSettings.
    /// </summary>
    public partial class UCResetAndUnlock
    {
        private LinkLabel lnklblConfig;

        internal void AddFindLogonNameLink()
        {
            lnklblConfig = new LinkLabel();
            lnklblConfig.Name = "lnklblConfig";
            lnklblConfig.AutoSize = true;
            lnklblConfig.Text = "Configure Find Logon Name";
            lnklblConfig.Location = new Point(llblSMTPSettings.Left, cbAnsRegQues.Top);
            lnklblConfig.LinkClicked += new LinkLabelLinkClickedEventHandler(lnklblConfig_LinkClicked);
            pnlContainer.Controls.Add(lnklblConfig);
        }

        public ULogonSetting LogonSetting
        {
            get { return ulogSetting; }
            set { ulogSetting = value ?? new ULogonSetting(); }
        }
    }
}
