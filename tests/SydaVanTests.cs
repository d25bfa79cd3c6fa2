using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using GeneralLib.PasswordUtil;
using Microsoft.Win32;
using SelfServiceComman;
using StorageUtil;
using SydaVan;
using Xunit;

namespace Tests
{
    [Collection("FileEdition")]
    public class SydaVanTests
    {
        private const string Scope = "DC=ssp,DC=test";
        private static readonly DateTime Day = new DateTime(2026, 3, 10, 12, 0, 0);

        private static int NewToken(string user, SSActions action, SSStatus status, DateTime time)
        {
            return TokenManagement.CreateToken(user, "PC1", time, ClientInterface.UserWeb, action, status, ClientInterface.NA, null, null, null, "data", "msg", Scope);
        }

        [Fact]
        public void Tokens_CreatedUpdatedReadBackByTokenAndUserAndClosed()
        {
            using (new FileEditionConfig())
            {
                int reset = NewToken("alice", SSActions.Reset, SSStatus.Open, Day);
                int unlock = NewToken("alice", SSActions.Unlock, SSStatus.Pending, Day);
                int bobs = NewToken("bob", SSActions.Reset, SSStatus.Open, Day);

                TokenManagement token = TokenManagement.GetTokenObjectByToken(reset);
                Assert.Equal("alice", token.UserName);
                Assert.Equal(SSActions.Reset, token.Action);
                Assert.Equal(SSStatus.Open, token.Status);
                Assert.Equal(Day, token.Time);
                Assert.Equal(ClientInterface.UserWeb, token.Interface);

                Assert.True(TokenManagement.UpdateToken(unlock, SSStatus.Warning, ClientInterface.HdNative, "new data", Day.AddHours(1), "HDPC", "hd", "approved"));
                token = TokenManagement.GetTokenObjectByToken(unlock);
                Assert.Equal(SSStatus.Warning, token.Status);
                Assert.Equal(ClientInterface.HdNative, token.ApprovalInterface);
                Assert.Equal(Day.AddHours(1), token.ApprovalTime);
                Assert.Equal("hd", token.ApprovalBy);
                Assert.Equal("new data", token.Data);
                Assert.Equal("approved", token.Message);

                Assert.Equal(2, TokenManagement.GetDataByUser("alice", Scope).Rows.Count);

                Assert.Equal(reset, TokenManagement.CloseOpenTokens("alice", Scope, AuditType.ResetInit));
                Assert.Equal(SSStatus.Closed, TokenManagement.GetTokenObjectByToken(reset).Status);
                Assert.Equal(SSStatus.Warning, TokenManagement.GetTokenObjectByToken(unlock).Status);
                Assert.Equal(SSStatus.Open, TokenManagement.GetTokenObjectByToken(bobs).Status);
                Assert.Null(TokenManagement.GetTokenObjectByToken(bobs + 1));
            }
        }

        [Fact]
        public void Tokens_PendingRequestAndUserRequestsFollowActionAndDates()
        {
            using (new FileEditionConfig())
            {
                NewToken("alice", SSActions.Unlock, SSStatus.Pending, Day);
                NewToken("alice", SSActions.Reset, SSStatus.Open, Day.AddDays(-30));
                Assert.True(TokenManagement.HasPendingRequest("alice", Scope, SSActions.Unlock));
                Assert.False(TokenManagement.HasPendingRequest("alice", Scope, SSActions.Reset));

                Assert.Equal(1, TokenManagement.GetUserRequests("alice", Day.AddDays(-1), Day, SSActions.NA, Scope).Rows.Count);
                Assert.Equal(2, TokenManagement.GetUserRequests("alice", Day.AddDays(-30), Day, SSActions.NA, Scope).Rows.Count);
                Assert.Equal(1, TokenManagement.GetUserRequests("alice", Day.AddDays(-30), Day, SSActions.Reset, Scope).Rows.Count);
            }
        }

