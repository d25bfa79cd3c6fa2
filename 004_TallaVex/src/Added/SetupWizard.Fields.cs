// SetupWizard's field block (missing from the first commit: SetupWizard.Designer.cs builds the controls but
// declares none of them), the component names its constructor sets, and what its five pieces call under names that
// exist nowhere else: the installed-state lookups (all ProgramInfo.GetProductInfo, the Uninstall registry), the
// configurator start, the OS check, the message box, and the types of the update check (bgwUpdateChecker_DoWork).
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using GeneralLib.Install;

namespace Setup
{
    public partial class SetupWizard
    {
        private TableLayoutPanel tlpSetup;
        private Panel panel1, panel2, panel3, panel4, pnlService, pnlAdminConsole;
        private PictureBox pbLogo;
        private Label label1, label2, label3, label4, label5, label6, label7, label8, label9, label10, label11, label12, label13, label14, label15;
        private Label lblService, lblSvcCompStatus, lblSvcInstalledVer, lblSvcRecentVer;
        private Label lblAdminConsole, lblAdminStatus, lblAdminInstVer, lblAdminRecentVer;
        private Label lblHDStatus, lblHDInstVer, lblHDRecentVer;
        private Label lblUserStatus, lblUserInstVer, lblUserRecentVer;
        private Label lblGinaStatus, lblGinaInstVer, lblGinaRecentVer;
        private LinkLabel llbleSvcInst, llblSvcRepair, llblSvcUninst, llblLaunchService;
        private LinkLabel llblAdminInst, llblAdminRepair, llblAdminUninst, llblLaunchAdmin;
        private LinkLabel llblHDInst, llblHDRepair, llblHDUninst, llblLaunchHD;
        private LinkLabel llblUserInst, llblUserRepair, llblUserUninst, llblUserwindow, llblOpenWeb;
        private LinkLabel llblGinaInst, llblGinaRepair, llblGinaUninst, llblLaunchGina, lbkDownload32, lbkDownload64;
        private LinkLabel llblLiveDemo, llblVideoLink;
        /// <summary>Not on this screen (RefreshServiceLinks shows it only where it exists).</summary>
        private LinkLabel llblUpgradeService;
        private BackgroundWorker bgwLoad, bgwUpdateChecker;

        // product names (as the Uninstall registry lists them) and setup files of the components, set by the constructor
        private string GinaClientName, ServiceComponentName, UserComponentName, HelpDeskName, AdminConsoleName;
        private string ServiceComponentSetUp, UserComponentSetUp, HelpDeskSetUp, AdminConsoleSetUp, PreLogonClient32Setup, PreLogonClient64Setup;

        private static ProgramInfo GetProgramInfo(string productName)
        {
            return ProgramInfo.GetProductInfo(productName);
        }

        private static object GetContent(string productName)
        {
            return ProgramInfo.GetProductInfo(productName);
        }

        /// <summary>Starts the component's program from its install folder.</summary>
        private static void SetContent(string productName, string installationPath)
        {
            LaunchApplication(productName, installationPath);
        }

        /// <summary>Windows Server 2008 or later (NT 6): the pre-logon client package for it.</summary>
        private static bool IsWinSrv2008()
        {
            return Environment.OSVersion.Version.Major >= 6;
        }

        private static class Install
        {
            public static ProgramInfo RetrieveSoftwareInfo(string productName)
            {
                return ProgramInfo.GetProductInfo(productName);
            }
        }

        private static class ControlsExtraInfo
        {
            public static ProgramInfo GetProduct(string productName)
            {
                return ProgramInfo.GetProductInfo(productName);
            }
        }

        private static class UltraMessageBoxManager
        {
            public static DialogResult MessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None)
            {
                return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
            }
        }

        // ---- the update check: compares the versions the maker's Policies.xml lists with the installed ones ----

        internal static class ApplicationPolicy
        {
            /// <summary>Whether the wizard asks the maker's site for newer components once it has loaded (on by default).</summary>
            internal static bool CheckForUpdates = true;
        }

        private static class SelfServicePolicy
        {
            /// <summary>The host of a remote admin service this machine's components use; empty: the service is installed here.</summary>
            public static string AdminServiceHost = string.Empty;
        }

        /// <summary>The installed version of one product (0.0 when it is not installed).</summary>
        private sealed class ProgramVersionInfo
        {
            private readonly string productName;

            public ProgramVersionInfo(string productName)
            {
                this.productName = productName;
            }

            public Version VersionNumber
            {
                get
                {
                    Version version;
                    return Version.TryParse(ProgramInfo.GetProductInfo(productName).version, out version) ? version : new Version(0, 0);
                }
            }
        }

        private static class ServiceComponent
        {
            public static readonly ProgramVersionInfo ProgramVersionInfo = new ProgramVersionInfo("GardaLinPMService");
        }

        private static class UserComponent
        {
            public static readonly ProgramVersionInfo UserComponentProcessInfo = new ProgramVersionInfo("GardaLinPMSS");
        }

        private static class HelpDesk
        {
            public static readonly ProgramVersionInfo HelpDeskProcessInfo = new ProgramVersionInfo("IIS site and GardaLinPMAdminPortal application");
        }

        private static class ReferenceData
        {
            public static readonly ProgramVersionInfo HelpDeskInfo = new ProgramVersionInfo("GardaLinPMSSAdmin");
        }

        private static class NetFxInstall
        {
            public static readonly ProgramVersionInfo ProgramVersionInfo = new ProgramVersionInfo("Microsoft .NET Framework 4.8");
        }

        private static class GinaSystemUtil
        {
            public static Version PreLogonVersion
            {
                get { return new ProgramVersionInfo("PasswordGinaManager").VersionNumber; }
            }
        }

        private static class Policies
        {
            /// <summary>Whether the file exists and its SHA-512 is one of the published hashes (hex).</summary>
            public static bool CheckFileHash(string[] sha512Hashes, string filePath)
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }
                using (SHA512 sha = SHA512.Create())
                using (FileStream file = File.OpenRead(filePath))
                {
                    string hash = BitConverter.ToString(sha.ComputeHash(file)).Replace("-", string.Empty);
                    return sha512Hashes.Any(h => string.Equals(h.Trim(), hash, StringComparison.OrdinalIgnoreCase));
                }
            }
        }
    }
}
