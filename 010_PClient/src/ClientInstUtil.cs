/*
 * Checks, installs and uninstalls a logon client package on a local or remote Windows machine.
 * CheckGinaStatus and GinaInstallation both find the target's Windows directory through
 * WindowsDirectory over WMI, then reach files there through a path formatted from the machine name
 * and that directory. GinaInstallation picks an MSI from OS and processor details read over WMI,
 * or from the remote registry when WMI leaves either blank. It then runs a remote install, falling
 * back to a local process when the target is this machine. On success it writes a two-line link
 * file that CheckGinaStatus later reads back.
 */
using GeneralLib;
using GeneralLib.Install;
using GeneralLib.WMIUtil;
using Microsoft.Win32;
using SelfServiceComman;
using System;
using System.Text;
using System.IO;
using System.Management;
using System.Diagnostics;

namespace SydaVan
{
    /// <summary>
    /// Utility for Remote Client Status, Installation.
    /// </summary>
    public class ClientInstUtil
    {
        #region Variable
        private const string WmiNamespace = @"\root\CIMV2";
        private const string GardaLinLogonClientXPMsi = "GardaLinLogonClientXP.msi";
        /// <summary>
        /// Package file names are read from the resource table when the class is first used;
        /// GinaInstallation joins them to the MSI folder in its second OS branch.
        /// </summary>
        public static string GardaLinSSLogonProvider32Msi = ResourceHolder.Messages.GetString(18274);
        public static string GardaLinSSLogonProvider64Msi = ResourceHolder.Messages.GetString(18338);
        /// <summary>Product (uninstall entry) of the service, whose install folder holds the logon provider packages (name as the installer's SetupWizard gives it).</summary>
        public static string GardaLinSSRegkeyPath = "GardaLinPMService";
        #endregion
        /// <summary>
        /// Check Client Status.
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        public static GinaManagement CheckGinaStatus(string computerName, ScopeManagement scope, out string message)
        {
            // The result starts with the first resource action text and no version, so each early
            // return below reports that state.
            GinaManagement ginaManagement = new GinaManagement();
            string windowsDir, path, clientPath, line;
            FileVersionInfo fileVersionInfo;
            FileInfo fileInfo;
            int count;

            message = string.Empty;

            ginaManagement.ComputerName = computerName;
            ginaManagement.DomainName = scope.Scope;
            ginaManagement.Action = ResourceHolder.Messages.GetString(16576);

            // If WMI fails, windowsDir is empty and message holds the error text, which the caller
            // receives along with the partial result.
            windowsDir = WindowsDirectory(computerName, scope, out message);

            // The local Windows path has one resource substring replaced and is then formatted
            // together with the computer name. The file is therefore reached through a path that
            // names the target machine, not the local disk.
            path = Path.Combine(windowsDir, string.Format(ResourceHolder.Messages.GetString(16606), ResourceHolder.Messages.GetString(16634)))
                .Replace(ResourceHolder.Messages.GetString(16694), ResourceHolder.Messages.GetString(16700));
            clientPath = string.Format(ResourceHolder.Messages.GetString(16706), computerName, path);

            if (!File.Exists(clientPath))
                return ginaManagement;

            ginaManagement.Action = ResourceHolder.Messages.GetString(16728);

            // Version comes from the client file's ProductVersion and Time from its creation time;
            // both are set before the second file is checked.
            fileVersionInfo = FileVersionInfo.GetVersionInfo(clientPath);
            ginaManagement.Version = fileVersionInfo.ProductVersion;
            fileInfo = new FileInfo(clientPath);

            ginaManagement.Time = fileInfo.CreationTime;
            // Status stays blank when the client file exists but the link file does not, which
            // tells that case apart from a full result.
            ginaManagement.Status = "";

            path = Path.Combine(windowsDir, ResourceHolder.Messages.GetString(16750))
                .Replace(ResourceHolder.Messages.GetString(16804), ResourceHolder.Messages.GetString(16810));
            clientPath = string.Format(ResourceHolder.Messages.GetString(16816), computerName, path);

            if (!File.Exists(clientPath))
                return ginaManagement;

            // This is the file GinaInstallation writes: the first line is the link and the second
            // its text; later lines are counted but ignored.
            using (StreamReader streamReader = new StreamReader(clientPath))
            {
                count = 0;

                while ((line = streamReader.ReadLine()) != null)
                {
                    switch (count)
                    {
                        case 0:
                            // When the first line contains the resource marker, everything from
                            // the first '?' on is dropped, so a matching 'page?x=1' is stored as
                            // 'page'.
                            if (line.Contains(ResourceHolder.Messages.GetString(16838)))
                                line = line.Split(new char[] { '?' })[0];
                            ginaManagement.Link = line;
                            break;
                        case 1:
                            ginaManagement.LinkText = line;
                            break;
                    }

                    count++;
                }
            }

            // Status is set only after the whole file has been read without error.
            ginaManagement.Status = ResourceHolder.Messages.GetString(16844);

            return ginaManagement;
        }

