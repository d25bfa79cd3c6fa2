using System;
using System.Collections.Generic;
using System.Data;
using ADLibrary;
using GeneralLib;
using ISSManager;
using SelfServiceComman;
using SydaVan;

namespace CalneVan
{
    /// <summary>
    /// The contract operations no piece of ASNSSManager implements; each one calls the
    /// existing method that does its work, in the form of the neighbouring operations.
    /// </summary>
    public partial class ASNSSManager
    {
        #region IHDClient

        /// <summary>
        /// Requests of the scope waiting for the help desk, limited to the users the help-desk user may act on.
        /// </summary>
        public DataTable GetHelpDeskRequests(string helpDesk, string scopeDn, SSActions action, DateTime? from, DateTime? to, out string message)
        {
            try
            {
                return HelpDeskUtil.GetHelpDeskRequests(helpDesk, ServiceHelperUtil.GetScopeMgmtInstance(scopeDn),
                    action, HDReqData.Request, SSStatus.All, from, to, out message);
            }
            catch (Exception exc)
            {
                message = exc.Message;
                return new DataTable("Failed");
            }
        }

        #endregion

        #region ICommonClient, IUserClient

        /// <summary>
        /// Keys and texts of one language of the language file.
        /// </summary>
        public Dictionary<string, string> GetKeysAndValues(string language)
        {
            Dictionary<string, string> keysValues = new Dictionary<string, string>();
            try
            {
                foreach (LanguageSettings languageSettings in LanguageSettings.GetListLanguageSetting(LoadLanguageSettings2()))
                {
                    if (StringEqual(languageSettings.Language, language))
                    {
                        foreach (LKeysValues keyValue in languageSettings.KeysValues)
                        {
                            keysValues[keyValue.Key] = keyValue.Value;
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
            return keysValues;
        }

        #endregion

        #region IUserClient

        /// <summary>
        /// Changes the user's own password (the current one is checked by AD).
        /// </summary>
        public bool ChangePassword(string userName, string scopeDn, ClientInterface intrefaceType, string computerName, string currentPassword,
            string newPassword, string language, out string message)
        {
            bool changed = false;
            message = string.Empty;
            try
            {
                ScopeManagement scope = GetScopeManagementInstance(scopeDn);
                if (scope == null)
                {
                    message = NotConfigured;
                    return false;
                }

                // the current password is checked by a bind of the user (AD checks it again in ChangePassword)
                changed = AuthorizationManager.IsLogin(userName, currentPassword, scope, out message)
                    && ADCommonMethods.ChangePassword(userName, scope, currentPassword, newPassword, out message);
                CreateAuditLog(userName, computerName, GetCurrentTime(), intrefaceType, AuditType.ChangePassword, SSActions.ChangePassword,
                    changed ? SSStatus.Success : SSStatus.Failed, message, 0, scopeDn);
                if (changed)
                {
                    CheckTrailLimitation(scopeDn);
                    SendNotificationMail(userName, computerName, scopeDn, EmailAction.ChangePassword, intrefaceType, SSActions.ChangePassword, 0, true, string.Empty);
                }
            }
            catch (Exception exc)
            {
                message = exc.Message;
            }
            return changed;
        }

        /// <summary>
        /// Saves the user's security questions and answers after checking them against the scope's registration rules.
        /// </summary>
        public bool SaveEnroll(string userName, string computerName, DateTime time, string data, ClientInterface interfaceType, AuthorizationType entrollType,
            bool isRegistered, string scopeDn, bool selfservice, string language, out string message)
        {
            bool saved = false;
            message = string.Empty;
            try
            {
                if (ServiceHelperUtil.IsValidEnroll(data, scopeDn, language, out message))
                {
                    saved = EnrollManagement.SaveEnroll(userName, computerName, time, data, interfaceType, entrollType, isRegistered, scopeDn, out message);
                }
                CreateAuditLog(userName, computerName, time, interfaceType, AuditType.Register, SSActions.Register,
                    saved ? SSStatus.Success : SSStatus.Failed, message, 0, scopeDn);
                if (saved)
                {
                    SendNotificationMail(userName, computerName, scopeDn, EmailAction.Registered, interfaceType, SSActions.Register, 0, selfservice, string.Empty);
                }
            }
            catch (Exception exc)
            {
                message = exc.Message;
            }
            return saved;
        }

        /// <summary>
        /// What a logged-in user may do (the tail of LoginUser), with the client's audit record.
        /// </summary>
        public void AfterUserLoggedIn(string username, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType, SSActions action,
            SSStatus status, string scopeDn, out string message, out bool isReguser, out bool hasSelfService, out bool isHDReqMem)
        {
            message = string.Empty;
            isReguser = hasSelfService = isHDReqMem = false;
            try
            {
                ScopeManagement scope = GetScopeManagementInstance(scopeDn);
                hasSelfService = AuthorizationManager.HasSelfService(username, scope, out message);
                isHDReqMem = AuthorizationManager.HasHelpDesk(username, scope, out message);
                isReguser = CommonMethods.CheckRegUserExists(username, scopeDn);
                CreateAuditLog(username, computerName, time, interfaceType, auditType, action, status, message, 0, scopeDn);
            }
            catch (Exception exc)
            {
                message = exc.Message;
            }
        }

        /// <summary>
        /// Stores a user's request for the help desk as a pending token (the state the help desk's request list reads).
        /// </summary>
        public bool SaveRequest(string username, string scopeDn, string computerName, string data, ClientInterface interfaceType)
        {
            try
            {
                return TokenManagement.CreateToken(username, computerName, GetCurrentTime(), interfaceType, SSActions.Other, SSStatus.Pending,
                    ClientInterface.NA, null, null, null, data, string.Empty, scopeDn) > 0;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// The user's requests of one action between two dates.
        /// </summary>
        public DataTable GetUserRequests(string userName, DateTime startDate, DateTime endDate, SSActions action, string scopeDn)
        {
            try
            {
                return NamedTable(TokenManagement.GetUserRequests(userName, startDate, endDate, action, scopeDn));
            }
            catch
            {
            }
            return new DataTable("Requests");
        }

        /// <summary>
        /// All requests of the user.
        /// </summary>
        public DataTable GetUserAllRequests(string userName, string scopeDn)
        {
            try
            {
                return NamedTable(TokenManagement.GetDataByUser(userName, scopeDn));
            }
            catch
            {
            }
            return new DataTable("Requests");
        }

        /// <summary>
        /// DNs of objects given by their GUIDs.
        /// </summary>
        public Dictionary<string, string> GetDNFormObjectGuid(List<string> objGuidlist, string scopeDn)
        {
            try
            {
                return ADCommonMethods.GetDNFromObjectGuid(objGuidlist, scopeDn);
            }
            catch
            {
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// The user changes the status of his own request (e.g. cancels it).
        /// </summary>
        public bool UserUpdateToken(int token, SSStatus status, string message)
        {
            try
            {
                return TokenManagement.UpdateToken(token, status, ClientInterface.NA, string.Empty, GetCurrentTime(), string.Empty, string.Empty, message);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// A DataTable crosses WCF only with a name.
        /// </summary>
        private static DataTable NamedTable(DataTable table)
        {
            if (string.IsNullOrEmpty(table.TableName))
            {
                table.TableName = "Requests";
            }
            return table;
        }

        #endregion
    }
}