        [Fact]
        public void Tokens_UserIsLockedOnlyWithinTheBlockTimeAfterTooManyAttempts()
        {
            using (new FileEditionConfig())
            {
                var settings = new AccountManagement();
                settings.ssVerificationObj.isUserBlock = true;
                settings.ssVerificationObj.blocktime = 30;
                System.IO.Directory.CreateDirectory(SSCommanVariables.GetDomainConfigFolder(Scope));
                string message;
                Assert.True(settings.Save(Scope, out message), message);
                int remaining;
                Assert.True(AuditManagement.CreateLog("dave", "PC1", DateTime.Now.AddMinutes(-40), ClientInterface.UserWeb, AuditType.AttemptsExceeded, SSActions.Reset, SSStatus.Failed, "", 1, Scope));
                Assert.False(TokenManagement.IsLockedUser("dave", Scope, SSActions.Reset.ToString(), out remaining));

                Assert.True(AuditManagement.CreateLog("dave", "PC1", DateTime.Now.AddMinutes(-10), ClientInterface.UserWeb, AuditType.AttemptsExceeded, SSActions.Reset, SSStatus.Failed, "", 2, Scope));
                Assert.True(TokenManagement.IsLockedUser("dave", Scope, SSActions.Reset.ToString(), out remaining));
                Assert.InRange(remaining, 18, 20);
                Assert.False(TokenManagement.IsLockedUser("dave", Scope, SSActions.Unlock.ToString(), out remaining));

                settings.ssVerificationObj.isUserBlock = false;
                Assert.True(settings.Save(Scope, out message), message);
                Assert.False(TokenManagement.IsLockedUser("dave", Scope, SSActions.Reset.ToString(), out remaining));
            }
        }

        [Fact]
        public void Audit_WrittenAndFoundByReportReadersBetweenDatesAndCounted()
        {
            using (new FileEditionConfig())
            {
                int token = NewToken("carol", SSActions.Reset, SSStatus.Warning, Day);
                Assert.True(TokenManagement.UpdateToken(token, SSStatus.Warning, ClientInterface.HdWeb, null, Day, "HDPC", "hd", "sent to help desk"));
                Assert.True(AuditManagement.CreateLog("carol", "PC1", Day, ClientInterface.UserWeb, AuditType.Reset, SSActions.Reset, SSStatus.Success, "done", token, Scope));
                Assert.True(AuditManagement.CreateLog("carol", "PC1", Day.AddDays(-60), ClientInterface.UserWeb, AuditType.Reset, SSActions.Reset, SSStatus.Success, "old", token, Scope));
                Assert.True(AuditManagement.CreateLog("hd", "HDPC", Day, ClientInterface.HdWeb, AuditType.HDReset, SSActions.Reset, SSStatus.Success, "by help desk", token, Scope));

                var report = AuditManagement.GetAdminReports(SSActions.Reset, SSStatus.Success, Day.AddDays(-1), Day.AddDays(1), Scope, Features.SelfService);
                Assert.Equal(1, report.Rows.Count);
                Assert.Equal("done", report.Rows[0][DBVariables.Message]);
                Assert.Equal("hd", report.Rows[0][DBVariables.ApprovalBy]);
                var helpDesk = AuditManagement.GetAdminReports(SSActions.Reset, SSStatus.Success, Day.AddDays(-1), Day.AddDays(1), Scope, Features.Helpdesk);
                Assert.Equal("by help desk", helpDesk.Rows.Cast<System.Data.DataRow>().Single()[DBVariables.Message]);

                var requests = AuditManagement.GetHelpDeskRequests(SSActions.All, Day.AddDays(-1), Day, Scope);
                Assert.Equal(token, Convert.ToInt32(requests.Rows.Cast<System.Data.DataRow>().Single()[DBVariables.Token]));
                Assert.Equal(0, AuditManagement.GetHelpDeskRequests(SSActions.All, Day.AddDays(1), Day.AddDays(2), Scope).Rows.Count);

                string message;
                var statistics = AuditManagement.GetStatisticsReports(SSActions.All, SSStatus.All, Day.AddDays(-1), Day.AddDays(1), Scope, out message);
                Assert.Equal(2, statistics.Rows.Count);
                Assert.Equal(2, StatisticsData.GetDateCount(statistics, Day));
                Assert.Equal(3, AuditManagement.GetStatisticsReports(SSActions.All, SSStatus.All, null, null, Scope, out message).Rows.Count);
            }
        }

        private static string Answers(params string[] questionAnswer)
        {
            var root = new XElement("Enroll");
            for (int i = 0; i < questionAnswer.Length; i += 2)
            {
                root.Add(new XElement("Item", new XElement("Question", questionAnswer[i]), new XElement("Answer", PasswordUtils.GetEncryptPasswordString(questionAnswer[i + 1]))));
            }
            return root.ToString();
        }

