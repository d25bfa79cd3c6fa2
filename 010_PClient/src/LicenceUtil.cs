/*
 * Decides whether the product may run by checking a licence from a licence file, or from the
 * registry, or else a trial measured in tokens. GetLicStatus tries each configured scope plus the
 * empty scope through IsValidTrialorLicensedVersion. That method picks a matching licence from the
 * licence file and hands it to IsValidLicense. IsValidLicense falls back to the licence text
 * stored in the registry, and with no licence at all it compares registry and database token
 * counts. Dated licences are checked against today's date, then against the reachable AD scope and
 * its user count. Every registry value read or written here passes through PasswordUtils
 * encryption.
 */
using GeneralLib;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ADLibrary;
using GeneralLib.DesktopControls;
using GeneralLib.PasswordUtil;
using Microsoft.Win32;
using StorageUtil;
using SelfServiceComman;
using SydaVan.Properties;
using Resources = SydaVan.Properties.Resources;

namespace SydaVan
{
    /// <summary>
    /// Stateless helpers; the only shared data are the registry key under HKEY_CLASSES_ROOT and the
    /// licence file path.
    /// </summary>
    public class LicenceUtil
    {
        private const string RegistryKeyName = SSCommonMethods.GardaLinSSRegkeyPath;
        /// <summary>
        /// Trial allowance in tokens: a registry token count of 30 leaves 50 - 30 = 20, and at 50
        /// or more the trial has expired.
        /// </summary>
        private const int TrialTokenLimit = 50;

        public static bool SaveEvaluationLicense(LicenseInfo licInfo, out string resultStr)
        {
            bool isSaved = false;
            resultStr = string.Empty;
            try
            {
                // The key is computed before the save, so the XML written next is built from an
                // object whose LicKey is already updated.
                licInfo.LicKey = PasswordUtils.GetEncryptPasswordString(licInfo.ConvertClassObjToLicKeyXml().ToString());
                licInfo.ConvertLicStrToXml().Save(SSCommanVariables.GetLicenseFilePath);
                isSaved = true;
                resultStr = Resources.messlicfileunabletosa1;
            }
            catch (Exception) { resultStr = Resources.messwritelicfile7; }
            // True only if both the encryption and the file write finished without throwing.
            return isSaved;
        }

