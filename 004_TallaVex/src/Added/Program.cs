// The installer's start, as 002's Program.Main, and the
// FormInstallerApplication.Regutils holder that FormServiceConfig.ServiceControl.cs calls to register and query the service.
using System;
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
    /// Registers and queries the product's Windows service through WinServiceInstallUtil (the Service Control Manager,
    /// or mono-service where there is none).
    /// </summary>
    internal sealed class ServiceRegistrar
    {
        /// <summary>Installs the service exe under the service name and starts it.</summary>
        public void RegisterArmApplication(string displayName, string group, string exePath, string user, string password)
        {
            WinServiceInstallUtil.InstallAndStart(GlobalDefinations.service, displayName, exePath, user, password);
        }

        /// <summary>The state of the named service.</summary>
        public ServiceState InstallationCheck(string serviceName)
        {
            return WinServiceInstallUtil.GetServiceStatus(serviceName);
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