        /// <summary>
        /// Method for Client Installation
        /// </summary>
        /// <param name="computerName"></param>
        /// <param name="clientUrl"></param>
        /// <param name="customText"></param>
        /// <param name="scope">Scope</param>
        /// <param name="msiFolderPath"></param>
        /// <param name="allUsers"></param>
        /// <param name="isInst"></param>
        /// <returns></returns>
        public static bool GinaInstallation(string computerName, string clientUrl, string customText, ScopeManagement scope, string msiFolderPath, bool allUsers, bool isInst, out string message)
        {
            bool status = false;
            string osVersion = string.Empty, windowPath = string.Empty, architecture = string.Empty, path;
            ushort ProcessorArchitecture;
            RemoteMSIInstallationUtil remoteInstallation;

            // message starts as a text chosen by isInst; the calls below overwrite it through
            // their out parameters.
            message = string.Format(ResourceHolder.Messages.GetString(16862), isInst ? ResourceHolder.Messages.GetString(16924) : ResourceHolder.Messages.GetString(16898));

            // A URL that lacks the resource marker is wrapped in a resource format; one that
            // already contains it is kept as is, so it is not wrapped twice.
            if (!clientUrl.Contains(ResourceHolder.Messages.GetString(16946)))
                clientUrl = string.Format(ResourceHolder.Messages.GetString(16952), clientUrl);

            // Any WMI failure is swallowed, leaving osVersion or architecture empty so that the
            // registry fallback below runs.
            try
            {
                MachineConnection conn = GetConnection(computerName, scope, out message);

                ObjectQuery objQuery = new ObjectQuery(ResourceHolder.Messages.GetString(16982));

                // The scope is connected explicitly before the searcher uses it.
                conn.connectionScope.Connect();
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(conn.connectionScope, objQuery);

                foreach (ManagementObject wmi in searcher.Get())
                {
                    // Only the first result is used; the break at the end of the loop body stops
                    // after one object.
                    windowPath = wmi[ResourceHolder.Messages.GetString(17056)].ToString();

                    using (ManagementObject objManagementObject = new ManagementObject(conn.connectionScope, new ManagementPath(ResourceHolder.Messages.GetString(17074)), null))
                    {
                        object value = objManagementObject[ResourceHolder.Messages.GetString(17140)];

                        // The cast needs a boxed ushort; a null or another type throws, and the
                        // outer catch swallows it.
                        ProcessorArchitecture = (ushort)value;

                        // The OS version is classified by which resource substring the WMI path
                        // contains; if neither matches, it stays empty.
                        if (windowPath.Contains(ResourceHolder.Messages.GetString(17168)))
                            osVersion = ResourceHolder.Messages.GetString(17178);
                        else if (windowPath.Contains(ResourceHolder.Messages.GetString(17190)))
                            osVersion = ResourceHolder.Messages.GetString(17200);

                        // Only codes 0 and 9 are mapped; any other code leaves architecture empty
                        // and triggers the registry fallback.
                        if (ProcessorArchitecture == 0)
                            architecture = ResourceHolder.Messages.GetString(17212);
                        else if (ProcessorArchitecture == 9)
                            architecture = ResourceHolder.Messages.GetString(17226);
                    }

                    break;
                }
            }
            catch (Exception)
            {
            }

            // If either value is missing, both are read again from the remote registry,
            // overwriting anything WMI found.
            if (string.IsNullOrEmpty(osVersion) || string.IsNullOrEmpty(architecture))
            {
                try
                {
                    // Remote registry access uses the process's own credentials, not the scope's.
                    // A missing key or value throws when dereferenced, the catch swallows it, and
                    // values already set in this block stay.
                    RegistryKey localMachine = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, computerName, RegistryView.Default);

                    RegistryKey key = localMachine.OpenSubKey(ResourceHolder.Messages.GetString(17240), false);

                    // Unlike the WMI branch, this always sets a value: the lower-cased text either
                    // contains the resource substring or falls to the else text.
                    if (key.GetValue(ResourceHolder.Messages.GetString(17332)).ToString().ToLowerInvariant().Contains(ResourceHolder.Messages.GetString(17364)))
                        osVersion = ResourceHolder.Messages.GetString(17374);
                    else
                        osVersion = ResourceHolder.Messages.GetString(17386);

                    key = localMachine.OpenSubKey(ResourceHolder.Messages.GetString(17398), false);

                    if (key.GetValue(ResourceHolder.Messages.GetString(17522)).ToString().ToLowerInvariant().Contains(ResourceHolder.Messages.GetString(17570)))
                        architecture = ResourceHolder.Messages.GetString(17578);
                    else
                        architecture = ResourceHolder.Messages.GetString(17592);
                }
                catch
                {
                }
            }

