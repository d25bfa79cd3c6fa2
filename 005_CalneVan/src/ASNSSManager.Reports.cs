/*
 * Exposes service operations for scopes, role settings, licenses, macro files and reports. Most
 * methods wrap one helper call in a try/catch and return an empty or default value on failure
 * instead of throwing. DBStatus is the exception: it sends errors back to the client as a
 * FaultException<FormatFault>. DomainSettings.ConfiguredScopes is shared state.
 * LoadDomainSettingsWithRoles fills it, and CopyMacroSettingsToAllDomains only reaches scopes
 * already registered there. Role settings keep users as object GUIDs on disk and turn them back
 * into DNs when read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.IO;
using System.Runtime.CompilerServices;

using ISSManager;

using SelfServiceComman;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO.Compression;
using ADLibrary;
using GeneralLib;
using StorageUtil;
using SydaVan;
using System.DirectoryServices;


namespace CalneVan
{
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        #region ICommonClient Methods
        
        /// <summary>
        /// To Copy Macro Settings from one Scope to All Configured Scopes.
        /// </summary>
        /// <param name="isNotify"></param>
        /// <param name="scope"></param>
        /// <param name="result"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyMacroSettingsToAllDomains(bool isNotify, string scope, out string result)
        {
            // message holds the outcome of the latest copy attempt and is reused when each scope's
            // line is added to result.
            string message = string.Empty;
            result = string.Empty;

            try
            {
                // isNotify chooses between the macro actions file and the macro management file,
                // and the same file name is used for both the source and the target scope.
                string macroSettingsFN = (string)(isNotify ? SSCommanVariables.MacroActionsFileName : SSCommanVariables.MacroMgmtFileName);

                // Only scopes already registered in ConfiguredScopes are visited, so nothing is
                // copied until LoadDomainSettingsWithRoles has filled that dictionary.
                foreach (ScopeManagement sm in DomainSettings.ConfiguredScopes.Values)
                {
                    try
                    {
                        // The comparison is ordinal and case-sensitive. For the source scope
                        // itself no copy is made, yet a line is still added below, carrying
                        // whatever message the previous scope left (empty if it comes first).
                        if (!String.Equals(sm.Scope, scope))
                        {
                            // The source is configDir/scope/file and the target is
                            // configDir/targetScope/file, both built from the same config
                            // directory.
                            CopyFile(CombinePaths(GetConfigDirectoryPath(), scope, macroSettingsFN), CombinePaths(GetConfigDirectoryPath(), sm.Scope, macroSettingsFN), true);

                            message = MessageStore.GetMessage(MessageCode.MacroSettingsCopySuccess);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one scope is caught here, so the loop goes on with the
                        // remaining scopes. The exception's display text goes into that scope's
                        // line.
                        message = string.Format(MessageStore.GetMessage(MessageCode.MacroSettingsCopyFailure), ExceptionUtil.DisplayMessage(ex));
                    }
                    // Each visited scope adds one line from the MacroSettingsCopyMsg template with
                    // its scope name and message. For example, three configured scopes give three
                    // lines, including one for the source scope.
                    result = string.Concat(result, string.Format(MessageStore.GetMessage(MessageCode.MacroSettingsCopyMsg), sm.Scope, message), Environment.NewLine);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoCopyDefaultSettingsToDomainFolder(string scopeDn, out string message)
        {
            try
            {
                // Everything is delegated to the helper. Only an exception replaces message with
                // the exception's display text.
                ServiceHelperUtil.DoCopyDefaultSettingsToDomainFolder(scopeDn, out message);
            }
            catch (Exception e)
            {
                message = ExceptionUtil.DisplayMessage(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteScope(string domain)
        {
            try
            {
                // The scope folder is the domain value joined under the config directory. That
                // value comes from the caller, so it is checked before anything is deleted.
                string configDir = (string)GetConfigDirectoryPath();
                string scopeDir = (string)CombinePaths(configDir, domain);
                // The recursive delete runs only when the resolved folder lies under the config
                // directory and exists. For example, a domain of "..\\other" resolves outside the
                // directory and is silently skipped.
                if (IsPathInsideFolder(configDir, scopeDir) && DirectoryExists(scopeDir))
                {
                    DeleteDirectory(scopeDir, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Checks whether path resolves to a location under baseFolder, comparing full paths
        /// without regard to case.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            // Adding exactly one trailing separator to the base means "C:\\cfg2\\x" does not count
            // as inside "C:\\cfg". An empty or null base resolves to the current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves "." and ".." segments, so a path that climbs out of the base
            // fails the prefix test.
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetobjectClassAndDNFormObjectGuid(List<string> objGuidlist, string domain)
        {
            try
            {
                // Any exception from the lookup yields an empty dictionary, so callers cannot tell
                // a failure from a lookup that found nothing.
                return ADLibrary.ADCommonMethods.GetobjectClassAndDNFromObjectGuid(objGuidlist, domain);
            }
            catch { }
            return new Dictionary<string,string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetObjectGuidFromDn(List<string> userdnlist, string domain)
        {
            try
            {
                return ADLibrary.ADCommonMethods.GetObjectGuidFromDn(userdnlist, domain);
            }
            catch { }
            return new Dictionary<string, string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetDefaultNotifyMacros()
        {
            try
            {
                // Returns the static dictionary object itself rather than a copy, so changes made
                // by a caller affect later calls.
                return MacroSettings.defNotifyMacros;
            }
            catch { }
            return new Dictionary<string,string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetDNFromObjectGuidForHD(List<string> moList, List<string> hdList, out Dictionary<string, string> hdDictn, string domain)
        {
            Dictionary<string, string> moDictn = new Dictionary<string, string>();
            hdDictn = new Dictionary<string, string>();
            try
            {
                // Help-desk entries are looked up first. If that lookup throws, both results stay
                // empty; if only the second one throws, hdDictn keeps its filled result and an
                // empty dictionary is returned.
                hdDictn = ADLibrary.ADCommonMethods.GetDNFromObjectGuid(hdList, domain);
                moDictn = ADLibrary.ADCommonMethods.GetDNFromObjectGuid(moList, domain);
            }
            catch { }
            return moDictn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetObjectGuidFromDnForHD(List<string> moList, List<string> hdList, out Dictionary<string, string> hdDictn, string domain)
        {
            Dictionary<string, string> moDictn = new Dictionary<string, string>();
            hdDictn = new Dictionary<string,string>();
            try
            {
                // Same order and failure behaviour as GetDNFromObjectGuidForHD, but mapping DNs to
                // GUIDs.
                hdDictn = ADLibrary.ADCommonMethods.GetObjectGuidFromDn(hdList, domain);
                moDictn = ADLibrary.ADCommonMethods.GetObjectGuidFromDn(moList, domain);
            }
            catch { }
            return moDictn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsExistLanguage(string language)
        {
            try
            {
                // An exception while checking is reported as the language not existing.
                return IsLanguageExists(language);
            }
            catch { }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveRoleSettings(string roleManagement, string domain)
        {
            try
            {
                // domain is used both to find the scope's domain name and as the folder part of
                // the saved file path.
                ScopeManagement scopeMgmt = (ScopeManagement)GetScopeManagementInstance(domain);
                string message = string.Empty;
                RoleManagement roleMgmt = (RoleManagement)GetRoleFromXml(roleManagement);
                // User DNs are swapped for object GUIDs before saving. The scope DN comes from the
                // scope's domain name, and its message output is ignored. The list becomes the
                // Values of the lookup result.
                roleMgmt.Users = ADCommonMethods.GetObjectGuidFromDn(roleMgmt.Users, ADCommonMethods.GetScopeDnFromDomain(scopeMgmt.DomainName, out message)).Values.ToList();
                // The file path is relative (domain/role file), and SaveSettingsValue's boolean
                // result becomes this method's result.
                return SaveSettingsValue(SerializeRoleToXml(roleMgmt), CombinePaths(domain, SSCommanVariables.RoleMgmtSettingsFileName));
            }
            catch
            {
                // Any failure along the way, including in parsing or lookup, is reported as false.
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string LoadRoleSettings(string scopeDn)
        {
            string xmlSettings = string.Empty;
            try
            {
                // xmlSettings is assigned before conversion. If a later step throws, the stored
                // XML, still holding GUIDs, is what gets returned.
                xmlSettings = (string)LoadSettingsObject(CombinePaths(scopeDn, SSCommanVariables.RoleMgmtSettingsFileName));
                // An empty file content skips conversion and returns the empty string.
                if (!String.Equals(xmlSettings, ""))
                {                    
                    RoleManagement roleMgmt = (RoleManagement)GetRoleFromXml(xmlSettings);
                    // Reverses SaveRoleSettings: the stored GUIDs are turned back into DNs in the
                    // scope given by scopeDn.
                    roleMgmt.Users = ADCommonMethods.GetDNFromObjectGuid(roleMgmt.Users, scopeDn).Values.ToList();
                    return (string)SerializeRoleToXml(roleMgmt);
                }
            }
            catch { }
            return xmlSettings;
        }

        /// <summary>
        /// Method to load all configured domain settings(loads particular domain's role management, if any)
        /// </summary>
        /// <param name="domainWithRoleManagementSettings">stores domain name and corresponding per domain role management</param>
        /// <returns></returns>
       [MethodImpl(MethodImplOptions.NoInlining)]
         public string LoadDomainSettingsWithRoles(out Dictionary<string, string> domainWithRoleManagementSettings)
        {
            // The out dictionary is created up front. If loading fails partway, it keeps the
            // entries added so far while the method returns an empty string.
            domainWithRoleManagementSettings = new Dictionary<string, string>();

            try
            {
                // Domain settings are read from the shared settings file and parsed into objects
                // before any scope is registered.
                DomainSettings domainSettings = (DomainSettings)ParseDomainSettings(LoadSettingsObject(SSCommanVariables.DomainSettingsFileName));

                foreach (ScopeManagement sm in domainSettings.Scopes)
                {
                    // Scopes are registered under a lowercased key, overwriting any earlier entry
                    // with that key. Entries missing from the file are not removed.
                    DomainSettings.ConfiguredScopes[(string)ToLowerText(sm.Scope)] = sm;

                    // The role map is keyed by the scope as written, not lowercased. Each value is
                    // the DN form of that scope's role settings, or whatever LoadRoleSettings
                    // falls back to.
                    domainWithRoleManagementSettings[sm.Scope] = LoadRoleSettings(sm.Scope);
                }

                return (string)DomainSettingsToXmlString(domainSettings);                
            }
            catch
            {
            }
            return string.Empty;
        }
        #endregion

        #region IAdminClient Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetSelfServiceReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string scopeDn)
        {
            try
            {
                string msg = string.Empty;

                ScopeManagement scopeMgmt = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                // The filters are passed through unchanged. Features.SelfService is the only thing
                // that sets this apart from the help-desk and admin report methods.
                return AuditManagement.GetAdminReports(action, status, dateFrom, dateTo, scopeDn, Features.SelfService);
            }
            catch { }

            // On failure an empty table named "General" is returned. The other two report methods
            // use "Helpdesk" and "Admin".
            return new DataTable("General");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetHelpDeskReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string scopeDn)
        {
            try
            {
                string msg = string.Empty;

                ScopeManagement scopeMgmt = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                // Same query with Features.Helpdesk.
                return AuditManagement.GetAdminReports(action, status, dateFrom, dateTo, scopeDn, Features.Helpdesk);
            }
            catch { }

            return new DataTable("Helpdesk");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetAdminReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string scopeDn)
        {
            try
            {
                string msg = string.Empty;

                ScopeManagement scopeMgmt = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                // Same query with Features.AdminUI.
                return AuditManagement.GetAdminReports(action, status, dateFrom, dateTo, scopeDn, Features.AdminUI);
            }
            catch { }

            return new DataTable("Admin");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicStatus IsValidTrialorLicensedVersion(string scopeDn, out string licMessage)
        {
            licMessage = string.Empty;
            try
            {
                // If the check throws, the result is LicStatus.Invalid and licMessage stays empty.
                return ServiceHelperUtil.CheckDomainLicense(scopeDn, out licMessage);
            }
            catch { }
            return LicStatus.Invalid;
        }

         #region License
         [MethodImpl(MethodImplOptions.NoInlining)]
        public string RefreshDomainLicense(string scopeDn)
        {
            try
            {
                return (string)RefreshDomainLicense2(scopeDn);
            }
            catch { }
            return String.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicStatus IsValidLicense(string licenceInfo, out string message)
        {
            message = string.Empty;
            try
            {
                // The license string is parsed into a LicenseInfo first. A parse failure is
                // reported as Invalid rather than thrown.
                return LicenceUtil.IsValidLicense((LicenseInfo)ParseLicenseInfo(licenceInfo), out message);
            }
            catch { }
            return LicStatus.Invalid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetInstalledDate(out string regLic)
        {
            regLic = string.Empty;
            try
            {
                LicenceUtil.GetInstalledDate(out regLic);
            }
            catch { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveLicence(string licenseInfo)
        {
            bool status = false;
            try
            {
                string licenseFileName = string.Empty;
                // A null or empty license string writes nothing and returns false.
                if (!string.IsNullOrEmpty(licenseInfo))
                {
                    try
                    {
                        licenseFileName = (string)GetLicenseFilePath();
                        // XElement.Parse rejects malformed XML by throwing. The inner catch then
                        // leaves status false, and the display text it builds is not returned.
                        XElement xmlLicenceInfo = XElement.Parse(licenseInfo);

                        SaveXElement(xmlLicenceInfo, licenseFileName);

                        status = true;
                    }
                    catch (Exception ex)
                    {
                        ExceptionUtil.DisplayMessage(ex);
                    }
                }
            }
            catch { }

            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLicenseInfo()
        {
            string str = string.Empty;
            try
            {
                string licenseFileName = (string)GetLicenseFilePath();
                // A missing license file gives an empty string.
                if (File.Exists(licenseFileName))
                {
                    str = LoadXElement(licenseFileName).ToString();
                    if (!String.IsNullOrEmpty(str))
                    {
                        try
                        {
                            // The loaded text is parsed again so the registered licenses can be
                            // updated before returning.
                            XElement xmlLicenceInfo = XElement.Parse(str);
                            Licenses registeredLicences = (Licenses)GetLicensesFromXmlElement(xmlLicenceInfo);
                            string message;
                            // Each license gets its status recomputed from its scope, and its
                            // LicKey rebuilt by encrypting its key XML. Only properties of the
                            // items change, not the list, so the foreach can continue. IndexOf
                            // finds the first item equal to info.
                            foreach (LicenseInfo info in registeredLicences.RegdLicenses)
                            {
                                message = string.Empty;
                                info.LicStatus = LicenceUtil.IsValidTrialorLicensedVersion(info.ScopeDn, out message).ToString();
                                registeredLicences.RegdLicenses[registeredLicences.RegdLicenses.IndexOf(info)].LicKey = (string)EncryptPassword(ConvertLicenseInfoToKeyXml(info).ToString());
                            }
                            // If anything in this block throws, str keeps the unmodified file
                            // content loaded above.
                            str = SerializeLicenses(registeredLicences).ToString();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch { }
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetLicInfo()
        {
            // The table always has these five columns, even when loading fails and it has no rows.
            DataTable Table = new DataTable("LicenseInfo");
            Table.Columns.Add("Scope");
            Table.Columns.Add("Product");
            Table.Columns.Add("Billing");
            Table.Columns.Add("Count");
            Table.Columns.Add("LicenseStatus");
            try
            {
                DomainSettings domainSettings = (DomainSettings)LoadDomainSettings();
                
                foreach (ScopeManagement sm in domainSettings.Scopes)
                {
                    // One row per scope. Product and billing are constants, the count is the
                    // scope's user objects, and the status column is always OFF. A failure
                    // mid-loop returns the rows added so far.
                    Table.Rows.Add(sm.Scope, SSCommanVariables.licProduct, SSCommanVariables.licBilling, GetObjectsCount(GeneralLib.DesktopControls.ObjectType.User, sm), LicStatus.OFF.ToString());
                }
            }
            catch { }
            return Table;
        }
        #endregion License

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBManagement DBStatus(out string message)
        {
            message = string.Empty;
            try
            {
                // Unlike the other operations, failures here reach the client as a typed SOAP
                // fault.
                return StorageUtil.DMUtil.DBStatus(out message);
            }
            catch (Exception e)
            {
                // The fault carries the exception's display text through
                // SetFaultAdditionalDetails.
                FormatFault formObj = new FormatFault();
                SetFaultAdditionalDetails(formObj, ExceptionUtil.DisplayMessage(e));
                throw new FaultException<FormatFault>(formObj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetGinaReports(string domainName)
        {
            try
            {
                // On failure an empty table named "GinaData" is returned.
                return (DataTable)GetGinaDataByDomain(domainName);
            }
            catch { }
            return new DataTable("GinaData");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, int> StatisticsReport(string scopeDn, string reportType, SSActions action, SSStatus status, DateTime? startDate, DateTime? endDate, out string message)
        {
            message = string.Empty;
            try
            {
                // Any exception gives an empty dictionary with message left empty.
                return ServiceHelperUtil.StatisticReportData(scopeDn, reportType, action, status, startDate, endDate, out message);
            }
            catch { }
            return new Dictionary<string, int>();
        }

        /// <summary>
        /// To Load Language Settings
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string LoadLanguageSettings()
        {
            try
            {
                // An exception gives an empty string.
                return (string)LoadLanguageSettings2();
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// To Check SS Gina Service Status
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GinaManagement CheckGinaStatus(string machineName, string scopeDn, out string message)
        {
            // Starts as a new instance, so the caller receives an object even when the scope
            // lookup or status check fails.
            GinaManagement ginaMgmt = new GinaManagement();
            try
            {
                ScopeManagement scopeMgmt = (ScopeManagement)GetScopeManagementInstance(scopeDn);
                // The scope's settings object is passed to the status check, which also sets
                // message.
                ginaMgmt = ClientInstUtil.CheckGinaStatus(machineName, scopeMgmt, out message);
                // A record is saved only when the machine is not already recorded as installed for
                // this scope. Two fields are saved as empty strings, and the rest come from the
                // status result.
                if (!IsGinaInstalled(machineName, scopeDn))
                {
                    SaveGinaInstall(GetGinaComputerName(ginaMgmt), string.Empty, string.Empty, GetGinaStatus(ginaMgmt), message, scopeDn, GetGinaAction(ginaMgmt), GetGinaVersion(ginaMgmt), GetGinaLink(ginaMgmt), GetGinaLinkText(ginaMgmt));
                }
            }
            catch (Exception ex)
            {
                // If the scope lookup throws before CheckGinaStatus runs, message is set here,
                // which also satisfies the out-parameter rule.
                message = ExceptionUtil.DisplayMessage(ex);
            }
            return ginaMgmt;
        }

        #endregion
    }
}
