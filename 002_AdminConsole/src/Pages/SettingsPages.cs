// Configuration / admin pages and dialogs that the first commit calls but does not have (UCMainConfig.cs:28-31,270-329;
// UCAllLanguageSetting.cs:22-27,276-390; UCScopes.cs:316-427; UCSubSearchSettings.cs:44-118; UCResetAndUnlock.cs:273-322;
// UCEmailNotification.cs/UCHDEmailNotification.cs (FormNotification); UCAllHelpDeskSettings.cs:104-118; FormRegisteredLicenses.cs:126;
// UCSelfServiceReport.Search.cs:51). Written for the build as plain screens with the members their callers use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    /// <summary>
    /// SMTP (mail server) settings of the connected scope (UCMainConfig.cs:258; UCResetAndUnlock.cs:315, UCEmailNotification.cs:429,489,
    /// UCHDEmailNotification.cs:77 as a dialog): GeneralLib.MailServerConfiguration in &lt;scope&gt;\MailServerConfiguration.xml, read and
    /// written through the service (IAdminClient.LoadSettings/SaveSettings), the file SSCommonMethods.Sendmail sends with.
    /// </summary>
    public class UCMailConfiguration : FormBase
    {
        private TextBox tbHost, tbPort, tbSender, tbUser, tbPassword;
        private CheckBox cbSSL;
        private Label lblMessage;
        private Button btnApplyAll;

        public UCMailConfiguration()
        {
            Text = "Mail Configuration";
            ClientSize = new Size(520, 330);
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbHost = PlainPage.AddField(grid, "Mail server (SMTP) host:", new TextBox());
            tbPort = PlainPage.AddField(grid, "Port:", new TextBox());
            tbSender = PlainPage.AddField(grid, "Sender e-mail address:", new TextBox());
            tbUser = PlainPage.AddField(grid, "User name:", new TextBox());
            tbPassword = PlainPage.AddField(grid, "Password:", new TextBox());
            tbPassword.UseSystemPasswordChar = true;
            cbSSL = PlainPage.AddField(grid, "", new CheckBox());
            cbSSL.Text = "Use SSL";
            PlainPage.AddHeader(this, "Mail Server Settings");
            btnApplyAll = PlainPage.NewButton("btnApplyAll", "Apply to all domains", btnApplyAll_Click);
            btnApplyAll.Visible = false;
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", btnCancel_Click), PlainPage.NewButton("btnSave", "Save", btnSave_Click), btnApplyAll);
            LoadSettings();
        }

        public bool GlobalChanges
        {
            set { btnApplyAll.Visible = value; }
        }

        private string SettingsFile
        {
            get { return System.IO.Path.Combine(CurrentDomainScope ?? string.Empty, GeneralVariables.MailServerConfigurationFileName); }
        }

        public void LoadSettings()
        {
            if (FormMain.adminClient == null)
            {
                return;
            }
            MailServerConfiguration config = MailServerConfiguration.ConvertXmlToInstance(FormMain.adminClient.LoadSettings(SettingsFile));
            tbHost.Text = config.HostName;
            tbPort.Text = config.Port > 0 ? config.Port.ToString() : "25";
            tbSender.Text = config.SenderId;
            tbUser.Text = config.LoginMailId;
            tbPassword.Text = config.LoginPassword;
            cbSSL.Checked = config.EnableSSL;
            lblMessage.Text = string.Empty;
        }

        public bool SaveSettings()
        {
            int port;
            if (tbHost.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter the mail server (SMTP) host.";
                return false;
            }
            if (!int.TryParse(tbPort.Text.Trim(), out port) || port < 1 || port > 65535)
            {
                lblMessage.Text = "Enter a port between 1 and 65535.";
                return false;
            }
            if (!tbSender.Text.Contains("@"))
            {
                lblMessage.Text = "Enter the sender's e-mail address.";
                return false;
            }
            MailServerConfiguration config = new MailServerConfiguration();
            config.HostName = tbHost.Text.Trim();
            config.Port = port;
            config.SenderId = tbSender.Text.Trim();
            config.LoginMailId = tbUser.Text.Trim();
            config.LoginPassword = tbPassword.Text;
            config.EnableSSL = cbSSL.Checked;
            bool saved = FormMain.adminClient.SaveSettings(config.ConvertInstanceToXml(), SettingsFile);
            lblMessage.Text = saved ? "Mail server settings saved." : "The service could not save the mail server settings.";
            return saved;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveSettings() && Modal)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (Modal)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            LoadSettings();
        }

        private void btnApplyAll_Click(object sender, EventArgs e)
        {
            string result;
            if (SaveSettings())
            {
                FormMain.adminClient.CopySettingsToAllDomains(CurrentDomainScope, GeneralVariables.MailServerConfigurationFileName, out result);
                lblMessage.Text = result;
            }
        }
    }

    /// <summary>
    /// Macro settings of the connected scope (UCMainConfig.cs:281): the macros (id, description) of MacroSettings, loaded and saved
    /// through the service (LoadMacroSettings, SaveMacroSettings, CopyMacroSettingsToAllDomains).
    /// </summary>
    public class FormMacros : FormBase
    {
        private bool isNotify;
        private DataGridView dgvMacros;
        private Label lblMessage;
        private Button btnApplyAll;

        public FormMacros(bool isNotify, bool isDialog)
        {
            this.isNotify = isNotify;
            Text = "Macro Settings";
            ClientSize = new Size(600, 400);
            dgvMacros = new DataGridView();
            dgvMacros.Name = "dgvMacros";
            dgvMacros.Dock = DockStyle.Fill;
            dgvMacros.AllowUserToAddRows = false;
            dgvMacros.AllowUserToDeleteRows = false;
            dgvMacros.RowHeadersVisible = false;
            dgvMacros.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvMacros.Columns.Add("Id", "Macro");
            dgvMacros.Columns.Add("Description", "Description");
            dgvMacros.Columns["Id"].ReadOnly = true;
            Controls.Add(dgvMacros);
            lblMessage = PlainPage.AddMessage(this);
            PlainPage.AddHeader(this, "Macro Settings");
            btnApplyAll = PlainPage.NewButton("btnApplyAll", "Apply to all domains", btnApplyAll_Click);
            btnApplyAll.Visible = false;
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", btnCancel_Click), PlainPage.NewButton("btnSave", "Save", btnSave_Click), btnApplyAll);
            if (isDialog)
            {
                FormBorderStyle = FormBorderStyle.FixedDialog;
            }
            LoadSettings();
        }

        public bool GlobalChanges
        {
            set { btnApplyAll.Visible = value; }
        }

        public void LoadSettings()
        {
            dgvMacros.Rows.Clear();
            lblMessage.Text = string.Empty;
            if (FormMain.adminClient == null)
            {
                return;
            }
            MacroSettings settings = MacroSettings.GetInstanceFromXmlString(FormMain.adminClient.LoadMacroSettings(isNotify, CurrentDomainScope), isNotify);
            foreach (KeyValuePair<string, string> macro in settings.Macros)
            {
                dgvMacros.Rows.Add(macro.Key, macro.Value);
            }
        }

        public bool SaveSettings()
        {
            string message;
            MacroSettings settings = new MacroSettings();
            foreach (DataGridViewRow row in dgvMacros.Rows)
            {
                string description = Convert.ToString(row.Cells["Description"].Value).Trim();
                if (description.Length == 0)
                {
                    lblMessage.Text = string.Format("Enter a description for the macro {0}.", row.Cells["Id"].Value);
                    return false;
                }
                settings.Macros[Convert.ToString(row.Cells["Id"].Value)] = description;
            }
            bool saved = FormMain.adminClient.SaveMacroSettings(isNotify, CurrentDomainScope, settings.GetXmlStringFromInstance(), out message);
            lblMessage.Text = message;
            return saved;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveSettings() && Modal)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (Modal)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            LoadSettings();
        }

        private void btnApplyAll_Click(object sender, EventArgs e)
        {
            string result;
            if (SaveSettings())
            {
                FormMain.adminClient.CopyMacroSettingsToAllDomains(isNotify, CurrentDomainScope, out result);
                lblMessage.Text = result;
            }
        }
    }

    /// <summary>
    /// Export (report layout) settings (UCMainConfig.cs:311): SelfServiceComman.ExportSettings of the connected scope, kept beside the
    /// console (Config\&lt;scope&gt;\ExportSettings.xml), where the console's report export reads them (ExportSettings.GetExportParameter).
    /// </summary>
    public class FormExportSettings : FormBase
    {
        private TextBox tbFooterText, tbImageName;
        private CheckBox cbNeedFooter, cbNeedPageNumber, cbNeedLogo;
        private ComboBox cmbTheme;
        private Label lblMessage;

        public FormExportSettings()
        {
            Text = "Export Settings";
            ClientSize = new Size(520, 330);
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            cbNeedFooter = PlainPage.AddField(grid, "", new CheckBox());
            cbNeedFooter.Text = "Footer";
            tbFooterText = PlainPage.AddField(grid, "Footer text:", new TextBox());
            cbNeedPageNumber = PlainPage.AddField(grid, "", new CheckBox());
            cbNeedPageNumber.Text = "Page numbers";
            cbNeedLogo = PlainPage.AddField(grid, "", new CheckBox());
            cbNeedLogo.Text = "Logo";
            tbImageName = PlainPage.AddField(grid, "Logo image file:", new TextBox());
            cmbTheme = PlainPage.AddField(grid, "Theme:", new ComboBox());
            cmbTheme.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTheme.Items.AddRange(Enum.GetNames(typeof(GeneralLib.Export.ASNThemes)));
            PlainPage.AddHeader(this, "Export Settings");
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", btnCancel_Click), PlainPage.NewButton("btnSave", "Save", btnSave_Click));
            LoadSettings();
        }

        public bool GlobalChanges;

        /// <summary>Config\&lt;scope&gt; beside the console.</summary>
        public static string SettingsFolder
        {
            get { return System.IO.Path.Combine(GeneralVariables.GetConfigDirectory, CurrentDomainScope ?? string.Empty); }
        }

        public void LoadSettings()
        {
            WelleTor.ExportParameter parameter = ExportSettings.GetExportParameter(SettingsFolder);
            cbNeedFooter.Checked = parameter.needFooter;
            tbFooterText.Text = parameter.FooterText;
            cbNeedPageNumber.Checked = parameter.needPageNumber;
            cbNeedLogo.Checked = parameter.needLogo;
            tbImageName.Text = parameter.ImageName;
            cmbTheme.SelectedItem = parameter.Theme;
            lblMessage.Text = string.Empty;
        }

        public bool SaveSettings()
        {
            if (cbNeedFooter.Checked && tbFooterText.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter the footer text.";
                return false;
            }
            if (cbNeedLogo.Checked && !System.IO.File.Exists(tbImageName.Text))
            {
                lblMessage.Text = "Choose an existing logo image file.";
                return false;
            }
            ExportSettings settings = new ExportSettings();
            settings.exportParameter.needFooter = cbNeedFooter.Checked;
            settings.exportParameter.FooterText = tbFooterText.Text.Trim();
            settings.exportParameter.needPageNumber = cbNeedPageNumber.Checked;
            settings.exportParameter.needLogo = cbNeedLogo.Checked;
            settings.exportParameter.ImageName = tbImageName.Text;
            settings.exportParameter.Theme = Convert.ToString(cmbTheme.SelectedItem ?? "Green");
            try
            {
                settings.Save(SettingsFolder);
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
                return false;
            }
            lblMessage.Text = "Export settings saved.";
            return true;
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
    /// Database page of the Admin page (UCAllLanguageSetting.cs:328): the storage the service uses, as the service reports it
    /// (ICommonClient.DBStatus: edition, instance, database, size, state); Refresh makes the service reload its storage settings
    /// (RefreshDBManagement) and shows the state again. The console has no storage of its own: the set-up is the service manager's
    /// (006 ServiceController.UCDBConfiguration).
    /// </summary>
    public class UCDBConfiguration : UserControl
    {
        private TextBox tbEdition, tbInstance, tbDatabase, tbSize, tbStatus;
        private Label lblMessage;
        public DBManagement Status;

        public UCDBConfiguration()
        {
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbEdition = PlainPage.AddField(grid, "Edition:", new TextBox());
            tbInstance = PlainPage.AddField(grid, "SQL Server instance:", new TextBox());
            tbDatabase = PlainPage.AddField(grid, "Database:", new TextBox());
            tbSize = PlainPage.AddField(grid, "Size:", new TextBox());
            tbStatus = PlainPage.AddField(grid, "State:", new TextBox());
            foreach (TextBox box in new[] { tbEdition, tbInstance, tbDatabase, tbSize, tbStatus })
            {
                box.ReadOnly = true;
            }
            PlainPage.AddHeader(this, "Database Configuration");
            PlainPage.AddButtons(this, PlainPage.NewButton("btnRefresh", "Refresh", btnRefresh_Click));
            ShowStatus();
        }

        public bool ShowStatus()
        {
            string message = string.Empty;
            Status = null;
            try
            {
                if (FormMain.commonClient != null)
                {
                    Status = FormMain.commonClient.DBStatus(out message);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            if (Status != null)
            {
                tbEdition.Text = Status.Edition.ToString();
                tbInstance.Text = Status.SqlInstance;
                tbDatabase.Text = Status.DatabaseName;
                tbSize.Text = Status.Size;
                tbStatus.Text = Status.Status ? "Connected" : "Not connected";
                if (string.IsNullOrEmpty(message))
                {
                    message = Status.Message;
                }
            }
            lblMessage.Text = message;
            return Status != null && Status.Status;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                FormMain.commonClient.RefreshDBManagement();
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
                return;
            }
            ShowStatus();
        }
    }

    /// <summary>
    /// Multilingual page (UCAllLanguageSetting.cs:312): the languages of the service's language settings (IAdminClient.LoadLanguageSettings)
    /// and the keys and texts of the chosen one (ICommonClient.GetKeysAndValues); a language name can be checked against the service
    /// (IsExistLanguage).
    /// </summary>
    public class UCCustomization : UserControl
    {
        private UCLanguageSettings ucLanguages;
        private DataGridView dgvTexts;

        public UCCustomization()
        {
            dgvTexts = new DataGridView();
            dgvTexts.Name = "dgvTexts";
            dgvTexts.Dock = DockStyle.Fill;
            dgvTexts.ReadOnly = true;
            dgvTexts.AllowUserToAddRows = false;
            dgvTexts.RowHeadersVisible = false;
            dgvTexts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvTexts.Columns.Add("Key", "Key");
            dgvTexts.Columns.Add("Value", "Text");
            Controls.Add(dgvTexts);
            ucLanguages = new UCLanguageSettings();
            ucLanguages.Dock = DockStyle.Top;
            ucLanguages.Height = 150;
            ucLanguages.LanguageChanged += delegate { ShowTexts(ucLanguages.SelectedLanguage); };
            Controls.Add(ucLanguages);
            PlainPage.AddHeader(this, "Multilingual");
            ShowTexts(ucLanguages.SelectedLanguage);
        }

        public UCLanguageSettings Languages
        {
            get { return ucLanguages; }
        }

        public void ShowTexts(string language)
        {
            dgvTexts.Rows.Clear();
            if (FormMain.commonClient == null || string.IsNullOrEmpty(language))
            {
                return;
            }
            foreach (KeyValuePair<string, string> text in FormMain.commonClient.GetKeysAndValues(language))
            {
                dgvTexts.Rows.Add(text.Key, text.Value);
            }
        }
    }

    /// <summary>
    /// Language settings (UCAllLanguageSetting.cs:264-280): the languages the service has (LoadLanguageSettings) and a check of a
    /// language name (IsExistLanguage).
    /// </summary>
    public class UCLanguageSettings : UserControl
    {
        private ComboBox cmbLanguage;
        private TextBox tbLanguage;
        private Label lblMessage;

        public event EventHandler LanguageChanged;

        public UCLanguageSettings()
        {
            lblMessage = PlainPage.AddMessage(this);
            lblMessage.ForeColor = SystemColors.ControlText;
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            cmbLanguage = PlainPage.AddField(grid, "Language:", new ComboBox());
            cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLanguage.SelectedIndexChanged += delegate
            {
                if (LanguageChanged != null)
                {
                    LanguageChanged(this, EventArgs.Empty);
                }
            };
            tbLanguage = PlainPage.AddField(grid, "Check a language:", new TextBox());
            Button btnCheck = PlainPage.AddField(grid, "", PlainPage.NewButton("btnCheck", "Check", delegate { CheckLanguage(); }));
            btnCheck.Dock = DockStyle.None;
            LoadLanguages();
        }

        public string SelectedLanguage
        {
            get { return cmbLanguage.SelectedItem as string; }
        }

        public void LoadLanguages()
        {
            cmbLanguage.Items.Clear();
            if (FormMain.adminClient == null)
            {
                return;
            }
            string xml = FormMain.adminClient.LoadLanguageSettings();
            if (!string.IsNullOrEmpty(xml))
            {
                foreach (LanguageSettings language in LanguageSettings.GetListLanguageSetting(xml))
                {
                    cmbLanguage.Items.Add(language.Language);
                }
            }
            if (cmbLanguage.Items.Count > 0)
            {
                cmbLanguage.SelectedIndex = 0;
            }
        }

        public bool CheckLanguage()
        {
            string language = tbLanguage.Text.Trim();
            if (language.Length == 0)
            {
                lblMessage.Text = "Enter a language name.";
                return false;
            }
            bool exists = FormMain.adminClient.IsExistLanguage(language);
            lblMessage.Text = string.Format(exists ? "The service has the language {0}." : "The service has no language {0}.", language);
            return exists;
        }
    }

    /// <summary>
    /// Service connection page of the Admin page (UCAllLanguageSetting.cs:343): the host and port of the Self Service service in
    /// ServiceSetting.xml beside the console, edited with the embedded FormServiceConnector (checked against the service before saving).
    /// </summary>
    public class UCServiceConnector : UserControl
    {
        private FormServiceConnector connector;

        public UCServiceConnector()
        {
            connector = new FormServiceConnector();
            connector.TopLevel = false;
            connector.FormBorderStyle = FormBorderStyle.None;
            connector.Dock = DockStyle.Fill;
            connector.PropertyLoad(true);
            Controls.Add(connector);
            connector.Show();
            PlainPage.AddHeader(this, "Service Connection");
        }

        public FormServiceConnector Connector
        {
            get { return connector; }
        }
    }

    /// <summary>
    /// Display settings (UCAllLanguageSetting.cs:375): the title and logo the service's clients show (DisplaySettings; read with
    /// ICommonClient.GetDisplaySettings, written back into the service's DisplaySettings.xml with IAdminClient.SaveSettings), the ones
    /// FormMain_Load puts in the console's header.
    /// </summary>
    public class FormDisplaySettings : FormBase
    {
        public const string DisplaySettingsFileName = "DisplaySettings.xml";
        private CheckBox cbUseOneToAll;
        private TextBox tbTitle, tbLogo;
        private Label lblMessage;
        private DisplaySettings settings;

        public FormDisplaySettings()
        {
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            cbUseOneToAll = PlainPage.AddField(grid, "", new CheckBox());
            cbUseOneToAll.Text = "One title and logo for all clients";
            tbTitle = PlainPage.AddField(grid, "Title:", new TextBox());
            tbLogo = PlainPage.AddField(grid, "Logo image file (empty: keep):", new TextBox());
            PlainPage.AddHeader(this, "Display Settings");
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", delegate { LoadSettings(); }), PlainPage.NewButton("btnSave", "Save", delegate { SaveSettings(); }));
            LoadSettings();
        }

        private AuthorizationType TitleType
        {
            get { return cbUseOneToAll.Checked ? AuthorizationType.ALL : AuthorizationType.Admin; }
        }

        public void LoadSettings()
        {
            string message = string.Empty;
            string xml = FormMain.commonClient == null ? string.Empty : FormMain.commonClient.GetDisplaySettings(out message);
            settings = string.IsNullOrEmpty(xml) ? new DisplaySettings() : DisplaySettings.GetSettingsFromXMLString(xml);
            cbUseOneToAll.Checked = settings.UseOneToAll;
            string title;
            tbTitle.Text = settings.titles.TryGetValue(TitleType, out title) ? title : string.Empty;
            tbLogo.Text = string.Empty;
            lblMessage.Text = message;
        }

        public bool SaveSettings()
        {
            if (tbTitle.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter a title.";
                return false;
            }
            if (tbLogo.Text.Length > 0 && !System.IO.File.Exists(tbLogo.Text))
            {
                lblMessage.Text = "Choose an existing logo image file.";
                return false;
            }
            settings.UseOneToAll = cbUseOneToAll.Checked;
            settings.titles[TitleType] = tbTitle.Text.Trim();
            if (tbLogo.Text.Length > 0)
            {
                settings.images[TitleType] = Convert.ToBase64String(System.IO.File.ReadAllBytes(tbLogo.Text));
            }
            else if (!settings.images.ContainsKey(TitleType))
            {
                settings.images[TitleType] = string.Empty;      // FormMain_Load reads the logo of the title it shows
            }
            bool saved = FormMain.adminClient.SaveSettings(settings.GetXmlStringFromSettings(), DisplaySettingsFileName);
            lblMessage.Text = saved ? "Display settings saved." : "The service could not save the display settings.";
            return saved;
        }
    }

    // FormNotification: AccountManagementPages.cs.

    /// <summary>
    /// Picks an attribute and, for a quick-search attribute, its search modes (GeneralLib.SearchMode names) for the search settings
    /// (UCSubSearchSettings.cs:44,66,79,106). OK closes only with an attribute that is not in the list yet and, for quick search, a mode.
    /// </summary>
    public class FormAddNewAttribute : FormBase
    {
        private Label lblHeader;
        private Label lblMessage;
        private TextBox tbAttribute;
        private CheckedListBox clbModes;
        private bool isQuickSearch;
        private string editedAttribute;
        public List<string> existAttributes;

        public FormAddNewAttribute(bool isQuickSearch, GeneralLib.DesktopControls.ObjectType objectType)
        {
            this.isQuickSearch = isQuickSearch;
            existAttributes = new List<string>();
            Text = string.Format("Add Attribute ({0})", objectType);
            ClientSize = new Size(380, isQuickSearch ? 300 : 170);
            StartPosition = FormStartPosition.CenterParent;
            clbModes = new CheckedListBox();
            clbModes.Name = "clbModes";
            clbModes.Dock = DockStyle.Fill;
            clbModes.CheckOnClick = true;
            clbModes.Items.AddRange(Enum.GetNames(typeof(SearchMode)));
            clbModes.Visible = isQuickSearch;
            Controls.Add(clbModes);
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Top;
            lblMessage.ForeColor = Color.Firebrick;
            Controls.Add(lblMessage);
            tbAttribute = new TextBox();
            tbAttribute.Name = "tbAttribute";
            tbAttribute.Dock = DockStyle.Top;
            Controls.Add(tbAttribute);
            Label lblAttribute = new Label();
            lblAttribute.Dock = DockStyle.Top;
            lblAttribute.Text = "LDAP attribute name:";
            Controls.Add(lblAttribute);
            lblHeader = PlainPage.AddHeader(this, "Add Attribute");
            PlainPage.AddOkCancel(this);
            Button ok = (Button)AcceptButton;
            ok.DialogResult = DialogResult.None;
            ok.Click += btnOk_Click;
        }

        public string SetHeader
        {
            set { lblHeader.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string attribute = tbAttribute.Text.Trim();
            if (attribute.Length == 0)
            {
                lblMessage.Text = "Enter an attribute name.";
            }
            else if (existAttributes.Exists(a => string.Equals(a, attribute, StringComparison.OrdinalIgnoreCase))
                && !string.Equals(attribute, editedAttribute, StringComparison.OrdinalIgnoreCase))
            {
                lblMessage.Text = string.Format("The attribute {0} is already in the list.", attribute);
            }
            else if (isQuickSearch && clbModes.CheckedItems.Count == 0)
            {
                lblMessage.Text = "Select at least one search condition.";
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        public AttributeInfo GetFromUI()
        {
            AttributeInfo info = new AttributeInfo();
            info.Attribute = tbAttribute.Text.Trim();
            foreach (object item in clbModes.CheckedItems)
            {
                info.CheckedItems.Add(item.ToString());
            }
            return info;
        }

        public void SetToUI(AttributeInfo info)
        {
            editedAttribute = info.Attribute;
            tbAttribute.Text = info.Attribute;
            for (int i = 0; i < clbModes.Items.Count; i++)
            {
                clbModes.SetItemChecked(i, info.CheckedItems.Contains(clbModes.Items[i].ToString()));
            }
        }
    }

    // UCResetUnlockSettings: AccountManagementPages.cs.

    /// <summary>
    /// Administrators of the connected scope (UCScopes.cs:421-427): the users besides the domain admins that may log in to the console,
    /// kept by the service in the scope's role settings (IAdminClient.LoadRoleSettings / SaveRoleSettings: &lt;RoleManagement&gt; with one
    /// &lt;User&gt; DN each). OK saves them.
    /// </summary>
    public class UCRolemanagement : FormBase
    {
        private ListBox lbAdmins;
        private TextBox tbUser;
        private Label lblMessage;

        public UCRolemanagement()
        {
            Text = "Scope Administrators";
            ClientSize = new Size(520, 360);
            lbAdmins = new ListBox();
            lbAdmins.Name = "lbAdmins";
            lbAdmins.Dock = DockStyle.Fill;
            Controls.Add(lbAdmins);
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbUser = PlainPage.AddField(grid, "User (distinguished name):", new TextBox());
            PlainPage.AddHeader(this, "Scope Administrators - " + CurrentDomainScope);
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", btnCancel_Click), PlainPage.NewButton("btnOk", "OK", btnOk_Click),
                PlainPage.NewButton("btnRemove", "Remove", btnRemove_Click), PlainPage.NewButton("btnAdd", "Add", btnAdd_Click));
            foreach (string admin in LoadAdmins(CurrentDomainScope))
            {
                lbAdmins.Items.Add(admin);
            }
        }

        /// <summary>The administrators (DNs) of a scope's role settings.</summary>
        public static List<string> LoadAdmins(string scopeDn)
        {
            List<string> admins = new List<string>();
            string xml = FormMain.adminClient == null ? string.Empty : FormMain.adminClient.LoadRoleSettings(scopeDn);
            if (!string.IsNullOrEmpty(xml))
            {
                foreach (System.Xml.Linq.XElement user in System.Xml.Linq.XElement.Parse(xml).Elements("User"))
                {
                    admins.Add(user.Value);
                }
            }
            return admins;
        }

        public List<string> GetAdmins()
        {
            List<string> admins = new List<string>();
            foreach (object item in lbAdmins.Items)
            {
                admins.Add(item.ToString());
            }
            return admins;
        }

        public bool AddAdmin()
        {
            string user = tbUser.Text.Trim();
            if (user.Length == 0)
            {
                lblMessage.Text = "Enter the user's distinguished name.";
                return false;
            }
            if (GetAdmins().Exists(a => string.Equals(a, user, StringComparison.OrdinalIgnoreCase)))
            {
                lblMessage.Text = string.Format("{0} is already an administrator of this scope.", user);
                return false;
            }
            lbAdmins.Items.Add(user);
            tbUser.Text = string.Empty;
            lblMessage.Text = string.Empty;
            return true;
        }

        public bool SaveAdmins()
        {
            System.Xml.Linq.XElement roles = new System.Xml.Linq.XElement("RoleManagement");
            foreach (string admin in GetAdmins())
            {
                roles.Add(new System.Xml.Linq.XElement("User", admin));
            }
            bool saved = FormMain.adminClient.SaveRoleSettings(roles.ToString(), CurrentDomainScope);
            lblMessage.Text = saved ? string.Empty : "The service could not save the administrators.";
            return saved;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddAdmin();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lbAdmins.SelectedItem != null)
            {
                lbAdmins.Items.Remove(lbAdmins.SelectedItem);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (SaveAdmins())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }

    /// <summary>Yes/No question with a "delete completely" option.</summary>
    public class FormDialogBox : FormBase
    {
        private CheckBox cbCompleteDelete;

        public FormDialogBox(string text, string caption)
        {
            Text = caption;
            ClientSize = new Size(400, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.Padding = new Padding(12);
            info.Text = text;
            Controls.Add(info);
            cbCompleteDelete = new CheckBox();
            cbCompleteDelete.Dock = DockStyle.Bottom;
            cbCompleteDelete.Text = "Delete completely";
            Controls.Add(cbCompleteDelete);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Button no = new Button();
            no.Text = "No";
            no.DialogResult = DialogResult.No;
            Button yes = new Button();
            yes.Text = "Yes";
            yes.DialogResult = DialogResult.Yes;
            buttons.Controls.Add(no);
            buttons.Controls.Add(yes);
            Controls.Add(buttons);
        }

        public bool IsCompleteDelete
        {
            get { return cbCompleteDelete.Checked; }
        }
    }

    /// <summary>
    /// Edits one configured scope (UCScopes.cs:310-336): display name, administrator account and password (empty: kept), domain
    /// controllers. OK checks the account against the domain through the service (ICommonClient.CheckScopeStatusBeforeConfigure) and
    /// writes the scope into the service's Domains.xml (IAdminClient.LoadSettings / SaveSettings).
    /// </summary>
    public class FormNewScopeManagement : FormBase
    {
        private ScopeManagement scope;
        private TextBox tbScopeName, tbDomain, tbUser, tbPassword, tbDomainControllers;
        private Label lblMessage;

        public FormNewScopeManagement(string title)
        {
            Text = title;
            ClientSize = new Size(520, 320);
            StartPosition = FormStartPosition.CenterParent;
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbScopeName = PlainPage.AddField(grid, "Scope name:", new TextBox());
            tbDomain = PlainPage.AddField(grid, "Domain:", new TextBox());
            tbDomain.ReadOnly = true;
            tbUser = PlainPage.AddField(grid, "Administrator:", new TextBox());
            tbPassword = PlainPage.AddField(grid, "Password (empty: unchanged):", new TextBox());
            tbPassword.UseSystemPasswordChar = true;
            tbDomainControllers = PlainPage.AddField(grid, "Domain controllers (comma separated):", new TextBox());
            PlainPage.AddHeader(this, title);
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", delegate { DialogResult = DialogResult.Cancel; }),
                PlainPage.NewButton("btnOk", "OK", delegate { if (SaveScope()) DialogResult = DialogResult.OK; }));
        }

        public void SetToUI(ScopeManagement value)
        {
            scope = value;
            tbScopeName.Text = value.ScopeName;
            tbDomain.Text = value.DomainName;
            tbUser.Text = value.Username;
            tbPassword.Text = string.Empty;
            tbDomainControllers.Text = value.DomainControllers == null ? string.Empty : string.Join(", ", value.DomainControllers.ToArray());
        }

        public bool SaveScope()
        {
            string message;
            if (tbScopeName.Text.Trim().Length == 0 || tbUser.Text.Trim().Length == 0)
            {
                lblMessage.Text = "Enter the scope name and the administrator.";
                return false;
            }
            ScopeManagement edited = ScopeManagement.GetInstanceFromXmlStr(scope.ConvertInstanceToString());
            edited.ScopeName = tbScopeName.Text.Trim();
            edited.Username = tbUser.Text.Trim();
            if (tbPassword.Text.Length > 0)
            {
                edited.Password = tbPassword.Text;
            }
            edited.DomainControllers = new List<string>();
            foreach (string dc in tbDomainControllers.Text.Split(','))
            {
                if (dc.Trim().Length > 0)
                {
                    edited.DomainControllers.Add(dc.Trim());
                }
            }
            if (!FormMain.commonClient.CheckScopeStatusBeforeConfigure(edited.ConvertInstanceToString(), out message))
            {
                lblMessage.Text = string.IsNullOrEmpty(message) ? "The domain refused the account." : message;
                return false;
            }
            DomainSettings domainSettings = DomainSettings.ConvertStringToInstance(FormMain.adminClient.LoadSettings(SSCommanVariables.DomainSettingsFileName));
            int index = domainSettings.Scopes.FindIndex(o => o.Scope.Equals(scope.Scope, StringComparison.InvariantCultureIgnoreCase));
            if (index < 0)
            {
                lblMessage.Text = "The scope is no longer configured.";
                return false;
            }
            domainSettings.Scopes[index] = edited;
            if (!FormMain.adminClient.SaveSettings(domainSettings.ConvertInstanceToString(), SSCommanVariables.DomainSettingsFileName))
            {
                lblMessage.Text = "The service could not save the scope.";
                return false;
            }
            scope = edited;
            return true;
        }
    }

    /// <summary>
    /// Licence request for a domain (FormRegisteredLicenses.cs:126, the grid's Request button): the domain and its user count as the
    /// service counted them (GetLicInfo), the product and billing, and who asks; Save writes the request to a file for the vendor,
    /// who makes the licence file that FormLicense registers. No licence is made here.
    /// </summary>
    public class FormLicenseRequest : FormBase
    {
        private TextBox tbDomain, tbCount, tbName, tbCompany, tbMail;
        private Label lblMessage;

        public FormLicenseRequest(string domain, string count)
        {
            Text = "Licence request";
            ClientSize = new Size(460, 330);
            PlainPage.AddButtons(this, PlainPage.NewButton("btnCancel", "Cancel", (s, e) => DialogResult = DialogResult.Cancel),
                PlainPage.NewButton("btnSave", "Save Request", btnSave_Click));
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbDomain = PlainPage.AddField(grid, "Domain:", new TextBox { ReadOnly = true, Text = domain });
            PlainPage.AddField(grid, "Product:", new TextBox { ReadOnly = true, Text = SSCommanVariables.licProduct + " (" + SSCommanVariables.licBilling + ")" });
            tbCount = PlainPage.AddField(grid, "Number of users:", new TextBox { Text = count });
            tbName = PlainPage.AddField(grid, "Your name:", new TextBox());
            tbCompany = PlainPage.AddField(grid, "Company:", new TextBox());
            tbMail = PlainPage.AddField(grid, "E-mail:", new TextBox());
            PlainPage.AddHeader(this, "Request a licence");
        }

        /// <summary>Writes the request (XML) to the file; refuses a request without a user count, a name or an e-mail address.</summary>
        public bool SaveRequest(string fileName)
        {
            int users;
            if (!CheckRequest(out users))
            {
                return false;
            }
            new System.Xml.Linq.XElement("LicenseRequest",
                new System.Xml.Linq.XAttribute("Product", SSCommanVariables.licProduct),
                new System.Xml.Linq.XAttribute("Billing", SSCommanVariables.licBilling),
                new System.Xml.Linq.XAttribute(LicenseInfo.attrScopeDn, tbDomain.Text),
                new System.Xml.Linq.XAttribute(LicenseInfo.attrNoOfLics, users),
                new System.Xml.Linq.XAttribute("Name", tbName.Text.Trim()),
                new System.Xml.Linq.XAttribute("Company", tbCompany.Text.Trim()),
                new System.Xml.Linq.XAttribute("Mail", tbMail.Text.Trim())).Save(fileName);
            return true;
        }

        private bool CheckRequest(out int users)
        {
            if (!int.TryParse(tbCount.Text.Trim(), out users) || users <= 0)
            {
                lblMessage.Text = "Enter the number of users to license.";
                return false;
            }
            if (tbName.Text.Trim().Length == 0 || !tbMail.Text.Contains("@"))
            {
                lblMessage.Text = "Enter your name and e-mail address.";
                return false;
            }
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int users;
            if (!CheckRequest(out users))
            {
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Licence request (*.xml)|*.xml";
            dialog.FileName = "LicenseRequest.xml";
            if (DialogResult.OK == dialog.ShowDialog() && SaveRequest(dialog.FileName))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }

    /// <summary>Details of a report row.</summary>
    public class FormDetails : FormBase
    {
        private Label lblHeader;
        private TextBox tbDetails;

        public FormDetails()
        {
            tbDetails = new TextBox();
            tbDetails.Multiline = true;
            tbDetails.ReadOnly = true;
            tbDetails.ScrollBars = ScrollBars.Both;
            tbDetails.Dock = DockStyle.Fill;
            Controls.Add(tbDetails);
            Button close = PlainPage.NewButton("btnClose", "Close", delegate { Close(); });
            PlainPage.AddButtons(this, close);
            CancelButton = close;
            lblHeader = PlainPage.AddHeader(this, "Details");
        }

        public void SetUI(Dictionary<string, object> details, string title, string featureName)
        {
            Text = featureName;
            lblHeader.Text = title;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> item in details)
            {
                lines.Add(string.Format("{0}: {1}", item.Key, item.Value));
            }
            tbDetails.Text = string.Join(Environment.NewLine, lines.ToArray());
        }
    }

    // FormConfigToFindLogonName: AccountManagementPages.cs.
}
