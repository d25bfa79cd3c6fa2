/*
 * Answers client calls for the self-service manager. It decides which front-end and help desk
 * controls to show for a domain scope and checks whether domains and the database are configured.
 * It also reports the status of a request by token, installs or removes the logon client on remote
 * machines, queries directory objects, and saves or copies settings and macro files. Many
 * directory calls first resolve a scope management object from the scope DN through
 * ServiceHelperUtil.GetScopeMgmtInstance. Most methods run inside a try with an empty catch and
 * return a default on any exception, such as false, an empty string, or an empty list or table, so
 * callers see failure as an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using SydaVan;
using GeneralLib;
using System.Data;
using System.DirectoryServices;
using GeneralLib.DesktopControls;
using ISSManager;
using GeneralLib.ADUtil;

namespace CalneVan
{
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        #region Control Visibility

        /// <summary>
        /// Each output flag except checkrequest is the logical OR of the self-service setting and
        /// the help desk setting, so a control shows if either side enables it. For example,
        /// ShowReset false for self-service and true for help desk gives reset = true.
        /// </summary>
        public void FrontControlVisibility(string scopeDn, out bool reset, out bool unlock, out bool changepassword,
            out bool updateprofile, out bool history, out bool findlogonname, out bool checkrequest)
        {
            // Without a valid licence every control is hidden and the scope settings are never
            // loaded.
            if (!SydaVan.LicenceUtil.GetLicStatus())
            {
                reset = unlock = updateprofile = history = changepassword = findlogonname = false;
                checkrequest = false;
                return;
            }
            // The flags start as true before the try block. If loading or reading the account
            // settings throws, any flag not yet assigned stays true because the catch swallows the
            // exception.
            changepassword = updateprofile = history = reset = unlock = findlogonname = checkrequest = true;
            try
            {
                SelfServiceComman.AccountManagement settingsManagementObject = LoadAccount(scopeDn) as SelfServiceComman.AccountManagement;
                reset = settingsManagementObject.ssSelfService.ShowReset || settingsManagementObject.hdMgrObj.ShowReset;
                unlock = settingsManagementObject.ssSelfService.ShowUnlock || settingsManagementObject.hdMgrObj.ShowUnlock;
                findlogonname = settingsManagementObject.ssSelfService.ShowFinLogOnName || settingsManagementObject.hdMgrObj.ShowFinLogOnName;
                changepassword = settingsManagementObject.ssSelfService.ShowChangePassword || settingsManagementObject.hdMgrObj.ShowChangePassword;
                updateprofile = settingsManagementObject.ssSelfService.ShowProfileUpdation || settingsManagementObject.hdMgrObj.ShowProfileUpdation;
                history = settingsManagementObject.ssSelfService.ShowMyRequest || settingsManagementObject.hdMgrObj.ShowMyRequest;
                // Check-request visibility comes only from the help desk settings, not from
                // self-service.
                checkrequest = settingsManagementObject.hdMgrObj.ShowCheckRequestStatus;
            }
            catch { }
        }

        /// <summary>
        /// Reads only the help desk settings and has no licence check. All flags start false, so
        /// any exception leaves the controls that were not yet read hidden, and "other" follows
        /// ShowMyRequest.
        /// </summary>
        public void HDControlVisibility(string scopeDn, out bool reset, out bool unlock, out bool updateprofile, out bool other)
        {
            reset = unlock = updateprofile = other = false;
            try
            {
                SelfServiceComman.AccountManagement settingsManagementObject = LoadAccount(scopeDn) as SelfServiceComman.AccountManagement;
                reset = settingsManagementObject.hdMgrObj.ShowReset;
                unlock = settingsManagementObject.hdMgrObj.ShowUnlock;
                other = settingsManagementObject.hdMgrObj.ShowMyRequest;
                updateprofile = settingsManagementObject.hdMgrObj.ShowProfileUpdation;
            }
            catch { }
        }

        #endregion

        #region Settings Checking

        /// <summary>
        /// Only reports missing configuration when the domain settings load and have zero scopes.
        /// If loading throws, the method still returns true with MissingConfiguration.None.
        /// </summary>
        public bool AllSettingsConfigured(out SelfServiceComman.MissingConfiguration missingConfig)
        {
            bool retboln = true;
            missingConfig = SelfServiceComman.MissingConfiguration.None;

            try
            {
                DomainSettings settingsObject = LoadDomainSettings() as DomainSettings;
                if (settingsObject.Scopes.Count == 0)
                {
                    missingConfig = SelfServiceComman.MissingConfiguration.ManageDomains;
                    retboln = false;
                }
            }
            catch { }
            return retboln;
        }

        /// <summary>
        /// Unlike AllSettingsConfigured, an exception here counts as not configured. A stored
        /// settings object with an empty database name also returns false.
        /// </summary>
        public bool DataBaseConfigured()
        {
            bool isDatabaseSettingsExists = true;
            try
            {
                SelfServiceComman.DBManagement dbManagement = DeserializeDbManagement(LoadSettingsObject(SelfServiceComman.Constants.DbManagementFileName))
                    as SelfServiceComman.DBManagement;
                if (string.IsNullOrEmpty(dbManagement.DatabaseName))
                    isDatabaseSettingsExists = false;
            }
            catch { isDatabaseSettingsExists = false; }
            return isDatabaseSettingsExists;
        }

        #endregion

        #region Check Request Status

        /// <summary>
        /// Returns true only with a valid licence and a token whose domain and user both match the
        /// caller. In that case action, status and message are copied from the token. Otherwise the
        /// outputs stay Unknown and message holds a localized explanation.
        /// </summary>
        public bool CheckRequestStatus(string scopeDn, string username, int tokenid, string language, out SelfServiceComman.SSActions action,
            out SelfServiceComman.SSStatus status, out string message)
        {
            bool b = false;
            message = string.Empty;
            action = SelfServiceComman.SSActions.Unknown; status = SelfServiceComman.SSStatus.Unknown;

            SelfServiceComman.LicStatus licenceStatus = SydaVan.LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);

            // Only the Licensed and Trial states pass. Every other state overwrites the licence
            // check's own message with the localized invalid-licence text.
            if (licenceStatus != SelfServiceComman.LicStatus.Licensed && licenceStatus != SelfServiceComman.LicStatus.Trial)
            {
                message = SydaVan.ClientInstUtil.GetLanguageMessage(SelfServiceComman.LanguageMessage.invalid_licence, language);
                return false;
            }

            try
            {
                SydaVan.TokenManagement token = SydaVan.TokenManagement.GetTokenObjectByToken(tokenid);

                // The matching is case-insensitive through ToLower. For example, scopeDn
                // "DC=Corp,DC=Local" matches a token domain of "dc=corp,dc=local". A null token,
                // or one that belongs to another user or domain, gets the same checkRequest3
                // message.
                if (token != null
                    && token.DomainName.ToLower() == scopeDn.ToLower()
                    && token.UserName.ToLower() == username.ToLower())
                {
                    status = token.Status;
                    b = true;
                    action = token.Action;
                    message = token.Message;
                }
                else
                {
                    message = SydaVan.ClientInstUtil.GetLanguageMessage(SelfServiceComman.LanguageMessage.checkRequest3, language);
                }
            }
            catch { }
            // If the token lookup throws, the method returns false and message keeps whatever the
            // licence check returned.
            return b;
        }
        #endregion

        #region Service Version

        /// <summary>
        /// Returns the service version as text, or an empty string if it cannot be read.
        /// </summary>
        public string ServiceVersion()
        {
            try
            {
                return Helper.GetServiceVersion().ToString();
            }
            catch { }
            return string.Empty;
        }

        #endregion

        #region Get Display Settings

        /// <summary>
        /// Reloads the database settings into the shared StorageUtil.DbUtil.DatabaseInstance. An
        /// empty settings string sets that instance to null. An exception leaves the previous
        /// instance in place.
        /// </summary>
        public void RefreshDBManagement()
        {
            try
            {
                SelfServiceComman.DBManagement dbManagement = null;
                string dbSettings = LoadSettingsObject(SelfServiceComman.Constants.DbManagementFileName) as string;

                if (!string.IsNullOrEmpty(dbSettings))
                {
                    dbManagement = DeserializeDbManagement(dbSettings) as SelfServiceComman.DBManagement;
                }
                StorageUtil.DbUtil.DatabaseInstance = dbManagement;
            }
            catch { }
        }

        /// <summary>
        /// On success message is empty and the settings string is returned. On failure the error
        /// text goes into message and an empty string is returned.
        /// </summary>
        public string GetDisplaySettings(out string message)
        {
            try
            {
                message = string.Empty;
                return ServiceHelperUtil.GetSelfServiceSettings();
            }
            catch (Exception e)
            {
                message = Helper.GetError(e);
            }
            return string.Empty;
        }

        #endregion
      
        #region Gina Installation

        /// <summary>
        /// On any failure this returns an empty table named after the Computers constant, so
        /// callers always receive a table.
        /// </summary>
        public DataTable GetAllComputers(string scopeDn, string scope)
        {
            try
            {
                GeneralLib.ScopeManagement scopeMgmt = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
                return ADLibrary.ADCommonMethods.GetAllComputers(scopeMgmt, scope);
            }
            catch { }
            return new DataTable(SelfServiceComman.Constants.Computers);
        }

        /// <summary>
        /// Installs or uninstalls the logon client on machineName and records the attempt with
        /// SaveGinaInstall. It returns whether the installation call reported success. An exception
        /// before the save returns false and records nothing.
        /// </summary>
        public bool GinaInstallation(string machineName, string clientUrl, string customTxt, string scopeDn, string installedBy, string installedFrom, bool isInstallation, out string message)
        {
            bool ginaInstalled = false;
            message = string.Empty;

            try
            {
                GeneralLib.ScopeManagement scopeMgmt = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                string windowsDirectory = ClientInstUtil.WindowsDirectory(machineName, scopeMgmt, out message);
                // Turns the local Windows path into an administrative share path by replacing ":"
                // with "$". For example, "C:\Windows" on machine PC1 becomes \\PC1\C$\Windows\
                // followed by the GinaFilePath setting.
                string ginaPath = Path.Combine(windowsDirectory, SelfServiceComman.SettingsFileNames.GinaFilePath).Replace(":", "$");
                string remoteGinaPath = string.Format(@"\\{0}\{1}", machineName, ginaPath);

                if (!clientUrl.Contains(@"http://") && !clientUrl.Contains(@"https://"))
                {
                    clientUrl = ConcatTwoStrings(clientUrl, @"http://") as string;
                }

                ginaInstalled = ClientInstUtil.GinaInstallation(machineName, clientUrl, customTxt, scopeMgmt, remoteGinaPath, true, isInstallation, out message);

                string installStatus = ginaInstalled
                    ? SelfServiceComman.SSStatus.Success.ToString()
                    : SelfServiceComman.SSStatus.Failed.ToString();
                // The client version is read from the remote path after the install attempt. The
                // record is saved for both successful and failed attempts, labelled "Install" or
                // "Uninstall".
                string clientVersion = GetClientVersionString(remoteGinaPath) as string;

                SaveGinaInstall(machineName, installedFrom, installedBy, installStatus, message, scopeDn,
                    isInstallation ? "Install" : "Uninstall", clientVersion, clientUrl, customTxt);
            }
            catch { }

            return ginaInstalled;
        }

        #endregion

        #region Assing Macros

        /// <summary>
        /// Returns the writer's result, or false if writing throws.
        /// </summary>
        public bool SaveSettings(string settingString, string fileName)
        {
            try
            {
                return ServiceHelperUtil.WriteSelfServiceSettings(settingString, fileName);
            }
            catch { }
            return false;
        }
        #endregion

        #region UA7_Object Handling Methods

        /// <summary>
        /// Returns an empty list when the schema query throws. In that case message keeps any value
        /// the call had already set.
        /// </summary>
        public List<string> LoadSchemaAttributes(string scope, ObjectType type, out string message)
        {
            message = string.Empty;
            try
            {
                return ADLibrary.ADCommonMethods.LoadSchemaAttributes(scope, type, out message);
            }
            catch { }
            return new List<string>();
        }

        /// <summary>
        /// If the stored scope password is empty, null is passed to GetAdObjectProperties in place
        /// of the scope object. A scope lookup that throws yields an empty table named
        /// "ADobjProperties".
        /// </summary>
        public DataTable GetADobjProperties(string scope, ObjectType objectType, string keyword, string scopeDn)
        {
            try
            {
                GeneralLib.ScopeManagement sc = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
                if (!string.IsNullOrEmpty(sc.Password))
                {
                    return GetAdObjectProperties(scope, objectType, keyword, sc) as DataTable;
                }
                else
                {
                    sc = null;
                    return GetAdObjectProperties(scope, objectType, keyword, sc) as DataTable;
                }
            }
            catch { }
            return new DataTable("ADobjProperties");
        }

        /// <summary>
        /// Message is the localized record_returned text followed by the row count, or by the
        /// no_record_available text when there are no rows. For example, 3 rows give
        /// record_returned + "3". Here managedScope selects the scope object and scopeDN is the
        /// search scope.
        /// </summary>
        public DataTable GetADobjProperties(string scopeDN, ObjectType objectType, string keyword, string managedScope, string language, out string message)
        {
            DataTable dataTable = new DataTable("ADobjProperties");
            message = string.Empty;
            try
            {
                GeneralLib.ScopeManagement scopeManagementObject = ServiceHelperUtil.GetScopeMgmtInstance(managedScope);
                if (string.IsNullOrEmpty(scopeManagementObject.Password))
                    scopeManagementObject = null;
                dataTable = GetAdObjectProperties(scopeDN, objectType, keyword, scopeManagementObject) as DataTable;
                message = ClientInstUtil.GetLanguageMessage(SelfServiceComman.LanguageMessage.record_returned, language) +
                    (dataTable.Rows.Count > 0 ? dataTable.Rows.Count.ToString() : ClientInstUtil.GetLanguageMessage(SelfServiceComman.LanguageMessage.no_record_available, language));
            }
            catch { }
            return dataTable;
        }

        /// <summary>
        /// Follows the same rule as GetADobjProperties: an empty stored password replaces the scope
        /// object with null before the lookup.
        /// </summary>
        public List<string> GetOUAndContainerObjPropertiesFromDN(string distinguishedName, string scopeDn)
        {
            try
            {
                GeneralLib.ScopeManagement scopeMgmt = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
                if (string.IsNullOrEmpty(scopeMgmt.Password))
                {
                    scopeMgmt = null;
                }
                return GeneralLib.ADUtil.ObjectPickerUtil.GetOUAndContainerObjPropertiesFromDN(distinguishedName, scopeMgmt);
            }
            catch { }
            return new List<string>();
        }

        /// <summary>
        /// Returns the connected domain controller name, or an empty string if the lookup throws.
        /// </summary>
        public string GetConnectedDC(string scopeDn, out string message)
        {
            message = string.Empty;
            try
            {
                return ADLibrary.ADCommonMethods.GetConnectedDC(ServiceHelperUtil.GetScopeMgmtInstance(scopeDn), out message);
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Serializes the scope management object for scopeDn to XML text, or returns an empty
        /// string on failure.
        /// </summary>
        public string GetScopeManagement(string scopeDn)
        {
            try
            {
                return ScopeToXmlString(ServiceHelperUtil.GetScopeMgmtInstance(scopeDn)) as string;
            }
            catch { }
            return string.Empty;
        }

        #endregion

        #region Copy Setting To All Domains

        /// <summary>
        /// Copies fileName from the source scope's configuration folder into each other configured
        /// scope's folder and overwrites existing files. Result gets one "scope : message" line for
        /// each configured scope, including the source scope. An unlicensed call returns an empty
        /// result and copies nothing.
        /// </summary>
        public void CopySettingsToAllDomains(string scopeDn, string fileName, out string result)
        {
            string message = string.Empty;
            if (!LicenceUtil.GetLicStatus())
            {
                result = string.Empty; return;
            }
            result = string.Empty;
            try
            {
                foreach (var scope in GeneralLib.DomainSettings.ConfiguredScopes.Values)
                {
                    try
                    {
                        // string.Equals here is ordinal and case-sensitive, so only an exact DN
                        // match is treated as the source scope and skipped.
                        if (!string.Equals(scope.Scope, scopeDn))
                        {
                            string configDirectory = GetConfigDirectoryPath() as string;
                            File.Copy(Path.Combine(configDirectory, scopeDn, fileName), Path.Combine(configDirectory, scope.Scope, fileName), true);
                            message = SelfServiceComman.Constants.SuccessfulyCopyied;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // The per-scope catch records the error for that scope and lets the loop
                        // continue with the remaining scopes.
                        message = "Error" + Environment.NewLine + Helper.GetError(ex);
                    }
                    result += string.Format("{0} : {1} ", scope.Scope, message) + Environment.NewLine;
                }
            }
            catch { }
        }

        #endregion

        #region Macro Settings

        /// <summary>
        /// Returns the macro settings XML for the domain as a string, or an empty string on
        /// failure.
        /// </summary>
        public string LoadMacroSettings(bool isNotify, string domain)
        {
            try
            {
                return ServiceHelperUtil.LoadMacroSettingsXmlAsString(isNotify, domain);
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Returns the result of MacroSettings.Save. An exception returns false with message left
        /// empty.
        /// </summary>
        public bool SaveMacroSettings(bool isNotify, string domain, string xmlString, out string message)
        {
            message = string.Empty;
            try
            {
                return SelfServiceComman.MacroSettings.Save(isNotify, domain, xmlString, out message);
            }
            catch { }
            return false;
        }

        #endregion
    }
}
