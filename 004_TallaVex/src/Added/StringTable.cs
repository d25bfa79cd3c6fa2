// StringTable.StringTable: the obfuscator's lost string table of the installer (FormServiceConfig.WebAndDatabase.cs, .IisWebsite.cs,
// FormServiceConfig.IisRoleInstall.cs, SetupWizard). Written for the build: each id returns the literal it stands
// for, inferred from its use (the ids are offsets in the lost blob, 2 * length + 4 apart; most FormServiceConfig texts
// below fit that).
// File and folder names are the ones the other parts read (ServiceSetting.xml, Config/Settings.xml,
// WebServiceSettings.xml, the RegUtils value names).
using System.Collections.Generic;
using GeneralLib;
using GeneralLib.RegUtil;
using SelfServiceComman;

namespace StringTable
{
    internal static class StringTable
    {
        private const string ExitSetup = "Do you want to exit the setup?";
        private const string WebSettingsFile = "WebServiceSettings.xml";
        private const string Warning = "Warning....!", Error = "Error....!", Installed = "Installed", Uninstalled = "Uninstalled";
        private const string MsiFilter = "Windows Installer package (*.msi)|*.msi";
        private static readonly string ServiceSettingsFile = SSCommanVariables.ServiceSettingsName.TrimStart('/', '\\');
        private static readonly string InstallModeFile = SSCommanVariables.InstallationModeXMLName.TrimStart('/', '\\');

        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            // FormServiceConfig.WebAndDatabase.cs
            { 22604, "AdminConsole.exe" }, { 22660, "HelpDeskClient.exe" }, { 22710, "UserClient.exe" },
            { 22764, ExitSetup }, { 22828, InstallModeFile },
            { 22870, "SqlCompact" }, { 22894, "MSSQLSERVER" }, { 22920, "MSSQL$SQLEXPRESS" },
            { 22956, ServiceSettingsFile }, { 22998, GeneralVariables.ConfigDirName }, { 23030, SSCommanVariables.DBSettings },
            { 23074, "Database created successfully" },
            { 23136, "The SQL Server service of the chosen edition is not running. Start it and try again." },
            { 23330, ServiceSettingsFile }, { 23372, WebSettingsFile }, { 23420, WebSettingsFile },
            { 23492, "websitename" }, { 23518, "websitename" }, { 23544, "protocol" }, { 23564, "bindingInformation" },
            { 23604, "*" }, { 23610, "localhost:" }, { 23634, "The web site of the portal is not configured yet." },
            { 23712, ExitSetup }, { 23776, InstallModeFile },
            { 23818, "SELECT * FROM Win32_Process WHERE ProcessId = " }, { 23916, "" }, { 23922, "GetOwner" },
            { 23942, "NO OWNER" },
            // FormServiceConfig.IisWebsite.cs
            { 25416, WebSettingsFile }, { 25464, WebSettingsFile }, { 25512, "Web site created successfully" },
            { 25574, "Close" }, { 25588, "Close" },
            { 25602, RegUtils._Date }, { 25614, RegUtils._Version }, { 25632, RegUtils._dir },
            { 25644, ServiceSettingsFile }, { 25686, ServiceSettingsFile },
            { 25728, "The Self Service web portal is created." }, { 25790, "Required" },
            // SetupWizard (SetupWizard.LaunchAndStatus.cs): uninstall questions and states, LaunchApplication's products and their
            // programs (the service manager and consoles this tree builds), the pre-logon client download, the user
            // portal's port (WebServiceSettings' port element)
            { 42662, "This action will uninstall the GardaLinPM pre-logon client. Do you want continue?" }, { 42820, Warning },
            { 42852, Uninstalled }, { 42928, "" },
            { 42972, "This action will delete GardaLinPM helpdesk component folder as well. Do you want continue?" }, { 43130, Warning },
            { 43162, Uninstalled }, { 43238, "" },
            { 43282, "GardaLinPMService" }, { 43372, "GardaLinPMSS" }, { 43460, "IIS site and GardaLinPMAdminPortal application" },
            { 43542, "GardaLinPMSSAdmin" }, { 43622, "PasswordGinaManager" },
            { 43710, "ServiceController.exe" }, { 43770, "UserClient.exe" }, { 43820, "HelpDeskClient.exe" },
            { 43876, "AdminConsole.exe" }, { 43928, "PasswordGinaManager.exe" },
            { 44002, MsiFilter }, { 44048, "msi" }, { 44058, "Save the 32-bit pre-logon client setup" }, { 44180, Error },
            { 44258, "Save the 64-bit pre-logon client setup" }, { 44380, "msi" }, { 44390, Error },
            { 44468, WebSettingsFile }, { 44516, "port" }, { 44528, "port" }, { 44540, "http://localhost:" },
            { 44604, "http://projects.gardalin.com/password-manager/live-demo" },
            { 44718, "http://projects.gardalin.com/password-manager/video-guides" },
            { 44836, Uninstalled }, { 44912, "" },
            // SetupWizard (SetupWizard.ComponentStates.cs, UpdateComponentStates): the setup's own version, installed version, state
            { 45944, "{0}" },
            { 45988, "v" }, { 46032, Installed }, { 46072, "v" }, { 46116, Installed }, { 46156, "v" }, { 46200, Installed },
            { 46240, "v" }, { 46284, Installed }, { 46324, "v" }, { 46368, Installed },
            // FormServiceConfig.IisRoleInstall.cs (the IIS role install of Windows)
            { 46408, "cmd.exe" },
            { 46426, "/c start /w pkgmgr /iu:IIS-WebServerRole;IIS-WebServer;IIS-CommonHttpFeatures;IIS-StaticContent;IIS-DefaultDocument;IIS-HttpErrors;IIS-ApplicationDevelopment;IIS-ASPNET;IIS-NetFxExtensibility;IIS-ISAPIExtensions;IIS-ISAPIFilter;IIS-HealthAndDiagnostics;IIS-HttpLogging;IIS-RequestMonitor;IIS-Security;IIS-RequestFiltering;IIS-Performance;IIS-HttpCompressionStatic;IIS-WebServerManagementTools;IIS-ManagementConsole;IIS-IIS6ManagementCompatibility;IIS-Metabase;WAS-WindowsActivationService;WAS-ProcessModel;WAS-NetFxEnvironment;WAS-ConfigurationAPI" },
            { 48178, "Installing IIS. Please wait..." }, { 48260, "IIS is installed." },
        };

        internal static string GetString(int id)
        {
            return strings[id];
        }

        /// <summary>The obfuscator's boolean constants (188: the IIS install runs).</summary>
        internal static bool GetBoolean(int id)
        {
            return id == 188;
        }
    }
}
