using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.Install;
using ISSManager;
using SelfServiceComman;
using ServiceController;
using Xunit;

namespace Tests
{
    // The service manager (006): started through its own Main under X, each scenario in an AppDomain of its own (Mono keeps
    // one WinForms state per domain) whose exe folder (GeneralVariables.GetExeDirectory) is a fresh temp folder holding
    // the Config files the service ships and the service itself. There is no Service Control Manager here: the service runs
    // under mono-service (WinServiceInstallUtil); with none registered the manager opens as the wizard, with one running
    // (the "Installed" scenarios) in its installed mode. Each scenario leaves no service registered.
    [Collection(SambaDC.Collection)]
    public class ServiceControllerTests
    {
        private const string Admin = @"SSP\Administrator";
        private const string AdminPassword = "Passw0rd!x";

        private static void Run(string scenario)
        {
            ServiceFixture.RunInOwnDomain(scenario, RunInThisDomain);
        }

        private static void RunInThisDomain()
        {
            string scenario = (string)AppDomain.CurrentDomain.GetData("scenario");
            string failure = "";
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-svcmgr-" + Guid.NewGuid())).FullName;
            Directory.CreateDirectory(Path.Combine(dir, "Config"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"), "*.xml"))
                File.Copy(file, Path.Combine(dir, "Config", Path.GetFileName(file)));
            File.Delete(Path.Combine(dir, "Config", "Domains.xml")); // a fresh install: no scope yet
            // the service the manager installs ships beside it
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.EndsWith(".dll") || f.Contains("CalneVan.exe") || f.EndsWith("SSP_ServiceSetting.xml")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            typeof(GeneralVariables).GetField("exeDirectory", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir);
            if (scenario.StartsWith("Installed"))
            {
                new ServiceSetting { TcpPort = FreePort(), Host = "localhost" }.Save(Path.Combine(dir, "SSP_ServiceSetting.xml"));
                WinServiceInstallUtil.InstallAndStart(SSCommanVariables.ServiceName, SSCommanVariables.DisplayName, Path.Combine(dir, GeneralVariables.ServiceExe), null, null);
            }
            var ended = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                try { typeof(Form1).Assembly.EntryPoint.Invoke(null, null); }
                catch (Exception ex) { failure = ex.ToString(); }
                finally { ended.Set(); }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form1 form = null;
            try
            {
                form = Loaded();
                form.Disposed += (o, a) => ended.Set();
                typeof(ServiceControllerTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { form, dir });
                if (!form.IsDisposed)
                    form.BeginInvoke(new Action(Application.Exit));
            }
            catch (Exception ex)
            {
                failure += (ex is TargetInvocationException ? ex.InnerException : ex).ToString();
                if (form != null && !form.IsDisposed)
                    form.BeginInvoke(new Action(Application.Exit));
            }
            if (!ended.WaitOne(TimeSpan.FromSeconds(30)) && failure == "")
                failure = "the service manager did not end";
            AppDomain.CurrentDomain.SetData("failure", failure);
            ServiceFixture.UninstallService();
            try { Directory.Delete(dir, true); } catch { }
        }

        // ---- driving the screens from the test thread ----

        private static Form1 Loaded()
        {
            Form1 form = null;
            Until(() => (form = OpenForms().OfType<Form1>().FirstOrDefault(f => f.Visible && f.IsHandleCreated)) != null, "Form1 is shown");
            // checked on the UI thread, where an exception would end the program's message loop (Mono runs queued calls
            // inside nested loops too, e.g. while HideHeader moves the tab pages)
            Until(() => On(form, () => { try { return !OpenForms().OfType<ValriRix.FormProgress>().Any() && C(form, "lblStatus").Text != "Unknown"; } catch (InvalidOperationException) { return false; } }), "the service details are loaded");
            return form;
        }

        private static Form[] OpenForms()
        {
            try { return Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return new Form[0]; }
        }

        private static T On<T>(Control control, Func<T> func)
        {
            IAsyncResult call = control.BeginInvoke(func);
            if (!call.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(40)))
                throw new TimeoutException("the screen's thread does not answer");
            return (T)control.EndInvoke(call);
        }

        private static void Do(Control control, Action action)
        {
            On(control, () => { action(); return true; });
        }

        private static Control C(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        private static string Text(Control parent, string name)
        {
            return On(parent, () => C(parent, name).Text);
        }

        private static void Click(Control parent, string name)
        {
            parent.BeginInvoke(new Action(() => ((Button)C(parent, name)).PerformClick()));
        }

        private static void Until(Func<bool> condition, string what, int seconds = 40)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Try(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("waited for: " + what);
                Thread.Sleep(100);
            }
        }

        private static bool Try(Func<bool> condition)
        {
            try { return condition(); }
            catch (InvalidOperationException) { return false; } // a collection changed while the screen was being built
        }

        private static void Idle(Form1 form)
        {
            Thread.Sleep(300);
            Until(() => On(form, () => !OpenForms().OfType<ValriRix.FormProgress>().Any()), "the progress dialog closes");
        }

        /// <summary>Answers the next message box with the given result and returns its text.</summary>
        private static string Answer(Form1 form, DialogResult result)
        {
            Form box = null;
            Until(() => (box = On(form, () => OpenForms().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox")))) != null, "a message box");
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance); // Mono's MessageBoxForm draws it
            string text = field != null ? (string)field.GetValue(box) : box.Text;
            box.BeginInvoke(new Action(() => box.DialogResult = result));
            return text;
        }

        private static void SetState(Form1 form, MissingConfiguration state)
        {
            typeof(Form1).GetField("missedconfig", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, state);
        }

        private static void FillScope(Control form, string password)
        {
            Do(form, () =>
            {
                C(form, "tbDomain").Text = "ssp.test";
                C(form, "tbDomainControllers").Text = "127.0.0.1";
                C(form, "tbUser").Text = Admin;
                C(form, "tbPassword").Text = password;
            });
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Whether the control is on the screen: visible, made on the window's own thread (Mono queues the painting and
        /// input of a window on the thread that made it) and lying inside each of its parents on the screen.</summary>
        private static bool OnScreen(Control control)
        {
            for (Control c = control; c.Parent != null; c = c.Parent)
                if (!c.Visible || c.InvokeRequired || !c.Parent.RectangleToScreen(c.Parent.ClientRectangle).Contains(c.PointToScreen(System.Drawing.Point.Empty)))
                    return false;
            return true;
        }

        /// <summary>Whether the service answers a client on the port of its settings.</summary>
        private static bool Answers(string dir)
        {
            ServiceSetting setting = ServiceSetting.Load(Path.Combine(dir, "SSP_ServiceSetting.xml"));
            using (var client = new ServiceClient(setting.Host, setting.TcpPort.ToString()))
            {
                string message;
                var common = client.GetCommonClient(out message);
                return client.IsServiceRunning && common.ServiceVersion() == typeof(CalneVan.SelfServiceManager).Assembly.GetName().Version.ToString();
            }
        }

        private static void Check(bool condition, string message)
        {
            if (!condition) throw new Exception(message);
        }

        // ---- start ----

        [Fact]
        public void Start_LoadsTheServiceDetailsAndOpensTheWizard()
        {
            Run(nameof(StartScenario));
        }

        private static void StartScenario(Form1 form, string dir)
        {
            Check(Text(form, "lblStatus") == "Service not installed", "status: " + Text(form, "lblStatus"));
            Check(Text(form, "tbServiceName") == SSCommanVariables.ServiceName, "service name: " + Text(form, "tbServiceName"));
            Check(Text(form, "tbServiceport") == "8880", "port from the service's settings: " + Text(form, "tbServiceport"));
            Check(On(form, () => C(form, "btnNext").Visible && C(form, "pnlInstall").Visible && !C(form, "pnlAfterInstall").Visible), "wizard controls");
            Check(Text(form, "btnNext") == "Next" && Text(form, "rbScope") == "Scope Configuration", "designer texts");
            // as the form shows itself after its own load: the service page inside its tab control, its controls on screen
            Check(On(form, () => C(form, "tpServiceControl").Parent is HLTabControl), "the service page is in the wizard's tab control");
            Check(On(form, () => new[] { "rbService", "lblMainInfo", "tbServiceport", "btnPortavailability", "lblInfo", "btnNext" }.All(n => OnScreen(C(form, n)))), "the service step is on screen");
        }

        // ---- service tab (port check, install: settings written, SCM call) ----

        [Fact]
        public void ServiceTab_ChecksThePortAndWritesTheSettingsTheServiceStartsOn()
        {
            Run(nameof(ServiceTabScenario));
        }

        private static void ServiceTabScenario(Form1 form, string dir)
        {
            Do(form, () => ((RadioButton)C(form, "rbManul")).Checked = true);
            Do(form, () => C(form, "tbServiceport").Text = "");
            Click(form, "btnNext");
            Until(() => Text(form, "lblInfo") == "Enter a port number.", "the empty-port refusal");

            var busy = new TcpListener(IPAddress.Any, 0);
            busy.Start();
            int used = ((IPEndPoint)busy.LocalEndpoint).Port;
            try
            {
                Do(form, () => C(form, "tbServiceport").Text = used.ToString());
                Click(form, "btnPortavailability");
                Until(() => Text(form, "lblIntallPortInfo").StartsWith("The port " + used + " is in use."), "the used-port warning");
                Click(form, "btnNext");
                Until(() => Text(form, "lblInfo").StartsWith("The port " + used + " is in use. The next free port is "), "the used-port refusal");
                Check(ServiceSetting.Load(Path.Combine(dir, "SSP_ServiceSetting.xml")).TcpPort == 8880, "a refused port is not saved");
            }
            finally
            {
                busy.Stop();
            }

            int port = FreePort();
            Do(form, () => C(form, "tbServiceport").Text = port.ToString());
            Click(form, "btnPortavailability");
            Until(() => Text(form, "lblIntallPortInfo") == "The port " + port + " is available.", "the free-port answer");

            Click(form, "btnNext");
            Idle(form);
            ServiceSetting written = ServiceSetting.Load(Path.Combine(dir, "SSP_ServiceSetting.xml"));
            Check(written.TcpPort == port && written.Host == "localhost", "written: " + written.TcpPort + " " + written.Host);
            // the service beside the manager runs (under mono-service here) and answers on that port; the wizard goes on to the scope
            Check(WinServiceInstallUtil.GetServiceStatus(SSCommanVariables.ServiceName) == ServiceState.Running, "install result: " + Text(form, "lblMainInfo"));
            Check(Answers(dir), "the service does not answer on " + port);
            Until(() => On(form, () => OnScreen(C(form, "tbDomain")) && OnScreen(C(form, "tbPassword"))), "the scope step on screen");
        }

        // ---- scope (wizard step and UCScopes) ----

        [Fact]
        public void ScopeStep_RefusesAWrongPasswordThenSavesTheScopeAndGoesToTheDatabase()
        {
            Run(nameof(ScopeStepScenario));
        }

        private static void ScopeStepScenario(Form1 form, string dir)
        {
            // what a successful install sets (InstallService; the service step's scenario runs it)
            SetState(form, MissingConfiguration.Scope);
            FillScope(form, "wrong-password");
            Click(form, "btnNext");
            Idle(form);
            Check(Text(form, "lblFooterText").Length > 0 && !File.Exists(Path.Combine(dir, "Config", "Domains.xml")), "wrong password: " + Text(form, "lblFooterText"));

            FillScope(form, AdminPassword);
            Click(form, "btnNext");
            Idle(form);
            DomainSettings saved = DomainSettings.ConvertStringToInstance(File.ReadAllText(Path.Combine(dir, "Config", "Domains.xml")));
            Check(saved.Scopes.Single().Scope == SambaDC.Scope && saved.Scopes[0].Password == AdminPassword, "saved scope");
            Check(On(form, () => ((TabControl)typeof(Form1).GetField("tabControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).SelectedIndex) == 2, "database tab");
            Check(On(form, () => ((RadioButton)C(form, "rbDatabase")).Checked && OnScreen(C(form, "cmbInstance")) && OnScreen(C(form, "btnNext"))), "database step");
        }

        // ---- installed mode (status, scope list, start and stop) ----

        [Fact]
        public void Installed_ShowsTheRunningServiceAndItsScopes_AddsOneAndChecksItsStatus()
        {
            Run(nameof(InstalledScopesScenario));
        }

        private static void InstalledScopesScenario(Form1 form, string dir)
        {
            Check(Text(form, "lblStatus") == ServiceState.Running.ToString() && On(form, () => OnScreen(C(form, "btnStop")) && !C(form, "btnStart").Enabled), "status: " + Text(form, "lblStatus"));
            // the scope list LoadServiceDetails puts into the scope tab
            Do(form, () => ((TabControl)C(form, "tcContainer")).SelectedIndex = 1);
            UCScopes scopes = On(form, () => C(form, "tpScopeConfig").Controls.OfType<UCScopes>().Single());
            Idle(form);
            Check(On(form, () => OnScreen(C(scopes, "gvScopes")) && ((DataGridView)C(scopes, "gvScopes")).Rows.Count == 0), "an empty scope list on screen");

            Click(scopes, "btnNewScope");
            Form dialog = null;
            Until(() => (dialog = On(form, () => OpenForms().FirstOrDefault(f => f.Name == SSCommanVariables.NewScopeFormName))) != null, "the new-scope dialog");
            FillScope(dialog, "wrong-password");
            Click(dialog, "btnSave");
            Until(() => Text(dialog, "lblFooterText").Length > 0, "the refused bind");
            Check(!dialog.IsDisposed && On(dialog, () => dialog.Visible), "dialog stays open after a wrong password");

            FillScope(dialog, AdminPassword);
            Click(dialog, "btnSave");
            Until(() => On(form, () => ((DataGridView)C(scopes, "gvScopes")).Rows.Count) == 1, "the new scope in the list");

            // the click on the row's status cell, on the screen's thread (it shows the progress dialog until the check ends)
            scopes.BeginInvoke(new Action(() => typeof(UCScopes).GetMethod("gvScopes_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(scopes, new object[] { null, new DataGridViewCellEventArgs(6, 0) })));
            Until(() => On(form, () => Convert.ToString(((DataGridView)C(scopes, "gvScopes")).Rows[0].Cells["Status"].Value)) == "Success", "the scope's status");
        }

        [Fact]
        public void Installed_StopsAndStartsTheService()
        {
            Run(nameof(InstalledStopStartScenario));
        }

        private static void InstalledStopStartScenario(Form1 form, string dir)
        {
            Click(form, "btnStop");
            Until(() => Text(form, "lblStatus") == ServiceState.Stopped.ToString(), "the stopped status");
            Check(!Answers(dir) && On(form, () => C(form, "btnStart").Enabled), "the stopped service answers");
            Click(form, "btnStart");
            Until(() => Text(form, "lblStatus") == ServiceState.Running.ToString(), "the running status");
            Check(Answers(dir), "the started service does not answer");
        }

        // ---- database (wizard step, file edition) ----

        [Fact]
        public void DatabaseStep_SetsUpTheFileStorageAndEnds()
        {
            Run(nameof(DatabaseStepScenario));
        }

        private static void DatabaseStepScenario(Form1 form, string dir)
        {
            File.Delete(Path.Combine(dir, "Config", "Settings.xml"));
            SetState(form, MissingConfiguration.Database);
            Check(On(form, () => ((ComboBox)C(form, "cmbInstance")).SelectedItem.ToString().Contains("file storage")), "file storage offered");
            Click(form, "btnNext");
            string text = Answer(form, DialogResult.OK);
            Check(text.Contains("The file storage is set up"), "message: " + text);
            Until(() => form.IsDisposed || !form.Visible, "the service manager ends");
            DBManagement db = DBManagement.GetInstanceFromXmlString(File.ReadAllText(Path.Combine(dir, "Config", "Settings.xml")));
            Check(db.Edition.IsFileSystem, "edition " + db.Edition);
            Check(XElement.Load(Path.Combine(dir, "Config", DBVariables.InstallationSettings + ".xml")).Elements().Count() == 1, "installation row");
        }

        // ---- exit with confirmation ----

        [Fact]
        public void Close_AsksBeforeEnding()
        {
            Run(nameof(CloseScenario));
        }

        private static void CloseScenario(Form1 form, string dir)
        {
            form.BeginInvoke(new Action(form.Close));
            Check(Answer(form, DialogResult.No).Contains(ServiceController.Strings.ConfirmExit), "confirmation text");
            Thread.Sleep(500);
            Check(!form.IsDisposed && On(form, () => form.Visible), "still open after No");
            form.BeginInvoke(new Action(form.Close));
            Answer(form, DialogResult.Yes);
            Until(() => form.IsDisposed, "closed after Yes");
        }
    }
}
