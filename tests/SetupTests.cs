using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.Install;
using GeneralLib.RegUtil;
using GeneralLib.WebServerUtil;
using Microsoft.Win32;
using SelfServiceComman;
using Setup;
using Xunit;

namespace Tests
{
    // The installer (004): started through its own Main under X, each scenario in an AppDomain of its own (Mono keeps one
    // WinForms state per domain) whose exe folder (GeneralVariables.GetExeDirectory) is a fresh temp folder holding the
    // service manager's exe (so FormInitialize opens FormServiceConfig) and the payload. There is no SCM here: the
    // installer runs the service with mono-service, which the scenario stops and unregisters at its end.
    [Collection(SambaDC.Collection)]
    public class SetupTests
    {
        // a 7z archive holding Default.htm ("<html>Self Service portal</html>"), made with p7zip
        private const string WebPayload = "N3q8ryccAATd5km7JQAAAAAAAABiAAAAAAAAAJ7MnlABACA8aHRtbD5TZWxmIFNlcnZpY2UgcG9ydGFsPC9odG1sPgoAAQQGAAEJJQAHCwEAASEhAQAMIQAICgGeeq9JAAAFARkMAAAAAAAAAAAAAAAAERkARABlAGYAYQB1AGwAdAAuAGgAdABtAAAAGQIAABQKAQDV3He53YjdARUGAQAggKSBAAA=";
        private const string InetStp = @"SOFTWARE\Microsoft\InetStp";

        [Fact]
        public void Start_UnpacksThePayloadAndOpensTheServiceWizard()
        {
            Run("Start");
        }

        [Fact]
        public void Wizard_InstallsTheServiceScopeDatabaseAndWebSite_RefusingOneMistakeEach()
        {
            Run("Wizard");
        }

        [Fact]
        public void Cancel_AsksAndEndsTheInstaller()
        {
            Run("Cancel");
        }

        [Fact]
        public void Start_WithoutTheServiceManager_OpensTheStatusFormWithTheScopesState()
        {
            Run("Demo");
        }

        private static void Run(string scenario)
        {
            if (scenario != "Demo")
            {
                ServiceFixture.RunInOwnDomain(scenario, RunInThisDomain);
                return;
            }
            // the status form's case: the installer's files without the service manager (ServiceController.exe)
            string baseDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string app = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-setup-app-" + Guid.NewGuid(), "Config")).Parent.FullName;
            try
            {
                foreach (string file in Directory.GetFiles(baseDir).Where(f => !Path.GetFileName(f).StartsWith("ServiceController."))
                    .Concat(Directory.GetFiles(Path.Combine(baseDir, "Config"))))
                    File.Copy(file, app + file.Substring(baseDir.Length));
                ServiceFixture.RunInOwnDomain(scenario, RunInThisDomain, app);
            }
            finally
            {
                Directory.Delete(app, true);
            }
        }

