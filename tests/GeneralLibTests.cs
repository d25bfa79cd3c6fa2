using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;
using GeneralLib.Install;
using GeneralLib.MailUtil;
using GeneralLib.PasswordUtil;
using GeneralLib.RegUtil;
using GeneralLib.SchedulerUtil;
using GeneralLib.WebServerUtil;
using Xunit;

namespace Tests
{
    public class GeneralLibTests
    {
        [Fact]
        public void PasswordUtils_RoundTripsAndHidesThePassword()
        {
            var encrypted = PasswordUtils.GetEncryptPasswordString("Pässw0rd!x");
            Assert.DoesNotContain("w0rd", encrypted);
            Assert.Equal("Pässw0rd!x", PasswordUtils.GetDecryptedPasswordString(encrypted));
            Assert.Equal(string.Empty, PasswordUtils.GetDecryptedPasswordString("not encrypted"));
        }

        [Fact]
        public void ObjectPicker_FilterForAKeywordSearchesTheTypeAndEscapesTheKeyword()
        {
            var user = new SearchSetting().searchPars[ObjectType.User];
            Assert.Equal("(&(objectCategory=User)(|(name=*bob*)(sAMAccountName=bob*)))", ObjectPickerUtil.GetFilterQueryString(user, "bob"));

            var group = new SearchSetting().searchPars[ObjectType.Group];
            group.isNeedAnd = true;
            group.propertyWidSearchMode["description"] = (int)SearchMode.NotContains;
            Assert.Equal(@"(&(objectCategory=Group)(&(name=*a\2a\28b*)(!(description=*a\2a\28b*))))", ObjectPickerUtil.GetFilterQueryString(group, "a*(b"));
            Assert.Equal("(&(objectClass=msDS-PasswordSettings)(name=*x*))", ObjectPickerUtil.GetFilterQueryString(new SearchSetting().searchPars[ObjectType.msDS_PasswordSettings], "x"));
        }

        [Fact]
        public void MailClient_SendsOneMailToSeveralRecipients()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var received = Task.Run(() => SmtpSink(listener));
            var client = new MailClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "ssp@mail.test", string.Empty, false);
            client.SendMail(null, new List<string> { "alice@ssp.test", "bob@ssp.test" }, "Password reset", "done", false, out string message);
            listener.Stop();