            remoteInstallation = new RemoteMSIInstallationUtil();
            path = string.Empty;

            // The MSI is chosen by OS and architecture. A combination with no match leaves path
            // empty, and that empty path is still passed to the copy and install calls.
            if (osVersion == ResourceHolder.Messages.GetString(17606))
            {
                if (architecture.Equals(ResourceHolder.Messages.GetString(17630)))
                    path = Path.Combine(msiFolderPath, ResourceHolder.Messages.GetString(17644));
            }
            else if (osVersion == ResourceHolder.Messages.GetString(17618))
            {
                // In this branch, any architecture other than the first resource value, including
                // an empty one, selects the second package name.
                if (architecture.Equals(ResourceHolder.Messages.GetString(17698)))
                    path = Path.Combine(msiFolderPath, GardaLinSSLogonProvider32Msi);
                else
                    path = Path.Combine(msiFolderPath, GardaLinSSLogonProvider64Msi);
            }

            // Before installing, the package is copied from the executable's folder into
            // msiFolderPath; uninstalling skips the copy.
            if (isInst)
                CopyMsiFiles(msiFolderPath, path);

            // Runs the remote MSI operation with the scope's credentials; its message replaces the
            // starting one.
            status = remoteInstallation.RemoteMSIInstallation_NTLM(computerName, scope, path, allUsers, isInst, out message);

            // If that fails and the target is this machine, a local installer process is run
            // instead, and its message replaces the remote one.
            if (!status && Environment.MachineName.Equals(computerName, StringComparison.OrdinalIgnoreCase))
                status = InstallorUninstall(isInst, path, ResourceHolder.Messages.GetString(17712), out message);

            // The link file is written only after success. CheckGinaStatus reads it back as link
            // and link text, in the order set below.
            if (status)
            {
                string windowsDir, ginaInfPath, clientPath, dirMessage;
                string[] lines = new string[2];

                lines[0] = clientUrl;
                lines[1] = customText;

                windowsDir = WindowsDirectory(computerName, scope, out dirMessage);

                ginaInfPath = Path.Combine(windowsDir, ResourceHolder.Messages.GetString(17800))
                    .Replace(ResourceHolder.Messages.GetString(17854), ResourceHolder.Messages.GetString(17860));
                clientPath = string.Format(ResourceHolder.Messages.GetString(17866), computerName, ginaInfPath);

                // WriteAllLines replaces any earlier file and writes UTF-16; an error here is
                // outside every try block, so it reaches the caller.
                File.WriteAllLines(clientPath, lines, Encoding.Unicode);
            }

            return status;
        }

        /// <summary>
        /// Get the WMI connection of the machine.
        /// </summary>
        public static MachineConnection GetConnection(string machineName, ScopeManagement scopeMgmt, out string message)
        {
            MachineConnection connection;

            // The local machine is connected with no credentials, because WMI refuses explicit
            // credentials on local connections. Remote machines take the user, password and domain
            // from the scope.
            if (Environment.MachineName.Equals(machineName, StringComparison.InvariantCultureIgnoreCase))
                connection = new MachineConnection(ResourceHolder.Messages.GetString(17888), null, null, null, machineName, out message);
            else
                connection = new MachineConnection(ResourceHolder.Messages.GetString(17914), scopeMgmt.Username, scopeMgmt.Password, scopeMgmt.DomainName, machineName, out message);

            return connection;
        }

