using System;
using Microsoft.Win32;

namespace GeneralLib.Install
{
    /// <summary>
    /// What Windows' "installed programs" list (the Uninstall registry keys) says of one product.
    /// </summary>
    public class ProgramInfo
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string UninstallKeyWow = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

        public bool isInstalled;
        public string version;
        public string installationPath;
        /// <summary>The product's Uninstall key name (the MSI product code for MSI packages).</summary>
        public string productID;

        public ProgramInfo()
        {
            isInstalled = false;
            version = string.Empty;
            installationPath = string.Empty;
            productID = string.Empty;
        }

        /// <summary>
        /// Finds the product by its display name (or its Uninstall key name) under HKLM.
        /// </summary>
        public static ProgramInfo GetProductInfo(string productName)
        {
            ProgramInfo info = new ProgramInfo();
            foreach (string keyPath in new string[] { UninstallKey, UninstallKeyWow })
            {
                using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(keyPath, false))
                {
                    if (uninstall == null)
                    {
                        continue;
                    }
                    foreach (string productKey in uninstall.GetSubKeyNames())
                    {
                        using (RegistryKey product = uninstall.OpenSubKey(productKey, false))
                        {
                            string displayName = product == null ? null : product.GetValue("DisplayName") as string;
                            if (product == null || !(string.Equals(displayName, productName, StringComparison.OrdinalIgnoreCase) || string.Equals(productKey, productName, StringComparison.OrdinalIgnoreCase)))
                            {
                                continue;
                            }
                            info.isInstalled = true;
                            info.productID = productKey;
                            info.version = (product.GetValue("DisplayVersion") ?? string.Empty).ToString();
                            info.installationPath = (product.GetValue("InstallLocation") ?? string.Empty).ToString();
                            return info;
                        }
                    }
                }
            }
            return info;
        }
    }
}