            Assert.Equal("Mail Details: Sent.", message);
            Assert.Equal(new[] { "RCPT TO:<alice@ssp.test>", "RCPT TO:<bob@ssp.test>" }, received.Result.Where(l => l.StartsWith("RCPT")));
        }

        /// <summary>Answers one SMTP session and returns the commands it received.</summary>
        private static List<string> SmtpSink(TcpListener listener)
        {
            var lines = new List<string>();
            using (var tcp = listener.AcceptTcpClient())
            using (var reader = new StreamReader(tcp.GetStream()))
            using (var writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 sink");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                    if (line == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        while ((line = reader.ReadLine()) != "." && line != null) { }
                        writer.WriteLine("250 queued");
                    }
                    else if (line == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                    {
                        writer.WriteLine(line.StartsWith("EHLO") ? "250 sink" : "250 ok");
                    }
                }
            }
            return lines;
        }

        [Fact]
        public void WeeklySchedule_NextRunIsTheNearestChosenDayAndExpiresAfterTheEnd()
        {
            var schedule = new WeeklySchedule(1, (int)(WeekDay.Monday | WeekDay.Friday), 10, 30, new DateTime(2024, 1, 1), DateTime.Now.AddYears(1));
            var expected = DateTime.Today.AddHours(10.5);
            while (expected <= DateTime.Now || (expected.DayOfWeek != DayOfWeek.Monday && expected.DayOfWeek != DayOfWeek.Friday))
                expected = expected.AddDays(1);

            double ms = schedule.GetNextRun(out DateTime nextRun, out ScheduleStatus status);
            Assert.Equal(expected, nextRun);
            Assert.Equal(ScheduleStatus.Active, status);
            Assert.InRange(ms, 0, TimeSpan.FromDays(7).TotalMilliseconds);

            schedule.EndTime = DateTime.Now.AddDays(-1);
            schedule.GetNextRun(out nextRun, out status);
            Assert.Equal(ScheduleStatus.Expired, status);
        }

        [Fact]
        public void ScheduleUtil_SavedScheduleIsReadBackAndItsTimerStarted()
        {
            var scheduler = new ASNScheduler { ScheduleId = Guid.NewGuid().ToString(), ScheduleName = "weekly-report", TargetDomain = "sched.test", ScheType = ScheduleType.Weekly, TargetStr = "<TargetObj />" };
            scheduler.ScheInstance = new WeeklySchedule(2, (int)WeekDay.Wednesday, 7, 15, new DateTime(2024, 1, 1), DateTime.Now.AddYears(1));
            try
            {
                Assert.True(ScheduleUtil.SaveAndStartSchedule(scheduler));
                Assert.True(ScheduleUtil.triggers.ContainsKey(scheduler.ScheduleId));

                var read = ScheduleUtil.GetAllSchedules("sched.test", true).Single();
                var weekly = Assert.IsType<WeeklySchedule>(read.ScheInstance);
                Assert.Equal((int)WeekDay.Wednesday, weekly.DaysCode);
                Assert.Equal(2, weekly.RunEveryNWeeks);
                Assert.Equal(7, weekly.RunHour);
                Assert.Equal(scheduler.NextRun, read.NextRun);
            }
            finally
            {
                Assert.True(ScheduleUtil.RemoveSchedule("weekly-report", "sched.test", true));
                Assert.False(ScheduleUtil.triggers.ContainsKey(scheduler.ScheduleId));
            }
        }

        [Fact]
        public void RegUtils_TheInstallersValuesAreReadBackAsTheDeployDirectory()
        {
            var product = "GeneralLibTests" + Guid.NewGuid().ToString("N");
            Assert.True(RegUtils.RegisterApplication(product, "Standard", new Dictionary<string, string> { { RegUtils._dir, "/opt/ssp" }, { RegUtils._Version, "3.0" } }));
            try
            {
                Assert.Equal("/opt/ssp", RegUtils.GetRegisteredDetails(product, RegUtils.RegisterPath.CurrentUser)[RegUtils.CommonRegkeyNames.DeployDirectory]);
            }
            finally
            {
                Assert.True(RegUtils.DeleteRegisteredDetails(product, "Standard"));
            }
        }
    }

    /// <summary>
    /// Jobs that keep their files in GeneralVariables' Config folder: in the "FileEdition" collection, whose tests point
    /// that folder elsewhere for a while.
    /// </summary>
    [Collection("FileEdition")]
    public class GeneralLibTestsConfig
    {
        [Fact]
        public void SearchSetting_SavedXmlIsReadBackAndMissingFileGivesDefaults()
        {
            var settings = new SearchSetting();
            settings.searchPars[ObjectType.Group].isNeedAnd = true;
            settings.searchPars[ObjectType.Group].propertyWidSearchMode["description"] = (int)(SearchMode.EndsWith | SearchMode.NotContains);
            settings.searchPars[ObjectType.Group].propColList["mail"] = "E-mail";
            var dir = Path.Combine(GeneralVariables.GetConfigDirectory, "DC=search,DC=test");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, GeneralVariables.SearchSettingsFileName), settings.GetXmlStringFromInstance());

            var group = SearchSetting.Load("DC=search,DC=test").searchPars[ObjectType.Group];
            Assert.True(group.isNeedAnd);
            Assert.Equal(20, group.propertyWidSearchMode["description"]);
            Assert.Equal("E-mail", group.propColList["mail"]);
            Assert.Contains(SearchSetting.ObjectDNColumn, SearchSetting.GetInstanceFromXmlString(string.Empty).searchPars[ObjectType.Computer].propColList.Keys);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MailServerConfiguration_SaveAndLoadKeepThePasswordAndSsl()
        {
            Directory.CreateDirectory(Path.Combine(GeneralVariables.GetConfigDirectory, "mail.test"));
            var config = new MailServerConfiguration { HostName = "127.0.0.1", Port = 2525, TimeOut = 30, SenderId = "ssp@mail.test", LoginMailId = "ssp", LoginPassword = "S3cret!", EnableSSL = true };
            Assert.True(config.Save("mail.test", out string message), message);
            Assert.DoesNotContain("S3cret!", File.ReadAllText(Path.Combine(GeneralVariables.GetConfigDirectory, "mail.test", GeneralVariables.MailServerConfigurationFileName)));

            var loaded = MailServerConfiguration.Load("mail.test");
            Assert.Equal("S3cret!", loaded.LoginPassword);
            Assert.True(loaded.EnableSSL);
            Assert.Equal(2525, loaded.Port);
            Directory.Delete(Path.Combine(GeneralVariables.GetConfigDirectory, "mail.test"), true);
        }

        [Fact]
        public void ADPropertiesTemplate_SavedTemplateIsLoadedBackForTheDomain()
        {
            Directory.CreateDirectory(Path.Combine(GeneralVariables.GetConfigDirectory, "tpl.test", GeneralVariables.PropertyFilesDirName));
            var template = new ADPropertiesTemplate { AccType = ObjectType.Group, Name = "Group profile" };
            var tab = new ADPropertiesTabConfig { Name = "General" };
            tab.AdPropertyParams.Add(new ADPropertyParameters { LdapName = "groupType", DisplayName = "Group type", PropertyType = ADPropertyType.GroupType, Editable = true, Value = "-2147483646" });
            template.AdPropertyTabs.Add(tab);
            Assert.True(template.Save(false, "tpl.test", out string message), message);

            var loaded = ADPropertiesTemplate.Load(ObjectType.Group, false, false, "tpl.test");
            var attr = loaded.AdPropertyTabs.Single().AdPropertyParams.Single();
            Assert.Equal("Group profile", loaded.Name);
            Assert.Equal(ADPropertyType.GroupType, attr.PropertyType);
            Assert.Equal(((int)GroupType.GlobalSecurity).ToString(), attr.Value);
            Assert.True(attr.Editable);
            Directory.Delete(Path.Combine(GeneralVariables.GetConfigDirectory, "tpl.test"), true);
        }

        [Fact]
        public void DomainSettings_ScopesSavedToConfigAreReadBackWithTheirPassword()
        {
            // the same scope the AD tests save (they may save it meanwhile)
            Directory.CreateDirectory(GeneralVariables.GetConfigDirectory);
            var scope = new ScopeManagement { DomainName = "ssp.test", Scope = "DC=ssp,DC=test", ScopeName = "ssp.test", Username = @"SSP\Administrator", Password = "Passw0rd!x" };
            scope.DomainControllers.Add("127.0.0.1");
            var settings = new DomainSettings();
            settings.Scopes.Add(scope);
            Assert.True(settings.Save());
            Assert.DoesNotContain("Passw0rd!x", File.ReadAllText(GeneralVariables.GetDomainSettingsFilePath));

            var read = ScopeMgmtUtil.GetScopeMgmtInstance("dc=SSP,dc=test");
            Assert.Equal("Passw0rd!x", read.Password);
            Assert.Equal(new[] { "127.0.0.1" }, read.DomainControllers);
            Assert.Equal(@"SSP\Administrator", DomainSettings.Load().Scopes.Single().Username);
        }
    }

    public class GeneralLibTestsInstall
    {
        [Fact]
        public void CompressUtil_ExtractsTheInstallersSevenZipArchive()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ssp-7z-" + Guid.NewGuid());
            var archive = dir + ".7z";
            // Web/web.xml = "<settings />" and readme.txt = "hello", packed with 7z
            File.WriteAllBytes(archive, Convert.FromBase64String("N3q8ryccAAQZvea8igAAAAAAAAAhAAAAAAAAACzOThgBABA8c2V0dGluZ3MgLz5oZWxsbwAAAIEzB64Pz0tvjAfIQ39Bsfr95GF56W09QWS4VdjSD2bHgiU4ooh6XTYaOFXRtya9i8TwvPf3MNzhpikyIXBcCGDvieP66p0PQxLRj6txT/3uy9fXqu4G5WX90uqeL9IcawSWKPVJ0eh4wmL67MDm8Eb1AAAXBhUBCXUABwsBAAEjAwEBBV0AEAAADICaCgHNLVczAAA="));
            try
            {
                GeneralLib.FileUtil.CompressUtil.ExtractZip(archive, dir);
                Assert.Equal("<settings />", File.ReadAllText(Path.Combine(dir, "Web", "web.xml")));
                Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "readme.txt")));
            }
            finally
            {
                File.Delete(archive);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ProgramInfo_FindsAnInstalledProductByItsDisplayName()
        {
            var code = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            var uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code;
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(uninstall))
            {
                key.SetValue("DisplayName", "SSP Test Service " + code);
                key.SetValue("DisplayVersion", "3.0.1");
                key.SetValue("InstallLocation", "/opt/ssp/");
            }
            try
            {
                var info = GeneralLib.Install.ProgramInfo.GetProductInfo("SSP Test Service " + code);
                Assert.True(info.isInstalled);
                Assert.Equal(code, info.productID, ignoreCase: true); // Mono's registry keeps key names in lower case
                Assert.Equal("3.0.1", info.version);
                Assert.Equal("/opt/ssp/", info.installationPath);
                Assert.False(GeneralLib.Install.ProgramInfo.GetProductInfo("No Such Product " + code).isInstalled);
            }
            finally
            {
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(uninstall);
            }
        }
    }

    public class GeneralLibTestsService
    {
        [Fact]
        public void WinServiceInstallUtil_WithoutAServiceControlManagerRunsTheServiceUnderMonoServiceByItsName()
        {
            string name = "SSPTest" + Guid.NewGuid().ToString("N");
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-service-" + Guid.NewGuid())).FullName;
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.EndsWith(".dll") || f.Contains("CalneVan.exe")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            new SelfServiceComman.ServiceSetting { TcpPort = port, Host = "127.0.0.1" }.Save(Path.Combine(dir, "SSP_ServiceSetting.xml"));
            try
            {
                WinServiceInstallUtil.InstallAndStart(name, "SSP test service", Path.Combine(dir, "CalneVan.exe"), null, null);
                Assert.Equal(ServiceState.Running, WinServiceInstallUtil.GetServiceStatus(name));
                Assert.True(Listens(port, true), "the service listens on its port");
                WinServiceInstallUtil.StopService(name);
                Assert.Equal(ServiceState.Stopped, WinServiceInstallUtil.GetServiceStatus(name));
                Assert.False(Listens(port, false), "the stopped service still listens");
                WinServiceInstallUtil.StartService(name);
                Assert.Equal(ServiceState.Running, WinServiceInstallUtil.GetServiceStatus(name));
                WinServiceInstallUtil.Uninstall(name);
                Assert.Equal(ServiceState.NotFound, WinServiceInstallUtil.GetServiceStatus(name));
                Assert.False(Listens(port, false), "the removed service still listens");
                Assert.Throws<ApplicationException>(() => WinServiceInstallUtil.StartService(name));
            }
            finally
            {
                if (WinServiceInstallUtil.GetServiceStatus(name) != ServiceState.NotFound)
                    WinServiceInstallUtil.Uninstall(name);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Whether the port takes a connection, waiting up to 20 s for the expected answer.</summary>
        private static bool Listens(int port, bool expected)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); ; System.Threading.Thread.Sleep(250))
            {
                bool listens;
                try { using (var client = new TcpClient()) client.Connect(IPAddress.Loopback, port); listens = true; }
                catch (SocketException) { listens = false; }
                if (listens == expected || DateTime.Now > end) return listens;
            }
        }
    }

    /// <summary>
    /// GeneralLib jobs that need the Samba AD DC (run with the other AD tests), and the IIS stand-in job: the installer's
    /// tests (SetupTests, same collection) point the stand-in at their own store through the process-wide MWA_APPLICATIONHOST_CONFIG.
    /// </summary>
    [Collection("Samba AD DC")]
    public class GeneralLibTestsWithAD
    {
        [Fact]
        public void IISUtil_CreatesAndRemovesASiteAndItsPool()
        {
            var store = Path.Combine(Path.GetTempPath(), "mwa-" + Guid.NewGuid() + ".config");
            var previous = Environment.GetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG");
            Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG", store);
            var webRoot = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-web-" + Guid.NewGuid())).FullName;
            try
            {
                Assert.True(IISUtil.CheckAppPool("SSPPool", IISAppPoolVersion.V4, 10, out string message), message);
                Assert.True(IISUtil.CreateWebSite("SSPPortal", 8088, webRoot, "SSPPool", 10, out int siteId, out message), message);
                Assert.Equal(1, siteId);
                Assert.Equal(1, IISUtil.GetSiteId("SSPPortal", out message));
                Assert.Equal("SSPPool", IISUtil.GetSiteDetail("1").ApplicationDefaults.ApplicationPoolName);
                Assert.Equal(":8088:", IISUtil.GetSiteDetail("1").Bindings[0].GetAttributeValue("bindingInformation"));
                var pool = XElement.Load(store).Descendants("add").Single();
                Assert.Equal("v4.0", (string)pool.Attribute("managedRuntimeVersion"));
                Assert.Equal("NetworkService", (string)pool.Element("processModel").Attribute("identityType"));

                Assert.True(IISUtil.RemoveWebsite("SSPPortal", out message), message);
                Assert.True(IISUtil.RemoveApplicationPool("SSPPool", out message), message);
                Assert.Equal(-1, IISUtil.GetSiteId("SSPPortal", out message));
                Assert.Empty(XElement.Load(store).Descendants("add"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG", previous);
                File.Delete(store);
                Directory.Delete(webRoot, true);
            }
        }

        [Fact]
        public void ObjectPicker_SearchFindsTheUserByKeyword()
        {
            var scope = new ScopeManagement { DomainName = "ssp.test", Scope = "DC=ssp,DC=test", Username = @"SSP\Administrator", Password = "Passw0rd!x" };
            scope.DomainControllers.Add("127.0.0.1");
            ScopeMgmtUtil.ScopesWithConnectedDC.Clear();

            DataTable table = ObjectPickerUtil.GetADobjProperties("DC=ssp,DC=test", ObjectType.User, "ali", scope);
            Assert.Equal("CN=Alice Anders,CN=Users,DC=ssp,DC=test", (string)table.Rows.Cast<DataRow>().Single()[SearchSetting.ObjectDNColumn]);
            Assert.Equal("127.0.0.1", ScopeMgmtUtil.ScopesWithConnectedDC["dc=ssp,dc=test"]);
            table = ObjectPickerUtil.GetADobjProperties("DC=ssp,DC=test", ObjectType.OrganizationalUnit, "controllers", scope);
            Assert.Equal("OU=Domain Controllers,DC=ssp,DC=test", (string)table.Rows.Cast<DataRow>().Single()[SearchSetting.ObjectDNColumn]);
        }

        [Fact]
        public void ObjectPicker_StreamedSearchHandsEachRowToThePicker()
        {
            var scope = new ScopeManagement { DomainName = "ssp.test", Scope = "DC=ssp,DC=test", Username = "Administrator@ssp.test", Password = "Passw0rd!x" };
            scope.DomainControllers.Add("127.0.0.1");
            var rows = new List<List<string>>();
            var progress = new List<string>();
            bool stop = false;

            ObjectPickerUtil.SearchADObjects("DC=ssp,DC=test", "ssp.test", ObjectType.Group, scope, "help", text => progress.Add(text), (row, total) => rows.Add(row), ref stop);
            Assert.Equal(new[] { "HelpDesk", "CN=HelpDesk,CN=Users,DC=ssp,DC=test" }, rows.Single());
            Assert.Equal("搜尋完成, 關鍵字比對結果數(1)", progress.Last());
        }

        [Fact]
        public void LDAPUtil_ReadsEveryMemberOfAGroupAndAFileTime()
        {
            using (var root = new System.DirectoryServices.DirectoryEntry("LDAP://127.0.0.1/DC=ssp,DC=test", @"SSP\Administrator", "Passw0rd!x"))
            {
                var group = new System.DirectoryServices.DirectorySearcher(root, "(cn=HelpDesk)").FindOne();
                Assert.Equal(new[] { "CN=Alice Anders,CN=Users,DC=ssp,DC=test", "CN=Bob Builder,CN=Users,DC=ssp,DC=test" },
                    LDAPUtil.GetPropertyValue(group, "member").ToString().Split(';').OrderBy(x => x));
                var admin = new System.DirectoryServices.DirectorySearcher(root, "(sAMAccountName=Administrator)").FindOne();
                Assert.NotEqual("Never", LDAPUtil.GetPropertyValue(admin, "pwdLastSet"));
            }
        }
    }
}