        /// <summary>
        /// Status starts as InValidLicense, so any exception or unmatched branch reports an invalid
        /// licence, with the message carrying the error text.
        /// </summary>
        public static LicStatus IsValidLicense(LicenseInfo licenseDetails, out string message)
        {
            LicStatus licStatus = LicStatus.InValidLicense;
            message = string.Empty;
            string regLic = string.Empty;
            try
            {
                // Reads the install date and any stored licence text; a MinValue date means no
                // install date could be read.
                DateTime regDate = GetInstalledDate(out regLic);
                if (licenseDetails == null && !string.IsNullOrWhiteSpace(regLic))
                {
                    // The registry text was already decrypted once in GetInstalledDate and is
                    // decrypted again here before conversion to a LicenseInfo.
                    licenseDetails = (LicenseInfo)
                        LicenseInfo.ConvertXmlToClass((PasswordUtils.GetDecryptedPasswordString(regLic)));
                }

                if (licenseDetails == null)
                {
                    // With no licence and no install date, there is no trial to fall back on.
                    if (regDate.Equals(DateTime.MinValue))
                    {
                        message = Resources.messinvalidlicense;
                        licStatus = LicStatus.InValidLicense;
                        return licStatus;
                    }
                    int currTokenCount = GetTokenCount(out message);
                    int dBtCount = GetDBTokenCount(out message);
                    // A database count above the registry count, for example 40 against 30, leaves
                    // the status InValidLicense. GetDBTokenCount returns -1 when it fails, so a
                    // failure never takes this branch.
                    if (dBtCount > currTokenCount)
                    {
                        message = Resources.messtokencountchanged1;
                    }
                    else if (currTokenCount < TrialTokenLimit)
                    {
                        message = string.Format(Resources.messtrialdaysleft1, (TrialTokenLimit - currTokenCount));
                        licStatus = LicStatus.TrailVersion;
                    }
                    else
                    {
                        message = string.Format(Resources.messtrialexpired, new object[0]);
                        licStatus = LicStatus.TrailExpired;
                    }
                }
                else
                {
                    DateTime from = licenseDetails.ValidFrom;
                    DateTime to = licenseDetails.ValidUntil;
                    // Only the date parts are compared, so a licence stays valid for the whole of
                    // its last day.
                    if (DateTime.Now.Date > to.Date)
                    {
                        message = Resources.messlictodate;
                        return LicStatus.LicenseExporied;
                    }
                    // A licence whose start date is still ahead is reported with the same expired
                    // status, but with its own message.
                    if (DateTime.Now.Date < from.Date)
                    {
                        message = string.Format(Resources.messlicfromdate, from.ToString());
                        return LicStatus.LicenseExporied;
                    }

                    bool isScopeAvailable = false;
                    DomainSettings domainSettings = DomainSettings.Load();
                    // Looks up the configured scope whose name matches the licence's ScopeDn,
                    // ignoring case; null if none matches.
                    var serverName =
                        domainSettings.Scopes.Find(
                            x =>
                                x.Scope.Equals(licenseDetails.ScopeDn,
                                    StringComparison.InvariantCultureIgnoreCase));
                    if (serverName != null)
                    {
                        isScopeAvailable = true;
                        // The scope counts as available only if its status check passes; the
                        // connected DC is then stored on the scope object.
                        if (ADCommonMethods.CheckScopeStatus(serverName, null, out message))
                        {
                            serverName.ConnectedDC = ADCommonMethods.GetConnectedDC(serverName, out message);
                        }
                        else
                        {
                            isScopeAvailable = false;
                            message = Resources.messunabletoconnectscope;
                        }
                    }
                    int usercounts = ADCommonMethods.GetObjectsCount(ObjectType.User, serverName);

                    if (!isScopeAvailable)
                    {
                        licStatus = LicStatus.InValidLicense;
                        // Any message already set by the AD calls takes priority over the generic
                        // scope-not-found text.
                        message = string.IsNullOrEmpty(message)
                            ? string.Format(Resources.messscopenotfound, licenseDetails.ScopeDn)
                            : message;
                    }
                    else if (usercounts <= licenseDetails.NoOfLics)
                    {
                        licStatus = LicStatus.LicensedVersion;
                        // Warns within five days of ValidUntil; the whole-day count truncates, so
                        // 3.6 days left shows as 3.
                        if (DateTime.Now > to.AddDays(-5))
                        {
                            message = string.Format(Resources.messlicexpiresindays, (to - DateTime.Now).Days);
                        }
                    }
                    else
                    {
                        licStatus = LicStatus.LicenseCountExceeded;
                        // Reports the excess, for example 120 users against 100 licences gives 20.
                        message = string.Format(Resources.messnolicnotinrange1, (usercounts - licenseDetails.NoOfLics));
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return licStatus;
        }

        public static DateTime GetInstalledDate(out string regLic)
        {
            DateTime date = DateTime.MinValue;
            regLic = string.Empty;
            try
            {
                RegistryKey dec;
                // The registry view follows the OS bitness, so a 32-bit process on a 64-bit OS
                // still reads the 64-bit view.
                if (Environment.Is64BitOperatingSystem)
                {
                    dec = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64);
                }
                else
                {
                    dec = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32);
                }

                RegistryKey subKey = dec.OpenSubKey(RegistryKeyName);
                if (subKey != null)
                {
                    // The key's default value holds the encrypted install date. If that value is
                    // absent, ToString throws and the catch leaves both results at their defaults.
                    string installedDateString = subKey.GetValue("").ToString();
                    string regDateString = subKey.GetValue(@"regDate") != null
                        ? subKey.GetValue(@"regDate").ToString()
                        : "";
                    if (!string.IsNullOrEmpty(installedDateString))
                    {
                        string unmasked = PasswordUtils.GetDecryptedPasswordString(installedDateString);
                        // Invariant culture keeps parsing independent of the machine's regional
                        // date format.
                        date = DateTime.Parse(unmasked, CultureInfo.InvariantCulture);
                    }
                    if (!string.IsNullOrEmpty(regDateString))
                    {
                        regLic = PasswordUtils.GetDecryptedPasswordString(regDateString);
                    }
                    subKey.Close();
                }
                dec.Close();
            }
            catch (Exception ex)
            {
                // Errors are only written to the console; callers detect failure through the
                // MinValue date and the empty regLic.
                Console.Write(ex.Message);
            }
            return date;
        }

        public static LicStatus IsValidTrialorLicensedVersion(string scopeDn, out string message)
        {
            LicenseInfo licInfo = null;

            // With no licence file, licInfo stays null, and IsValidLicense falls back to the
            // registry licence or the trial.
            if (File.Exists(SSCommanVariables.GetLicenseFilePath))
            {
                XElement licensesXml = XElement.Load(SSCommanVariables.GetLicenseFilePath);
                Licenses licenses = Licenses.GetLicensesFromXml(licensesXml);

                // An exact scope match, ignoring case, is preferred over the fallback below.
                licInfo =
                    licenses.RegdLicenses.Find(
                        x => x.ScopeDn.Equals(scopeDn, StringComparison.InvariantCultureIgnoreCase));
                if (licInfo == null)
                {
                    // A licence with an empty ScopeDn serves as the fallback for scopes without a
                    // licence of their own.
                    licInfo =
                        licenses.RegdLicenses.Find(
                            x => x.ScopeDn.Equals(string.Empty, StringComparison.InvariantCultureIgnoreCase));
                }
            }
            return LicenceUtil.IsValidLicense(licInfo, out message);
        }

        /// <summary>
        /// Whether the product may run at all: a configured scope (or the install itself) holds a valid licence or a running trial.
        /// </summary>
        public static bool GetLicStatus()
        {
            string message;
            // The empty scope is appended so that an install with no configured scopes can still
            // pass through the file-level licence or the trial.
            foreach (string scopeDn in DomainSettings.ConfiguredScopes.Keys.Concat(new string[] { string.Empty }))
            {
                LicStatus status = IsValidTrialorLicensedVersion(scopeDn, out message);
                // Returns at the first usable result, so later scopes are not checked once one
                // passes.
                if (status == LicStatus.LicensedVersion || status == LicStatus.TrailVersion)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the value encrypted under "regDate", the name GetInstalledDate reads as licence
        /// text. The value must be a string or the cast throws, and all errors are silently
        /// ignored.
        /// </summary>
        private static void SetRegistedDateSetting(object value)
        {
            try
            {
                RegistryKey dec;
                if (Environment.Is64BitOperatingSystem)
                {
                    dec = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64);
                }
                else
                {
                    dec = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32);
                }
                // The key is opened writable; if the key does not exist, nothing is written.
                RegistryKey subKey = dec.OpenSubKey(RegistryKeyName, true);

                if (subKey != null)
                    subKey.SetValue(@"regDate", PasswordUtils.GetEncryptPasswordString((string)value));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns 0 whenever the key or the token value is missing or unreadable; only the message
        /// tells these cases apart.
        /// </summary>
        public static int GetTokenCount(out string message)
        {
            int tokenCount = 0;
            message = string.Empty;
            RegistryKey subKey = null;
            try
            {
                RegistryKey dec;
                if (Environment.Is64BitOperatingSystem)
                {
                    dec = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry64);
                }
                else
                {
                    dec = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32);
                }
                subKey = dec.OpenSubKey(RegistryKeyName, true);

                if (subKey == null)
                {
                    message = Resources.messinvalidlicense;
                }
                else if (subKey.GetValue(DBVariables.TokCnt) == null)
                {
                    message = Resources.messtokennotpresent;
                }
                else
                {
                    // The stored count is encrypted text; if decryption or int.Parse fails, the
                    // catch reports that the count could not be read.
                    tokenCount = int.Parse(PasswordUtils.GetDecryptedPasswordString(subKey.GetValue(DBVariables.TokCnt).ToString()));
                }
            }
            catch
            {
                message = Resources.messunabletgettokencount;
            }
            return tokenCount;

        }

        private static int GetDBTokenCount(out string message)
        {
            // -1 marks a count that could not be read; IsValidLicense relies on this never
            // exceeding the registry count.
            int tokenCount = -1;
            string usercols;

            message = string.Empty;
            usercols = string.Format("Select {0} From {1}", DBVariables.TokCnt,
                DBVariables.InstallationSettings);

            try
            {
                // The database settings decide the source: the Standard edition reads
                // InstallationSettings from a file, other editions run the SELECT built above.
                DataTable dtcols = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(DBVariables.DataBaseSettingFile)).Edition == SSCommonMethods.StandardEdition
                    ? DMUtil.GetDataFromFile(DBVariables.InstallationSettings, out message) : DMUtil.GetDataTable(usercols);

                if (dtcols.Rows.Count <= 0)
                {
                    message = Resources.messinvalidlicense;
                }
                else if (!int.TryParse(PasswordUtils.GetDecryptedPasswordString(dtcols.Rows[0][DBVariables.TokCnt].ToString()), out tokenCount))
                {
                    message = Resources.messinvalidlicense;
                }
            }
            catch
            {
                message = Resources.messunabletogettokencum;
            }

            return tokenCount;
        }
    }
}
