using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HelpDeskClient;
using SelfServiceComman;
using ValriRix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The help-desk console (003) against the service started in this process (ServiceFixture) and the Samba domain.
    /// Forms are shown under Xvfb; private members are reached by reflection.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class HelpDeskClientTests : IClassFixture<ServiceFixture>, IDisposable
    {
        const string Admin = @"SSP\Administrator";
        const string AdminPassword = "Passw0rd!x";
        static string helpDesk, roles;
        readonly ServiceFixture running;

        /// <summary>
        /// The scope's help-desk settings: reset and unlock shown, and one help-desk role (the Administrator may act on
        /// alice, bob and carol). Roles are kept as objectGUID strings, which Mono cannot read: samba-tool reads them
        /// from the DC's own database.
        /// </summary>
        public HelpDeskClientTests(ServiceFixture running)
        {
            this.running = running;
            if (roles == null)
            {
                helpDesk = SambaDC.ObjectGuid("Administrator");
                roles = string.Join(";", new[] { "alice", "bob", "carol" }.Select(u => SambaDC.ObjectGuid(u)));
            }
            AccountManagement settings = new AccountManagement();
            settings.hdMgrObj.ShowReset = settings.hdMgrObj.ShowUnlock = true;
            settings.hdMgrObj.helpdeskRolesDic[helpDesk] = roles;
            ServiceFixture.SaveAccountManagement(settings);
        }

        public void Dispose()
        {
            ServiceFixture.SaveAccountManagement(new AccountManagement());
        }

        static T Get<T>(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            return (T)t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .GetValue(o is Type ? null : o);
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        static void Pump(Func<bool> done, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
                Application.DoEvents();
        }

        void WriteServiceSetting(string port)
        {
            new ServiceSetting { Host = "127.0.0.1", TcpPort = int.Parse(port) }.Save(FormServiceConnector.SettingsFile);
        }

        /// <summary>Main form after FirstLoad, shown, with the service of this run in ServiceSetting.xml (beside the test
        /// host, Application.StartupPath; Close deletes it).</summary>
        FormHDClient Connected()
        {
            WriteServiceSetting(running.Port);
            FormHDClient main = new FormHDClient();
            main.FirstLoad();
            main.Show();
            Application.DoEvents();
            return main;
        }

        static void Close(FormHDClient main)
        {
            Get<NotifyIcon>(main, "trayIcon").Visible = false;
            Get<Timer>(main, "tmrNotify").Stop();
            main.Dispose();
            File.Delete(FormServiceConnector.SettingsFile);
        }

        static FormStartup Login(FormHDClient main, string user, string password)
        {
            FormStartup startup = Get<FormStartup>(main, "formStartup");
            Find<TextBox>(startup, "tbUser").Text = user;
            Find<TextBox>(startup, "tbPassword").Text = password;
            Find<Button>(startup, "btnLogin").PerformClick();
            Application.DoEvents();
            return startup;
        }

        [Fact]
        public void Start_WithoutServiceSettings_OpensOnTheConnectPage()
        {
            File.Delete(FormServiceConnector.SettingsFile);
            FormHDClient.client = null;
            using (FormInitialize init = new FormInitialize())
            {
                init.Show();
                FormHDClient main = Get<FormHDClient>(init, "formMain");
                Pump(() => main.Visible);

                Assert.True(main.Visible);
                FormStartup startup = Get<FormStartup>(main, "formStartup");
                Assert.Equal(MissingConfiguration.AuthenticationServiceConfiguration, startup.startup);
                Assert.True(Find<Button>(startup, "btnConnect").Visible);
                Assert.False(Find<Panel>(startup, "pnlLogin").Visible);
                Close(main);
            }
        }

        [Fact]
        public void FirstLoad_ConnectsOffersTheConfiguredDomainsAndShowsTheBranding()
        {
            string logo;
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(8, 8))
            using (MemoryStream png = new MemoryStream())
            {
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                logo = Convert.ToBase64String(png.ToArray());
            }
            DisplaySettings display = new DisplaySettings();
            display.titles[AuthorizationType.HelpDesk] = "SSP Help Desk";
            display.images[AuthorizationType.HelpDesk] = logo;
            Assert.True(SSCommonMethods.SaveSettings(display.GetXmlStringFromSettings(), "DisplaySettings.xml"));
            FormHDClient main = Connected();
            try
            {
                Assert.True(FormHDClient.client.IsServiceRunning);
                FormStartup startup = Get<FormStartup>(main, "formStartup");
                Assert.Equal(MissingConfiguration.AllServicesConfigured, startup.startup);
                Assert.Equal("ssp.test", Find<ComboBox>(startup, "cmbDomain").Text);
                Assert.Equal("SSP Help Desk", Get<Label>(main, "lblHeader").Text);
                Assert.NotNull(Get<PictureBox>(main, "pbLogo").Image);
            }
            finally
            {
                Close(main);
                File.Delete(Path.Combine(SSCommanVariables.GetConfigDirectory, "DisplaySettings.xml"));
            }
        }

        [Fact]
        public void FirstLoad_UnreachableServiceAsksForTheAddressAndGoesOn()
        {
            WriteServiceSetting(ServiceFixture.FreePort());
            FormHDClient main = new FormHDClient();
            try
            {
                WithDialog<FormServiceConnector>(main.FirstLoad, dialog =>
                {
                    Find<TextBox>(dialog, "tbHost").Text = "127.0.0.1";
                    Find<TextBox>(dialog, "tbPort").Text = running.Port;
                    Find<Button>(dialog, "btnOK").PerformClick();
                });

                Assert.Equal(int.Parse(running.Port), ServiceSetting.Load(FormServiceConnector.SettingsFile).TcpPort);
                Assert.True(FormHDClient.client.IsServiceRunning);
                Assert.Equal(MissingConfiguration.AllServicesConfigured, Get<FormStartup>(main, "formStartup").startup);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Login_HelpDeskMemberGetsTheRequestsPage_AndLogoutReturnsToLogin()
        {
            FormHDClient main = Connected();
            try
            {
                FormStartup startup = Login(main, Admin, AdminPassword);

                Assert.True(FormHDClient.hdClient != null, Find<Label>(startup, "lblMessage").Text);
                Assert.Equal(Admin, FormHDClient.LoggedInHelpDesk);
                Assert.True(Get<Panel>(main, "pnlTopRight").Visible);
                Assert.True(Get<RadioButton>(main, "rbRequests").Checked);
                Assert.NotNull(Get<UcNewRequests>(main, "ucRequests"));
                Assert.True(Get<Timer>(main, "tmrNotify").Enabled);
                TableLayoutPanel layout = Get<TableLayoutPanel>(main, "tlpMain");
                Assert.Equal(0f, layout.RowStyles[3].Height);

                // logout (its question answered Yes) restores the login layout
                Timer answer = new Timer { Interval = 200 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        f.DialogResult = DialogResult.Yes;
                    }
                };
                answer.Start();
                try
                {
                    Call(main, "llblLogout_LinkClicked", main, new LinkLabelLinkClickedEventArgs(null));
                }
                finally
                {
                    answer.Stop();
                }

                Assert.Equal(100f, layout.RowStyles[3].Height);
                Assert.Equal(0f, layout.RowStyles[2].Height);
                Assert.True(Get<Panel>(main, "pnlStartUPContainer").Visible);
                Assert.False(Get<Panel>(main, "pnlTopRight").Visible);
            }
            finally
            {
                Close(main);
            }
        }

        /// <summary>What FormStartup does once the service has taken the help desk: the HD endpoint, then LoginCompleted.</summary>
        FormHDClient LoggedIn()
        {
            FormHDClient main = Connected();
            FormHDClient.hdClient = FormHDClient.client.GetHDClient(Admin, AdminPassword, SambaDC.Scope, out string message);
            FormBase.CurrentDomainScope = SambaDC.Scope;
            main.LoginCompleted(Admin);
            Application.DoEvents();
            return main;
        }

        /// <summary>Runs the action while a timer answers the modal dialog of type T that it opens. A failure of the answer
        /// (Mono would show it in a modal ThreadExceptionDialog) or a dialog still open 10 s after the answer closes the
        /// dialog and fails the test once the action has returned.</summary>
        static void WithDialog<T>(Action open, Action<T> answer) where T : Form
        {
            T dialog = null;
            Exception failure = null;
            DateTime deadline = DateTime.MaxValue;
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                if (dialog == null && (dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null)
                {
                    try { answer(dialog); } catch (Exception ex) { failure = ex; }
                    deadline = DateTime.Now.AddSeconds(failure == null ? 10 : 0);
                }
                else if (DateTime.Now > deadline && !dialog.IsDisposed && dialog.Visible)
                {
                    failure = failure ?? new TimeoutException(typeof(T).Name + " still open after the answer");
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { open(); } finally { timer.Dispose(); }
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        static int RowOf(DataGridView grid, int token)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.Cells[0].FormattedValue.ToString() == token.ToString())
                    return row.Index;
            }
            return -1;
        }

        [Fact]
        public void Requests_AClaimedUnlockRequestIsProcessedInADAndShowsItsDetails()
        {
            for (int i = 0; i < 3; i++)
            {
                try { SambaDC.Bind(@"SSP\carol", "wrong"); } catch { }
            }
            int token = ServiceFixture.CreateRequest("carol", SSActions.Unlock, SSStatus.Requested);
            FormHDClient main = LoggedIn();
            try
            {
                UcNewRequests page = Get<UcNewRequests>(main, "ucRequests");
                DataGridView grid = Find<DataGridView>(page, "dgvRequests");
                Pump(() => RowOf(grid, token) >= 0, 5);
                int row = RowOf(grid, token);
                Assert.True(row >= 0, "request " + token + " not listed");

                SSStatus shown = SSStatus.None;
                WithDialog<FormResetRequest>(
                    () => Call(page, "dgvRequests_CellContentClick", grid, new DataGridViewCellEventArgs(6, row)),
                    dialog =>
                    {
                        Assert.Equal(Admin, FormHDClient.hdClient.GetTokenObjectByToken(token).ApprovalBy);
                        Find<Button>(dialog, "btnProcess").PerformClick();
                        shown = dialog.Status;
                    });

                Assert.Equal(SSStatus.Completed, shown);
                Assert.Equal("0", SambaDC.Read("CN=Carol Cooper," + SambaDC.Users, "lockoutTime"));
                SambaDC.Bind(@"SSP\carol", "CarolPassw0rd!");

                string details = null;
                WithDialog<FormRequestDetails>(
                    () => Call(page, "dgvRequests_CellContentClick", grid, new DataGridViewCellEventArgs(7, row)),
                    dialog =>
                    {
                        details = string.Join("|", Find<DataGridView>(dialog, "dgvDetails").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].FormattedValue));
                        dialog.Close();
                    });
                Assert.Contains("carol", details);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Requests_AResetRunsUpToSetPasswordAndCancelReleasesTheRequest()
        {
            int token = ServiceFixture.CreateRequest("bob", SSActions.Reset, SSStatus.Requested);
            FormHDClient main = LoggedIn();
            try
            {
                UcNewRequests page = Get<UcNewRequests>(main, "ucRequests");
                DataGridView grid = Find<DataGridView>(page, "dgvRequests");
                int row = RowOf(grid, token);
                Assert.True(row >= 0, "request " + token + " not listed");

                SSStatus afterReset = SSStatus.None;
                string message = null;
                WithDialog<FormResetRequest>(
                    () => Call(page, "dgvRequests_CellContentClick", grid, new DataGridViewCellEventArgs(6, row)),
                    dialog =>
                    {
                        Find<TextBox>(dialog, "tbPwd").Text = Find<TextBox>(dialog, "tbVerify").Text = "NewBobPassw0rd!";
                        Find<Button>(dialog, "btnProcess").PerformClick();
                        afterReset = dialog.Status;
                        message = Find<Label>(dialog, "lblMessage").Text;
                        Find<Button>(dialog, "btnCancel").PerformClick();
                    });

                // Mono has no DirectoryEntry.Invoke("SetPassword"): the service records the reset as failed
                Assert.Equal(SSStatus.Failed, afterReset);
                Assert.NotEqual(string.Empty, message);
                SambaDC.Bind(@"SSP\bob", "BobPassw0rd!");
                Assert.Equal(SSStatus.Requested, FormHDClient.hdClient.GetTokenObjectByToken(token).Status);
                Assert.Equal(string.Empty, grid.Rows[row].Cells["colHelpDesk"].Value);
                Assert.True(FormHDClient.hdClient.UpdateToken(token, SSStatus.Requested, ClientInterface.HelpDesk, "called back", null, "", "", ""));
                Assert.Equal("called back", FormHDClient.hdClient.GetTokenObjectByToken(token).Data);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Requests_FilterByActionParsesTheMenuTags()
        {
            FormHDClient main = LoggedIn();
            try
            {
                UcNewRequests page = Get<UcNewRequests>(main, "ucRequests");
                ToolStripDropDownButton actions = Get<ToolStripDropDownButton>(page, "tsddbActions");
                ToolStripItem updateProfile = actions.DropDownItems["updateProfileToolStripMenuItem"];
                Call(page, "tsddbActions_DropDownItemClicked", actions, new ToolStripItemClickedEventArgs(updateProfile));

                Call(page, "bgwLoadRequest_DoWork", null, new System.ComponentModel.DoWorkEventArgs(null));

                Assert.NotNull(Find<DataGridView>(page, "dgvRequests").DataSource);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Notification_ANewRequestBlinksAndShowsTheRequests()
        {
            FormHDClient main = LoggedIn();
            try
            {
                typeof(FormHDClient).GetField("lastNotified", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now.AddSeconds(-1));
                ServiceFixture.CreateRequest("alice", SSActions.Reset, SSStatus.Requested);
                Get<RadioButton>(main, "rbResetPassword").Checked = true;

                Call(main, "tmrNotify_Tick", null, EventArgs.Empty);
                Pump(() => Get<Timer>(main, "tmrBlink").Enabled, 10);

                Assert.True(Get<Timer>(main, "tmrBlink").Enabled);
                Assert.True(Get<RadioButton>(main, "rbRequests").Checked);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void ThemeAndTray_ThemeIsAppliedAndClosingHidesToTheTray()
        {
            FormHDClient main = LoggedIn();
            try
            {
                Get<ComboBox>(main, "asncmbTheme").SelectedItem = "Red";
                Assert.Equal(GeneralLib.Export.ASNThemes.Red, FormBase.themeManager.theme);

                main.Close();
                Application.DoEvents();
                Assert.False(main.IsDisposed);
                Assert.False(main.Visible);

                ContextMenuStrip tray = Get<ContextMenuStrip>(main, "trayMenu");
                Call(main, "trayMenu_ItemClicked", tray, new ToolStripItemClickedEventArgs(tray.Items[0]));
                Assert.True(main.Visible);
            }
            finally
            {
                Get<ComboBox>(main, "asncmbTheme").SelectedItem = "Blue";
                Close(main);
            }
        }

        [Fact]
        public void Login_NonMemberIsRefused()
        {
            FormHDClient main = Connected();
            try
            {
                FormHDClient.hdClient = null;
                FormStartup startup = Login(main, @"SSP\alice", "AlicePassw0rd!");

                Assert.Null(FormHDClient.hdClient);
                Assert.NotEqual(string.Empty, Find<Label>(startup, "lblMessage").Text);
                Assert.False(Get<Panel>(main, "pnlTopRight").Visible);
            }
            finally
            {
                Close(main);
            }
        }
            /// <summary>Answers every modal form (message boxes) with the result while the action runs.</summary>
        static void Answering(DialogResult result, Action action)
        {
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FormProgress)).ToList())
                    f.DialogResult = result;
            };
            answer.Start();
            try { action(); } finally { answer.Stop(); }
        }

        [Fact]
        public void Unlock_ThePageUnlocksTheNamedUserInAD()
        {
            for (int i = 0; i < 3; i++)
            {
                try { SambaDC.Bind(@"SSP\carol", "wrong"); } catch { }
            }
            FormHDClient main = LoggedIn();
            try
            {
                Get<RadioButton>(main, "rbUnlock").Checked = true;
                UcUnlock page = Get<UcUnlock>(main, "ucUnlock");
                Find<Button>(page, "btnUnlock").PerformClick();
                Assert.Equal("Please specify a user.", Find<Label>(page, "lblMessage").Text);

                // mistake: a user outside the help desk's role; the service's key is shown in the text of its language file
                Find<TextBox>(page, "tbUser").Text = "Administrator";
                Find<Button>(page, "btnUnlock").PerformClick();
                Assert.Equal("You have no permission to do this for this user.", Find<Label>(page, "lblMessage").Text);

                Find<TextBox>(page, "tbUser").Text = "carol";
                Find<Button>(page, "btnUnlock").PerformClick();

                Assert.Equal("", Find<TextBox>(page, "tbUser").Text);
                Assert.Equal("0", SambaDC.Read("CN=Carol Cooper," + SambaDC.Users, "lockoutTime"));
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void ResetPassword_NextChecksThePasswordsAndResetRunsUpToSetPassword()
        {
            FormHDClient main = LoggedIn();
            try
            {
                Get<RadioButton>(main, "rbResetPassword").Checked = true;
                UcResetPassword page = Get<UcResetPassword>(main, "ucReset");
                TextBox user = Find<TextBox>(page, "tbUser");
                user.Text = "bob";
                WithDialog<FormObjectPicker>(() => Find<Button>(page, "btnSelectUser").PerformClick(), picker =>
                {
                    DataGridView found = Find<DataGridView>(picker, "dgvData");
                    Pump(() => found.Rows.Count > 0 && Find<Button>(picker, "btnSearch").Enabled, 30);
                    found.Rows[0].Selected = true;
                    Find<Button>(picker, "btnOK").PerformClick();
                });
                Assert.Equal("bob@ssp.test", user.Text);
                Find<Button>(page, "btnNext").PerformClick();
                Label message = Find<Label>(page, "lblMessage");
                Assert.True(Get<int>(page, "token") > 0, message.Text);
                Assert.True(Find<Panel>(page, "pnlReset").Visible);
                Assert.Equal("The password must have at least 10 characters.", Find<Label>(page, "lblResetInfo").Text); // HelpDeskPolicy, bob's PSO

                Find<TextBox>(page, "tbPwd").Text = "NewBobPassw0rd!";
                Find<TextBox>(page, "tbVerify").Text = "Other";
                Find<Button>(page, "btnReset").PerformClick();
                Assert.Equal("The passwords do not match.", message.Text);

                Find<TextBox>(page, "tbVerify").Text = "NewBobPassw0rd!";
                Find<Button>(page, "btnReset").PerformClick();
                // Mono has no DirectoryEntry.Invoke("SetPassword"): the service reports the failure, bob keeps his password
                Assert.Equal("The method or operation is not implemented.", message.Text);

                int token = Get<int>(page, "token");
                // bob's token resets no other user
                Assert.False(FormHDClient.hdClient.HDPasswordReset("carol@ssp.test", FormBase.CurrentDomainScope, token, false, true, "NewCarolPassw0rd!", PasswordChangeOptions.Zero, out string refused));
                Assert.Equal("You are not authorized to access this functionality for this user.", refused);
                Answering(DialogResult.OK, () => Find<Button>(page, "btnCancelReset").PerformClick());
                Assert.Equal(0, Get<int>(page, "token"));
                Assert.Equal(SSStatus.Cancelled, FormHDClient.hdClient.GetTokenObjectByToken(token).Status);
            }
            finally
            {
                Close(main);
            }
        }
    
        [Fact]
        public void UpdateProfile_NextLoadsTheTemplateAndOKWritesTheAttribute()
        {
            AccountManagement settings = new AccountManagement();
            settings.hdMgrObj.helpdeskRolesDic[helpDesk] = roles;
            GeneralLib.DesktopControls.ADPropertiesTabConfig tab = new GeneralLib.DesktopControls.ADPropertiesTabConfig { Name = "General" };
            tab.AdPropertyParams.Add(new GeneralLib.DesktopControls.ADPropertyParameters { LdapName = "description", DisplayName = "Description" });
            settings.propertiesObj.AccType = GeneralLib.DesktopControls.ObjectType.User;
            settings.propertiesObj.AdPropertyTabs.Add(tab);
            ServiceFixture.SaveAccountManagement(settings);
            string text = "Edited by the help desk " + DateTime.Now.Ticks;
            FormHDClient main = LoggedIn();
            try
            {
                Get<RadioButton>(main, "radioButton4").Checked = true;
                UcUpdateProfile page = Get<UcUpdateProfile>(main, "ucProfile");
                Label info = Find<Label>(page, "lblInfo");
                Find<Button>(page, "btnNext").PerformClick();
                Assert.Equal("Please enter a valid user name.", info.Text);

                Find<TextBox>(page, "tbUser").Text = "alice";
                Find<Button>(page, "btnNext").PerformClick();
                FormADProperties properties = Get<FormADProperties>(page, "formProp");
                Assert.True(properties != null, info.Text);
                Find<CheckBox>(properties, "cbEdit").Checked = true;
                Find<TextBox>(properties, "tbValue").Text = text;
                Find<Button>(properties, "btnOK").PerformClick();

                Assert.Equal("The user's profile has been updated.", info.Text); // the service's key, in the text of its language file
                Assert.Equal(text, SambaDC.Read("CN=Alice Anders," + SambaDC.Users, "description"));
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Reports_ListTheHelpDesksActions_SearchFiltersThemAndExportWritesThem()
        {
            string message;
            FormHDClient main = LoggedIn();
            try
            {
                Assert.True(FormHDClient.hdClient.HDProcessUnlock(Admin, "ws1", "bob", SambaDC.Scope, ClientInterface.HelpDesk, out message), message);
                Assert.True(FormHDClient.hdClient.HDProcessUnlock(Admin, "ws1", "carol", SambaDC.Scope, ClientInterface.HelpDesk, out message), message);
                Get<RadioButton>(main, "radioButton5").Checked = true;
                UcHDReports page = Get<UcHDReports>(main, "ucReports");
                DataGridView grid = Find<DataGridView>(page, "dgvRequests");
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => r.Cells["colUser"].FormattedValue.ToString() == "carol");

                int carol = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["colUser"].FormattedValue.ToString() == "carol").Index;
                Call(page, "dgvRequests_CellContentClick", grid, new DataGridViewCellEventArgs(6, carol));
                FormRequestDetails details = Application.OpenForms.OfType<FormRequestDetails>().Single();
                Assert.Contains("carol", string.Join("|", Find<DataGridView>(details, "dgvDetails").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].FormattedValue)));
                details.Close();

                // User / is / carol: the column menu holds the header texts
                ToolStripDropDownButton filters = Get<ToolStripDropDownButton>(page, "tsbddSearchFilters");
                Call(filters, "OnDropDownItemClicked", new ToolStripItemClickedEventArgs(filters.DropDownItems[3]));
                ToolStripDropDownButton columns = Get<ToolStripDropDownButton>(page, "tsbddSearchCols");
                Call(columns, "OnDropDownItemClicked", new ToolStripItemClickedEventArgs(columns.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "User")));
                // the box a user types the keyword into has room on the tool strip (Mono laid it out zero-wide)
                ToolStripTextBox keyword = Get<ToolStripTextBox>(page, "tstbKeyword");
                Assert.True(keyword.Bounds.Width >= 100, "keyword box " + keyword.Bounds);
                ToolStripButton search = Get<ToolStripButton>(page, "tsbSearch");
                Label found = Find<Label>(page, "lblSearchcount");
                keyword.TextBox.Focus();
                keyword.TextBox.SelectedText = "carol";
                search.PerformClick();
                Assert.True(grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).All(r => "carol".Equals(r.Cells["colUser"].Value)));
                Assert.Equal("Count: " + grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible), found.Text);
                Assert.NotEqual("Count: 0", found.Text);
                search.PerformClick(); // Show More
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => r.Visible && "bob".Equals(r.Cells["colUser"].Value));
                // a keyword no row matches (the row at the binding's position too) leaves an empty list
                keyword.TextBox.SelectedText = "zzznomatch";
                search.PerformClick();
                Assert.Equal("Count: 0", found.Text);
                Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => r.Visible);
                search.PerformClick();
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => r.Visible && "carol".Equals(r.Cells["colUser"].Value));

                // Custom dates (From/To shown) and Load
                ToolStripDropDownButton dates = Get<ToolStripDropDownButton>(page, "tscmbFilter");
                Call(dates, "OnDropDownItemClicked", new ToolStripItemClickedEventArgs(dates.DropDownItems[4]));
                Assert.True(Get<BindingNavigator>(page, "bnFilter").Items["tsDateHostFrom"].Available);
                grid.DataSource = null;
                Get<BindingNavigator>(page, "bnFilter").Items["tsbtnLoad"].PerformClick();
                Pump(() => Get<FormProgress>(page, "formProgress").IsDisposed, 10);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => r.Cells["colUser"].FormattedValue.ToString() == "carol");

                string file = Path.Combine(Path.GetTempPath(), "hdreport" + Guid.NewGuid().ToString("N") + ".html");
                object[] args = { WelleTor.FileType.HTML, file, null };
                Assert.True((bool)page.GetType().GetMethod("ExportReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args), (string)args[2]);
                Assert.Contains("carol", File.ReadAllText(file));
                File.Delete(file);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Notification_ARequestFiledInTheSecondACheckEndedIsNoticedByTheNextCheck()
        {
            FormHDClient main = LoggedIn();
            try
            {
                System.ComponentModel.BackgroundWorker worker = Get<System.ComponentModel.BackgroundWorker>(main, "bgwNotify");
                Action check = () =>
                {
                    Call(main, "tmrNotify_Tick", null, EventArgs.Empty);
                    Pump(() => !worker.IsBusy, 10);
                };
                // request times are kept to the second: file one in the very second a check ended
                DateTime ended;
                int tries = 0;
                do
                {
                    Pump(() => DateTime.Now.Millisecond < 100, 2);
                    check();
                    Get<Timer>(main, "tmrBlink").Stop();
                    ended = DateTime.Now;
                    ServiceFixture.CreateRequest("alice", SSActions.Unlock, SSStatus.Requested);
                }
                while (DateTime.Now.Second != ended.Second && ++tries < 5);

                check();

                Assert.True(Get<Timer>(main, "tmrBlink").Enabled);
            }
            finally
            {
                Close(main);
            }
        }

        /// <summary>Passes the console's calls on to its help-desk channel and notes when one starts while another is running.</summary>
        class OverlapWatch : System.Runtime.Remoting.Proxies.RealProxy
        {
            readonly ISSManager.IHDClient channel;
            int running;
            public bool Overlapped;

            public OverlapWatch(ISSManager.IHDClient channel) : base(typeof(ISSManager.IHDClient))
            {
                this.channel = channel;
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage message)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)message;
                object[] args = call.Args;
                if (System.Threading.Interlocked.Increment(ref running) > 1)
                    Overlapped = true;
                try
                {
                    object result = call.MethodBase.Invoke(channel, args);
                    return new System.Runtime.Remoting.Messaging.ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    return new System.Runtime.Remoting.Messaging.ReturnMessage(ex.InnerException, call);
                }
                finally
                {
                    System.Threading.Interlocked.Decrement(ref running);
                }
            }
        }

        [Fact]
        public void Notification_TheCheckNeverRunsBesideACallOfTheConsole()
        {
            int token = ServiceFixture.CreateRequest("carol", SSActions.Unlock, SSStatus.Requested);
            FormHDClient main = LoggedIn();
            ISSManager.IHDClient channel = FormHDClient.hdClient;
            OverlapWatch watch = new OverlapWatch(channel);
            try
            {
                FormHDClient.hdClient = (ISSManager.IHDClient)watch.GetTransparentProxy();
                System.ComponentModel.BackgroundWorker worker = Get<System.ComponentModel.BackgroundWorker>(main, "bgwNotify");

                // the one session channel answers calls in turn; Mono's client takes the next answer on it, not its own
                // (a check beside the Process dialog's call got a TimeoutException and broke the session)
                Call(main, "tmrNotify_Tick", null, EventArgs.Empty);
                DateTime end = DateTime.Now.AddSeconds(1.5);
                while (DateTime.Now < end)
                    Assert.Equal("carol", FormHDClient.hdClient.GetTokenObjectByToken(token).UserName);
                Pump(() => !worker.IsBusy, 10);

                Assert.False(watch.Overlapped);
                Assert.Equal("carol", FormHDClient.hdClient.GetTokenObjectByToken(token).UserName);
            }
            finally
            {
                FormHDClient.hdClient = channel;
                Close(main);
            }
        }

        [Fact]
        public void Login_AMemberOfAGroupGivenARoleLogsInAndProcessesARequestTheRoleCovers()
        {
            AccountManagement settings = new AccountManagement();
            settings.hdMgrObj.ShowUnlock = true;
            settings.hdMgrObj.helpdeskRolesDic[SambaDC.ObjectGuid("HelpDesk", "group")] = SambaDC.ObjectGuid("carol"); // alice and bob are in HelpDesk
            ServiceFixture.SaveAccountManagement(settings);
            for (int i = 0; i < 3; i++)
            {
                try { SambaDC.Bind(@"SSP\carol", "wrong"); } catch { }
            }
            int token = ServiceFixture.CreateRequest("carol", SSActions.Unlock, SSStatus.Requested);
            FormHDClient main = Connected();
            try
            {
                FormHDClient.hdClient = null;
                FormStartup startup = Login(main, @"SSP\alice", "AlicePassw0rd!");
                Assert.True(FormHDClient.hdClient != null, Find<Label>(startup, "lblMessage").Text);

                UcNewRequests page = Get<UcNewRequests>(main, "ucRequests");
                DataGridView grid = Find<DataGridView>(page, "dgvRequests");
                int row = RowOf(grid, token);
                Assert.True(row >= 0, "request " + token + " not listed");
                SSStatus shown = SSStatus.None;
                WithDialog<FormResetRequest>(
                    () => Call(page, "dgvRequests_CellContentClick", grid, new DataGridViewCellEventArgs(6, row)),
                    dialog =>
                    {
                        Find<Button>(dialog, "btnProcess").PerformClick();
                        shown = dialog.Status;
                        if (dialog.Visible)
                            dialog.Close();
                    });

                Assert.Equal(SSStatus.Completed, shown);
                Assert.Equal("0", SambaDC.Read("CN=Carol Cooper," + SambaDC.Users, "lockoutTime"));
            }
            finally
            {
                Close(main);
            }
        }
    }
}
