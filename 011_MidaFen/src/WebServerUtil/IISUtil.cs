/*
 * Creates, inspects and removes IIS web sites, application pools and virtual applications, and
 * checks local TCP ports. The version-aware methods take an IIS version number, which
 * GetVersionOfIIS can supply: at 7 or above they work through Microsoft.Web.Administration's
 * ServerManager, and below 7 through System.DirectoryServices entries whose paths come from the
 * string table. The remove methods for pools and sites try ServerManager first and fall back to
 * deleting a directory entry tree when the name is not found there. Many methods turn exceptions
 * into an out message plus a false, zero or -1 result. The class holds no fields, so each call
 * opens its own manager or entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Web.Administration;
using Microsoft.Win32;

namespace GeneralLib.WebServerUtil
{
    public class IISUtil
    {
        #region Public Function

        /// <summary>
        /// Reads a 32-bit registry value under HKLM, opened read-only. It tries one subkey and
        /// falls back to a second when the first is absent. Returns 0 when neither key opens or the
        /// value is missing. On any exception it returns 0 and puts the error text in message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetVersionOfIIS(out string message)
        {
            var version = 0;
            message = string.Empty;

            try
            {
                var subKey = StringTable.StringTable.GetString(3414);
                RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey, false);

                if (regKey == null)
                    regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringTable.StringTable.GetString(3518), false);

                if (regKey != null)
                    version = (int)(regKey.GetValue(StringTable.StringTable.GetString(3574), 0) ?? 0);
            }
            catch (Exception error)
            {
                message = error.Message;
            }

            return version;
        }

        /// <summary>
        /// Scans every site and returns the one whose numeric Id equals identifier parsed as a
        /// long, or null when none matches. long.Parse runs only inside the loop, so a non-numeric
        /// identifier throws FormatException only once at least one site is examined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Site GetSiteDetail(string identifier)
        {
            Site updatedSite = null;

            using (ServerManager iisManager = new ServerManager())
            {
                foreach (Site site in iisManager.Sites)
                {
                    if (site.Id.Equals(long.Parse(identifier)))
                    {
                        updatedSite = site;
                    }
                }
            }

            return updatedSite;
        }

        /// <summary>
        /// Maps a property value of each child entry of a given schema class to that entry's name
        /// parsed as an int. The class name is compared case-insensitively. Any exception, such as
        /// a duplicate key from Add or a non-numeric entry name, is swallowed and the entries added
        /// so far are returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, int> GetAvailableSites()
        {
            var availableSiteDict = new Dictionary<string, int>();
            try
            {
                using (DirectoryEntry iis = new DirectoryEntry(StringTable.StringTable.GetString(3602)))
                {
                    foreach (DirectoryEntry site in iis.Children)
                    {
                        if (site.SchemaClassName.Equals(StringTable.StringTable.GetString(3648), StringComparison.InvariantCultureIgnoreCase))
                            availableSiteDict.Add(site.Properties[StringTable.StringTable.GetString(3676)][0].ToString(), int.Parse(site.Name));
                    }
                }
            }
            catch (Exception) { }

            return availableSiteDict;
        }

        /// <summary>
        /// Get unused port
        /// </summary>
        /// <param name="defaultPort">{startPort}</param>
        /// <returns>unused port</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetUnusedSitePort(int defaultPort)
        {
            // find unused port
            var isAvailable = false;

            // The listener list is a single snapshot taken before the loop. A port that starts
            // listening during the scan is not seen.
            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            var ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();

            // Steps upward from defaultPort until a port has no active listener. For example, with
            // listeners on 8080 and 8081, a start of 8080 checks 8080, then 8081, and returns
            // 8082.
            while (!isAvailable)
            {
                var isInUse = false;

                foreach (var ep in ipEndPoints)
                {
                    if (ep.Port.Equals(defaultPort))
                    {
                        isInUse = true;
                        break;
                    }
                }

                if (isInUse) defaultPort++;
                else isAvailable = true;
            }

            return defaultPort;
        }

        /// <summary>
        /// Checks whether is port available 
        /// </summary>
        /// <param name="portNum">The port num.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPortAvailable(int portNum)
        {
            var isAvailable = false;

            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            var ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();

            var isInUse = false;
            foreach (var ep in ipEndPoints)
            {
                if (ep.Port.Equals(portNum))
                {
                    isInUse = true;
                    break;
                }
            }

            isAvailable = !isInUse;

            return isAvailable;
        }

        /// <summary>
        /// Makes sure an application pool with the given name exists. On IIS 7 and above it also
        /// overwrites the pool's settings and commits them. Below 7 it only finds or adds the
        /// directory entry and applies no settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckAppPool(string appPoolName, IISAppPoolVersion dotNetVersion, int iisVersion, out string message)
        {
            message = string.Empty;

            if (iisVersion >= 7)
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    try
                    {
                        ApplicationPool applicationPool = null;
                        // The name match is case-insensitive, and the filter is evaluated a second
                        // time to take the first match.
                        if (iisManager.ApplicationPools.Where(x => x.Name.Equals(appPoolName, StringComparison.InvariantCultureIgnoreCase)).Count() > 0)
                            applicationPool = iisManager.ApplicationPools.Where(x => x.Name.Equals(appPoolName, StringComparison.InvariantCultureIgnoreCase)).ToList()[0];
                        else
                            applicationPool = iisManager.ApplicationPools.Add(appPoolName);

                        applicationPool.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
                        // Only IISAppPoolVersion.V4 selects the first runtime string; every other
                        // enum value gets the second.
                        applicationPool.ManagedRuntimeVersion = (dotNetVersion == IISAppPoolVersion.V4) ? StringTable.StringTable.GetString(3862) : StringTable.StringTable.GetString(3850);
                        applicationPool.ManagedPipelineMode = ManagedPipelineMode.Classic;
                        applicationPool.AutoStart = true;
                        applicationPool.Enable32BitAppOnWin64 = true;
                        iisManager.CommitChanges();
                    }
                    catch (Exception ex)
                    {
                        message = ex.Message;
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                try
                {
                    using (DirectoryEntry iis = new DirectoryEntry(StringTable.StringTable.GetString(3706)))
                    {
                        DirectoryEntry newPool;
                        try
                        {
                            // If Find throws, the error text is kept in message and the pool is
                            // added instead. A true result can therefore come with a non-empty
                            // message.
                            newPool = (DirectoryEntry)iis.Children.Find(appPoolName, StringTable.StringTable.GetString(3770));
                        }
                        catch (Exception ex)
                        {
                            message = ex.Message;
                            newPool = (DirectoryEntry)iis.Children.Add(appPoolName, StringTable.StringTable.GetString(3810));
                        }
                        newPool.CommitChanges();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates a site bound to the given port and returns its id through siteId. The result
        /// reflects only the creation step. After either branch, a separate process is started
        /// without waiting for it to finish.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateWebSite(string siteName, int port, string physicalPath, string appPool, int iisVersion, out int siteId, out string message)
        {
            message = string.Empty;
            siteId = 0;
            bool result = false;

            // The formatted text is passed to Sites.Add as the binding information on IIS 7 and
            // above, and as the single binding element below 7.
            string siteDescription = string.Format(StringTable.StringTable.GetString(3874), port);

            if (iisVersion >= 7)
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    try
                    {
                        Site site = iisManager.Sites.Add(siteName, StringTable.StringTable.GetString(4344), siteDescription, physicalPath);
                        site.ApplicationDefaults.ApplicationPoolName = appPool;
                        site.ServerAutoStart = true;
                        // The id is read before CommitChanges. If the commit or the ACL call below
                        // throws, result stays false even though siteId already holds this value.
                        siteId = (int)site.Id;

                        iisManager.CommitChanges();

                        // Runs only after the commit succeeds. If it throws, result is false and
                        // message holds the error, although the committed site remains.
                        IISUtil.SetAccessRuleForNetworkService(physicalPath);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        message = ex.Message;
                    }
                }
            }
            else
            {
                try
                {
                    using (DirectoryEntry iis = new DirectoryEntry(StringTable.StringTable.GetString(3888)))
                    {
                        var bindingInfo = new object[] { siteName, new object[] { siteDescription }, physicalPath };
                        // The invoked method returns the new site's id, which is unboxed directly
                        // to int.
                        siteId = (int)iis.Invoke(StringTable.StringTable.GetString(3934), bindingInfo);
                        // Result and a success message are set as soon as the site exists. A
                        // failure in the inner block that follows only appends to message and
                        // leaves result true.
                        result = true;
                        message = StringTable.StringTable.GetString(3964);

                        try
                        {
                            // Configures the root entry of the new site, found through a path
                            // formatted with siteId. It sets three properties and commits, invokes
                            // a parameterless method, sets the pool name and commits again.
                            DirectoryEntry iisVirtualDirEntry = new DirectoryEntry(string.Format(StringTable.StringTable.GetString(4024), siteId));

                            iisVirtualDirEntry.Properties[StringTable.StringTable.GetString(4078)][0] = true;
                            iisVirtualDirEntry.Properties[StringTable.StringTable.GetString(4106)].Value = 513;
                            iisVirtualDirEntry.Properties[StringTable.StringTable.GetString(4132)].Value = 7;
                            iisVirtualDirEntry.CommitChanges();

                            iisVirtualDirEntry.Invoke(StringTable.StringTable.GetString(4154), null);
                            iisVirtualDirEntry.Properties[StringTable.StringTable.GetString(4168)].Value = appPool;
                            iisVirtualDirEntry.CommitChanges();

                            IISUtil.SetAccessRuleForNetworkService(physicalPath);
                        }
                        catch (Exception ex)
                        {
                            message += string.Format(StringTable.StringTable.GetString(4190), Environment.NewLine, ex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    message = ex.Message;
                }
            }

            // Runs after both branches whatever the outcome. The process is started hidden and not
            // awaited. If it fails to start, message is overwritten with that error while result
            // keeps its value.
            try
            {
                string appCmdFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                appCmdFolder = Path.Combine(appCmdFolder, StringTable.StringTable.GetString(4356));
                ProcessStartInfo info = new ProcessStartInfo(appCmdFolder, StringTable.StringTable.GetString(4464));
                info.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(info);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                Console.Write(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Adds a virtual application under a site and assigns it to appPool. The IIS 7 branch has
        /// no try block, so its exceptions propagate to the caller. That branch looks the site up
        /// by siteName and does not use siteId; the older branch uses siteId and not siteName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateVirtualApplication(string vDirName, string physicalPath, string siteId, string siteName, string appPool, int iisVersion, out string message)
        {
            message = string.Empty;
            bool success = false;

            if (iisVersion >= 7)
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    // Sites[siteName] yields null for an unknown name, and the next line would
                    // then throw NullReferenceException.
                    Site site = iisManager.Sites[siteName];
                    var application = site.Applications.Add(string.Format(StringTable.StringTable.GetString(4990), vDirName), physicalPath);
                    application.ApplicationPoolName = appPool;
                    iisManager.CommitChanges();
                    success = true;
                }
            }
            else
            {
                try
                {
                    string iisVirtualDir = string.Format(StringTable.StringTable.GetString(4488), siteId);
                    using (DirectoryEntry iis = new DirectoryEntry(iisVirtualDir))
                    {
                        var schemaClassName = iis.SchemaClassName.ToString();
                        Console.WriteLine(schemaClassName);

                        // A child is added only when the parent's schema class name ends with one
                        // of two suffixes. The child's class name comes from the parent's class
                        // name with one substring replaced.
                        if (schemaClassName.EndsWith(StringTable.StringTable.GetString(4552)) || schemaClassName.EndsWith(StringTable.StringTable.GetString(4568)))
                        {
                            DirectoryEntries iisEntries = iis.Children;
                            DirectoryEntry newAppEntry = iisEntries.Add(vDirName, schemaClassName.Replace(StringTable.StringTable.GetString(4592), StringTable.StringTable.GetString(4610)));

                            newAppEntry.Properties[StringTable.StringTable.GetString(4634)][0] = physicalPath;
                            newAppEntry.Properties[StringTable.StringTable.GetString(4646)][0] = true;
                            newAppEntry.Properties[StringTable.StringTable.GetString(4674)].Value = 513;
                            newAppEntry.Properties[StringTable.StringTable.GetString(4700)].Value = 7;
                            newAppEntry.Properties[StringTable.StringTable.GetString(4722)].Value = appPool;
                            newAppEntry.Properties[StringTable.StringTable.GetString(4744)][0] = vDirName;
                            newAppEntry.Properties[StringTable.StringTable.GetString(4778)][0] = StringTable.StringTable.GetString(4804);
                            // The value is a fixed prefix joined to the tail of iisVirtualDir,
                            // starting at the first occurrence of a marker found after the length
                            // of another string. If the marker is absent, IndexOf returns -1,
                            // Substring throws, and the catch reports the error.
                            newAppEntry.Properties[StringTable.StringTable.GetString(4810)][0] = StringTable.StringTable.GetString(4828) + iisVirtualDir.Substring(iisVirtualDir.IndexOf(StringTable.StringTable.GetString(4838), StringTable.StringTable.GetString(4844).Length));
                            newAppEntry.CommitChanges();

                            Console.WriteLine(StringTable.StringTable.GetString(4860));
                        }

                        // Set even when the suffix check failed and no child was added, so that
                        // case returns true with nothing created.
                        success = true;
                    }
                }
                catch (Exception err)
                {
                    message = string.Format(StringTable.StringTable.GetString(4876), err.Message);
                }
            }
            return success;
        }

        /// <summary>
        /// Reports whether a child of the given class exists under the site's entry.
        /// DirectoryEntries.Find throws when nothing matches. A missing application therefore
        /// returns false with the lookup error in message, not a silent false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsVirtualApplicationExists(string appName, int siteId, out string message)
        {
            message = string.Empty;
            bool isExists = false;

            try
            {
                using (DirectoryEntry iis = new DirectoryEntry(string.Format(StringTable.StringTable.GetString(5002), siteId)))
                {
                    DirectoryEntry item = iis.Children.Find(appName, StringTable.StringTable.GetString(5066));
                    isExists = null != item;
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return isExists;
        }

        /// <summary>
        /// Adds an Allow rule for the Network Service SID to the folder's ACL, merged with the
        /// rules already there. Exceptions other than PlatformNotSupportedException, such as a
        /// missing folder, propagate to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAccessRuleForNetworkService(string physicalPath)
        {
            IdentityReference identity = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);

            DirectoryInfo directoryInfo = new DirectoryInfo(physicalPath);
            DirectorySecurity accessControl;
            try
            {
                accessControl = directoryInfo.GetAccessControl();
            }
            catch (PlatformNotSupportedException)
            {
                return; // no NTFS ACLs on this platform (Mono on Linux): the folder keeps its own permissions
            }

            // InheritOnly together with container and object inheritance makes the rule apply to
            // files and subfolders created under the folder, not to the folder itself. The rights
            // cover writing, appending, attributes and deleting children; no read right is added
            // here.
            accessControl.AddAccessRule(new FileSystemAccessRule(identity, FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.WriteExtendedAttributes | FileSystemRights.DeleteSubdirectoriesAndFiles | FileSystemRights.WriteAttributes, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
            directoryInfo.SetAccessControl(accessControl);
        }

        /// <summary>
        /// Removes the named pool through ServerManager and returns true at once when it is found.
        /// Otherwise it deletes the directory entry tree for that name. An exception anywhere,
        /// including from creating ServerManager, skips any remaining step and returns false with
        /// the error text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RemoveApplicationPool(string appPoolName, out string message)
        {
            bool result = false;

            message = string.Empty;

            try
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    ApplicationPool applicationPool = iisManager.ApplicationPools[appPoolName];
                    if (applicationPool != null)
                    {
                        iisManager.ApplicationPools.Remove(applicationPool);
                        iisManager.CommitChanges();
                        return true;
                    }
                }
                string iisVirtualDir = string.Format(StringTable.StringTable.GetString(5102), appPoolName);
                DirectoryEntry iis = new DirectoryEntry(iisVirtualDir);
                iis.DeleteTree();
                result = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns the entry name of the first child whose schema class and property value both
        /// equal the given strings, using case-sensitive == comparison. Returns an empty string
        /// when none matches. Exceptions from enumeration or from a missing property value
        /// propagate to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetWebsiteID(string websiteName)
        {
            string result = String.Empty;
            DirectoryEntry root = new DirectoryEntry(StringTable.StringTable.GetString(5174));
            foreach (DirectoryEntry entry in root.Children)
            {
                if (entry.SchemaClassName == StringTable.StringTable.GetString(5220)
                    && entry.Properties[StringTable.StringTable.GetString(5248)][0].ToString() == websiteName)
                {
                    result = entry.Name;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Follows the same two-step order as RemoveApplicationPool. The fallback path is built
        /// from the id that GetWebsiteID finds for siteName, so an exception thrown there is
        /// reported through message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RemoveWebsite(string siteName, out string message)
        {
            bool result = false;

            message = string.Empty;

            try
            {
                using (ServerManager iisManager = new ServerManager())
                {
                    Site site = iisManager.Sites[siteName];
                    if (site != null)
                    {
                        iisManager.Sites.Remove(site);
                        iisManager.CommitChanges();
                        return true;
                    }
                }
                string iisVirtualDir = string.Format(StringTable.StringTable.GetString(5278), IISUtil.GetWebsiteID(siteName));
                DirectoryEntry iis = new DirectoryEntry(iisVirtualDir);
                iis.DeleteTree();
                result = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RemoveVirtualApplication(int siteId, string appName, out string message)
        {
            bool result = false;

            message = string.Empty;

            try
            {
                string iisVirtualDir = string.Format(StringTable.StringTable.GetString(5332), siteId, appName);
                DirectoryEntry iis = new DirectoryEntry(iisVirtualDir);
                iis.DeleteTree();
                result = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Parses the port from the first binding value. For ":8080:", Split gives three segments
        /// and the middle one yields 8080. With fewer than three segments the default 80 is kept. A
        /// non-numeric middle segment makes TryParse set port to 0. Directory errors propagate to
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSitePort(string siteId)
        {
            int port = 80;

            string bindingInfo = string.Empty;

            using (DirectoryEntry site = new DirectoryEntry(string.Format(StringTable.StringTable.GetString(5404), siteId)))
                bindingInfo = site.Properties[StringTable.StringTable.GetString(5458)][0].ToString();

            if (!string.IsNullOrEmpty(bindingInfo))
            {
                string[] segments = bindingInfo.Split(new[] { ':' });
                if (segments.Length > 2)
                    Int32.TryParse(segments[1], out port);
            }

            return port;
        }

        /// <summary>
        /// Returns the first value of one property on the site's entry as raw text, without parsing
        /// it. A missing entry or value throws to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetBindingInformation(string siteId)
        {
            string result;
            
            using (DirectoryEntry iisVirtualDirEntry = new DirectoryEntry(string.Format(StringTable.StringTable.GetString(5490), siteId)))
                result = iisVirtualDirEntry.Properties[StringTable.StringTable.GetString(5544)][0].ToString();

            return result;
        }
        
        /// <summary>
        /// Reads an attribute of the named site through ServerManager and parses it as an int.
        /// Returns -1 with the error in message when the site is unknown, because null then causes
        /// an exception, or when the attribute is not numeric.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSiteId(string siteName, out string message)
        {
            int id = -1;
            try
            {
                message = string.Empty;
                ServerManager iisManager = new ServerManager();
                Site site = iisManager.Sites[siteName];
                id = Int32.Parse(site.GetAttributeValue(StringTable.StringTable.GetString(5576)).ToString());
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return id;
        }

        #endregion
    }
}
