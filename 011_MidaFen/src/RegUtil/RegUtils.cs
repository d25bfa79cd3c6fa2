using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace GeneralLib.RegUtil
{
    /// <summary>
    /// Utiliites to manage registry entries
    /// </summary>
    public partial class RegUtils
    {
        /// <summary>
        /// Readonly variable to get Registry path to register product in Registry
        /// </summary>
        readonly static string gardalin = @"SOFTWARE\GardaLin";

        /// <summary>
        /// Register application data in HKey Local Machine
        /// </summary>
        /// <param name="productName">product name</param>
        /// <param name="type">type</param>
        /// <param name="regData">Key Value pair data</param>
        /// <returns>true if success else false</returns>
        public static Boolean RegisterApplication(string productName, string type, Dictionary<string, string> regData)
        {
            Boolean ret = false;
            try
            {
                //Register version gardalin
                RegistryKey reg;

                //Open Base key
                if (Environment.Is64BitOperatingSystem)
                    reg = RegistryKey.OpenBaseKey(
                        RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                else
                    reg = RegistryKey.OpenBaseKey(
                        RegistryHive.LocalMachine,
                        RegistryView.Registry32);

                //Record version
                RegistryKey regver;
                string regpath = string.Format(@"{0}\{1}\{2}", gardalin, productName, type);

                //open registry if not exist create
                if (reg.OpenSubKey(regpath) == null)
                {
                    regver = reg.CreateSubKey(regpath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (regver != null)
                    {
                        //Store key value data
                        foreach (var item in regData)
                        {
                            regver.SetValue(item.Key, item.Value);
                        }

                        ret = true;
                    }
                }

            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
            return ret;
        }

        /// <summary>
        /// get registered details of application
        /// </summary>
        /// <param name="productName">product name</param>
        /// <param name="type">type (eg: FRT Management)</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetRegisteredDetails(string productName, string type)
        {
            Dictionary<string, string> retRegData = new Dictionary<string, string>();
            try
            {
                //Register version gardalin
                RegistryKey reg;

                //Open Base key
                if (Environment.Is64BitOperatingSystem)
                    reg = RegistryKey.OpenBaseKey(
                        RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                else
                    reg = RegistryKey.OpenBaseKey(
                        RegistryHive.LocalMachine,
                        RegistryView.Registry32);

                //Record version
                string regpath = string.Format(@"{0}\{1}\{2}", gardalin, productName, type);

                //open registry if it exists
                if (reg.OpenSubKey(regpath) != null)
                {
                    RegistryKey regver = reg.OpenSubKey(regpath);
                    //Get key value data
                    foreach (string item in regver.GetValueNames())
                    {
                        retRegData.Add(item, regver.GetValue(item).ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
            return retRegData;
        }

        /// <summary>
        /// Delete registered details of GardaLin software
        /// </summary>
        /// <param name="productName">product name</param>
        /// <param name="type">type (eg: FRT Management)</param>
        /// <returns></returns>
        public static Boolean DeleteRegisteredDetails(string productName, string type)
        {
            RegistryKey reg;
            string regpath;
            RegistryKey regver;
            Boolean ret = false;
            try
            {
                //Open Base key
                if (Environment.Is64BitOperatingSystem)
                    reg = RegistryKey.OpenBaseKey(
                        RegistryHive.LocalMachine,
                        RegistryView.Registry64);
                else
                    reg = RegistryKey.OpenBaseKey(
                        RegistryHive.LocalMachine,
                        RegistryView.Registry32);

                //Record version
                regpath = String.Format(@"{0}\{1}", gardalin, productName);

                //open registry if it exists
                if (reg.OpenSubKey(regpath) != null)
                {
                    regver = reg.OpenSubKey(regpath, true);
                    if (regver != null)
                    {
                        regver.DeleteSubKey(type);
                        ret = true;

                        RegistryKey regver_parent = GetParent(regver);
                        regver_parent.DeleteSubKey(productName);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
            return ret;
        }

        /// <summary>
        /// Get parent of opened registry
        /// </summary>
        /// <param name="value"> Registry key </param>
        /// <returns> Parent key if success, null otherwise </returns>
        private static RegistryKey GetParent(Object value)
        {
            string name = ((RegistryKey)value).Name;
            int firstIndex = name.IndexOf("\\");
            int lastIndex = name.LastIndexOf("\\");
            string subKeyName = name.Substring(firstIndex + 1, lastIndex - firstIndex);
            RegistryKey subKey = Registry.LocalMachine.OpenSubKey(subKeyName, true);
            if (subKey == null)
            {
                return null;
            }
            return subKey;
        }
    }
}
