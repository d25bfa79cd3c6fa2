using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AdminConsole;
using ISSManager;
using SelfServiceComman;
using SydaVan;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The admin console's audit reports and statistics and the Home page's report link,
    /// after an administrator login, against the running service (ServiceFixture) and the Samba domain. Run under xvfb-run.
    /// Audit records come from the service's operations (a self-service login, a help-desk login); records dated in the past
    /// (the operations stamp "now") and admin-interface records (no operation writes one) go through the service's own
    /// storage call AuditManagement.CreateLog, as its operations do.
    /// </summary>
    [Collection(SambaDC.Collection)]
    public class AdminReportsTests : IClassFixture<ServiceFixture>
    {
        const string Admin = @"SSP\Administrator";
        const string AdminPassword = "Passw0rd!x";
        readonly ServiceFixture service;
        readonly string marker = "PC" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string folder = AdminConsoleTests.FileDialogFolder();

        public AdminReportsTests(ServiceFixture service)
        {
            this.service = service;
            AdminConsoleTests.Connect(service);
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }

        FormMain LoggedIn()
        {
            return LoggedIn(service);
        }

        /// <summary>The main form after FirstLoad, the administrator's login and AfterConfigured, shown.</summary>
        internal static FormMain LoggedIn(ServiceFixture service)
        {
            var main = new FormMain();
            new ServiceSetting { Host = "127.0.0.1", TcpPort = int.Parse(service.Port) }.Save(FormServiceConnector.SettingFilePath);
            try
            {
                IntPtr handle = main.Handle;
                main.FirstLoad();
            }
            finally
            {
                File.Delete(FormServiceConnector.SettingFilePath);
            }
            FormStartup startup = Field<Panel>(main, "pnlStartup").Controls.OfType<FormStartup>().Single();
            startup.LoginForm.UserName = Admin;
            startup.LoginForm.Password = AdminPassword;
            Assert.True(startup.LoginForm.Login(), startup.LoginForm.Message);
            main.AfterConfigured();
            Answer(f => f is FormTrialInfo, f => f.CancelButton.PerformClick());   // the trial notice: Continue
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>Answers the next visible form that matches (a WinForms timer inside the modal loop).</summary>
        static void Answer(Func<Form, bool> which, Action<Form> answer)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in All<T>(child))
                    yield return inner;
            }
        }

        /// <summary>Mono's save dialog: the file name typed into its name box, then Save; then (messages given) the page's message box, OK.</summary>
        static void AnswerSaveAs(string file, List<string> messages)
        {
            Answer(f => f.GetType().Name == "DialogForm", dialog =>
            {
                All<ComboBox>(dialog).First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                All<Button>(dialog).First(b => b.Text == "Save").PerformClick();
                if (messages == null)
                    return;   // no message box follows the chart's save: leave no timer behind
                Answer(f => f.GetType().Name == "MessageBoxForm", box =>
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    messages.Add(text == null ? box.Text : (string)text.GetValue(box));
                    box.DialogResult = DialogResult.OK;
                });
            });
        }

        static void Choose(ToolStripDropDownButton button, string text, string handler, object owner)
        {
            Call(owner, handler, button, new ToolStripItemClickedEventArgs(button.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text)));
        }

        static List<DataGridViewRow> Rows(DataGridView grid, string text)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells.Cast<DataGridViewCell>().Any(c => text.Equals(c.Value))).ToList();
        }

        /// <summary>Opens a report: the feature's button in the report bar, then (optionally) one of its links.</summary>
        static void ChooseReport(UCSelfServiceReport page, Features feature, string link)
        {
            var button = Field<BindingNavigator>(page, "bnReport").Items.OfType<ToolStripDropDownButton>().Single(b => (Features)b.Tag == feature);
            Call(page, "tsddb_DropDownOpening", button, EventArgs.Empty);
            if (link != null)
            {
                button.ShowDropDown();   // the links live in the open drop-down (lnk_Click closes it)
                LinkLabel label = All<LinkLabel>(((ToolStripControlHost)button.DropDownItems[0]).Control).Single(l => l.Text == link);
                Call(page, "lnk_Click", label, EventArgs.Empty);
            }
        }

        static void LoadRange(UCSelfServiceReport page, string duration, DateTime from, DateTime to)
        {
            ToolStripItemCollection filter = Field<BindingNavigator>(page, "bnFilter").Items;
            Choose((ToolStripDropDownButton)filter["tsddbDuration"], duration, "tsddbDuration_DropDownItemClicked", page);
            ((DateTimePicker)((ToolStripControlHost)filter["tscbStart"]).Control).Value = from;
            ((DateTimePicker)((ToolStripControlHost)filter["tscbEnd"]).Control).Value = to;
            filter["btnLoad"].PerformClick();
        }

        [Fact]
        public void HomeLink_OpensTheReportOfThatActionForTheLastTenDays()
        {
            FormMain.commonClient.LoginUser(@"SSP\alice", "AlicePassw0rd!", marker, ClientInterface.UserWeb, SambaDC.Scope,
                out string message, out bool registered, out bool selfService, out bool helpDesk, out bool licensed, "en");
            using (FormMain main = LoggedIn())
            {
                LinkLabel link = All<LinkLabel>(Field<UCHome>(main, "ucHome")).First(l => l.Tag is KeyValuePair<Features, SSActions>
                    && ((KeyValuePair<Features, SSActions>)l.Tag).Equals(new KeyValuePair<Features, SSActions>(Features.SelfService, SSActions.Login)));
                Call(Field<UCHome>(main, "ucHome"), "lnkStatistic_LinkClicked", link, null);

                Assert.True(Field<RadioButton>(main, "rbReports").Checked);
                var page = Field<UCSelfServiceReport>(main, "ucReports");
                ToolStripItemCollection filter = Field<BindingNavigator>(page, "bnFilter").Items;
                Assert.Equal("Date Range", filter["tsddbDuration"].Text);
                Assert.Equal(DateTime.Now.AddDays(-10).Date, ((DateTimePicker)((ToolStripControlHost)filter["tscbStart"]).Control).Value.Date);
                Assert.Single(Rows(Field<DataGridView>(page, "dgvReports"), marker));
            }
        }

        [Fact]
        public void Reports_EachReportLoadsItsRecordsForADateRange_SearchDetailsAndExport()
        {
            string old = "XX" + marker.Substring(2);
            FormMain.commonClient.LoginUser(@"SSP\alice", "AlicePassw0rd!", marker, ClientInterface.UserWeb, SambaDC.Scope,
                out string message, out bool registered, out bool selfService, out bool helpDesk, out bool licensed, "en");
            IHDClient hd = FormMain.serviceClient.GetHDClient(Admin, AdminPassword, SambaDC.Scope, out message);
            hd.IsValidHelpDesk(Admin, "wrong-password", SambaDC.Scope, ClientInterface.HdNative, marker, out message, out LicStatus lic);
            AuditManagement.CreateLog(Admin, marker, DateTime.Now, ClientInterface.AdminNative, AuditType.AccountLoginSuccess, SSActions.Login, SSStatus.Success, "admin", 0, SambaDC.Scope);
            AuditManagement.CreateLog("alice", old, DateTime.Now.AddDays(-20), ClientInterface.UserWeb, AuditType.AccountLoginSuccess, SSActions.Login, SSStatus.Success, "", 0, SambaDC.Scope);
            AuditManagement.CreateLog(Admin, old, DateTime.Now.AddDays(-20), ClientInterface.HdNative, AuditType.HelpDeskManagement, SSActions.HDLogin, SSStatus.Failed, "", 0, SambaDC.Scope);
            AuditManagement.CreateLog(Admin, old, DateTime.Now.AddDays(-20), ClientInterface.AdminNative, AuditType.AccountLoginSuccess, SSActions.Login, SSStatus.Success, "", 0, SambaDC.Scope);

            using (FormMain main = LoggedIn())
            {
                Field<RadioButton>(main, "rbReports").Checked = true;
                var page = Field<UCSelfServiceReport>(main, "ucReports");
                DataGridView grid = Field<DataGridView>(page, "dgvReports");
                foreach (var report in new[] { Tuple.Create(Features.SelfService, (string)null), Tuple.Create(Features.Helpdesk, "Help desk logins"), Tuple.Create(Features.Admin, "All actions") })
                {
                    ChooseReport(page, report.Item1, report.Item2);
                    LoadRange(page, "Date Range", DateTime.Now.AddDays(-1), DateTime.Now.AddMinutes(1));
                    Assert.True(Rows(grid, marker).Count == 1, report.Item1 + ": " + grid.Rows.Count + " rows");
                    Assert.Empty(Rows(grid, old));

                    LoadRange(page, "Last 90 Days", DateTime.Now, DateTime.Now);
                    Assert.Single(Rows(grid, old));
                }

                // search within the help-desk report
                ChooseReport(page, Features.Helpdesk, "Help desk logins");
                LoadRange(page, "Last 90 Days", DateTime.Now, DateTime.Now);
                ToolStripTextBox search = Field<ToolStripTextBox>(page, "tbSearch");
                Assert.True(search.TextBox.Width >= 100 && search.Owner.DisplayRectangle.Contains(search.Bounds), "search box " + search.Bounds);   // drawn, room to type in
                grid.CurrentCell = Rows(grid, marker).Single().Cells["ComputerName"];   // the user stands on a record the search hides
                search.Text = old;
                Field<ToolStripButton>(page, "btnSearch").PerformClick();
                Assert.Equal(old, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Single().Cells["ComputerName"].Value);
                Field<ToolStripButton>(page, "btnSearch").PerformClick();   // Reset: every record again
                Assert.Single(Rows(grid, marker));

                // details of the failed help-desk login (FormDetails)
                string details = null;
                Answer(f => f is FormDetails, f => { details = All<TextBox>(f).Single().Text; f.Close(); });
                Call(page, "dgvReports_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["Details"].Index, Rows(grid, marker).Single().Index));
                Assert.Contains("ComputerName: " + marker, details);
                Assert.Contains("Status: " + SSStatus.Failed, details);

                // export in every format
                var messages = new List<string>();
                ToolStripDropDownButton export = Field<ToolStripDropDownButton>(page, "ddnExport");
                foreach (ToolStripItem format in export.DropDownItems)
                {
                    string file = Path.Combine(folder, marker + "." + format.Tag.ToString().ToLower());
                    AnswerSaveAs(file, messages);
                    Call(page, "ddnExport_DropDownItemClicked", export, new ToolStripItemClickedEventArgs(format));
                    Assert.True(File.Exists(file) && new FileInfo(file).Length > 0, format.Tag + ": " + string.Join(" | ", messages));
                    if (format.Tag.ToString() == "CSV" || format.Tag.ToString() == "HTML")
                    {
                        Assert.Contains(marker, File.ReadAllText(file));
                        Assert.Contains(old, File.ReadAllText(file));
                    }
                    File.Delete(file);
                }
                Assert.All(messages, m => Assert.Equal("Report exported successfully.", m));
            }
        }

        [Fact]
        public void Statistics_TheChartCountsTheDaysActions_AndIsSavedAsAnImage()
        {
            AccountManagement settings = new AccountManagement();
            settings.hdMgrObj.helpdeskRolesDic[SambaDC.ObjectGuid("Administrator")] = SambaDC.ObjectGuid("carol");
            ServiceFixture.SaveAccountManagement(settings);
            try
            {
                using (FormMain main = LoggedIn())
                {
                    Field<RadioButton>(main, "rbReports").Checked = true;
                    var page = Field<UCSelfServiceReport>(main, "ucReports");
                    Field<ToolStripButton>(page, "tsbtnGraphical").PerformClick();
                    UCStatistics statistics = page.Controls.OfType<UCStatistics>().Single();

                    Choose(Field<ToolStripDropDownButton>(statistics, "tsddnAction"), "Unlock", "tsddnAction_DropDownItemClicked", statistics);
                    Choose(Field<ToolStripDropDownButton>(statistics, "tsddnStatus"), "Failed", "tsddnStatus_DropDownItemClicked", statistics);
                    Choose(Field<ToolStripDropDownButton>(statistics, "tsddbDuration"), "Last 3 days", "tsddbDuration_DropDownItemClicked", statistics);
                    Func<double> today = () =>
                    {
                        Field<BindingNavigator>(statistics, "bnFilter").Items["tsbtnLoad"].PerformClick();
                        object chart = Field<object>(statistics, "chartStatistics");
                        IList series = (IList)chart.GetType().GetProperty("Series").GetValue(chart);
                        IList points = (IList)series[0].GetType().GetProperty("Points").GetValue(series[0]);
                        Assert.Equal(4, points.Count);
                        object point = points.Cast<object>().Single(p => (string)p.GetType().GetProperty("AxisLabel").GetValue(p) == DateTime.Now.ToShortDateString());
                        return ((double[])point.GetType().GetProperty("YValues").GetValue(point))[0];
                    };
                    double before = today();

                    // a help-desk unlock that failed: the request (token) and its audit record, as HDProcessUnlockRequest stores them
                    int token = ServiceFixture.CreateRequest("carol", SSActions.Unlock, SSStatus.Requested);
                    AuditManagement.CreateLog("carol", marker, DateTime.Now, ClientInterface.HdNative, AuditType.HDUnlock, SSActions.Unlock, SSStatus.Failed, "failed", token, SambaDC.Scope);
                    Assert.Equal(before + 1, today());

                    string file = Path.Combine(folder, marker + ".bmp");
                    AnswerSaveAs(file, null);
                    Call(statistics, "tsbtnSave_Click", null, EventArgs.Empty);
                    Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
                    File.Delete(file);
                }
            }
            finally
            {
                ServiceFixture.SaveAccountManagement(new AccountManagement());
            }
        }

        [Fact]
        public void Statistics_ARangeOverTenDays_IsRefusedAndCutToTheLastTenDays()
        {
            using (FormMain main = LoggedIn())
            {
                Field<RadioButton>(main, "rbReports").Checked = true;
                var page = Field<UCSelfServiceReport>(main, "ucReports");
                Field<ToolStripButton>(page, "tsbtnGraphical").PerformClick();
                UCStatistics statistics = page.Controls.OfType<UCStatistics>().Single();
                Choose(Field<ToolStripDropDownButton>(statistics, "tsddnAction"), "Unlock", "tsddnAction_DropDownItemClicked", statistics);
                Choose(Field<ToolStripDropDownButton>(statistics, "tsddnStatus"), "Failed", "tsddnStatus_DropDownItemClicked", statistics);
                ToolStripDropDownButton duration = Field<ToolStripDropDownButton>(statistics, "tsddbDuration");
                Choose(duration, "Select Date", "tsddbDuration_DropDownItemClicked", statistics);
                duration.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Select Date").PerformClick();
                ToolStripItemCollection filter = Field<BindingNavigator>(statistics, "bnFilter").Items;
                var from = (DateTimePicker)((ToolStripControlHost)filter["FromDate"]).Control;
                from.Value = DateTime.Now.AddDays(-20);

                var messages = new List<string>();
                Answer(f => f.GetType().Name == "MessageBoxForm", box =>
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.DialogResult = DialogResult.OK;
                });
                filter["tsbtnLoad"].PerformClick();

                Assert.Equal(new[] { "Maximum duration period is 10 days" }, messages);
                Assert.Equal(DateTime.Now.AddDays(-10).Date, from.Value.Date);
                object chart = Field<object>(statistics, "chartStatistics");
                IList series = (IList)chart.GetType().GetProperty("Series").GetValue(chart);
                Assert.Equal(11, ((IList)series[0].GetType().GetProperty("Points").GetValue(series[0])).Count);
            }
        }
    }
}