        private static void RunInThisDomain()
        {
            string scenario = (string)AppDomain.CurrentDomain.GetData("scenario");
            string failure = "";
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-setup-" + Guid.NewGuid())).FullName;
            string store = Path.Combine(dir, "applicationHost.config");
            bool iisKey = Registry.LocalMachine.OpenSubKey(InetStp) == null;
            if (scenario != "Demo")
                File.Copy(Path.Combine(baseDir, "ServiceController.exe"), Path.Combine(dir, "ServiceController.exe"));
            File.WriteAllBytes(Path.Combine(dir, "Web.7z"), Convert.FromBase64String(WebPayload));
            // the service part of the payload, already unpacked (FormInitialize skips an existing folder)
            string service = Directory.CreateDirectory(Path.Combine(dir, "Service", "Config")).Parent.FullName;
            foreach (string file in Directory.GetFiles(baseDir).Where(f => f.EndsWith(".dll") || f.Contains("CalneVan.exe") || f.EndsWith("SSP_ServiceSetting.xml")))
                File.Copy(file, Path.Combine(service, Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(Path.Combine(baseDir, "Config"), "*.xml").Where(f => !f.EndsWith("Domains.xml")))
                File.Copy(file, Path.Combine(service, "Config", Path.GetFileName(file)));
            Directory.CreateDirectory(Path.Combine(dir, "Bin"));
            if (scenario == "Demo")
                XElement.Parse(new DomainSettings { Scopes = { SambaDC.NewScope() } }.ConvertInstanceToString()).Save(Path.Combine(service, "Config", "Domains.xml"));
            typeof(GeneralVariables).GetField("exeDirectory", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir);
            if (iisKey)
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InetStp)) key.SetValue("MajorVersion", 10); // the IIS replacement
            Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG", store);
            var ended = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                Application.ThreadException += (o, e) => failure = e.Exception.ToString(); // an exception of a form's event
                try { typeof(FormInitialize).Assembly.EntryPoint.Invoke(null, null); }
                catch (Exception ex) { failure = ex.ToString(); }
                finally { ended.Set(); }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                Form form = null;
                Type type = scenario == "Demo" ? typeof(FormDemo) : typeof(FormServiceConfig);
                Until(() => failure != "" || (form = OpenForms().FirstOrDefault(f => f.GetType() == type && f.Visible)) != null, type.Name + " is shown");
                if (form == null) throw new Exception(type.Name + " is not shown");
                form.Disposed += (o, a) => ended.Set();
                typeof(SetupTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { form, dir });
                if (!form.IsDisposed)
                    form.BeginInvoke(new Action(Application.Exit));
            }
            catch (Exception ex)
            {
                failure += (ex is TargetInvocationException ? ex.InnerException : ex).ToString();
                Application.Exit();
            }
            if (!ended.WaitOne(TimeSpan.FromSeconds(30)) && failure == "")
                failure = "the installer did not end";
            AppDomain.CurrentDomain.SetData("failure", failure);
            ServiceFixture.UninstallService();
            Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG", null);
            if (iisKey)
                Registry.LocalMachine.DeleteSubKeyTree(InetStp, false);
            try { Directory.Delete(dir, true); } catch { }
        }

        // ---- scenarios (test thread; the form runs on its own UI thread) ----

        private static void Start(Form form, string dir)
        {
            Assert.Equal("<html>Self Service portal</html>", File.ReadAllText(Path.Combine(dir, "Web", "Default.htm")).Trim());
            Assert.True(On(form, () => C(form, "lblServiceInfo").Visible && ((RadioButton)C(form, "rbtnServiceConfig")).Checked));
            Assert.True(int.Parse(Text(form, "tbServiceport")) >= 8884);
            Assert.Equal("SelfServiceManager", Text(form, "tbServiceName"));
        }

        private static void Cancel(Form form, string dir)
        {
            Click(form, "btnCancel");
            Assert.Contains("exit the setup", Answer(form, DialogResult.OK));
            Until(() => form.IsDisposed || !On(form, () => form.Visible), "the installer ends");
        }

        private static void Demo(Form form, string dir)
        {
            Assert.Equal(SambaDC.Scope, Text(form, "lblScope"), true);
            Assert.Equal("Connected", Text(form, "lblScopeStatus"));
            Assert.Equal("127.0.0.1", Text(form, "lblDomainController"));
            Assert.Equal("Enable", Text(form, "llblStart"));
        }

        private static void Wizard(Form form, string dir)
        {
            string service = Path.Combine(dir, "Service");
            bool registered = RegUtils.GetRegisteredDetails(SSCommanVariables.ApplicationName, RegUtils.RegisterPath.CurrentUser).Count > 0;
            try
            {
                // 1. the service: an empty port is refused, a free one installs and starts it
                SetText(form, "tbServiceport", "");
                Click(form, "btnNext");
                Thread.Sleep(500);
                Assert.False(File.Exists(Path.Combine(service, "ServiceSetting.xml")));
                int port = IISUtil.GetUnusedSitePort(18800);
                SetText(form, "tbServiceport", port.ToString());
                Click(form, "btnNext");
                Page(form, "rbtnScopeConfig");
                Assert.Equal(port, ServiceSetting.Load(Path.Combine(service, "ServiceSetting.xml")).TcpPort);
                Assert.Equal(port, ServiceSetting.Load(Path.Combine(dir, "Bin", "ServiceSetting.xml")).TcpPort);
                Assert.Equal("Helpdesk", XElement.Load(Path.Combine(service, "InstallMode.xml")).Element("mode").Value);
                Assert.Equal(ServiceState.Run, FormInstallerApplication.Regutils.InstallationCheck("SelfServiceManager"));
                Assert.Equal(service, RegUtils.GetRegisteredDetails(SSCommanVariables.ApplicationName, RegUtils.RegisterPath.CurrentUser)[RegUtils._dir]);

                // 2. the scope: a wrong password is refused, the right one saves it with the defaults of its folder
                SetText(form, "tbDomain", "ssp.test");
                SetText(form, "tbDomainControllers", "127.0.0.1");
                SetText(form, "tbUser", @"SSP\Administrator");
                SetText(form, "tbPassword", "wrong");
                Click(form, "btnNext");
                Thread.Sleep(2000);
                Assert.True(On(form, () => ((RadioButton)C(form, "rbtnScopeConfig")).Checked));
                Assert.False(File.Exists(Path.Combine(service, "Config", "Domains.xml")));
                SetText(form, "tbPassword", "Passw0rd!x");
                Click(form, "btnNext");
                Page(form, "rbtnDatabase");
                DomainSettings domains = DomainSettings.ConvertStringToInstance(XElement.Load(Path.Combine(service, "Config", "Domains.xml")).ToString());
                Assert.Equal(SambaDC.Scope, domains.Scopes.Single().Scope, true);
                Assert.True(Directory.Exists(Path.Combine(service, "Config", domains.Scopes.Single().Scope)));

                // 3. the database: the file edition, saved where the service reads it
                Click(form, "btnNext");
                Page(form, "rbtnWebConfig");
                Assert.Equal("FileSystem", XElement.Load(Path.Combine(service, "Config", "Settings.xml")).Element("Edition").Value);
                Assert.False(Directory.Exists(Path.Combine(dir, "Config")), "the installer's own folder got the storage");

                // 4. the web site: a used port is reported (the service's own: it listens on the port the installer wrote),
                // a free one creates the site in the IIS replacement
                SetText(form, "tbWebPort", port.ToString());
                Click(form, "btnAvailability");
                Until(() => Text(form, "lblPortAvailability").Contains((port + 1).ToString()), "the port suggestion");
                int webPort = IISUtil.GetUnusedSitePort(port + 1);
                SetText(form, "tbWebPort", webPort.ToString());
                Click(form, "btnNext");
                string answer = null;
                try { answer = Answer(form, DialogResult.OK); }
                catch (TimeoutException) { throw new TimeoutException("no message; the wizard says: " + Text(form, "lblMaiInfo")); }
                Assert.Contains("portal is created", answer);
                Until(() => File.Exists(Path.Combine(dir, "Web", "WebServiceSettings.xml")), "the web settings");
                Assert.Equal(webPort, WebServiceSettings.Load(Path.Combine(dir, "Web", "WebServiceSettings.xml")).WebServicePort);
                Assert.True(IISUtil.GetSiteId("SelfService", out string name) > 0);
                Assert.True(File.Exists(Path.Combine(dir, "Web", "ServiceSetting.xml")));
            }
            finally
            {
                if (!registered)
                {
                    RegUtils.DeleteRegisteredDetails(SSCommanVariables.ApplicationName, "Standard");
                    RegUtils.DeleteRegisteredDetails(SSCommanVariables.ApplicationName, "ServerWeb");
                }
            }
        }

        // ---- helpers ----

        /// <summary>Waits until the wizard shows the page of the given header button; else fails with the wizard's message.</summary>
        private static void Page(Form form, string header)
        {
            try { Until(() => On(form, () => ((RadioButton)C(form, header)).Checked), header, 60); }
            catch (TimeoutException) { throw new TimeoutException("waited for " + header + "; the wizard says: " + Text(form, "lblMaiInfo") + " " + Text(form, "lblIISstatus")); }
        }

        private static Form[] OpenForms()
        {
            try { return Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return new Form[0]; }
        }

        private static T On<T>(Control control, Func<T> func) => (T)control.Invoke(func);

        private static Control C(Control parent, string name) => parent.Controls.Find(name, true).First();

        private static string Text(Control parent, string name) => On(parent, () => C(parent, name).Text);

        private static void SetText(Control parent, string name, string text) => parent.Invoke(new Action(() => C(parent, name).Text = text));

        private static void Click(Control parent, string name) => parent.BeginInvoke(new Action(() => ((Button)C(parent, name)).PerformClick()));

        private static void Until(Func<bool> condition, string what, int seconds = 40)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("waited for: " + what);
                Thread.Sleep(100);
            }
        }

        /// <summary>Answers the next message box with the given result and returns its text.</summary>
        private static string Answer(Form form, DialogResult result)
        {
            Form box = null;
            Until(() => (box = On(form, () => OpenForms().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox")))) != null, "a message box", 60);
            string text = On(box, () => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
            box.BeginInvoke(new Action(() => box.DialogResult = result));
            return text;
        }
    }
}
