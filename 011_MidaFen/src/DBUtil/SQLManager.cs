using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace GeneralLib.DBUtil
{
    /// <summary>
    /// SQL Server instances installed on a machine, read from its registry
    /// (HKLM\SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL).
    /// </summary>
    public class SQLManager
    {
        private const string InstanceNamesKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";

        /// <summary>
        /// Returns "machine\instance" for every instance (the default instance is named MSSQLSERVER).
        /// </summary>
        public static List<string> GetSQLServerInstances(string machineName, out string message)
        {
            List<string> instances = new List<string>();
            message = string.Empty;
            try
            {
                bool isLocal = string.IsNullOrEmpty(machineName) || string.Equals(machineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
                string machine = string.IsNullOrEmpty(machineName) ? Environment.MachineName : machineName;
                foreach (RegistryView view in new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 })
                {
                    using (RegistryKey baseKey = isLocal ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view) : RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, machine, view))
                    using (RegistryKey names = baseKey.OpenSubKey(InstanceNamesKey, false))
                    {
                        if (names == null)
                        {
                            continue;
                        }
                        foreach (string instanceName in names.GetValueNames())
                        {
                            string instance = string.Format(@"{0}\{1}", machine, instanceName);
                            if (!instances.Contains(instance))
                            {
                                instances.Add(instance);
                            }
                        }
                    }
                }
                if (instances.Count == 0)
                {
                    message = string.Format("No SQL Server instance found on {0}.", machine);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return instances;
        }
    }
}
