using System;
using System.IO;
using System.Management;
using GeneralLib.WMIUtil;

namespace GeneralLib.Install
{
    /// <summary>
    /// Installs or removes an MSI package on a remote computer through WMI's Win32_Product, connecting with the scope's
    /// admin account (NTLM). WMI is Windows-only: under Mono the connection throws and the call answers false with the
    /// error as message.
    /// </summary>
    public class RemoteMSIInstallationUtil
    {
        private const string WmiNamespace = @"\root\CIMV2";

        public bool RemoteMSIInstallation_NTLM(string computerName, ScopeManagement scope, string msiPath, bool allUsers, bool isInst, out string message)
        {
            bool status = false;
            message = string.Empty;
            try
            {
                string domain = scope.DomainName;
                string user = scope.Username;
                int slash = user.IndexOf('\\');
                if (slash >= 0)
                {
                    domain = user.Substring(0, slash);
                    user = user.Substring(slash + 1);
                }

                MachineConnection conn = new MachineConnection(WmiNamespace, user, scope.Password, domain, computerName, out message);
                if (!string.IsNullOrEmpty(message))
                {
                    return false;
                }

                uint result;
                if (isInst)
                {
                    using (ManagementClass product = new ManagementClass(conn.connectionScope, new ManagementPath("Win32_Product"), null))
                    {
                        ManagementBaseObject args = product.GetMethodParameters("Install");
                        args["PackageLocation"] = msiPath;
                        args["Options"] = string.Empty;
                        args["AllUsers"] = allUsers;
                        result = (uint)product.InvokeMethod("Install", args, null)["ReturnValue"];
                    }
                }
                else
                {
                    result = 1605; // ERROR_UNKNOWN_PRODUCT
                    string query = string.Format("SELECT * FROM Win32_Product WHERE PackageName = '{0}'", Path.GetFileName(msiPath).Replace("'", "\\'"));
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(conn.connectionScope, new ObjectQuery(query)))
                    {
                        foreach (ManagementObject installed in searcher.Get())
                        {
                            result = (uint)installed.InvokeMethod("Uninstall", null, null)["ReturnValue"];
                        }
                    }
                }

                status = result == 0 || result == 3010; // 3010: success, restart required
                message = status ? string.Format("{0} {1} on {2}.", Path.GetFileName(msiPath), isInst ? "installed" : "uninstalled", computerName)
                                 : string.Format("Windows Installer returned {0} for {1} on {2}.", result, Path.GetFileName(msiPath), computerName);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return status;
        }
    }
}