        [Fact]
        public void Enrollment_AnswersSavedCheckedAndReplacedOnReEnrol()
        {
            using (new FileEditionConfig())
            {
                string message;
                Assert.True(EnrollManagement.SaveEnroll("alice", "PC1", Day, Answers("Pet?", "Rex", "Town?", "Oslo"), ClientInterface.UserWeb, AuthorizationType.User, false, Scope, out message));
                Assert.True(EnrollManagement.IsRegistered("alice", Scope));
                Assert.False(EnrollManagement.IsRegistered("alice", "DC=other,DC=test"));
                Assert.True(EnrollManagement.SaveEnroll("alice", "PC2", Day, Answers("Pet?", "Tom"), ClientInterface.UserWeb, AuthorizationType.User, false, "DC=other,DC=test", out message));
                Assert.Equal("Pet?#Town?", EnrollManagement.GetRegisteredQuestins("alice", Scope, out message));
                Assert.Equal("Rex", EnrollManagement.GetAnswer("alice", Scope, "Pet?"));
                Assert.Equal(string.Empty, EnrollManagement.GetAnswer("alice", Scope, "Car?"));

                Assert.True(EnrollManagement.SaveEnroll("alice", "PC1", Day, Answers("Pet?", "Max"), ClientInterface.UserWeb, AuthorizationType.User, true, Scope, out message));
                Assert.Equal("Max", EnrollManagement.GetAnswer("alice", Scope, "Pet?"));
                Assert.Equal("Pet?", EnrollManagement.GetRegisteredQuestins("alice", Scope, out message));
                Assert.Equal("Tom", EnrollManagement.GetAnswer("alice", "DC=other,DC=test", "Pet?")); // the same name in another domain keeps its answers
            }
        }

        [Fact]
        public void Verification_CodeAndLogonClientInstallSavedAndReadBack()
        {
            using (new FileEditionConfig())
            {
                string message;
                Assert.True(VerificationManagement.GetAllGinaDataByDomain(Scope).Columns.Contains(DBVariables.ComputerName));
                Assert.True(VerificationManagement.SaveVerificationCode(7, DateTime.Now, "483920", out message));
                Assert.Equal("483920", VerificationManagement.GetVerificationCode(7));
                Assert.Equal(string.Empty, VerificationManagement.GetVerificationCode(8));

                Assert.True(VerificationManagement.SaveGinaInstallDetail("WS1", "ADMINPC", "admin", "Installed", "", Scope, "Install", "3.0", "http://x", "Reset"));
                Assert.True(VerificationManagement.SaveGinaInstallDetail("WS1", "ADMINPC", "admin", "Installed", "", "DC=other,DC=test", "Install", "3.0", "http://x", "Reset"));
                Assert.True(VerificationManagement.SaveGinaInstallDetail("WS1", "ADMINPC", "admin", "Failed", "no share", Scope, "Install", "3.0", "http://x", "Reset"));
                Assert.True(VerificationManagement.UpdateGinaInstallDetail(new GinaManagement { ComputerName = "WS1", DomainName = Scope, Status = "Failed", Message = "no share" }, out message));
                Assert.Equal("Installed", VerificationManagement.GetAllGinaDataByDomain("DC=other,DC=test").Rows[0][DBVariables.Status]); // the same-named computer of another domain
                Assert.True(VerificationManagement.IsInstalled("WS1", Scope));
                Assert.False(VerificationManagement.IsInstalled("WS2", Scope));
                var installs = VerificationManagement.GetAllGinaDataByDomain(Scope);
                Assert.Equal("Failed", installs.Rows.Cast<System.Data.DataRow>().Single()[DBVariables.Status]);
                Assert.Equal("483920", VerificationManagement.GetVerificationCode(7));
            }
        }

        /// <summary>
        /// The install state a service start leaves (ServiceHelperUtil.RegisterApplication / InsertInstallSettings):
        /// encrypted install date and operation count in HKCR, and the count in InstallationSettings.
        /// </summary>
        private sealed class FreshInstall : IDisposable
        {
            private readonly RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            private readonly List<string> created = new List<string>();
            private readonly Dictionary<string, object> saved = new Dictionary<string, object>();