        /// <summary>
        /// Get the product version of the client package.
        /// </summary>
        public static string GetClientVersion(string msiFolderPath)
        {
            // The path is read as a file's version resource; any failure, such as a missing file,
            // yields an empty string.
            string version;

            try
            {
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(msiFolderPath);
                version = fileVersionInfo.ProductVersion;
            }
            catch
            {
                version = string.Empty;
            }

            return version;
        }

        /// <summary>
        /// Copies the file named like msi from the executable's directory into destination,
        /// overwriting any copy there; a missing source does nothing, and copy errors are
        /// swallowed.
        /// </summary>
        private static void CopyMsiFiles(string destination, string msi)
        {
            try
            {
                if (new FileInfo(Path.Combine(SSCommanVariables.GetExeDirectory, Path.GetFileName(msi))).Exists)
                {
                    string sourcePath = Path.Combine(SSCommanVariables.GetExeDirectory, Path.GetFileName(msi));

                    File.Copy(sourcePath, Path.Combine(destination, Path.GetFileName(msi)), true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get the Windows directory of the machine.
        /// </summary>
        public static string WindowsDirectory(string machineName, ScopeManagement scopeMgmt, out string message)
        {
            string windowsDir = string.Empty;

            message = string.Empty;

            try
            {
                // Credentials are set only for remote machines, for the same reason as in
                // GetConnection.
                ConnectionOptions options = new ConnectionOptions();

                if (!machineName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    options.Username = scopeMgmt.Username;
                    options.Password = scopeMgmt.Password;
                }

                // The scope path comes from a resource format with the machine name; the searcher
                // connects it when Get runs.
                ManagementScope managementScope = new ManagementScope(string.Format(ResourceHolder.Messages.GetString(17940), machineName), options);
                SelectQuery selectQuery = new SelectQuery(ResourceHolder.Messages.GetString(17976));
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(managementScope, selectQuery);

                foreach (ManagementObject wmi in searcher.Get())
                {
                    // Only the first returned object is read; no results give an empty directory
                    // with an empty message.
                    windowsDir = wmi[ResourceHolder.Messages.GetString(18080)].ToString();
                    break;
                }
            }
            catch (Exception ex)
            {
                // Errors come back only through message, and the directory stays empty.
                message = ex.Message;
            }

            return windowsDir;
        }

        /// <summary>
        /// Starts the installer program named in resources and waits for it to exit. It returns
        /// true whenever the process starts and exits, whatever its exit code, and false with the
        /// exception text otherwise.
        /// </summary>
        private static bool InstallorUninstall(bool isInst, string path, string productName, out string message)
        {
            bool status;

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = ResourceHolder.Messages.GetString(18116);

                // The product lookup runs for both actions, but only uninstall uses its ID;
                // install passes the MSI path.
                ProgramInfo programInfo = ProgramInfo.GetProductInfo(productName);

                string package = isInst ? path : programInfo.productID;
                // Quotes are stripped before formatting; a null package is formatted as an empty
                // slot.
                if (package != null)
                    package = package.Replace("\"", string.Empty);
                string action = isInst ? ResourceHolder.Messages.GetString(18142) : ResourceHolder.Messages.GetString(18148);

                process.StartInfo.Arguments = string.Format(ResourceHolder.Messages.GetString(18170), action, package);
                process.Start();
                // WaitForInputIdle throws for a process with no graphical interface, which the
                // catch turns into a false result carrying that message.
                process.WaitForInputIdle();
                process.WaitForExit();
                process.Close();

                // The success text is chosen by isInst.
                message = string.Format(ResourceHolder.Messages.GetString(18190), isInst ? ResourceHolder.Messages.GetString(18252) : ResourceHolder.Messages.GetString(18226));
                status = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Text of a message in the given language (the message itself when the language file has no text for it).
        /// </summary>
        public static string GetLanguageMessage(string message, string language)
        {
            // Falls back to the key itself when the lookup gives null or empty, so an untranslated
            // message is shown as given.
            string value = LanguageSettings.GetLanguageValue(message, language);
            return string.IsNullOrEmpty(value) ? message : value;
        }
    }
}
