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
    }
}