            public FreshInstall(bool registered, int databaseCount = 0)
            {
                using (RegistryKey existing = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath))
                {
                    if (existing != null)
                    {
                        existing.GetValueNames().ToList().ForEach(n => saved[n] = existing.GetValue(n));
                    }
                }
                if (root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath) != null)
                {
                    root.DeleteSubKeyTree(SSCommonMethods.GardaLinSSRegkeyPath);
                }
                string[] parts = SSCommonMethods.GardaLinSSRegkeyPath.Split('\\');
                for (int i = 1; i <= parts.Length; i++)
                {
                    string path = string.Join("\\", parts.Take(i));
                    if (root.OpenSubKey(path) == null)
                    {
                        created.Insert(0, path);
                    }
                    if (registered)
                    {
                        root.CreateSubKey(path).Close();
                    }
                }
                if (registered)
                {
                    using (RegistryKey key = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath, true))
                    {
                        key.SetValue(string.Empty, PasswordUtils.GetEncryptPasswordString(DateTime.Now.ToString(CultureInfo.InvariantCulture)));
                    }
                    SetRegistryCount(0);
                }
                string message;
                Assert.True(DbUtil.InsertCommon(DBVariables.InstallationSettings, new Dictionary<string, string>
                {
                    { DBVariables.tblName, DBVariables.InstallationSettings },
                    { DBVariables.InstDat, PasswordUtils.GetEncryptPasswordString(DateTime.Now.Date.ToString(CultureInfo.InvariantCulture)) },
                    { DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString(databaseCount.ToString()) },
                }, out message));
            }

            public void SetRegistryCount(int count)
            {
                using (RegistryKey key = root.OpenSubKey(SSCommonMethods.GardaLinSSRegkeyPath, true))
                {
                    key.SetValue(DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString(count.ToString()));
                }
            }

            public void Dispose()
            {
                foreach (string path in created.Where(p => root.OpenSubKey(p) != null))
                {
                    root.DeleteSubKeyTree(path);
                }
                if (saved.Count > 0)
                {
                    using (RegistryKey key = root.CreateSubKey(SSCommonMethods.GardaLinSSRegkeyPath))
                    {
                        saved.ToList().ForEach(v => key.SetValue(v.Key, v.Value));
                    }
                }
                root.Close();
            }
        }

        [Fact]
        public void Licence_FreshInstallIsATrialWithOperationsLeftUntilTheCountIsSpent()
        {
            using (new FileEditionConfig())
            using (FreshInstall install = new FreshInstall(true))
            {
                string message;
                Assert.Equal(LicStatus.TrailVersion, LicenceUtil.IsValidTrialorLicensedVersion(Scope, out message));
                Assert.Contains("50", message);
                Assert.True(LicenceUtil.GetLicStatus());

                install.SetRegistryCount(49);
                Assert.Equal(LicStatus.TrailVersion, LicenceUtil.IsValidTrialorLicensedVersion(Scope, out message));
                Assert.Contains(" 1 ", message);

                install.SetRegistryCount(50);
                Assert.Equal(LicStatus.TrailExpired, LicenceUtil.IsValidTrialorLicensedVersion(Scope, out message));
                Assert.False(LicenceUtil.GetLicStatus());
            }
        }

        [Fact]
        public void Licence_NoInstallKeyOrACountBehindTheDatabaseGivesNoTrial()
        {
            string message;
            using (new FileEditionConfig())
            using (new FreshInstall(false))
            {
                Assert.Equal(LicStatus.InValidLicense, LicenceUtil.IsValidTrialorLicensedVersion(Scope, out message));
            }
            using (new FileEditionConfig())
            using (FreshInstall install = new FreshInstall(true, 5))
            {
                install.SetRegistryCount(3);
                Assert.Equal(LicStatus.InValidLicense, LicenceUtil.IsValidTrialorLicensedVersion(Scope, out message));
            }
        }
    }

    [Collection(SambaDC.Collection)]
    public class SydaVanDirectoryTests
    {
        [Fact]
        public void Login_AndHelpDeskCheck_OnTheDomain()
        {
            using (new FileEditionConfig())
            {
                var scope = SambaDC.NewScope();
                var domains = new GeneralLib.DomainSettings();
                domains.Scopes.Add(scope);
                domains.Save();
                GeneralLib.DomainSettings.ConfiguredScopes = null;
                string message;
                Assert.True(AuthorizationManager.IsLogin(@"SSP\alice", "AlicePassw0rd!", scope, out message), message);
                Assert.False(AuthorizationManager.IsLogin(@"SSP\alice", "wrong", scope, out message));
                Assert.True(AuthorizationManager.IsValidUser("bob@ssp.test", scope, out message), message);
                Assert.True(AuthorizationManager.IsValidHelpDesk(@"SSP\Administrator", scope, out message), message);
                Assert.False(AuthorizationManager.IsValidHelpDesk(@"SSP\alice", scope, out message));
                GeneralLib.DomainSettings.ConfiguredScopes = null;
            }
        }
    }
}
