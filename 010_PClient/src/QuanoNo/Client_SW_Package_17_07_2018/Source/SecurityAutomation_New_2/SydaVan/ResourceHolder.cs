using System.Collections.Generic;

namespace ResourceHolder
{
    /// <summary>
    /// String table of ClientInstUtil, lost from the first commit (the calls ResourceHolder.Messages.GetString(id) stay).
    /// Each literal is inferred from its use; the id spacing gives its length (next id = id + 4 + 2 * length), which the
    /// WMI queries, registry paths, share formats and MSI names below meet.
    /// </summary>
    internal static class Messages
    {
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            // CheckGinaStatus: client file on the admin share of the target machine
            { 16576, "Not Installed" },
            { 16606, @"System32\{0}" },
            { 16634, "GardaLinSSLogonProvider.dll" },
            { 16694, ":" },
            { 16700, "$" },
            { 16706, @"\\{0}\{1}" },
            { 16728, "Installed" },
            { 16750, @"System32\GardaLinGina.inf" },
            { 16804, ":" },
            { 16810, "$" },
            { 16816, @"\\{0}\{1}" },
            { 16838, "?" },
            { 16844, "Success" },
            // GinaInstallation
            { 16862, "{0} unsuccessful" },
            { 16898, "Uninstalled" },
            { 16924, "Installed" },
            { 16946, "?" },
            { 16952, "{0}?gina=true" },
            { 16982, "SELECT * FROM Win32_OperatingSystem" },
            { 17056, "Caption" },
            { 17074, "Win32_Processor.DeviceID='CPU0'" },
            { 17140, "Architecture" },
            { 17168, " XP" },
            { 17178, "Gina" },
            { 17190, "Win" },
            { 17200, "Cred" },
            { 17212, "32bit" },
            { 17226, "64bit" },
            { 17240, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion" },
            { 17332, "CurrentVersion" },
            { 17364, "5.1" },
            { 17374, "Gina" },
            { 17386, "Cred" },
            { 17398, @"SYSTEM\CurrentControlSet\Control\Session Manager\Environment" },
            { 17522, "PROCESSOR_ARCHITECTURE" },
            { 17570, "64" },
            { 17578, "64bit" },
            { 17592, "32bit" },
            { 17606, "Gina" },
            { 17618, "Cred" },
            { 17630, "32bit" },
            { 17644, "GardaLinLogonClientXP.msi" },
            { 17698, "32bit" },
            { 17712, "GardaLin SelfService Password Logon Client" },
            { 17800, @"System32\GardaLinGina.inf" },
            { 17854, ":" },
            { 17860, "$" },
            { 17866, @"\\{0}\{1}" },
            // GetConnection, WindowsDirectory
            { 17888, @"\root\CIMV2" },
            { 17914, @"\root\CIMV2" },
            { 17940, @"\\{0}\root\CIMV2" },
            { 17976, "SELECT WindowsDirectory FROM Win32_OperatingSystem" },
            { 18080, "WindowsDirectory" },
            // InstallorUninstall
            { 18116, "msiexec.exe" },
            { 18142, "i" },
            { 18148, "uninstall" },
            { 18170, "/{0} \"{1}\"" },
            { 18190, "{0} successfully" },
            { 18226, "Uninstalled" },
            { 18252, "Installed" },
            // logon provider packages (also used by the installer and the service)
            { 18274, "GardaLinSSLogonProviderx86.msi" },
            { 18338, "GardaLinSSLogonProviderx64.msi" },
        };

        internal static string GetString(int id)
        {
            string value;
            return strings.TryGetValue(id, out value) ? value : string.Empty;
        }
    }
}
