using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CalneVan;
using GeneralLib;
using GeneralLib.PasswordUtil;
using ISSManager;
using Microsoft.Win32;
using SelfServiceComman;
using SydaVan;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The service (CalneVan.SelfServiceManager) started in this process on a free port, as OnStart does with the port of
    /// SSP_ServiceSetting.xml, with the Samba scope in its Config/Domains.xml (the Config folder beside the assemblies).
    /// Reusable by the consoles' tests: [Collection(SambaDC.Collection)] + IClassFixture&lt;ServiceFixture&gt;.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public string Port { get; private set; }
        readonly SelfServiceManager service;
        readonly TrialState trial;

        public ServiceFixture()
        {
            // the settings 005 ships in its Config folder (file-edition storage, page sizes), also where the assemblies run from a shadow copy
            Directory.CreateDirectory(GeneralVariables.GetConfigDirectory);
            foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"), "*.xml"))
            {
                var target = Path.Combine(GeneralVariables.GetConfigDirectory, Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
            ConfigureScope();
            Port = FreePort();
            service = new SelfServiceManager();
            service.StartService(Port);
            trial = new TrialState(); // the trial count the service's operations add is put back on Dispose
        }

        /// <summary>Runs a program's screen scenario in an AppDomain of its own (Mono keeps one WinForms state per domain);
        /// the body reads GetData("scenario") and sets "failure" ("" when it passed). The domain loads the programs from
        /// applicationBase when given (else from the tests' folder).</summary>
        public static void RunInOwnDomain(string scenario, CrossAppDomainDelegate body, string applicationBase = null)
        {
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ApplicationBase = applicationBase ?? setup.ApplicationBase;
            AppDomain domain = AppDomain.CreateDomain(scenario, null, setup);
            domain.SetData("scenario", scenario);
            // on a thread of its own, so that a scenario that waits for ever fails the test instead of holding the run
            var thread = new System.Threading.Thread(() => domain.DoCallBack(body)) { IsBackground = true };
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(5)), scenario + " did not end within 5 minutes");
            string failure = (string)domain.GetData("failure");
            Assert.True(failure == "", failure);
        }

        /// <summary>Stops and unregisters the service a program's scenario installed (mono-service here), if any.</summary>
        public static void UninstallService()
        {
            if (GeneralLib.Install.WinServiceInstallUtil.GetServiceStatus(SSCommanVariables.ServiceName) != GeneralLib.Install.ServiceState.NotFound)
                GeneralLib.Install.WinServiceInstallUtil.Uninstall(SSCommanVariables.ServiceName);
        }

        /// <summary>A client of the running service, as the consoles make one.</summary>
        public ServiceClient NewClient()
        {
            return new ServiceClient("127.0.0.1", Port);
        }

        /// <summary>Config/Domains.xml with the one scope of the Samba domain.</summary>
        public static void ConfigureScope()
        {
            Directory.CreateDirectory(GeneralVariables.GetConfigDirectory);
            var settings = new DomainSettings();
            settings.Scopes.Add(SambaDC.NewScope());
            settings.Save();
            DomainSettings.ConfiguredScopes = null;
        }

        /// <summary>No configured scope (a fresh install); ConfigureScope puts it back.</summary>
        public static void RemoveScopes()
        {
            File.Delete(GeneralVariables.GetDomainSettingsFilePath);
            DomainSettings.ConfiguredScopes = null;
        }

        /// <summary>Stores the scope's account management settings (Config/&lt;scope&gt;/AccountManagement.xml).</summary>
        public static void SaveAccountManagement(AccountManagement accountManagement)
        {
            Directory.CreateDirectory(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope));
            Assert.True(accountManagement.Save(SambaDC.Scope, out string message), message);
        }

        /// <summary>A user's request (token) in the service's storage, as the self-service operations make them; returns the token.</summary>
        public static int CreateRequest(string userName, SSActions action, SSStatus status)
        {
            return TokenManagement.CreateToken(userName, "PC01", DateTime.Now, ClientInterface.UserWeb, action, status,
                ClientInterface.NA, null, null, null, string.Empty, string.Empty, SambaDC.Scope);
        }

        public static string FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString();
        }

        public void Dispose()
        {
            service.Stop();
            trial.Dispose();
            ServiceHelperUtil.RefreshDomainLicense(SambaDC.Scope);
        }
    }

    /// <summary>The trial state of the install (HKCR key and InstallationSettings file), put back on Dispose.</summary>
    internal sealed class TrialState : IDisposable
    {
        readonly RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string file = StorageUtil.DMUtil.GetFilePath(DBVariables.InstallationSettings);
        readonly string text;

        public TrialState()
        {
            using (RegistryKey key = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath))
            {
                key?.GetValueNames().ToList().ForEach(n => values[n] = key.GetValue(n));
            }
            text = File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>Operations counted so far (the trial ends at 50).</summary>
        public int Count
        {
            get
            {
                using (RegistryKey key = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath))
                {
                    object value = key?.GetValue(DBVariables.TokCnt);
                    return value == null ? 0 : int.Parse(PasswordUtils.GetDecryptedPasswordString((string)value));
                }
            }

            set
            {
                using (RegistryKey key = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath, true))
                {
                    key.SetValue(DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString(value.ToString()));
                }
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath, true))
            {
                values.ToList().ForEach(v => key?.SetValue(v.Key, v.Value));
            }
            if (text != null)
            {
                File.WriteAllText(file, text);
            }
            root.Close();
        }
    }

    [Collection(SambaDC.Collection)]
    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        const string Admin = @"SSP\Administrator";
        const string AdminPassword = "Passw0rd!x";
        readonly ServiceFixture service;

        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void CommonClient_AnswersFromTheServicesOwnSettings()
        {
            using (var client = service.NewClient())
            {
                ICommonClient common = client.GetCommonClient(out string message);
                Assert.True(client.IsServiceRunning, client.ServiceErrorMessage);
                Assert.Equal(typeof(SelfServiceManager).Assembly.GetName().Version.ToString(), common.ServiceVersion());
                Assert.True(common.AllSettingsConfigured(out MissingConfiguration missing));
                Assert.Equal("ssp.test", common.LoadConfiguredDomainsXml()[SambaDC.Scope]);
            }
        }

        [Fact]
        public void CommonClient_GivesTheKeysAndTextsOfOneLanguage()
        {
            var english = new LanguageSettings { Language = "en", DisplayName = "English" };
            english.KeysValues.Add(new LKeysValues { Key = "Welcome", Value = "Welcome to self service" });
            var german = new LanguageSettings { Language = "de", DisplayName = "Deutsch" };
            german.KeysValues.Add(new LKeysValues { Key = "Welcome", Value = "Willkommen" });
            var file = Path.Combine(GeneralVariables.GetConfigDirectory, SSCommanVariables.Language);
            string shipped = File.ReadAllText(file);
            File.WriteAllText(file, LanguageSettings.GetXMlFromListInstance(new List<LanguageSettings> { english, german }));
            try
            {
                using (var client = service.NewClient())
                {
                    ICommonClient common = client.GetCommonClient(out string message);
                    Assert.Equal("Willkommen", common.GetKeysAndValues("de")["Welcome"]);
                    Assert.Empty(common.GetKeysAndValues("fr"));
                }
            }
            finally
            {
                File.WriteAllText(file, shipped);
            }
        }

        [Fact]
        public void LanguageFile_TheShippedEnglishTextsAnswerALoginAnEnrolmentAndAReset()
        {
            const string Question = "Name of your first pet?";
            var settings = new AccountManagement();
            settings.ssRegObj.noofAnswersToReg = 1;
            settings.ssRegObj.minAnsLength = 3;
            settings.ssRegObj.Questionlist.Add(Question);
            ServiceFixture.SaveAccountManagement(settings);
            try
            {
                using (var client = service.NewClient())
                {
                    ICommonClient common = client.GetCommonClient(out string message);
                    Assert.False(common.LoginUser("alice", "wrong", "PC01", ClientInterface.UserWeb, SambaDC.Scope, out message,
                        out bool registered, out bool selfService, out bool helpDesk, out bool licensed, "English"));
                    Assert.Equal("Invalid user name or password.", message);

                    List<string> rules = common.GetEntrollInfo("alice", SambaDC.Scope, "English", out message);
                    Assert.Equal(new[] { "Choose your questions from the list.", "An answer must have at least 3 characters.", "Each answer must be different." }, rules);
                    string answers = new System.Xml.Linq.XElement("Items", new System.Xml.Linq.XElement("Item", new System.Xml.Linq.XElement("Question", Question),
                        new System.Xml.Linq.XElement("Answer", PasswordUtils.GetEncryptPasswordString("ab")))).ToString();
                    IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out message);
                    Assert.False(user.SaveEnroll("alice", "PC01", DateTime.Now, answers, ClientInterface.UserWeb, AuthorizationType.User, false,
                        SambaDC.Scope, true, "English", out message));
                    Assert.Equal("An answer has fewer characters than required.", message);

                    // bob is in neither the self-service nor a help-desk list of the scope
                    common.BeforeResetOrUnlockInit("bob", SambaDC.Scope, "PC02", ClientInterface.UserWeb, SSActions.Reset, out int token,
                        out State state, out selfService, "English", out message);
                    Assert.Equal(State.DisplayMsg, state);
                    Assert.Equal("Self service is not available for you.", message);
                }
            }
            finally
            {
                ServiceFixture.SaveAccountManagement(new AccountManagement());
            }
        }

        [Fact]
        public void AdminClient_WorksAfterAnAdministratorLogsIn()
        {
            using (var client = service.NewClient())
            {
                IAdminClient admin = client.GetAdminClient(Admin, AdminPassword, SambaDC.Scope, out string message);
                Assert.NotNull(admin);
                Assert.True(admin.CheckScopeStatus(SambaDC.Scope, out message), message);
                Assert.Contains("ssp.test", admin.GetScopeManagement(SambaDC.Scope));
            }
        }

        [Fact]
        public void AdminClient_IsRefusedWithTheWrongPassword()
        {
            using (var client = service.NewClient())
            {
                Assert.Null(client.GetAdminClient(Admin, "wrong", SambaDC.Scope, out string message));
                Assert.NotEqual(string.Empty, message);
            }
        }

        [Fact]
        public void HDClient_WorksAfterAnAdministratorLogsIn()
        {
            using (var client = service.NewClient())
            {
                IHDClient hd = client.GetHDClient(Admin, AdminPassword, SambaDC.Scope, out string message);
                Assert.NotNull(hd);
                Assert.Contains("OU=Domain Controllers," + SambaDC.Scope, hd.GetOUAndContainerObjPropertiesFromDN(SambaDC.Scope, SambaDC.Scope));
            }
        }

        [Fact]
        public void UserClient_WorksAfterAUserLogsIn()
        {
            using (var client = service.NewClient())
            {
                IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out string message);
                Assert.NotNull(user);
                Assert.Equal("ssp.test", user.LoadConfiguredDomainsXml()[SambaDC.Scope]);
            }
        }

        [Fact]
        public void UserClient_SavedRequestIsAmongTheUsersRequests()
        {
            using (var client = service.NewClient())
            {
                IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out string message);
                var data = "phone" + SSCommanVariables.SplitDataString + Guid.NewGuid();
                Assert.True(user.SaveRequest("alice", SambaDC.Scope, "PC01", data, ClientInterface.UserWeb));
                var requests = user.GetUserAllRequests("alice", SambaDC.Scope);
                Assert.Contains(requests.Rows.Cast<System.Data.DataRow>(), row => row[DBVariables.Data] as string == data && (string)row[DBVariables.Status] == SSStatus.Pending.ToString());
            }
        }

        [Fact]
        public void OnStart_ListensOnThePortOfTheInstallersSettingsFile()
        {
            var file = SSCommanVariables.GetExeDirectory + SSCommanVariables.ServiceSettingsName;
            new ServiceSetting { TcpPort = int.Parse(ServiceFixture.FreePort()), Host = "127.0.0.1" }.Save(file);
            var started = new SelfServiceManager();
            try
            {
                typeof(SelfServiceManager).GetMethod("OnStart", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(started, new object[] { new string[0] });
                using (var client = new ServiceClient("127.0.0.1", ServiceSetting.Load(file).TcpPort.ToString()))
                {
                    Assert.Equal("ssp.test", client.GetCommonClient(out string message).LoadConfiguredDomainsXml()[SambaDC.Scope]);
                }
            }
            finally
            {
                started.Stop();
                File.Delete(file);
            }
        }

        [Fact]
        public void CreateDatabase_SetsUpTheFileEditionWithItsInstallationRow()
        {
            var db = new DBManagement { Edition = DBEdition.FileSystem };
            Assert.True(ServiceHelperUtil.CreateDatabase(db, out string message), message);
            Assert.True(db.Status);
            Assert.NotEqual(0, StorageUtil.DMUtil.GetDataFromFile(DBVariables.InstallationSettings, out message).Rows.Count);
        }

        [Fact]
        public void ServiceClient_ReportsAPortWhereNoServiceListens()
        {
            using (var client = new ServiceClient("127.0.0.1", ServiceFixture.FreePort()))
            {
                ICommonClient common = client.GetCommonClient(out string message);
                Assert.False(client.IsServiceRunning);
                Assert.ThrowsAny<Exception>(() => common.ServiceVersion());
            }
        }
    }
}
