using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.PasswordUtil;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    /// <summary>Tests that use the configuration / exe directory (GeneralVariables) run in one collection.</summary>
    [Collection("FileEdition")]
    public class SelfServiceCommanTests : IDisposable
    {
        private static readonly FieldInfo exeDirectory = typeof(GeneralVariables).GetField("exeDirectory", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly object previous = exeDirectory.GetValue(null);
        private readonly string root = Path.Combine(Path.GetTempPath(), "ssc-" + Guid.NewGuid().ToString("N"));

        public SelfServiceCommanTests()
        {
            exeDirectory.SetValue(null, root);
            Directory.CreateDirectory(SSCommanVariables.GetConfigDirectory);
        }

        public void Dispose()
        {
            exeDirectory.SetValue(null, previous);
            Directory.Delete(root, true);
        }

        [Fact]
        public void AccountManagement_SaveAndLoad_KeepsEverySetting()
        {
            AccountManagement am = new AccountManagement();
            am.ssRegObj.noofUserQuestn = 3;
            am.ssRegObj.Questionlist.Add("Pet?");
            am.ssVerificationObj.chkAnsAllRegQue = false;
            am.ssVerificationObj.chkAnsQue = true;
            am.ssVerificationObj.verifyType = HDVerifyType.Both;
            am.ulogonSettings.ldabAttr = "mail";
            am.ssSelfService.ListSelfService.Add("guid-1");
            am.ssSelfService.ShowReset = true;
            am.ssSelfService.ssPasswordResetSettings.UnlockLockedUser = VisibleTypes.Locked;
            am.ssSelfService.emailNotify[EmailNotifyType.ResetNotify] = new EmailNotify { Status = true, NotifyType = EmailNotifyType.ResetNotify, Subject = "s", Content = "c", To = "%mail%" };
            am.hdMgrObj.helpdeskRolesDic["HelpDesk"] = "true";
            string msg;
            Directory.CreateDirectory(SSCommanVariables.GetDomainConfigFolder("dc=example,dc=com"));
            Assert.True(am.Save("dc=example,dc=com", out msg), msg);

            AccountManagement back = AccountManagement.Load("dc=example,dc=com");
            Assert.Equal(3, back.ssRegObj.noofUserQuestn);
            Assert.Equal(new[] { "Pet?" }, back.ssRegObj.Questionlist);
            Assert.False(back.ssVerificationObj.chkAnsAllRegQue);
            Assert.True(back.ssVerificationObj.chkAnsQue);
            Assert.Equal(HDVerifyType.Both, back.ssVerificationObj.verifyType);
            Assert.Equal("mail", back.ulogonSettings.ldabAttr);
            Assert.Contains("guid-1", back.ssSelfService.ListSelfService);
            Assert.True(back.ssSelfService.ShowReset);
            Assert.Equal(VisibleTypes.Locked, back.ssSelfService.ssPasswordResetSettings.UnlockLockedUser);
            Assert.Equal("s", back.ssSelfService.emailNotify[EmailNotifyType.ResetPasswordUser].Subject);
            Assert.Equal("%mail%", back.ssSelfService.emailNotify[EmailNotifyType.ResetNotify].To);
            Assert.Equal("true", back.hdMgrObj.helpdeskRolesDic["helpdesk"]);

            // a mail without subject cannot be written: the save is refused and the stored settings stay whole
            am.ssSelfService.emailNotify[EmailNotifyType.ResetNotify].Subject = null;
            Assert.False(am.Save("dc=example,dc=com", out msg));
            Assert.Equal("true", AccountManagement.Load("dc=example,dc=com").hdMgrObj.helpdeskRolesDic["helpdesk"]);
        }

        [Fact]
        public void LanguageSettings_XmlRoundTrip_AndLookupFromTheConfigFile()
        {
            LanguageSettings de = new LanguageSettings { Language = "de", DisplayName = "Deutsch" };
            de.KeysValues.Add(new LKeysValues { Key = "Hello", Value = "Hallo", DynamicValue = 1 });
            de.selectedLanguage.Add("de");
            string xml = LanguageSettings.GetXMlFromListInstance(new List<LanguageSettings> { de });

            List<LanguageSettings> back = LanguageSettings.GetListLanguageSetting(xml);
            Assert.Equal("Deutsch", back[0].DisplayName);
            Assert.Equal("Hallo", back[0].KeysValues[0].Value);
            Assert.Equal(1, back[0].KeysValues[0].DynamicValue);

            string file = Path.Combine(GeneralVariables.GetConfigDirectory, SSCommanVariables.Language);
            string shipped = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                Assert.True(SSCommonMethods.SaveSettings(xml, SSCommanVariables.Language));
                Assert.Equal("Hallo", LanguageSettings.GetLanguageValue("Hello", "de"));
            }
            finally
            {
                File.Delete(file);
                if (shipped != null)
                {
                    File.WriteAllText(file, shipped);
                }
            }
        }

        [Fact]
        public void DisplaySettings_XmlRoundTrip_ReadsAliasKeys()
        {
            DisplaySettings ds = new DisplaySettings { UseOneToAll = true };
            ds.titles[AuthorizationType.ALL] = "Self Service";
            ds.images[AuthorizationType.HelpDesk] = "aW1n";

            DisplaySettings back = (DisplaySettings)SerializeHelper.SerializeFromString(ds.GetXmlStringFromSettings());
            Assert.True(back.UseOneToAll);
            Assert.Equal("Self Service", back.titles[AuthorizationType.MIMEHandling]);
            Assert.Equal(new byte[] { 0x69, 0x6d, 0x67 }, (byte[])SerializeHelper.SerializeFromString(back.images[AuthorizationType.Group]));
        }

        [Fact]
        public void MacroSettings_SaveAndLoad_KeepsOwnMacrosAndAddsDefaults()
        {
            MacroSettings macros = new MacroSettings();
            macros.Macros["%Custom%"] = "custom macro";
            Directory.CreateDirectory(SSCommanVariables.GetDomainConfigFolder("scope"));
            string msg;
            Assert.True(MacroSettings.Save(true, "scope", macros.GetXmlStringFromInstance(), out msg), msg);

            MacroSettings back = MacroSettings.GetInstanceFromXmlString(MacroSettings.LoadMacros(true, "scope"), true);
            Assert.Equal("custom macro", back.Macros["%Custom%"]);
            foreach (string key in MacroSettings.defNotifyMacros.Keys)
            {
                Assert.True(back.Macros.ContainsKey(key), key);
            }
        }

        [Fact]
        public void ServiceSetting_SaveAndLoad_AndMissingFileGivesNull()
        {
            string file = root + SSCommanVariables.ServiceSettingsName;
            new ServiceSetting { TcpPort = 9911, Host = "127.0.0.1", StartUpApp = "app" }.Save(file);

            ServiceSetting back = ServiceSetting.Load(file);
            Assert.Equal(9911, back.TcpPort);
            Assert.Equal("127.0.0.1", back.Host);
            Assert.Equal("app", back.StartUpApp);
            Assert.Null(ServiceSetting.Load(Path.Combine(root, "none.xml")));

            // the installer writes it with XmlSerializer: the same format
            using (FileStream fs = File.Create(file))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(ServiceSetting)).Serialize(fs, new ServiceSetting { TcpPort = 9922, Host = "localhost" });
            }
            Assert.Equal(9922, ServiceSetting.Load(file).TcpPort);
        }

        [Fact]
        public void Licenses_ParsedFromTheLicenceFile()
        {
            LicenseInfo info = new LicenseInfo
            {
                ScopeDn = "dc=example,dc=com", NoOfLics = 25, LicKey = string.Empty, LicStatus = string.Empty,
                ValidFrom = new DateTime(2026, 1, 1), ValidUntil = new DateTime(2027, 1, 1)
            };
            Licenses lics = new Licenses();
            lics.RegdLicenses.Add(new LicenseInfo { LicKey = PasswordUtils.GetEncryptPasswordString(info.ConvertClassObjToLicKeyXml().ToString()) });
            lics.GetXmlFromInstance().Save(SSCommanVariables.GetLicenseFilePath);

            XElement file = XElement.Load(SSCommanVariables.GetLicenseFilePath);
            Assert.True(Licenses.IsValidXml(file));
            LicenseInfo back = Licenses.GetLicensesFromXml(file).RegdLicenses[0];
            Assert.Equal("dc=example,dc=com", back.ScopeDn);
            Assert.Equal(25, back.NoOfLics);
            Assert.Equal(new DateTime(2027, 1, 1), back.ValidUntil);
        }

        [Fact]
        public void StatisticsData_CountsActionsStatusesAndDays()
        {
            DataTable audit = new DataTable();
            audit.Columns.Add(DBVariables.UserName);
            audit.Columns.Add(DBVariables.Action);
            audit.Columns.Add(DBVariables.Status);
            audit.Columns.Add(DBVariables.Time, typeof(DateTime));
            DateTime day = new DateTime(2026, 3, 4, 10, 0, 0);
            audit.Rows.Add("a", SSActions.Reset.ToString(), SSStatus.Success.ToString(), day);
            audit.Rows.Add("b", SSActions.Reset.ToString(), SSStatus.Failed.ToString(), day.AddDays(1));
            audit.Rows.Add("c", SSActions.Unlock.ToString(), SSStatus.Success.ToString(), day);

            Assert.Equal(2, StatisticsData.GetActionsCount(audit, SSActions.ResetPassword));
            Assert.Equal(1, StatisticsData.GetActionsCount(audit, SSActions.UnlockAccount));
            Assert.Equal(2, StatisticsData.GetStatusCount(audit, SSStatus.Completed));
            Assert.Equal(1, StatisticsData.GetStatusCount(audit, SSStatus.Fail));
            Assert.Equal(2, StatisticsData.GetDateCount(audit, day.Date));
        }

        [Fact]
        public void DBManagement_EditionReadFromTheSettingsFile_MeetsEveryFileSystemSpelling()
        {
            DBManagement written = new DBManagement { DatabaseName = "ssp", Edition = "EXPRESS_EDITION" };
            Assert.True(SSCommonMethods.SaveSettings(written.GetXmlStringFromInstance(), SSCommanVariables.SQLDetails));

            DBManagement read = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            Assert.Equal("ssp", read.DatabaseName);
            Assert.True(read.Edition == "FileSystem" && "File" == read.Edition && read.Edition == "Express" && read.Edition == SSCommonMethods.StandardEdition);
            Assert.True(read.Edition != "SqlExpress");

            read.Edition = "SqlCompact";
            Assert.True(read.Edition != "FileSystem");
            Assert.True(string.Equals(read.Edition, "sqlcompact", StringComparison.InvariantCultureIgnoreCase));
        }

        [Fact]
        public void AutoCompletionContent_SavedListsComeBackPerControl()
        {
            string msg;
            AutoCompletionContent.SaveContent("HDClient", "UcUpdateProfile", new Dictionary<string, string> { { "tbUser", "alice" }, { "tbMail", "a@x" } }, out msg);
            AutoCompletionContent.SaveContent("HDClient", "UcUpdateProfile", new Dictionary<string, string> { { "tbUser", "bob" } }, out msg);

            Dictionary<string, List<string>> content = AutoCompletionContent.GetControlContent(AutoContentApllication.HelpDesk.ToString(), "UcUpdateProfile");
            Assert.Equal(new[] { "alice", "bob" }, content["tbUser"]);
            Assert.Equal(new[] { "a@x" }, content["tbMail"]);

            string file = Path.Combine(SSCommanVariables.GetExeDirectory, "AutoCompletionContent.xml");
            File.Delete(file);
            Directory.CreateDirectory(file); // the file cannot be written
            try { Assert.False(AutoCompletionContent.SaveContent("HDClient", "UcUpdateProfile", new Dictionary<string, string> { { "tbUser", "carol" } }, out msg)); }
            finally { Directory.Delete(file); }
        }

        [Fact]
        public void EndpointAndLicenceNames_ServerAndClientSpellingsMeet()
        {
            // the service formats Normal/Helpdesk/Admin, the client User/HD/SuperAdmin into the endpoint path
            Assert.Equal(AuthorizationType.Normal.ToString(), AuthorizationType.User.ToString());
            Assert.Equal(AuthorizationType.Helpdesk.ToString(), AuthorizationType.HD.ToString());
            Assert.Equal(AuthorizationType.Admin.ToString(), AuthorizationType.SuperAdmin.ToString());
            // SydaVan.LicenceUtil returns TrailVersion / LicensedVersion, the service and consoles test these
            Assert.Equal(LicStatus.TrialVersion, LicStatus.TrailVersion);
            Assert.Equal(LicStatus.Licensed, LicStatus.LicensedVersion);
            Assert.Equal(LicStatus.Normal, LicStatus.LicensedVersion);
        }
    }
}
