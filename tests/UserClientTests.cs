using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.PasswordUtil;
using ISSManager;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The end user's login, forgot password / unlock, enrolment and change of password through the
    /// service started in this process (ServiceFixture), the Samba domain, the file edition and mail to SmtpServer.
    /// The scope: self service for alice and carol (not bob), reset/unlock/change password shown, two questions to enrol,
    /// all of them and a mailed code to verify.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class UserClientTests : IClassFixture<ServiceFixture>, IClassFixture<SmtpServer>, IDisposable
    {
        const string Scope = SambaDC.Scope, Q1 = "Name of your first pet?", Q2 = "City you were born in?";
        const ClientInterface Web = ClientInterface.UserWeb;
        const string TooFewAnswers = "The number of answers does not match the required number.";
        const string SendMailText = "A verification code has been sent to your mail address.";
        // the texts of the service (language keys) these tests read, in an English language file
        static readonly string[] Texts = { TooFewAnswers, SendMailText, "(Please contact your administrator to resolve the issue.)",
            "(Please contact your administrator to resolve licensing issues.)", "An answer must have at least {0} characters.",
            "The password must have at least {0} characters." };
        static string aliceGuid, carolGuid;
        readonly ServiceFixture service;
        readonly SmtpServer smtp;
        readonly TrialState trial = new TrialState();
        readonly string languageFile = Path.Combine(GeneralVariables.GetConfigDirectory, SSCommanVariables.Language);
        readonly string previousLanguages;

        public UserClientTests(ServiceFixture service, SmtpServer smtp)
        {
            this.service = service;
            this.smtp = smtp;
            if (aliceGuid == null)
            {
                aliceGuid = SambaDC.ObjectGuid("alice");
                carolGuid = SambaDC.ObjectGuid("carol");
            }
            var settings = new AccountManagement();
            settings.ssSelfService.ListSelfService.AddRange(new[] { aliceGuid, carolGuid });
            settings.ssSelfService.ShowReset = settings.ssSelfService.ShowUnlock = settings.ssSelfService.ShowChangePassword = true;
            settings.ssVerificationObj.chkAnsQue = settings.ssVerificationObj.chkEmail = true;
            settings.ssVerificationObj.chkAnsAllRegQue = true; // every registered question (two) is asked
            settings.ssVerificationObj.isUserBlock = true;
            settings.ssVerificationObj.noofInvAttempt = 3;
            settings.ssVerificationObj.blocktime = 30;
            settings.ssVerificationObj.subject = "Your verification code";
            settings.ssVerificationObj.content = "Your code is <_tokenid_>.";
            settings.ssVerificationObj.emailattr = "<mail>";
            settings.ssSelfService.emailNotify[EmailNotifyType.UnlockAccountUser] = new EmailNotify
            {
                Status = true, NotifyType = EmailNotifyType.UnlockAccountUser, To = "<mail>", Subject = "Account unlocked", Content = "Hello <givenName>, your account <sAMAccountName> is unlocked."
            };
            settings.ssRegObj.noofAnswersToReg = 2;
            settings.ssRegObj.minAnsLength = 3;
            settings.ssRegObj.Questionlist.AddRange(new[] { Q1, Q2 });
            ServiceFixture.SaveAccountManagement(settings);
            new MailServerConfiguration { HostName = SmtpServer.Host, Port = smtp.Port, SenderId = "selfservice@ssp.test" }.Save(Scope, out string message);
            previousLanguages = File.Exists(languageFile) ? File.ReadAllText(languageFile) : null;
            var english = new LanguageSettings { Language = "en", DisplayName = "English" };
            english.KeysValues.AddRange(Texts.Select(text => new LKeysValues { Key = text, Value = text }));
            File.WriteAllText(languageFile, LanguageSettings.GetXMlFromListInstance(new List<LanguageSettings> { english }));
        }

        public void Dispose()
        {
            ServiceFixture.SaveAccountManagement(new AccountManagement());
            File.Delete(Path.Combine(GeneralVariables.GetDomainConfigFolder(Scope), GeneralVariables.MailServerConfigurationFileName));
            File.Delete(languageFile);
            if (previousLanguages != null)
            {
                File.WriteAllText(languageFile, previousLanguages);
            }
            trial.Dispose();
        }

        /// <summary>Enrolment data as a client sends it: questions with encrypted answers.</summary>
        static string Answers(params string[] questionsAndAnswers)
        {
            var items = new XElement("Items");
            for (int i = 0; i < questionsAndAnswers.Length; i += 2)
            {
                items.Add(new XElement("Item", new XElement("Question", questionsAndAnswers[i]), new XElement("Answer", PasswordUtils.GetEncryptPasswordString(questionsAndAnswers[i + 1]))));
            }
            return items.ToString();
        }

        static DataRow[] Rows(string table, string user)
        {
            return StorageUtil.DMUtil.GetDataFromFile(table, out string message).Rows.Cast<DataRow>().Where(r => r.Table.Columns.Contains(DBVariables.UserName) && r[DBVariables.UserName] as string == user).ToArray();
        }

        /// <summary>Asserts an audit record of the user with the given column values.</summary>
        static void Audited(string user, params object[] columnsAndValues)
        {
            Assert.Contains(Rows(DBVariables.auditData, user), r => Enumerable.Range(0, columnsAndValues.Length / 2)
                .All(i => r[(string)columnsAndValues[2 * i]].ToString() == columnsAndValues[2 * i + 1].ToString()));
        }

        static SSStatus TokenStatus(int token)
        {
            return SydaVan.TokenManagement.GetTokenObjectByToken(token).Status;
        }

        [Fact]
        public void LoginUser_SelfServiceMemberLogsIn_OneOutsideTheScopeIsRefused()
        {
            EnrollManagementSave("alice", Answers(Q1, "Rex the dog", Q2, "Hamburg"));
            using (var client = service.NewClient())
            {
                ICommonClient common = client.GetCommonClient(out string message);
                Assert.True(common.LoginUser("alice", "AlicePassw0rd!", "PC01", Web, Scope, out message,
                    out bool registered, out bool selfService, out bool helpDesk, out bool licensed, "en"), message);
                Assert.True(selfService && licensed);
                Assert.False(helpDesk);
                Assert.True(registered); // enrolled under the name she logs in with
                Audited("alice", DBVariables.Action, SSActions.SelfServicelogin, DBVariables.Status, "Success");

                // mistake: bob's password is right, but he is not in the self-service scope
                Assert.False(common.LoginUser("bob", "BobPassw0rd!", "PC02", Web, Scope, out message,
                    out registered, out selfService, out helpDesk, out licensed, "en"));
                Assert.Equal("(Please contact your administrator to resolve the issue.)", message);
                Assert.False(selfService);
                Audited("bob", DBVariables.Status, SSStatus.SelfServiceFuncNotAvail, DBVariables.Message, message);

                IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", Scope, out message);
                user.AfterUserLoggedIn("alice", "PC05", DateTime.Now, Web, AuditType.AccountLoginSuccess, SSActions.SelfServicelogin,
                    SSStatus.Success, Scope, out message, out registered, out selfService, out helpDesk);
                Assert.True(selfService);
                Audited("alice", DBVariables.Action, SSActions.SelfServicelogin, DBVariables.ComputerName, "PC05");
            }
        }

        [Fact]
        public void ASpentTrialRefusesLoginAndReset()
        {
            trial.Count = 50;
            using (var client = service.NewClient())
            {
                ICommonClient common = client.GetCommonClient(out string message);
                Assert.False(common.LoginUser("alice", "AlicePassw0rd!", "PC01", Web, Scope, out message, out bool registered, out bool selfService, out bool helpDesk, out bool licensed, "en"));
                Assert.False(licensed);
                Assert.Equal("(Please contact your administrator to resolve licensing issues.)", message);
                common.BeforeResetOrUnlockInit("alice", Scope, "PC01", Web, SSActions.Reset, out int token, out State state, out selfService, "en", out message);
                Assert.Equal(State.LicenseExpired, state);
                Assert.Equal(0, token);
            }
        }

        [Fact]
        public void ForgotPassword_AnswersAndMailedCodeVerifyTheToken_ResetRunsUpToSetPassword()
        {
            EnrollManagementSave("alice", Answers(Q1, "Rex the dog", Q2, "Hamburg"));
            using (var client = service.NewClient())
            {
                ICommonClient common = client.GetCommonClient(out string message);
                Assert.True(common.ActionVisibilty(Scope, SSActions.Reset, "en", out message), message);
                common.FrontControlVisibility(Scope, out bool reset, out bool unlock, out bool change, out bool profile, out bool history, out bool logonName, out bool check);
                Assert.True(reset && unlock && change && !profile);

                common.BeforeResetOrUnlockInit("alice", Scope, "PC01", Web, SSActions.Reset, out int token, out State state, out bool selfService, "en", out message);
                Assert.Equal(State.QuestionsFirst, state);
                Assert.Equal(SSStatus.BeginInit, TokenStatus(token));
                Assert.Equal(2, common.GetResetUnlockQuestionSteps(Scope, out state, out int tries, out int lockTime));
                Assert.Equal(State.Selection, state);
                Assert.Equal(Q1 + "#" + Q2, common.GetRegisterdQuestion(token, "alice", out message));

                // mistake: a wrong answer
                Assert.False(common.IsValidAnswer(token, "alice", Scope, Q1, "Rex the cat", "en", out message));
                Assert.True(common.IsValidAnswer(token, "alice", Scope, Q1, "Rex the dog", "en", out message), message);
                Assert.Null(smtp.WaitForMail("To: alice@ssp.test", 1));
                Assert.True(common.IsValidAnswer(token, "alice", Scope, Q2, "Hamburg", "en", out message), message);
                Assert.Equal(SendMailText, message);
                string code = Regex.Match(smtp.WaitForMail("To: alice@ssp.test") ?? string.Empty, @"Your code is (\S+)\.").Groups[1].Value;
                Assert.Equal(SydaVan.VerificationManagement.GetVerificationCode(token), code);

                // mistake: a wrong code
                Assert.False(common.IsValidCode(token, code + "X"));
                Assert.Equal(SSStatus.BeginInit, TokenStatus(token));
                Assert.True(common.IsValidCode(token, code));
                Assert.Equal(SSStatus.Verified, TokenStatus(token));

                common.GetPasswordResetSettings("alice", Scope, Web, SSActions.Reset, "en", out int minimum, out message);
                Assert.Equal(10, minimum); // the PSO of group HelpDesk (alice is a member)
                Assert.Equal("The password must have at least 10 characters.", message);
                string password = common.GetRandomPassword(minimum);
                Assert.True(password.Length >= minimum && password.Any(char.IsUpper) && password.Any(char.IsLower) && password.Any(char.IsDigit), password);

                // Mono: DirectoryEntry.Invoke("SetPassword") is not implemented; the token and the audit record the failure
                Assert.False(common.ResetPassword(token, "alice", false, false, false, password, AuditType.ResetPassword, string.Empty, out message));
                Assert.Equal("The method or operation is not implemented.", message);
                Assert.Equal(SSStatus.Failed, TokenStatus(token));
                Audited("alice", DBVariables.Token, token, DBVariables.AuditType, (int)AuditType.ResetPassword, DBVariables.Status, "Failed");
                SambaDC.Bind(@"SSP\alice", "AlicePassw0rd!");
            }
        }

        [Fact]
        public void UnlockAccount_VerifiedTokenUnlocksCarol_TokenAuditMailAndTrialCount()
        {
            const string CarolDn = "CN=Carol Cooper," + SambaDC.Users;
            EnrollManagementSave("carol", Answers(Q1, "Tom", Q2, "Leeds"));
            LockCarol(); // as seeded (other tests of this DC may have unlocked her)
            int count = trial.Count;
            try
            {
                using (var client = service.NewClient())
                {
                    ICommonClient common = client.GetCommonClient(out string message);
                    Assert.True(common.ActionVisibilty(Scope, SSActions.Unlock, "en", out message), message);
                    common.BeforeResetOrUnlockInit("carol", Scope, "PC03", Web, SSActions.Unlock, out int token, out State state, out bool selfService, "en", out message);
                    Assert.Equal(State.QuestionsFirst, state);
                    // not verified yet: no unlock
                    Assert.False(common.Unlock(token, "carol", AuditType.UnlockUserAccount, string.Empty, out message));
                    Assert.NotEqual("0", SambaDC.Read(CarolDn, "lockoutTime"));
                    // the mail first this time (the client's choice), then the answers
                    Assert.True(common.SendMailVerificationCode(token, out message, "en"));
                    Assert.Equal(SendMailText, message);
                    string code = Regex.Match(smtp.WaitForMail("To: carol@ssp.test") ?? string.Empty, @"Your code is (\S+)\.").Groups[1].Value;
                    Assert.True(common.IsValidCode(token, code));
                    Assert.Equal(SSStatus.BeginInit, TokenStatus(token));
                    Assert.True(common.IsValidAnswer(token, "carol", Scope, Q1, "tom", "en", out message), message);
                    Assert.True(common.IsValidAnswer(token, "carol", Scope, Q2, "Leeds", "en", out message), message);
                    Assert.Equal(SSStatus.Verified, TokenStatus(token));

                    // mistake: another user's name with carol's token
                    Assert.False(common.Unlock(token, "bob", AuditType.UnlockUserAccount, string.Empty, out message));
                    Assert.NotEqual("0", SambaDC.Read(CarolDn, "lockoutTime"));

                    Assert.True(common.Unlock(token, "carol", AuditType.UnlockUserAccount, string.Empty, out message), message);
                    Assert.Equal("Account unlocked successfully!", message);
                    Assert.Equal("0", SambaDC.Read(CarolDn, "lockoutTime"));
                    SambaDC.Bind(@"SSP\carol", "CarolPassw0rd!");
                    Assert.Equal(SSStatus.Success, TokenStatus(token));
                    Audited("carol", DBVariables.Token, token, DBVariables.AuditType, (int)AuditType.UnlockUserAccount, DBVariables.Status, "Success");
                    Assert.Contains("Hello Carol, your account carol is unlocked.", smtp.WaitForMail("Subject: Account unlocked"));
                    Assert.Equal(count + 1, trial.Count);
                }
            }
            finally
            {
                LockCarol();
            }
        }

        [Fact]
        public void ThirdWrongAnswerBlocksTheUserForTheBlockTime()
        {
            EnrollManagementSave("carol", Answers(Q1, "Tom", Q2, "Leeds"));
            int token = 0;
            try
            {
                using (var client = service.NewClient())
                {
                    ICommonClient common = client.GetCommonClient(out string message);
                    common.BeforeResetOrUnlockInit("carol", Scope, "PC03", Web, SSActions.Reset, out token, out State state, out bool selfService, "en", out message);
                    for (int i = 0; i < 3; i++)
                    {
                        Assert.False(common.IsValidAnswer(token, "carol", Scope, Q1, "Jerry", "en", out message));
                    }
                    common.BeforeResetOrUnlockInit("carol", Scope, "PC03", Web, SSActions.Reset, out int second, out state, out selfService, "en", out message);
                    Assert.Equal(State.Blocked, state);
                    Assert.Equal(0, second);
                }
            }
            finally
            {
                StorageUtil.DMUtil.DeleteFileSystemRows(DBVariables.auditData, r => (string)r.Element(DBVariables.UserName) == "carol" && (string)r.Element(DBVariables.Token) == token.ToString());
            }
        }

        [Fact]
        public void APendingRequestOfTheSameActionStopsTheInit()
        {
            int pending = ServiceFixture.CreateRequest("carol", SSActions.Unlock, SSStatus.Pending);
            try
            {
                using (var client = service.NewClient())
                {
                    client.GetCommonClient(out string message).BeforeResetOrUnlockInit("carol", Scope, "PC03", Web, SSActions.Unlock, out int token, out State state, out bool selfService, "en", out message);
                    Assert.Equal(State.RequestPending, state);
                    Assert.Equal(0, token);
                }
            }
            finally
            {
                SydaVan.TokenManagement.UpdateToken(pending, SSStatus.Canceled, ClientInterface.NA, string.Empty, DateTime.Now, string.Empty, string.Empty, string.Empty);
            }
        }

        [Fact]
        public void Enrolment_AnswersSavedAndCheckedLater_TooFewAnswersRefused()
        {
            using (var client = service.NewClient())
            {
                IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", Scope, out string message);
                ICommonClient common = client.GetCommonClient(out message);
                List<string> info = common.GetEntrollInfo("alice", Scope, "en", out string regMessage);
                Assert.Equal(3, info.Count);
                Assert.Equal("An answer must have at least 3 characters.", info[1]);

                // mistake: one answer where the scope asks for two
                Assert.False(user.SaveEnroll("alice", "PC01", DateTime.Now, Answers(Q1, "Rex the dog"), Web, AuthorizationType.User,
                    false, Scope, true, "en", out message));
                Assert.Equal(TooFewAnswers, message);
                bool registered = Rows(DBVariables.enrollData, "alice").Any();
                Assert.True(user.SaveEnroll("alice", "PC01", DateTime.Now, Answers(Q1, "Fido", Q2, "Bremen"), Web, AuthorizationType.User,
                    registered, Scope, true, "en", out message), message);
                Assert.Single(Rows(DBVariables.enrollData, "alice"));
                Audited("alice", DBVariables.Action, SSActions.Enrollment, DBVariables.Status, "Failed", DBVariables.Message, TooFewAnswers);

                common.BeforeResetOrUnlockInit("alice", Scope, "PC01", Web, SSActions.Reset, out int token, out State state, out bool selfService, "en", out message);
                Assert.Equal(State.QuestionsFirst, state);
                Assert.False(common.IsValidAnswer(token, "alice", Scope, Q2, "Hamburg", "en", out message));
                Assert.True(common.IsValidAnswer(token, "alice", Scope, Q2, "bremen", "en", out message), message);
            }
        }

        [Fact]
        public void ChangePassword_WrongOldPasswordRefused_RightOneRunsUpToChangePassword()
        {
            using (var client = service.NewClient())
            {
                IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", Scope, out string message);

                // mistake: a wrong current password
                Assert.False(user.ChangePassword("alice", Scope, Web, "PC04", "WrongPassw0rd!", "NewPassw0rd!4", "en", out message));
                Assert.Contains("Invalid Credentials", message);
                Audited("alice", DBVariables.ComputerName, "PC04", DBVariables.Action, SSActions.ChangePassword, DBVariables.Status, "Failed");
                SambaDC.Bind(@"SSP\alice", "AlicePassw0rd!"); // clears the bad-password count

                // Mono: DirectoryEntry.Invoke("ChangePassword") is not implemented
                Assert.False(user.ChangePassword("alice", Scope, Web, "PC04", "AlicePassw0rd!", "NewPassw0rd!4", "en", out message));
                Assert.Equal("The method or operation is not implemented.", message);
                SambaDC.Bind(@"SSP\alice", "AlicePassw0rd!");
            }
        }

        static void LockCarol()
        {
            for (int i = 0; i < 3; i++)
            {
                Assert.ThrowsAny<Exception>(() => SambaDC.Bind(@"SSP\carol", "wrong"));
            }
        }

        static void EnrollManagementSave(string user, string data)
        {
            bool registered = Rows(DBVariables.enrollData, user).Any();
            Assert.True(SydaVan.EnrollManagement.SaveEnroll(user, "PC01", DateTime.Now, data, Web, AuthorizationType.User, registered, Scope, out string message), message);
        }
    }
}
