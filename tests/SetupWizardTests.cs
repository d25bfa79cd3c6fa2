using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Setup;
using Xunit;

namespace Tests
{
    // The installer's two component screens (004), which nothing in this version starts: each is constructed and shown
    // under X in an AppDomain of its own (Mono keeps one WinForms state per domain), with one product entered in the
    // Uninstall registry (what an MSI install leaves), and its load job reads every component's installed state there;
    // FormInstasller's Configure of the service then starts the configurator from the install folder entered there.
    public class SetupWizardTests
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{5D1E0C6B-0000-4000-8000-SSPTEST00004}";

        [Fact]
        public void SetupWizard_ShowsEachComponentsInstalledStateFromTheUninstallRegistry()
        {
            ServiceFixture.RunInOwnDomain("SetupWizard", RunInThisDomain);
        }

        [Fact]
        public void FormInstasller_EnablesTheButtonsOfEachComponentByItsInstalledState()
        {
            ServiceFixture.RunInOwnDomain("FormInstasller", RunInThisDomain);
        }

        private static void RunInThisDomain()
        {
            bool wizard = (string)AppDomain.CurrentDomain.GetData("scenario") == "SetupWizard";
            string failure = "";
            // the service's install folder, with a configurator that leaves a mark when started
            string configurator = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ssp-setup-" + Guid.NewGuid().ToString("N"));
            string serviceManager = System.IO.Path.Combine(configurator, "ServiceController.exe");
            System.IO.Directory.CreateDirectory(configurator);
            System.IO.File.WriteAllText(serviceManager, "#!/bin/sh\ntouch \"$0.started\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + serviceManager).WaitForExit();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                key.SetValue("DisplayName", wizard ? "GardaLinPMSSAdmin" : "ADSysNetPMService");
                key.SetValue("DisplayVersion", "3.0.1");
                if (!wizard)
                    key.SetValue("InstallLocation", configurator);
            }
            SetupWizard.ApplicationPolicy.CheckForUpdates = false; // no request to the maker's site from a test
            Form form = null;
            var shown = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                try
                {
                    form = wizard ? (Form)new SetupWizard() : new FormInstasller();
                    form.Shown += (o, a) => shown.Set();
                    Application.Run(form);
                }
                catch (Exception ex) { failure = ex.ToString(); shown.Set(); }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                Assert.True(shown.WaitOne(TimeSpan.FromSeconds(60)), "the screen is shown");
                Assert.Equal("", failure);
                if (wizard)
                {
                    Until(() => Text(form, "lblAdminStatus") == "Installed", "the admin console is shown installed");
                    Assert.Equal("v3.0.1", Text(form, "lblAdminInstVer"));
                    Assert.False(Enabled(form, "llblAdminInst"));
                    Assert.True(Enabled(form, "llblAdminUninst"));
                    Assert.Equal(typeof(SetupWizard).Assembly.GetName().Version.ToString(), Text(form, "lblSvcRecentVer"));
                    Assert.False(Enabled(form, "llblSvcUninst") || Enabled(form, "llblSvcRepair") || Enabled(form, "llblLaunchService"));
                    Assert.False(Enabled(form, "llblGinaUninst") || Enabled(form, "llblLaunchGina"));
                }
                else
                {
                    Until(() => Text(form, "lblSvcInstalledVer") == "Installed Version 3.0.1", "the service is shown installed");
                    Assert.False(Enabled(form, "btnSvcInst"));
                    Assert.True(Enabled(form, "btnSvcUninst"));
                    Assert.False(Enabled(form, "btnWebUninst") || Enabled(form, "btnWebConfig") || Enabled(form, "llblOpenWeb"));
                    Assert.True(Enabled(form, "btnWebInst"));
                    Assert.False(Enabled(form, "btnGinaUninst") || Enabled(form, "btnLaunchGina"));
                    // Configure of the service starts its configurator, the service manager
                    form.BeginInvoke(new Action(((Button)Field(form, "btnLaunchService")).PerformClick));
                    Until(() => System.IO.File.Exists(serviceManager + ".started"), "the service manager is started");
                }
            }
            catch (Exception ex)
            {
                failure += ex.ToString();
            }
            finally
            {
                if (form != null && form.IsHandleCreated)
                    form.BeginInvoke(new Action(form.Close));
                ui.Join(TimeSpan.FromSeconds(20));
                Registry.LocalMachine.DeleteSubKeyTree(UninstallKey, false);
                System.IO.Directory.Delete(configurator, true);
            }
            AppDomain.CurrentDomain.SetData("failure", failure);
        }

        private static Control Field(Form form, string name)
        {
            return (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string Text(Form form, string name) => (string)form.Invoke(new Func<string>(() => Field(form, name).Text));

        private static bool Enabled(Form form, string name) => (bool)form.Invoke(new Func<bool>(() => Field(form, name).Enabled));

        private static void Until(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(40);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting until " + what);
                Thread.Sleep(200);
            }
        }
    }
}
