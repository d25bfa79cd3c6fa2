// The installer's start (missing from the first commit; setup.md §0), as 002's Program.Main, and the
// FormInstallerApplication.Regutils holder that FormServiceConfig.2.cs calls to register and query the service.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GeneralLib.Install;
using ValriRix;

[assembly: InternalsVisibleTo("Tests")]

namespace Setup
{
    internal static class FormInstallerApplication
    {
        /// <summary>The service installer the configuration screens use.</summary>
        internal static readonly ServiceRegistrar Regutils = new ServiceRegistrar();

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormBase.FormIco = Setup.Properties.Resources.apm;
            Application.Run(new FormInitialize());
        }
    }

    /// <summary>
    /// Registers and queries the product's Windows service through the Service Control Manager (WinServiceInstallUtil).
    /// Where there is no SCM (Mono on Linux: advapi32 is missing) the service exe is run by mono-service, whose lock
    /// file (next to the exe, named after the service) holds the pid the state is read from: no lock file = not
    /// installed, a live pid = running, else stopped.
    /// </summary>
    internal sealed class ServiceRegistrar
    {
        /// <summary>Installs the service exe under the service name and starts it.</summary>
        public void RegisterArmApplication(string displayName, string group, string exePath, string user, string password)
        {
            try
            {
                WinServiceInstallUtil.InstallAndStart(GlobalDefinations.service, displayName, exePath, user, password);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                if (InstallationCheck(GlobalDefinations.service) == ServiceState.Run)
                {
                    return;
                }
                string dir = Path.GetDirectoryName(exePath);
                ProcessStartInfo info = new ProcessStartInfo("mono-service",
                    string.Format("-l:\"{0}\" -d:\"{1}\" \"{2}\"", GetLockFile(GlobalDefinations.service), dir, exePath));
                info.UseShellExecute = false;
                info.WorkingDirectory = dir;
                using (Process.Start(info)) { }
            }
        }

        /// <summary>The state of the named service.</summary>
        public ServiceState InstallationCheck(string serviceName)
        {
            try
            {
                return WinServiceInstallUtil.GetServiceStatus(serviceName);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                string lockFile = GetLockFile(serviceName);
                if (!File.Exists(lockFile))
                {
                    return ServiceState.NotFound;
                }
                int pid;
                if (int.TryParse(File.ReadAllText(lockFile).Trim(), out pid) && Directory.Exists("/proc/" + pid))
                {
                    return ServiceState.Run;
                }
                return ServiceState.Stop;
            }
        }

        internal static string GetLockFile(string serviceName)
        {
            return Path.Combine(FormDemo.serviceExePath, serviceName + ".lock");
        }
    }

    /// <summary>The service the installer sets up (the one 005 builds: SelfServiceManager in CalneVan.exe).</summary>
    internal static class GlobalDefinations
    {
        public const string service = SelfServiceComman.SSCommanVariables.ServiceName;
        public const string serviceDisplupName = SelfServiceComman.SSCommanVariables.DisplayName;
        public static readonly string servicesettingsfile = SelfServiceComman.SSCommanVariables.ServiceSettingsName.TrimStart('/', '\\');
    }
}
