using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AdminConsole;
using GeneralLib;
using GeneralLib.DesktopControls;
using SelfServiceComman;
using ValriRix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The admin console's Account Management page: FormAccountManagement and its pages against the running service
    /// (ServiceFixture) and the Samba domain. Each test logs the administrator in, sets a page (one mistake first), saves, and
    /// checks the service's AccountManagement.xml of the scope, what the service answers from it, and the page reopened.
    /// Run under xvfb-run.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class AdminAccountManagementTests : IClassFixture<ServiceFixture>
    {
        const string AliceDn = "CN=Alice Anders," + SambaDC.Users;
        const string BobDn = "CN=Bob Builder," + SambaDC.Users;

        readonly ServiceFixture service;

        public AdminAccountManagementTests(ServiceFixture service)
        {
            this.service = service;
            AdminConsoleTests.Connect(service);
            AdminConsoleTests.Login();
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>Answers the next visible dialog of type T (a WinForms timer inside the modal loop).</summary>
        static void Answer<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next message box with OK and counts it.</summary>
        static void AnswerBox(List<string> seen)
        {
            Answer<Form>(box => { seen.Add(box.Text); box.DialogResult = DialogResult.OK; }, box => box.GetType().Name == "MessageBoxForm");
        }

        static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static void Click(Form form, string button)
        {
            form.Controls.Find(button, true).OfType<Button>().First().PerformClick();
        }

        static string Folder
        {
            get { return GeneralVariables.GetDomainConfigFolder(SambaDC.Scope); }
        }

        /// <summary>Runs the body and puts the scope's account-management and mail-server files back as they were.</summary>
        static void WithScopeFiles(Action body)
        {
            Directory.CreateDirectory(Folder);
            var files = new[] { SSCommanVariables.AccMgmtSettingsFileName, GeneralVariables.MailServerConfigurationFileName }.Select(f => Path.Combine(Folder, f)).ToList();
            var before = files.ToDictionary(f => f, f => File.Exists(f) ? File.ReadAllText(f) : null);
            try
            {
                body();
            }
            finally
            {
                foreach (var file in before)
                {
                    if (file.Value == null) File.Delete(file.Key); else File.WriteAllText(file.Key, file.Value);
                }
            }
        }

        static void ConfigureMailServer()
        {
            var mail = new MailServerConfiguration { HostName = "127.0.0.1", Port = 2525, SenderId = "sspr@ssp.test" };
            Assert.True(FormMain.adminClient.SaveSettings(mail.ConvertInstanceToXml(), Path.Combine(SambaDC.Scope, GeneralVariables.MailServerConfigurationFileName)));
        }

        static AccountManagement Saved
        {
            get { return AccountManagement.Load(SambaDC.Scope); }
        }

        static bool HasSelfService(string user, string password)
        {
            FormMain.commonClient.LoginUser(user, password, "PC01", ClientInterface.UserWeb, SambaDC.Scope, out string message,
                out bool registered, out bool hasSelfService, out bool helpDesk, out bool licence, "en");
            return hasSelfService;
        }

        [Fact]
        public void Host_LoadsEveryPagesPartSavesThroughTheServiceAndKeepsTheRest_SmtpLinkOnlyWithoutMailServer()
        {
            WithScopeFiles(() =>
            {
                var seeded = new AccountManagement();
                seeded.ssRegObj.noofAnswersToReg = 3;
                seeded.ssSelfService.ShowReset = true;
                seeded.ssVerificationObj.noofInvAttempt = 4;
                seeded.hdMgrObj.ShowUnlock = true;
                ServiceFixture.SaveAccountManagement(seeded);
                File.Delete(Path.Combine(Folder, GeneralVariables.MailServerConfigurationFileName));
                using (var form = new FormAccountManagement())
                {
                    Assert.Equal(new[] { "Self Service", "Reset and Unlock", "Help Desk", "E-mail Notification", "Profile Attributes" },
                        Field<TabControl>(form, "tcPages").TabPages.Cast<TabPage>().Select(t => t.Text));
                    Assert.True(Field<CheckBox>(Field<UCSelfService>(form, "ucSelfService"), "cbReset").Checked);
                    var reset = Field<UCResetAndUnlock>(form, "ucResetAndUnlock");
                    Assert.Equal(4, Field<NumericUpDown>(reset, "nudInvalidAttm").Value);
                    Assert.True(Field<CheckBox>(Field<UCHelpDesk>(Field<UCAllHelpDeskSettings>(form, "ucAllHelpDeskSettings"), "ucHelpDesk1"), "cbUnlock").Checked);
                    var smtpLink = Field<LinkLabel>(reset, "llblSMTPSettings");
                    form.Show();
                    Field<TabControl>(form, "tcPages").SelectedIndex = 1;
                    Assert.True(smtpLink.Visible);

                    Field<NumericUpDown>(reset, "nudInvalidAttm").Value = 5;
                    Assert.True(form.SaveSettings(), form.Message);
                    FormBase.CurrentDomainScope = string.Empty; // no scope chosen: nothing is saved
                    try { Assert.False(form.SaveSettings()); } finally { FormBase.CurrentDomainScope = SambaDC.Scope; }

                    ConfigureMailServer();
                    form.SetMailConfigVisible();
                    Assert.False(smtpLink.Visible);
                }
                Assert.Equal(5, Saved.ssVerificationObj.noofInvAttempt);
                Assert.Equal(3, Saved.ssRegObj.noofAnswersToReg);
                Assert.True(Saved.ssSelfService.ShowReset && Saved.hdMgrObj.ShowUnlock);
            });
        }

        [Fact]
        public void SelfService_ScopeShownFromGuids_LoginUserActsOnIt_PickedUserAndFeaturesSaved()
        {
            WithScopeFiles(() =>
            {
                var seeded = new AccountManagement();
                seeded.ssSelfService.ListSelfService.Add(SambaDC.ObjectGuid("alice"));
                ServiceFixture.SaveAccountManagement(seeded);
                Assert.True(HasSelfService(@"SSP\alice", "AlicePassw0rd!"));
                Assert.False(HasSelfService(@"SSP\bob", "BobPassw0rd!"));

                List<string> boxes = new List<string>();
                using (var form = new FormAccountManagement())
                {
                    var page = Field<UCSelfService>(form, "ucSelfService");
                    var grid = Field<DataGridView>(page, "dgvSelfService");
                    Assert.Equal(new[] { "user " + AliceDn }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + " " + r.Cells[3].Value));

                    Answer<FormObjectPicker>(picker =>
                    {
                        AnswerBox(boxes);
                        Click(picker, "btnOK"); // nothing picked yet: refused
                        picker.Controls.Find("tbKeyword", true)[0].Text = "bob";
                        Click(picker, "btnSearch");
                        var found = (DataGridView)picker.Controls.Find("dgvData", true)[0];
                        Pump(() => found.Rows.Count > 0 && picker.Controls.Find("btnSearch", true)[0].Enabled);
                        found.Rows[0].Selected = true;
                        Click(picker, "btnOK");
                    });
                    Call(page, "toolStripComboBox1_DropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Add User Groups")));
                    Assert.Single(boxes);
                    Assert.Equal("User " + BobDn, grid.Rows[1].Cells[2].Value + " " + grid.Rows[1].Cells[3].Value);

                    Field<CheckBox>(page, "cbReset").Checked = true;
                    Field<CheckBox>(page, "cbUnlock").Checked = true;
                    Assert.True(form.SaveSettings(), form.Message);
                }

                // the DNs are stored as the objectGUIDs the service gives for them; on Mono it reads none (../shared/AD.md), so the list
                // holds what GetObjectGuidFromDn returned and the service's LoginUser answers from that list
                var guids = FormMain.adminClient.GetObjectGuidFromDn(new List<string> { AliceDn, BobDn }, SambaDC.Scope).Values.ToList();
                Assert.Equal(guids, Saved.ssSelfService.ListSelfService.Where(g => g.Length > 0));
                Assert.True(Saved.ssSelfService.ShowReset && Saved.ssSelfService.ShowUnlock && !Saved.ssSelfService.ShowChangePassword);
                Assert.Equal(guids.Count > 0, HasSelfService(@"SSP\bob", "BobPassw0rd!"));
                using (var reopened = new FormAccountManagement())
                {
                    var page = Field<UCSelfService>(reopened, "ucSelfService");
                    Assert.True(Field<CheckBox>(page, "cbUnlock").Checked);
                    Assert.Equal(guids.Count, Field<DataGridView>(page, "dgvSelfService").Rows.Count);
                }
            });
        }

        [Fact]
        public void ResetAndUnlock_VerificationNeedsTheCodeMacro_SavedWithFindLogonName_ServiceAnswersFromIt()
        {
            WithScopeFiles(() =>
            {
                ConfigureMailServer();
                using (var form = new FormAccountManagement())
                {
                    var page = Field<UCResetAndUnlock>(form, "ucResetAndUnlock");
                    Field<CheckBox>(page, "cbVerUserEml").Checked = true;
                    Field<CheckBox>(page, "cbBlockUser").Checked = true;
                    Field<NumericUpDown>(page, "nudInvalidAttm").Value = 4;
                    Field<NumericUpDown>(page, "nudBlockTime").Value = 30;
                    var subject = Field<TextBox>(page, "tbSubject");
                    var content = Field<TextBox>(page, "tbContent");
                    subject.Text = "Your code ";
                    content.Text = "Enter this code.";
                    Field<TextBox>(page, "tbEmail").Text = "mail";

                    Assert.False(form.SaveSettings());
                    Assert.Equal("The email content must contain the required macro.", Field<ErrorProvider>(page, "errorProvider1").GetError(content));
                    Assert.Equal("Reset and Unlock", Field<TabControl>(form, "tcPages").SelectedTab.Text);

                    var macros = Field<ContextMenuStrip>(page, "cmsMacros");
                    Assert.NotEmpty(macros.Items);
                    macros.Tag = subject;
                    subject.SelectionStart = subject.Text.Length;
                    Call(page, "cmsMacros_ItemClicked", macros, new ToolStripItemClickedEventArgs(macros.Items[0]));
                    Assert.Equal("Your code " + macros.Items[0].Tag, subject.Text);
                    content.Text = "Enter this code: %VERIFICATION_CODE%";

                    Answer<FormConfigToFindLogonName>(dialog =>
                    {
                        Click(dialog, "btnOK"); // no attribute yet: refused
                        Assert.Equal(DialogResult.None, dialog.DialogResult);
                        dialog.SetToUI(new ULogonSetting { ldabAttr = "employeeID", displayName = "Employee number", emailattr = "mail" });
                        Click(dialog, "btnOK");
                    });
                    Call(page, "lnklblConfig_LinkClicked", null, null);
                    Assert.True(form.SaveSettings(), form.Message);
                }

                Assert.True(Saved.ssVerificationObj.chkEmail && Saved.ssVerificationObj.isUserBlock);
                Assert.Equal("Enter this code: %VERIFICATION_CODE%", Saved.ssVerificationObj.content);
                Assert.Equal("employeeID", Saved.ulogonSettings.ldabAttr);
                FormMain.commonClient.GetResetUnlockQuestionSteps(SambaDC.Scope, out State state, out int tries, out int lockMinutes);
                Assert.Equal(State.Selection, state);
                Assert.Equal(4, tries);
                Assert.Equal(30, lockMinutes);
                Assert.Equal("Employee number", FormMain.commonClient.SearchLdapName(SambaDC.Scope));
                using (var reopened = new FormAccountManagement())
                {
                    var page = Field<UCResetAndUnlock>(reopened, "ucResetAndUnlock");
                    Assert.Equal("Enter this code: %VERIFICATION_CODE%", Field<TextBox>(page, "tbContent").Text);
                    Assert.Equal(30, Field<NumericUpDown>(page, "nudBlockTime").Value);
                    Assert.Equal("employeeID", page.LogonSetting.ldabAttr);
                }
            });
        }

        [Fact]
        public void HelpDesk_RoleByNameWithManagedOu_ResetOptionsAndNotification_SavedAndReadByTheService()
        {
            WithScopeFiles(() =>
            {
                ConfigureMailServer();
                List<string> boxes = new List<string>();
                using (var form = new FormAccountManagement())
                {
                    var settings = Field<UCAllHelpDeskSettings>(form, "ucAllHelpDeskSettings");
                    var roles = Field<UCHelpDesk>(settings, "ucHelpDesk1");
                    Answer<FormNewHelpDesk>(dialog =>
                    {
                        var user = (TextBox)dialog.Controls.Find("tbHDUser", true)[0];
                        user.Text = "alice";
                        Click(dialog, "btnAddHDUsers");
                        AnswerBox(boxes);
                        Click(dialog, "btnOK"); // no managed object yet: refused
                        Answer<FormScopePicker>(picker => Click(picker, "btnOK"));
                        Call(dialog, "toolStripComboBox1_DropDownItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Add Organization Unit")));
                        Click(dialog, "btnOK");
                    });
                    Call(roles, "btnAdd_Click", null, EventArgs.Empty);
                    Assert.Single(boxes); // "Add the objects (OUs or domains) the help desk users manage."
                    var grid = Field<DataGridView>(roles, "dgvHelpDesk");
                    Assert.Equal(AliceDn + " " + SambaDC.Scope, grid.Rows[0].Cells[2].Value + " " + grid.Rows[0].Cells[3].Value);
                    Field<CheckBox>(roles, "cbReset").Checked = true;
                    Field<CheckBox>(roles, "cbUnlock").Checked = true;

                    var resetOptions = Field<UCResetUnlockSettings>(settings, "ucResetUnlockSettings1");
                    var unlockOption = Field<ComboBox>(resetOptions, "cmbUnlockLockedUser");
                    unlockOption.SelectedIndex = -1;
                    Assert.False(form.SaveSettings());
                    Assert.Equal("Help Desk", Field<TabControl>(form, "tcPages").SelectedTab.Text);
                    unlockOption.SelectedItem = VisibleTypes.Never;

                    var notifications = Field<UCHDEmailNotification>(settings, "uchdEmailNotification1");
                    Answer<FormNotification>(dialog =>
                    {
                        Click(dialog, "btnOK"); // empty mail: refused
                        dialog.Subject = "Reset request";
                        dialog.Content = "%USER% asks for a password reset.";
                        Click(dialog, "btnOK");
                    });
                    Field<CheckBox>(notifications, "cbUBResetRequest").Checked = true;
                    Assert.True(form.SaveSettings(), form.Message);
                }

                HDMgr saved = Saved.hdMgrObj;
                Assert.Equal(VisibleTypes.Never, saved.ssPasswordResetSettings.UnlockLockedUser);
                Assert.Equal("Reset request", saved.emailNotify[EmailNotifyType.UBResetRequestNotify].Subject);
                Assert.True(saved.emailNotify[EmailNotifyType.UBResetRequestNotify].Status);
                // the role's DNs are stored as objectGUIDs (GetObjectGuidFromDnForHD), which Mono cannot read (../shared/AD.md)
                var guids = FormMain.adminClient.GetObjectGuidFromDnForHD(new List<string> { SambaDC.Scope }, new List<string> { AliceDn }, out var helpDesks, SambaDC.Scope);
                Assert.Equal(string.Join(";", helpDesks.Values), saved.helpdeskRolesDic.Keys.Single());
                FormMain.commonClient.HDControlVisibility(SambaDC.Scope, out bool reset, out bool unlock, out bool profile, out bool other);
                Assert.True(reset && unlock && !profile);
                Assert.Equal(VisibleTypes.Never, FormMain.commonClient.GetHelpDeskSettings(@"SSP\Administrator", SambaDC.Scope).ssPasswordResetSettings.UnlockLockedUser);
                using (var reopened = new FormAccountManagement())
                {
                    var settings = Field<UCAllHelpDeskSettings>(reopened, "ucAllHelpDeskSettings");
                    Assert.Equal(VisibleTypes.Never, Field<ComboBox>(Field<UCResetUnlockSettings>(settings, "ucResetUnlockSettings1"), "cmbUnlockLockedUser").SelectedItem);
                    Assert.True(Field<CheckBox>(Field<UCHDEmailNotification>(settings, "uchdEmailNotification1"), "cbUBResetRequest").Checked);
                    Assert.True(Field<CheckBox>(Field<UCHelpDesk>(settings, "ucHelpDesk1"), "cbUnlock").Checked);
                }
            });
        }

        [Fact]
        public void EmailNotification_TagsAreNotifyTypes_MailOfResetNotifySavedAndGivenByTheService()
        {
            WithScopeFiles(() =>
            {
                ConfigureMailServer();
                string refused = null;
                using (var form = new FormAccountManagement())
                {
                    var page = Field<UCEmailNotification>(form, "ucEmailNotification");
                    Answer<FormNotification>(dialog =>
                    {
                        Click(dialog, "btnOK");
                        refused = dialog.Controls.Find("lblMessage", true)[0].Text;
                        dialog.Subject = "Your password was reset";
                        dialog.Content = "Hello %USER%, your password was reset.";
                        Click(dialog, "btnOK");
                    });
                    Field<CheckBox>(page, "cbResetNotify").Checked = true;
                    Assert.True(form.SaveSettings(), form.Message);
                }

                Assert.Equal("Enter the subject and the content of the mail.", refused);
                var saved = Saved.ssSelfService.emailNotify;
                Assert.Equal("0 1 2 3 4", string.Join(" ", saved.Keys.Select(k => (int)k).OrderBy(k => k)));
                Assert.Equal("1", string.Join(" ", saved.Values.Where(n => n.Status).Select(n => (int)n.NotifyType))); // ResetNotify
                // what ServiceHelperUtil.SendNotifyMail looks up for a reset (ResetPasswordUser = ResetNotify)
                EmailNotify reset = FormMain.commonClient.GetSelfServiceSettings(SambaDC.Scope).emailNotify[EmailNotifyType.ResetPasswordUser];
                Assert.Equal("Your password was reset", reset.Subject);
                using (var reopened = new FormAccountManagement())
                {
                    var page = Field<UCEmailNotification>(reopened, "ucEmailNotification");
                    Assert.True(Field<CheckBox>(page, "cbResetNotify").Checked);
                    Assert.False(Field<CheckBox>(page, "cbUnlockNotify").Checked);
                }
            });
        }

        [Fact]
        public void ProfileAttributes_SchemaAttributeAddedAtItsPosition_ServiceFillsItForTheUser()
        {
            WithScopeFiles(() =>
            {
                bool refusedFirst = false;
                using (var form = new FormAccountManagement())
                {
                    var page = Field<UCProfileAttributes>(form, "ucProfileAttributes");
                    Answer<FormConfigAttribute>(dialog =>
                    {
                        var ldap = (ComboBox)dialog.Controls.Find("cmbLdapAttribute", true)[0];
                        Assert.Contains("sAMAccountName", ldap.Items.Cast<object>().Select(i => i.ToString()));
                        ldap.SelectedItem = ldap.Items.Cast<object>().First(i => i.ToString() == "sAMAccountName");
                        dialog.Controls.Find("tbAttrDisplay", true)[0].Text = "";
                        ((ComboBox)dialog.Controls.Find("cmbAttrType", true)[0]).SelectedItem = ADPropertyType.Text;
                        Click(dialog, "btnOK");
                        refusedFirst = dialog.DialogResult == DialogResult.None;
                        dialog.Controls.Find("tbAttrDisplay", true)[0].Text = "Logon name";
                        Click(dialog, "btnOK");
                    });
                    Call(page, "btnAdd_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "sAMAccountName" }, page.Attributes.Select(a => a.LdapName));
                    Assert.True(form.SaveSettings(), form.Message);
                }

                Assert.True(refusedFirst);
                ADPropertyParameters saved = Saved.propertiesObj.AdPropertyTabs.Single().AdPropertyParams.Single();
                Assert.Equal("Logon name", saved.DisplayName);
                using (var client = service.NewClient())
                {
                    // the template alice's profile page gets from the service (IUserClient.LoadTemplateWithValues), filled from AD
                    ISSManager.IUserClient user = client.GetUserClient(@"SSP\alice", "AlicePassw0rd!", SambaDC.Scope, out string message);
                    var filled = ADPropertiesTemplate.GetInstanceFromXml(System.Xml.Linq.XElement.Parse(user.LoadTemplateWithValues("alice", SambaDC.Scope, out message)));
                    Assert.Equal("alice", filled.AdPropertyTabs.Single().AdPropertyParams.Single().Value);
                }
                using (var reopened = new FormAccountManagement())
                {
                    Assert.Equal("Logon name", Field<UCProfileAttributes>(reopened, "ucProfileAttributes").Attributes.Single().DisplayName);
                }
            });
        }

    }
}
