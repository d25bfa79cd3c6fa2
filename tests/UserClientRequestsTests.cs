using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.DirectoryServices;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.DesktopControls;
using ISSManager;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The end user's operations of the service (ICommonClient / IUserClient) started in this process
    /// (ServiceFixture) against the Samba domain, with the file edition for data.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class UserClientRequestsTests : IClassFixture<ServiceFixture>
    {
        const string AliceDn = "CN=Alice Anders," + SambaDC.Users;
        readonly ServiceFixture service;

        public UserClientRequestsTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>The scope's mail settings (Config/&lt;scope&gt;/MailServerConfiguration.xml) pointing at the test's SMTP server.</summary>
        static void MailSettings(SmtpServer smtp)
        {
            var config = new MailServerConfiguration { HostName = SmtpServer.Host, Port = smtp.Port, TimeOut = 100, SenderId = "selfservice@ssp.test", LoginMailId = string.Empty, LoginPassword = string.Empty };
            Assert.True(config.Save(SambaDC.Scope, out string message), message);
        }

        static EmailNotify Template(EmailNotifyType type, string subject, string content)
        {
            return new EmailNotify { Status = true, NotifyType = type, To = "<mail>", Subject = subject, Content = content };
        }

        static void Cleanup()
        {
            ServiceFixture.SaveAccountManagement(new AccountManagement());
            File.Delete(Path.Combine(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope), GeneralVariables.MailServerConfigurationFileName));
        }

        static IEnumerable<DataRow> AuditRows()
        {
            return StorageUtil.DMUtil.GetDataFromFile(DBVariables.auditData, out string read).Rows.Cast<DataRow>();
        }

        [Fact]
        public void RequestSavedListedCancelledAndItsStatusChecked()
        {
            using (var client = service.NewClient())
            {
                IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out string message);
                ICommonClient common = client.GetCommonClient(out message);
                var data = "mobile" + SSCommanVariables.SplitDataString + Guid.NewGuid();
                Assert.True(user.SaveRequest("alice", SambaDC.Scope, "PC07", data, ClientInterface.UserWeb));

                DataRow saved = user.GetUserAllRequests("alice", SambaDC.Scope).Rows.Cast<DataRow>().Single(r => r[DBVariables.Data] as string == data);
                int token = Convert.ToInt32(saved[DBVariables.Token]);
                Assert.Contains(user.GetUserRequests("alice", DateTime.Now.AddDays(-1), DateTime.Now.AddMinutes(1), SSActions.Other, SambaDC.Scope).Rows.Cast<DataRow>(),
                    r => Convert.ToInt32(r[DBVariables.Token]) == token);
                Assert.True(common.CheckRequestStatus(SambaDC.Scope, "alice", token, "en", out SSActions action, out SSStatus status, out message), message);
                Assert.Equal(SSActions.Other, action);
                Assert.Equal(SSStatus.Pending, status);

                Assert.True(user.UserUpdateToken(token, SSStatus.Canceled, "no longer needed"));
                Assert.True(common.CheckRequestStatus(SambaDC.Scope, "alice", token, "en", out action, out status, out message), message);
                Assert.Equal(SSStatus.Canceled, status);
                Assert.Equal("no longer needed", message);
                Assert.Equal(data, user.GetUserAllRequests("alice", SambaDC.Scope).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r[DBVariables.Token]) == token)[DBVariables.Data]);

                // mistake: bob asks for alice's request
                Assert.False(common.CheckRequestStatus(SambaDC.Scope, "bob", token, "en", out action, out status, out message));
                Assert.NotEqual(string.Empty, message);
            }
        }

        [Fact]
        public void HomeStatisticsAuditLanguagePagesSettingsAndDnOfAGuid()
        {
            var settings = new AccountManagement();
            settings.ssSelfService.ShowReset = true;
            settings.hdMgrObj.ShowUnlock = true;
            ServiceFixture.SaveAccountManagement(settings);
            try
            {
                using (var client = service.NewClient())
                {
                    ICommonClient common = client.GetCommonClient(out string message);
                    IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out message);
                    Func<int> resetsToday = () => XElement.Parse(common.GetHomeStatistics(SambaDC.Scope, out message)).Elements("StatisticsItem")
                        .Single(i => (string)i.Attribute("Name") == "SelfServiceTrend").Elements("Value")
                        .Where(v => (string)v.Attribute("Key") == DateTime.Now.ToShortDateString()).Select(v => (int)v.Attribute("Value")).Single();
                    int before = resetsToday();
                    var text = "audit " + Guid.NewGuid();
                    Assert.True(common.SaveAudit("alice", "PC08", DateTime.Now, ClientInterface.UserWeb, AuditType.Reset, SSActions.Reset, SSStatus.Success, 0, SambaDC.Scope, text));
                    Assert.Single(AuditRows(), r => r[DBVariables.UserName] as string == "alice" && r[DBVariables.Message] as string == text);
                    Assert.Equal(before + 1, resetsToday());
                    Assert.True(File.Exists(Path.Combine(GeneralVariables.GetDomainConfigFolder(SambaDC.Scope), "HomeStatistics.xml")));

                    Assert.Contains("language=\"English\"", common.GetLanguageSettings()); // the language file the service ships
                    Assert.Equal("You have no permission to do this for this user.", user.GetKeysAndValues("English")["NO_PERMISSION_FOR_OPERATION"]);
                    Assert.Equal(new[] { "25", "50", "100" }, common.GetPageSizes());
                    Assert.True(common.GetSelfServiceSettings(SambaDC.Scope).ShowReset);
                    Assert.True(common.GetHelpDeskSettings("alice", SambaDC.Scope).ShowUnlock);
                    var guid = SambaDC.ObjectGuid("alice");
                    Assert.Equal(AliceDn, user.GetDNFormObjectGuid(new List<string> { guid }, SambaDC.Scope)[guid]);

                    // mistake: a GUID no object has
                    Assert.Empty(user.GetDNFormObjectGuid(new List<string> { Guid.NewGuid().ToString() }, SambaDC.Scope));
                }
            }
            finally
            {
                ServiceFixture.SaveAccountManagement(new AccountManagement());
            }
        }

        [Fact]
        public void OwnProfileLoadedUpdatedInAdWithTokenAuditAndMail()
        {
            var settings = new AccountManagement();
            settings.propertiesObj = new ADPropertiesTemplate { AccType = ObjectType.User };
            settings.propertiesObj.AdPropertyTabs.Add(new ADPropertiesTabConfig { Name = "General", AdPropertyParams = new List<ADPropertyParameters>
            {
                new ADPropertyParameters { LdapName = "mail", DisplayName = "E-mail" },
                new ADPropertyParameters { LdapName = "telephoneNumber", DisplayName = "Telephone", Editable = true },
            } });
            settings.ssSelfService.emailNotify[EmailNotifyType.ProfileUpdateUser] = Template(EmailNotifyType.ProfileUpdateUser, "Profile of <sAMAccountName> changed", "Dear <givenName>, your telephone is now <telephoneNumber>.");
            ServiceFixture.SaveAccountManagement(settings);
            var phone = "+49 30 " + new Random().Next(100000, 999999);
            using (var smtp = new SmtpServer())
            using (var trial = new TrialState())
            using (var client = service.NewClient())
            {
                try
                {
                    MailSettings(smtp);
                    IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out string message);
                    var template = XElement.Parse(user.LoadTemplateWithValues("alice", SambaDC.Scope, out message));
                    Assert.Equal("alice@ssp.test", template.Descendants("ADPropertyParameters").Single(p => (string)p.Attribute("LdapName") == "mail").Attribute("Value").Value);
                    int count = trial.Count;

                    var result = user.UpdateObject("alice", new Dictionary<string, object> { { "telephoneNumber", phone } }, "Write", SambaDC.Scope, out message,
                        AuditType.ProfileChange, "PC05", ClientInterface.UserWeb, SSActions.ProfileChange, DateTime.Now, out bool success, "en");
                    Assert.True(success, result + message);
                    Assert.Equal(phone, SambaDC.Read(AliceDn, "telephoneNumber"));
                    DataRow token = user.GetUserAllRequests("alice", SambaDC.Scope).Rows.Cast<DataRow>().Single(r => Convert.ToString(r[DBVariables.Data]).Contains(phone));
                    Assert.Equal(SSStatus.Completed.ToString(), token[DBVariables.Status]);
                    Assert.Equal(SSActions.ProfileChange.ToString(), token[DBVariables.Action]);
                    Assert.Contains(AuditRows(), r => r[DBVariables.Token].ToString() == token[DBVariables.Token].ToString() && r[DBVariables.Status] as string == SSStatus.Completed.ToString());
                    string mail = smtp.WaitForMail("Profile of alice changed");
                    Assert.NotNull(mail);
                    Assert.Contains("To: alice@ssp.test", mail);
                    Assert.Contains("Dear Alice, your telephone is now " + phone + ".", mail);
                    Assert.Equal(count + 1, trial.Count);

                    // mistake: an attribute the schema does not have
                    result = user.UpdateObject("alice", new Dictionary<string, object> { { "telephoneNumbr", "1" } }, "Write", SambaDC.Scope, out message,
                        AuditType.ProfileChange, "PC05", ClientInterface.UserWeb, SSActions.ProfileChange, DateTime.Now, out success, "en");
                    Assert.False(success);
                    Assert.Equal(phone, SambaDC.Read(AliceDn, "telephoneNumber"));
                    Assert.Equal(SSStatus.Failed.ToString(), user.GetUserAllRequests("alice", SambaDC.Scope).Rows.Cast<DataRow>().Last()[DBVariables.Status]);
                    Assert.Equal(count + 1, trial.Count);
                }
                finally
                {
                    Cleanup();
                    using (var entry = new DirectoryEntry("LDAP://127.0.0.1/" + AliceDn, @"SSP\Administrator", "Passw0rd!x"))
                    {
                        entry.Properties["telephoneNumber"].Value = null;
                        entry.CommitChanges();
                    }
                }
            }
        }

        [Fact]
        public void LogonNameFoundByMailAddressAndSentByMail()
        {
            var settings = new AccountManagement();
            settings.ssSelfService.ShowFinLogOnName = true;
            settings.ssSelfService.ListSelfService.Add(SambaDC.ObjectGuid("alice"));
            settings.ulogonSettings = new ULogonSetting { ldabAttr = "mail", displayName = "E-mail address", emailattr = "<mail>", subject = "Your logon name", content = "Your logon name is <sAMAccountName>." };
            ServiceFixture.SaveAccountManagement(settings);
            using (var smtp = new SmtpServer())
            using (var client = service.NewClient())
            {
                try
                {
                    MailSettings(smtp);
                    ICommonClient common = client.GetCommonClient(out string message);
                    Assert.Equal("E-mail address", common.SearchLdapName(SambaDC.Scope));
                    Assert.True(common.FindUserLogonName(SambaDC.Scope, "alice@ssp.test", ClientInterface.UserWeb, "PC06", "English", out message), message);
                    Assert.Equal("Your logon name has been sent to alice@ssp.test.", message);
                    string mail = smtp.WaitForMail("Your logon name");
                    Assert.NotNull(mail);
                    Assert.Contains("To: alice@ssp.test", mail);
                    Assert.Contains("Your logon name is alice.", mail);

                    // mistake: an address no user has
                    Assert.False(common.FindUserLogonName(SambaDC.Scope, "alicia@ssp.test", ClientInterface.UserWeb, "PC06", "English", out message));
                    Assert.Equal("No user matches 'alicia@ssp.test'.", message);
                    Assert.Single(smtp.Mails);
                }
                finally
                {
                    Cleanup();
                }
            }
        }

        [Fact]
        public void HelpDeskUnlockSendsTheUnlockMailAndCountsOneTrialOperation()
        {
            var settings = new AccountManagement();
            settings.hdMgrObj.helpdeskRolesDic[SambaDC.ObjectGuid("Administrator")] = SambaDC.ObjectGuid("carol");
            settings.hdMgrObj.emailNotify[EmailNotifyType.UnlockAccountUser] = Template(EmailNotifyType.UnlockAccountUser, "Account <sAMAccountName> unlocked", "Hello <givenName>, your account was unlocked on <_date_>.");
            ServiceFixture.SaveAccountManagement(settings);
            using (var smtp = new SmtpServer())
            using (var trial = new TrialState())
            using (var client = service.NewClient())
            {
                try
                {
                    MailSettings(smtp);
                    IHDClient hd = client.GetHDClient(@"SSP\Administrator", "Passw0rd!x", SambaDC.Scope, out string message);
                    int count = trial.Count;
                    Assert.True(hd.HDProcessUnlock(@"SSP\Administrator", "PC09", "carol", SambaDC.Scope, ClientInterface.HelpDesk, out message), message);
                    SambaDC.Bind(@"SSP\carol", "CarolPassw0rd!");
                    string mail = smtp.WaitForMail("Account carol unlocked");
                    Assert.NotNull(mail);
                    Assert.Contains("To: carol@ssp.test", mail);
                    Assert.Contains("Hello Carol, your account was unlocked on " + DateTime.Now.ToShortDateString() + ".", mail);
                    Assert.Equal(count + 1, trial.Count);
                    Assert.Contains(AuditRows(), r => r[DBVariables.UserName] as string == "carol" && r[DBVariables.Action] as string == SSActions.SendMail.ToString() && r[DBVariables.Status] as string == SSStatus.Success.ToString());

                    // mistake: a user outside the help desk's role
                    Assert.False(hd.HDProcessUnlock(@"SSP\Administrator", "PC09", "bob", SambaDC.Scope, ClientInterface.HelpDesk, out message));
                    Assert.Equal(count + 1, trial.Count);
                    Assert.Single(smtp.Mails);
                }
                finally
                {
                    Cleanup();
                    for (int i = 0; i < 3; i++)
                    {
                        Assert.ThrowsAny<Exception>(() => SambaDC.Bind(@"SSP\carol", "wrong"));
                    }
                }
            }
        }

        [Fact]
        public void ChangePasswordMail_HasItsCaseAndTemplate()
        {
            // the ChangePassword op stops at DirectoryEntry.Invoke on Mono, so its mail is sent here as the op sends it
            var settings = new AccountManagement();
            settings.ssSelfService.emailNotify[EmailNotifyType.ChangePassword] = Template(EmailNotifyType.ChangePassword, "Password of <sAMAccountName> changed", "Hello <givenName>.");
            ServiceFixture.SaveAccountManagement(settings);
            using (var smtp = new SmtpServer())
            {
                try
                {
                    MailSettings(smtp);
                    CalneVan.ServiceHelperUtil.MailNotifications("bob", "PC04", SambaDC.Scope, EmailAction.ChangePassword, ClientInterface.UserWeb, SSActions.ChangePassword, 0, true, string.Empty);
                    string mail = smtp.WaitForMail("Password of bob changed");
                    Assert.NotNull(mail);
                    Assert.Contains("To: bob@ssp.test", mail);
                    Assert.Contains("Hello Bob.", mail);
                }
                finally
                {
                    Cleanup();
                }
            }
        }

        [Fact]
        public void TrialCounter_CountsTrialOperationsUpToFiftyThenExpiresTheTrial()
        {
            var trial = new TrialState();
            try
            {
                CalneVan.ServiceHelperUtil.RegisterTokenCount(49);
                Assert.Equal(LicStatus.Trial, Enum.Parse(typeof(LicStatus), CalneVan.ServiceHelperUtil.RefreshDomainLicense(SambaDC.Scope)));
                CalneVan.ServiceHelperUtil.CheckTrailLimitation(SambaDC.Scope);
                Assert.Equal(50, trial.Count);
                CalneVan.ServiceHelperUtil.CheckTrailLimitation(SambaDC.Scope);
                Assert.Equal(50, trial.Count);
                Assert.Equal(LicStatus.TrialExpired, (LicStatus)CalneVan.ServiceHelperUtil.DomainsLicenseStatus[SambaDC.Scope][0]);
            }
            finally
            {
                trial.Dispose();
                CalneVan.ServiceHelperUtil.RefreshDomainLicense(SambaDC.Scope);
            }
        }
    }
}
