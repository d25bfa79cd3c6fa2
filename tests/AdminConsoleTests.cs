using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AdminConsole;
using GeneralLib;
using GeneralLib.FormUtil;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The admin console (002): start-up against the running service (ServiceFixture, Samba domain of stubs/ad),
    /// first-domain configuration, administrator login, the main form after login. Run under xvfb-run.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class AdminConsoleTests : IClassFixture<ServiceFixture>
    {
        const string Admin = @"SSP\Administrator";
        const string AdminPassword = "Passw0rd!x";
        readonly ServiceFixture service;

        public AdminConsoleTests(ServiceFixture service)
        {
            this.service = service;
            Connect(service);
        }

        /// <summary>Mono's file dialogs open in the folder used last (MWFConfig) and make thumbnails of its images on a thread that
        /// invokes the dialog: closing the dialog meanwhile can hang. The tests' dialogs open in an empty folder of their own.</summary>
        internal static string FileDialogFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-dialogs")).FullName;
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", folder });
            return folder;
        }

        /// <summary>The console connected to the running service with the Samba scope configured, nobody logged in.</summary>
        internal static void Connect(ServiceFixture service)
        {
            ServiceFixture.ConfigureScope();
            FormMain.adminClient = null;
            FormMain.serviceClient = service.NewClient();
            FormMain.commonClient = FormMain.serviceClient.GetCommonClient(out string message);
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>FirstLoad as FormInitialize runs it: ServiceSetting.xml beside the program -> ServiceClient -> the embedded start-up page.</summary>
        FormStartup FirstLoad(FormMain main)
        {
            string settingFile = FormServiceConnector.SettingFilePath;
            new ServiceSetting { Host = "127.0.0.1", TcpPort = int.Parse(service.Port) }.Save(settingFile);
            try
            {
                IntPtr handle = main.Handle;
                main.FirstLoad();
            }
            finally
            {
                File.Delete(settingFile);
            }
            return Field<Panel>(main, "pnlStartup").Controls.OfType<FormStartup>().Single();
        }

        [Fact]
        public void FirstLoad_ConnectsToTheServiceAndOffersTheLogin()
        {
            FormMain.serviceClient = null;
            FormMain.commonClient = null;
            using (var main = new FormMain())
            {
                FormStartup startup = FirstLoad(main);

                Assert.True(FormMain.serviceClient.IsServiceRunning);
                Assert.Equal(MissingConfiguration.Login, startup.startup);
                Assert.NotNull(startup.LoginForm);
            }
        }

        [Fact]
        public void FirstLoad_WithoutServiceSettings_OffersTheServiceConnection()
        {
            FormMain.serviceClient = null;
            FormMain.commonClient = null;
            File.Delete(FormServiceConnector.SettingFilePath);
            using (var main = new FormMain())
            {
                IntPtr handle = main.Handle;
                main.FirstLoad();

                FormStartup startup = Field<Panel>(main, "pnlStartup").Controls.OfType<FormStartup>().Single();
                Assert.Equal(MissingConfiguration.None, startup.startup);
                Assert.Single(startup.Controls.OfType<FormServiceConnector>());
                Assert.Null(FormMain.serviceClient);
            }
        }

        [Fact]
        public void FormServiceConnector_NoServiceOnThatPort_IsRefusedAndNothingIsSaved()
        {
            File.Delete(FormServiceConnector.SettingFilePath);
            using (var connector = new FormServiceConnector())
            {
                connector.PropertyLoad(false);
                connector.Host = "127.0.0.1";
                connector.Port = int.Parse(ServiceFixture.FreePort());

                Assert.False(connector.SaveSettings());
                Assert.False(File.Exists(FormServiceConnector.SettingFilePath));

                connector.Port = int.Parse(service.Port);
                Assert.True(connector.SaveSettings());
                Assert.Equal(int.Parse(service.Port), ServiceSetting.Load(FormServiceConnector.SettingFilePath).TcpPort);
            }
            File.Delete(FormServiceConnector.SettingFilePath);
        }

        [Fact]
        public void FormLogin_AdministratorLogsIn_SetsTheAdminProxyAndTheSession()
        {
            using (var login = new FormLogin())
            {
                login.LoadScopes();
                login.SetValue = SambaDC.Scope;
                login.UserName = Admin;
                login.Password = AdminPassword;

                Assert.True(login.Login(), login.Message);
            }

            Assert.NotNull(FormMain.adminClient);
            Assert.Equal(SambaDC.Scope, GlobalVariables.ConnectedScope);
            Assert.Equal("127.0.0.1", GlobalVariables.ConnectedServer);
        }

        [Fact]
        public void FormLogin_WrongPassword_IsRefusedWithTheServicesMessage()
        {
            using (var login = new FormLogin())
            {
                login.LoadScopes();
                login.SetValue = SambaDC.Scope;
                login.UserName = Admin;
                login.Password = "wrong-password";

                Assert.False(login.Login());
                Assert.False(string.IsNullOrEmpty(login.Message));
            }
            // a refused login hands out no scope settings (they hold the service account)
            Assert.False(FormMain.commonClient.LoginAdmin(Admin, "wrong-password", SambaDC.Scope, out string scopeXml, out string message));
            Assert.Equal(string.Empty, scopeXml);

            Assert.Null(FormMain.adminClient);
        }

        [Fact]
        public void FormStartup_FirstDomain_IsConfiguredThroughTheServiceAndLogsIn()
        {
            ServiceFixture.RemoveScopes();
            try
            {
                using (var main = new FormMain())
                {
                    FormStartup startup = FirstLoad(main);
                    Assert.Equal(MissingConfiguration.Host, startup.startup);

                    Field<TextBox>(startup, "tbDomain").Text = "ssp.test";
                    Field<TextBox>(startup, "tbDC").Text = "127.0.0.1";
                    Field<TextBox>(startup, "tbUser").Text = Admin;
                    Field<TextBox>(startup, "tbPassword").Text = AdminPassword;

                    Assert.True(startup.ConfigureDomain(), Field<Label>(startup, "lblMessage").Text);
                }

                Assert.Contains(SambaDC.Scope, FormMain.commonClient.LoadConfiguredDomainsXml().Keys.ToList(), StringComparer.OrdinalIgnoreCase);
                Assert.NotNull(FormMain.adminClient);
            }
            finally
            {
                ServiceFixture.ConfigureScope();
            }
        }

        [Fact]
        public void AfterLogin_MainFormShowsScopeTrialLicenceAndEveryMenuPage_ThemeChanges()
        {
            using (var main = new FormMain())
            {
                FormStartup startup = FirstLoad(main);
                startup.LoginForm.UserName = Admin;
                startup.LoginForm.Password = AdminPassword;
                Assert.True(startup.LoginForm.Login(), startup.LoginForm.Message);

                main.AfterConfigured();

                var scopes = Field<ComboBox>(main, "asnCmbScope");
                Assert.Equal(SambaDC.Scope, ((ListItemExtender)scopes.Items.Cast<object>().Single()).Value);
                Assert.Single(Field<Panel>(main, "pnlContainer").Controls.OfType<UCHome>());
                Assert.Empty(Field<Panel>(main, "pnlStartup").Controls);
                Assert.Equal(LicStatus.Trial, main.licStatus);
                Assert.Equal(main.licStatus.ToString(), Field<Label>(main, "lblLicStatus").Text);
                Assert.Equal(Admin, Field<Label>(main, "lblLoginUser").Text);

                var pages = Field<Panel>(main, "pnlContainer");
                foreach (var menu in new[] { "rbAccountManagement", "rbConfiguration", "rbReports", "rbGINAMgmt", "rbRegistration", "rbAdmin" })
                {
                    Field<RadioButton>(main, menu).Checked = true;
                }
                Assert.Equal(new[] { typeof(UCHome), typeof(FormAccountManagement), typeof(UCMainConfig), typeof(UCSelfServiceReport),
                    typeof(UCGINAMgmt), typeof(FormRegisteredLicenses), typeof(UCAllLanguageSetting) }, pages.Controls.Cast<Control>().Select(c => c.GetType()));

                var previousTheme = ValriRix.FormBase.themeManager;
                try
                {
                    var theme = Field<ComboBox>(main, "asncmbTheme");
                    theme.SelectedIndex = theme.Items.IndexOf("Red");
                    Assert.Equal(GeneralLib.Export.ASNThemes.Red, ((ValriRix.ASNThemeManager)ValriRix.FormBase.themeManager).theme);
                }
                finally
                {
                    ValriRix.FormBase.themeManager = previousTheme;
                }
            }
        }

        /// <summary>Logs the administrator in through FormLogin (sets FormMain.adminClient and the connected scope).</summary>
        internal static void Login()
        {
            using (var login = new FormLogin())
            {
                login.LoadScopes();
                login.SetValue = SambaDC.Scope;
                login.UserName = Admin;
                login.Password = AdminPassword;
                Assert.True(login.Login(), login.Message);
            }
        }

        [Fact]
        public void Home_ShowsTheServicesHomeStatistics()
        {
            Login();
            using (var home = new UCHome())
            {
                Assert.Equal(SSCommonClasses.HomeStatisticsHeadings.Keys, home.Statistics.Select(s => s.Name));
                Assert.Contains(home.Statistics[3].Values.Keys, k => k == "SelfServiceLogin");
            }
        }

        static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>Answers the next dialog of type T that opens (a WinForms timer inside the modal loop).</summary>
        static void Answer<T>(Action<T> answer) where T : Form
        {
            Answer<T>(f => true, answer);
        }

        static void Answer<T>(Func<T, bool> which, Action<T> answer) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && which(f));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        static void ClickOk(Form form)
        {
            ((Button)form.AcceptButton).PerformClick();
        }

        /// <summary>Puts a scope settings file back as it was before the test (none: removed).</summary>
        static void RestoreSettings(string file, string before)
        {
            if (string.IsNullOrEmpty(before))
            {
                File.Delete(Path.Combine(GeneralVariables.GetConfigDirectory, file));
            }
            else
            {
                FormMain.adminClient.SaveSettings(before, file);
            }
        }

        [Fact]
        public void SearchSettings_AddQuickSearchAttribute_SavedWithTheButtonOnScreen_ShownAfterANewLogin()
        {
            Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope));
            string file = Path.Combine(SambaDC.Scope, SSCommanVariables.SearchSettingsFileName);
            Login();
            string before = FormMain.adminClient.LoadSettings(file);
            try
            {
                using (FormMain main = AdminReportsTests.LoggedIn(service))
                {
                    Field<RadioButton>(main, "rbConfiguration").Checked = true;
                    var page = Field<UCMainSearchSettings>(Field<UCMainConfig>(main, "ucMainConfig"), "ucsearchsetting");
                    Application.DoEvents();
                    foreach (Button button in new[] { Field<Button>(page, "btnSave"), Field<Button>(page, "btnCancel") })
                    {
                        System.Drawing.Rectangle shown = button.RectangleToScreen(button.ClientRectangle);
                        Assert.True(button.Parent.RectangleToScreen(button.Parent.ClientRectangle).Contains(shown)
                            && page.RectangleToScreen(page.ClientRectangle).Contains(shown), button.Name + " " + shown + " outside its panel or the page");
                    }

                    var users = Field<UCSubSearchSettings>(page, "usersSettings");
                    string refused = null;
                    Answer<FormAddNewAttribute>(form =>
                    {
                        ClickOk(form);
                        refused = form.Controls.OfType<Label>().First(l => l.ForeColor == System.Drawing.Color.Firebrick).Text;
                        form.SetToUI(new AttributeInfo { Attribute = "description", CheckedItems = { "Contains", "EndsWith" } });
                        ClickOk(form);
                    });
                    Call(users, "btnAddNewAttrfrQS_Click", null, EventArgs.Empty);
                    Assert.Equal("Enter an attribute name.", refused);

                    Answer<Form>(box => box.GetType().Name == "MessageBoxForm", box => box.DialogResult = DialogResult.OK);
                    Field<Button>(page, "btnSave").PerformClick();
                    Assert.False(users.ChangesOccure);
                }

                var saved = (SearchSetting)SearchSetting.GetInstanceFromXmlString(FormMain.adminClient.LoadSettings(file));
                Assert.Equal((int)(SearchMode.Contains | SearchMode.EndsWith),
                    saved.searchPars[GeneralLib.DesktopControls.ObjectType.User].propertyWidSearchMode["description"]);
                using (FormMain main = AdminReportsTests.LoggedIn(service))
                {
                    Field<RadioButton>(main, "rbConfiguration").Checked = true;
                    var users = Field<UCSubSearchSettings>(Field<UCMainSearchSettings>(Field<UCMainConfig>(main, "ucMainConfig"), "ucsearchsetting"), "usersSettings");
                    Assert.Contains("description", Field<DataGridView>(users, "dgvAttribute").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Attribute"].Value.ToString()));
                }
            }
            finally
            {
                RestoreSettings(file, before);
            }
        }

        [Fact]
        public void SearchSettings_DeletedAttributeComesBackOnDiscard()
        {
            Login();
            using (var page = new UCMainSearchSettings())
            {
                IntPtr handle = page.Handle;
                Call(page, "Initialize");
                var users = Field<UCSubSearchSettings>(page, "usersSettings");
                var grid = Field<DataGridView>(users, "dgvAttribute");
                var attributes = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Attribute"].Value.ToString()).ToList();
                Assert.NotEmpty(attributes);

                Call(users, "dgvAttribute_CellClick", null, new DataGridViewCellEventArgs(1, 0));
                Assert.Equal(attributes.Skip(1), grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Attribute"].Value.ToString()));

                Answer<Form>(box => box.GetType().Name == "MessageBoxForm", box => box.DialogResult = DialogResult.Yes);
                Call(page, "btnCancel_Click", null, EventArgs.Empty);
                Assert.Equal(attributes, Field<DataGridView>(users, "dgvAttribute").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Attribute"].Value.ToString()));
                Assert.False(users.ChangesOccure);
            }
        }

        [Fact]
        public void MailServerSettings_SavedThroughTheServiceWhereSendmailReadsThem()
        {
            Login();
            Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope));
            string file = Path.Combine(SambaDC.Scope, GeneralVariables.MailServerConfigurationFileName);
            string before = FormMain.adminClient.LoadSettings(file);
            try
            {
                using (var page = new UCMailConfiguration())
                {
                    Field<TextBox>(page, "tbHost").Text = "";
                    Assert.False(page.SaveSettings());
                    Assert.Equal("Enter the mail server (SMTP) host.", Field<Label>(page, "lblMessage").Text);

                    Field<TextBox>(page, "tbHost").Text = "127.0.0.1";
                    Field<TextBox>(page, "tbPort").Text = "2525";
                    Field<TextBox>(page, "tbSender").Text = "sspr@ssp.test";
                    Field<TextBox>(page, "tbPassword").Text = "MailPass1";
                    Assert.True(page.SaveSettings(), Field<Label>(page, "lblMessage").Text);
                }

                MailServerConfiguration used = MailServerConfiguration.Load(SambaDC.Scope);
                Assert.Equal("127.0.0.1", used.HostName);
                Assert.Equal(2525, used.Port);
                Assert.Equal("sspr@ssp.test", used.SenderId);
                Assert.Equal("MailPass1", used.LoginPassword);
                using (var reopened = new UCMailConfiguration())
                {
                    Assert.Equal("2525", Field<TextBox>(reopened, "tbPort").Text);
                }
            }
            finally
            {
                RestoreSettings(file, before);
            }
        }

        [Fact]
        public void Macros_EditedDescriptionSavedByTheService_EmptyOneRefused()
        {
            const string Other = "DC=other,DC=test";
            Login();
            Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope));
            string file = Path.Combine(SambaDC.Scope, SSCommanVariables.MacroActionsFileName);
            string before = FormMain.adminClient.LoadMacroSettings(true, SambaDC.Scope);
            try
            {
                using (var page = new FormMacros(true, false))
                {
                    var grid = Field<DataGridView>(page, "dgvMacros");
                    Assert.Equal(MacroSettings.defNotifyMacros.Keys, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Id"].Value));
                    Assert.Equal("{@Macro.Notify.LettersCreated}", grid.Rows[1].Cells["Description"].Value);   // the description, not the element
                    grid.Rows[0].Cells["Description"].Value = "";
                    Assert.False(page.SaveSettings());

                    grid.Rows[0].Cells["Description"].Value = "Leave created for {FolderName}";
                    Assert.True(page.SaveSettings(), Field<Label>(page, "lblMessage").Text);
                }

                var saved = MacroSettings.GetInstanceFromXmlString(FormMain.adminClient.LoadMacroSettings(true, SambaDC.Scope), true);
                Assert.Equal("Leave created for {FolderName}", saved.Macros[MacroSettings.defNotifyMacros.Keys.First()]);
                Assert.Equal("{@Macro.Notify.LettersCreated}", saved.Macros["LettersCreated"]);

                // Apply All copies this scope's macros to the other scopes, leaving this scope's as they are
                DomainSettings domains = ServiceDomains();
                ScopeManagement other = ScopeManagement.GetInstanceFromXmlStr(domains.Scopes.Single().ConvertInstanceToString());
                other.Scope = Other;
                other.ScopeName = other.DomainName = "other.test";
                domains.Scopes.Add(other);
                Assert.True(FormMain.adminClient.SaveSettings(domains.ConvertInstanceToString(), SSCommanVariables.DomainSettingsFileName));
                DomainSettings.ConfiguredScopes = null; // the service reads Domains.xml again, as after a restart
                Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(Other));
                using (var page = new FormMacros(true, false))
                    Call(page, "btnApplyAll_Click", null, EventArgs.Empty);
                foreach (string scope in new[] { SambaDC.Scope, Other })
                    Assert.Equal("Leave created for {FolderName}", MacroSettings.GetInstanceFromXmlString(FormMain.adminClient.LoadMacroSettings(true, scope), true).Macros[MacroSettings.defNotifyMacros.Keys.First()]);
            }
            finally
            {
                RestoreSettings(file, before);
                ServiceFixture.ConfigureScope();
                if (Directory.Exists(GeneralVariables.GetDomainConfigFolder(Other))) Directory.Delete(GeneralVariables.GetDomainConfigFolder(Other), true);
            }
        }

        [Fact]
        public void ExportSettings_FooterSavedAndShownOnReopening_EmptyFooterRefused()
        {
            Login();
            string file = Path.Combine(FormExportSettings.SettingsFolder, SSCommanVariables.ExportSettingsFileName);
            try
            {
                using (var page = new FormExportSettings())
                {
                    Field<CheckBox>(page, "cbNeedFooter").Checked = true;
                    Field<TextBox>(page, "tbFooterText").Text = " ";
                    Assert.False(page.SaveSettings());

                    Field<TextBox>(page, "tbFooterText").Text = "SSP test footer";
                    Field<ComboBox>(page, "cmbTheme").SelectedItem = "Red";
                    Assert.True(page.SaveSettings(), Field<Label>(page, "lblMessage").Text);
                }

                using (var reopened = new FormExportSettings())
                {
                    Assert.Equal("SSP test footer", Field<TextBox>(reopened, "tbFooterText").Text);
                }
                Assert.Equal("Red", ExportSettings.GetExportParameter(FormExportSettings.SettingsFolder).Theme);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ManageDomains_ListsTheScope_ChecksItsStatus_SavesItsAdministrators()
        {
            Login();
            Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope));
            string roles = Path.Combine(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope), SSCommanVariables.RoleMgmtSettingsFileName);
            const string AliceDn = "CN=Alice Anders," + SambaDC.Users;
            try
            {
                using (var page = new UCScopeManagement())
                {
                    page.Show();
                    Application.DoEvents();
                    UCScopes row = page.ScopeRows.Single();
                    Assert.Equal(SambaDC.Scope, Field<Label>(row, "lblManagedScope").Text);
                    Call(row, "bgwConnectionTest_DoWork", null, new System.ComponentModel.DoWorkEventArgs(null));
                    Assert.Equal("Success", Field<Label>(row, "lblStatus").Text);

                    // a click on the shown "Administrators" link opens the scope administrators page
                    LinkLabel link = Field<LinkLabel>(row, "lnlblAdmins");
                    bool opened = false;
                    Answer<UCRolemanagement>(form => { opened = true; form.DialogResult = DialogResult.Cancel; });
                    var click = new MouseEventArgs(MouseButtons.Left, 1, link.Width / 2, link.Height / 2, 0);
                    Call(link, "OnMouseDown", click);
                    Call(link, "OnMouseUp", click);
                    Assert.True(opened, "no page opened on a click at " + link.Bounds);
                }

                using (var admins = new UCRolemanagement())
                {
                    Assert.False(admins.AddAdmin());
                    Field<TextBox>(admins, "tbUser").Text = AliceDn;
                    Assert.True(admins.AddAdmin());
                    Assert.True(admins.SaveAdmins());
                }
                Assert.True(File.Exists(roles));
            }
            finally
            {
                File.Delete(roles);
            }
        }

        [Fact]
        public void DatabasePage_ShowsTheServicesStorage()
        {
            Login();
            using (var page = new UCDBConfiguration())
            {
                page.ShowStatus();
                Assert.NotNull(page.Status);
                Assert.Equal(page.Status.Edition.ToString(), Field<TextBox>(page, "tbEdition").Text);
                Assert.False(string.IsNullOrEmpty(Field<TextBox>(page, "tbEdition").Text));
            }
        }

        [Fact]
        public void Multilingual_ListsTheServicesLanguagesAndTexts_ChecksALanguageName()
        {
            Login();
            using (var page = new UCCustomization())
            {
                Assert.Equal("English", page.Languages.SelectedLanguage); // the language file the service ships
                var texts = Field<DataGridView>(page, "dgvTexts");
                Assert.Contains(texts.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["Key"].Value == "NO_PERMISSION_FOR_OPERATION"
                    && (string)r.Cells["Value"].Value == "You have no permission to do this for this user.");

                var check = Field<TextBox>(page.Languages, "tbLanguage");
                Assert.False(page.Languages.CheckLanguage());
                check.Text = "English";
                Assert.True(page.Languages.CheckLanguage());
                check.Text = "tlh";
                Assert.False(page.Languages.CheckLanguage());
            }
        }

        [Fact]
        public void ServiceConnectionPage_ShowsAndSavesTheServiceSetting()
        {
            new ServiceSetting { Host = "127.0.0.1", TcpPort = int.Parse(service.Port) }.Save(FormServiceConnector.SettingFilePath);
            try
            {
                using (var page = new UCServiceConnector())
                {
                    Assert.Equal("127.0.0.1", page.Connector.Host);
                    Assert.Equal(int.Parse(service.Port), page.Connector.Port);
                    page.Connector.Host = "localhost";
                    Assert.True(page.Connector.SaveSettings());
                }
                Assert.Equal("localhost", ServiceSetting.Load(FormServiceConnector.SettingFilePath).Host);
            }
            finally
            {
                File.Delete(FormServiceConnector.SettingFilePath);
            }
        }

        [Fact]
        public void DisplaySettings_TitleSavedByTheServiceAndShownByTheMainForm_EmptyTitleRefused()
        {
            Login();
            string file = Path.Combine(GeneralVariables.GetConfigDirectory, FormDisplaySettings.DisplaySettingsFileName);
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                using (var page = new FormDisplaySettings())
                {
                    Field<TextBox>(page, "tbTitle").Text = "";
                    Assert.False(page.SaveSettings());
                    Field<TextBox>(page, "tbTitle").Text = "SSP Admin Console";
                    Assert.True(page.SaveSettings(), Field<Label>(page, "lblMessage").Text);
                }

                using (var reopened = new FormDisplaySettings())
                {
                    Assert.Equal("SSP Admin Console", Field<TextBox>(reopened, "tbTitle").Text);
                }
                using (var main = new FormMain())
                {
                    Call(main, "FormMain_Load", main, EventArgs.Empty);
                    Assert.Equal("SSP Admin Console", Field<Label>(main, "lblAppName").Text);
                }
            }
            finally
            {
                if (before == null)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllText(file, before);
                }
            }
        }

        static DomainSettings ServiceDomains()
        {
            return DomainSettings.ConvertStringToInstance(FormMain.adminClient.LoadSettings(SSCommanVariables.DomainSettingsFileName));
        }

        [Fact]
        public void ManageDomains_EditScope_NameSavedInTheServicesDomains_EmptyNameRefused()
        {
            Login();
            try
            {
                using (var page = new UCScopeManagement())
                {
                    UCScopes row = page.ScopeRows.Single();
                    IntPtr handle = row.Handle;
                    bool refused = true;
                    Answer<FormNewScopeManagement>(form =>
                    {
                        Field<TextBox>(form, "tbScopeName").Text = "";
                        refused = !form.SaveScope();
                        Field<TextBox>(form, "tbScopeName").Text = "SSP test domain";
                        Field<TextBox>(form, "tbPassword").Text = AdminPassword;
                        form.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Name == "btnOk").PerformClick();
                        if (form.Visible)
                        {
                            form.Close();
                        }
                    });
                    Call(row, "pbxEdit_Click", null, EventArgs.Empty);

                    Assert.True(refused);
                    Assert.Equal("SSP test domain", Field<Label>(page.ScopeRows.Single(), "lblScopeName").Text);
                }
                Assert.Equal("SSP test domain", ServiceDomains().Scopes.Single().ScopeName);
            }
            finally
            {
                ServiceFixture.ConfigureScope();
            }
        }

        [Fact]
        public void ManageDomains_DeleteOtherScopeCompletely_RemovedFromDomainsAndItsFolder()
        {
            Login();
            const string Other = "DC=other,DC=test";
            DomainSettings domains = ServiceDomains();
            ScopeManagement other = ScopeManagement.GetInstanceFromXmlStr(domains.Scopes.Single().ConvertInstanceToString());
            other.Scope = Other;
            other.ScopeName = other.DomainName = "other.test";
            domains.Scopes.Add(other);
            Assert.True(FormMain.adminClient.SaveSettings(domains.ConvertInstanceToString(), SSCommanVariables.DomainSettingsFileName));
            Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(Other));
            try
            {
                using (var main = new FormMain())
                using (var page = new UCScopeManagement { TopLevel = false })
                {
                    main.Controls.Add(page);
                    UCScopes row = page.ScopeRows.Single(r => Field<Label>(r, "lblManagedScope").Text == Other);
                    IntPtr handle = row.Handle;
                    Answer<Form>(box => box.GetType().Name == "MessageBoxForm", box => box.Close());
                    Call(row, "bgwDelete_DoWork", null, new System.ComponentModel.DoWorkEventArgs(bool.TrueString));

                    Assert.Equal(new[] { SambaDC.Scope }, page.ScopeRows.Select(r => Field<Label>(r, "lblManagedScope").Text));
                }
                Assert.Equal(new[] { SambaDC.Scope }, ServiceDomains().Scopes.Select(s => s.Scope));
                Assert.False(Directory.Exists(GeneralVariables.GetDomainConfigFolder(Other)));
            }
            finally
            {
                ServiceFixture.ConfigureScope();
            }
        }
    }
}
