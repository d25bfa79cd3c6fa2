using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GeneralLib.Install;
using GeneralLib.WebServerUtil;
using ISSManager;
using Microsoft.Win32;
using SelfServiceComman;
using Xunit;

namespace Tests
{
    // The uninstaller (007): started through its own Main with the relaunch argument, run under X, on an installation.
    public class MainUinstallTests
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{5D1E0C6B-0000-4000-8000-SSPTEST00007}";

        // Runs Main("/uninstall") in an AppDomain of its own (Mono keeps one WinForms state per domain, and a UI thread
        // that has ended leaves it unusable for the next) and presses the named button once the uninstaller's form is up,
        // answering its message boxes with the given result. Returns when Main returns or its form is disposed (Mono: the
        // Application.Exit that ends the uninstall runs inside the progress dialog's loop, which takes the quit message,
        // so the outer loop of Main waits on with no form left).
        private static void RunMain(string button, DialogResult answer)
        {
            AppDomain domain = AppDomain.CreateDomain(button, null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("button", button);
            domain.SetData("answer", answer);
            domain.DoCallBack(RunMainInThisDomain);
            Assert.Equal("", (string)domain.GetData("failure"));
        }

        private static void RunMainInThisDomain()
        {
            string button = (string)AppDomain.CurrentDomain.GetData("button");
            var answer = (DialogResult)AppDomain.CurrentDomain.GetData("answer");
            string failure = "";
            var ended = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                bool done = false;
                EventHandler idle = (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "MainUinstall.Form1");
                    if (done || form == null || !form.Visible) return;
                    done = true;
                    form.Disposed += (o, a) => ended.Set();
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (o, a) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                            box.BeginInvoke(new Action(() => box.DialogResult = answer));
                    };
                    timer.Start();
                    if (!form.Text.StartsWith("Uninstall - Version") || !form.Controls.Find("lblInfo", true).Single().Text.Contains("Continue"))
                        failure = "not the uninstaller's form: " + form.Text;
                    form.BeginInvoke(new Action(() => ((Button)form.Controls.Find(button, true).Single()).PerformClick()));
                };
                Application.Idle += idle;
                try { typeof(MainUinstall.Form1).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "/uninstall" } }); }
                catch (Exception ex) { failure = ex.ToString(); }
                finally { ended.Set(); }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!ended.WaitOne(TimeSpan.FromSeconds(60)))
                failure = "the uninstaller did not end";
            AppDomain.CurrentDomain.SetData("failure", failure);
        }

        // The installation as the installer (004) lays it out: the service in Service/ (its files, ServiceSetting.xml with its
        // port, registered and started as the installer does, through WinServiceInstallUtil: mono-service here), the web
        // site and pool in the IIS replacement with Web/WebServiceSettings.xml, and the product's Uninstall entry (on
        // Windows the MSI writes it; here the README's registration step) pointing at the install folder.
        private static string LayOutInstallation(string store, out int port)
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-install-" + Guid.NewGuid())).FullName;
            string service = Directory.CreateDirectory(Path.Combine(root, "Service", "Config")).Parent.FullName;
            foreach (string dir in new[] { "Web", "GinaClient", "xml" })
                Directory.CreateDirectory(Path.Combine(root, dir));
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(baseDir).Where(f => f.EndsWith(".dll") || f.Contains("CalneVan.exe")))
                File.Copy(file, Path.Combine(service, Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(Path.Combine(baseDir, "Config"), "*.xml"))
                File.Copy(file, Path.Combine(service, "Config", Path.GetFileName(file)));
            port = IISUtil.GetUnusedSitePort(18900);
            new ServiceSetting { TcpPort = port, Host = "localhost" }.Save(Path.Combine(service, "ServiceSetting.xml"));
            WinServiceInstallUtil.InstallAndStart(SSCommanVariables.ServiceName, SSCommanVariables.DisplayName, Path.Combine(service, "CalneVan.exe"), null, null);
            Assert.True(Answers(port, true), "the installed service answers");
            new WebServiceSettings { WebServicePort = 8089, WebsiteName = "SSPUninstallSite", ApplicationPool = "SSPUninstallPool" }
                .Save(Path.Combine(root, "Web", "WebServiceSettings.xml"));
            Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG", store);
            Assert.True(IISUtil.CheckAppPool("SSPUninstallPool", IISAppPoolVersion.V4, 10, out string message), message);
            IISUtil.CreateWebSite("SSPUninstallSite", 8089, Path.Combine(root, "Web"), "SSPUninstallPool", 10, out int siteId, out message);
            using (RegistryKey product = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                product.SetValue("DisplayName", "GinaSetup.sin");
                product.SetValue("InstallLocation", root);
            }
            return root;
        }

        /// <summary>Whether the service answers its client on the port, waiting up to 20 s for the expected answer.</summary>
        private static bool Answers(int port, bool expected)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); ; Thread.Sleep(500))
            {
                bool answers;
                using (var client = new ServiceClient("localhost", port.ToString()))
                {
                    client.GetCommonClient(out string message);
                    answers = client.IsServiceRunning;
                }
                if (answers == expected || DateTime.Now > end) return answers;
            }
        }

        private static void CleanUp(string root, string store)
        {
            ServiceFixture.UninstallService();
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey, false);
            Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_CONFIG", null);
            File.Delete(store);
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        [Fact]
        public void Continue_RemovesTheSiteThePoolTheServiceAndTheFolders()
        {
            string store = Path.Combine(Path.GetTempPath(), "mwa-" + Guid.NewGuid() + ".config");
            string root = LayOutInstallation(store, out int port);
            try
            {
                RunMain("BtnContinue", DialogResult.OK);

                Assert.Equal(-1, IISUtil.GetSiteId("SSPUninstallSite", out string message));
                Assert.False(IISUtil.RemoveApplicationPool("SSPUninstallPool", out message));
                Assert.False(Answers(port, false), "the service still answers");
                Assert.Equal(ServiceState.NotFound, WinServiceInstallUtil.GetServiceStatus(SSCommanVariables.ServiceName));
                foreach (string dir in new[] { "Web", "Service", "GinaClient", "xml" })
                    Assert.False(Directory.Exists(Path.Combine(root, dir)), dir);
            }
            finally
            {
                CleanUp(root, store);
            }
        }

        [Fact]
        public void Cancel_LeavesEverythingInPlace()
        {
            string store = Path.Combine(Path.GetTempPath(), "mwa-" + Guid.NewGuid() + ".config");
            string root = LayOutInstallation(store, out int port);
            try
            {
                RunMain("button1", DialogResult.Yes);

                Assert.Equal(1, IISUtil.GetSiteId("SSPUninstallSite", out string message));
                Assert.True(Answers(port, true), "the service stopped");
                Assert.True(File.Exists(Path.Combine(root, "Service", "Config", "Settings.xml")));
            }
            finally
            {
                CleanUp(root, store);
            }
        }

        [Fact]
        public void WithoutArgument_CopiesItselfAndItsFilesAndRelaunchesTheCopy()
        {
            string tmp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssp-relocate-" + Guid.NewGuid())).FullName;
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MainUinstall.exe");
            string copy = Path.Combine(tmp, "Temp", Path.GetFileName(exe));
            try
            {
                var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
                start.EnvironmentVariables["TMPDIR"] = tmp;
                using (Process first = Process.Start(start))
                    Assert.True(first.WaitForExit(60000));

                foreach (string file in new[] { "ValriRix.dll", "GeneralLib.dll", "StorageUtil.dll", "SelfServiceComman.dll", "WelleTor.dll", "Microsoft.Web.Administration.dll" })
                    Assert.True(File.Exists(Path.Combine(tmp, "Temp", file)), file);
                Func<string> running = () => Directory.GetDirectories("/proc").Select(d => Path.Combine(d, "cmdline")).Where(File.Exists)
                    .Select(f => { try { return File.ReadAllText(f).Replace('\0', ' '); } catch { return ""; } })
                    .FirstOrDefault(c => c.Contains(copy));
                string relaunched = null;
                for (int i = 0; i < 100 && relaunched == null; i++, Thread.Sleep(100))
                    relaunched = running();
                Assert.NotNull(relaunched);
                Assert.Contains("/uninstall", relaunched);
                // the copy starts: it shows its dialog and waits there (it ended at once when it could not read its resources)
                Thread.Sleep(8000);
                Assert.NotNull(running());
            }
            finally
            {
                foreach (Process p in Process.GetProcesses())
                    try { if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(copy)) p.Kill(); } catch { }
                Directory.Delete(tmp, true);
            }
        }
    }
}
