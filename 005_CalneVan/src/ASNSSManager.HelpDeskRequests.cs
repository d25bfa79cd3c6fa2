/*
 * Carries out help-desk, admin and end-user account operations for the service: password reset,
 * unlock, profile attribute updates, template loading and help-desk report queries. Most
 * operations take the same path. They resolve a ScopeManagement or AccountManagement instance for
 * the domain or scope through ServiceHelperUtil and resolve the user's DN. They then make the
 * directory change through ADCommonMethods or ADObjectCreationUtil and record the outcome as a
 * token. On success they check the trail limitation and send mail; on failure they write an audit
 * log. Methods that process a request update an existing token, while the direct admin and user
 * methods create a new one. Each method catches exceptions itself and returns false, an empty
 * string or a table named "Failed" instead of throwing.
 */
using System;
using System.Data;
using System.ServiceModel;
using System.ServiceProcess;
using System.Linq;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using SelfServiceComman;
using GeneralLib.DesktopControls;
using ADLibrary;
using GeneralLib;
using ISSManager;
using SydaVan;
using ADUtil = GeneralLib.ADUtil;

namespace CalneVan
{
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        #region IHDClient Members
        /// <summary>
        /// Process Reset Request
        /// </summary>
        /// <param name="tokenManagement">Token Management Object</param>
        /// <param name="isChangeNextlogon">Flag - Change Password at Next logon</param>
        /// <param name="unlock">Flag - Unlock</param>
        /// <param name="enable">Flag - Enable</param>
        /// <param name="message">Reference Message</param>
        /// <returns>Status - Success/Failure</returns>
        public bool HDProcessResetRequest(TokenManagement tokenManagement, bool isChangeNextlogon, bool unlock, bool enable, string password, out string message)
        {
            // Starts false, so a missing scope or any exception caught below makes the method
            // return false.
            bool status = false;
            string userDn;
            SSStatus tokenStatus;
            // The catch below does not assign message, so after an exception it keeps whatever the
            // last completed call wrote into it.
            message = string.Empty;
            try
            {
                // The scope is looked up by the token's domain name. If it is null, no reset,
                // token update, mail or audit happens, and false is returned.
                ScopeManagement scopeObj = (ScopeManagement)ServiceHelperUtil.GetScopeMgmtInstance(tokenManagement.DomainName);
                // The DN lookup runs before the scope null check, and the message it writes is
                // replaced by ResetPassword's message whenever a scope exists.
                userDn = ServiceHelperUtil.GetUserDn(tokenManagement.UserName, tokenManagement.DomainName, out message);
                if (scopeObj != null)
                {
                    // The next-logon flag picks the option: true gives
                    // UserMustChangePasswordAtNextLogon and false gives None.
                    status = ADCommonMethods.ResetPassword(userDn, password, scopeObj,
                        isChangeNextlogon ? PasswordChangeOptions.UserMustChangePasswordAtNextLogon : PasswordChangeOptions.None, out message);

                    tokenStatus = status ? SSStatus.Completed : SSStatus.Failed;
                    // The existing token is updated with the ServerComponent interface, its own
                    // stored data, approval time, approval computer and approver, and the reset
                    // message. The unlock request path passes GetTokenTime here instead of
                    // GetApprovalTime.
                    TokenManagement.UpdateToken(GetTokenId(tokenManagement), tokenStatus, ClientInterface.ServerComponent,
                        (string)GetTokenData(tokenManagement), GetApprovalTime(tokenManagement), (string)GetApprovalComputer(tokenManagement),
                        (string)GetApprovalBy(tokenManagement), message);

                    // On success the trail limitation is checked and mail is sent with the new
                    // password passed along. On failure an HDReset audit entry is written instead
                    // of mail.
                    if (tokenStatus == SSStatus.Completed)
                    {
                        ServiceHelperUtil.CheckTrailLimitation(tokenManagement.DomainName);
                        ServiceHelperUtil.MailNotifications(tokenManagement.UserName, tokenManagement.ComputerName,
                            tokenManagement.DomainName, EmailAction.Reset, tokenManagement.Interface, SSActions.Reset, GetTokenId(tokenManagement), false, password);
                    }
                    else
                    {
                        AuditManagement.CreateLog(tokenManagement.UserName, tokenManagement.ComputerName, DateTime.Now, tokenManagement.Interface,
                            AuditType.HDReset, SSActions.Reset, tokenStatus, message, GetTokenId(tokenManagement), tokenManagement.DomainName);
                    }

                    // Unlock and enable run after the token is updated, whether or not the reset
                    // succeeded. Their results do not change the returned status, but each
                    // overwrites message, so the caller sees the message of the last operation
                    // run.
                    if (unlock)
                    {
                        ADCommonMethods.Unlock(userDn, scopeObj, out message);
                    }

                    if (enable)
                    {
                        // Passing true asks EnableDisableAcc to enable the account.
                        ADCommonMethods.EnableDisableAcc(userDn, true, scopeObj, out message);
                    }
                }
            }
            catch
            {
            }
            // Only the password reset result is returned.
            return status;
        }

        /// <summary>
        /// Process Unlock Request
        /// </summary>
        /// <param name="tokenManagement">Token Management Object</param>        
        /// <param name="message">Reference Message</param>
        /// <returns></returns>
        public bool HDProcessUnlockRequest(TokenManagement tokenManagement, out string message)
        {
            // Starts false, so a null scope or a caught exception returns false with no token
            // change.
            bool status = false;
            string userDn;
            SSStatus tokenStatus;
            message = string.Empty;

            try
            {
                ScopeManagement scopeObj = (ScopeManagement)ServiceHelperUtil.GetScopeMgmtInstance(tokenManagement.DomainName);
                userDn = ServiceHelperUtil.GetUserDn(tokenManagement.UserName, tokenManagement.DomainName, out message);
                if (scopeObj != null)
                {
                    // The returned status depends only on the unlock result.
                    status = ADCommonMethods.Unlock(userDn, scopeObj, out message);
                    tokenStatus = status ? SSStatus.Completed : SSStatus.Failed;
                    // The token records its request time, from GetTokenTime, in the approval-time
                    // argument, together with the unlock message.
                    TokenManagement.UpdateToken(GetTokenId(tokenManagement), tokenStatus, ClientInterface.ServerComponent,
                        (string)GetTokenData(tokenManagement), GetTokenTime(tokenManagement), (string)GetApprovalComputer(tokenManagement),
                        (string)GetApprovalBy(tokenManagement), message);

                    // Success sends unlock mail with an empty password argument; failure writes an
                    // HDUnlock audit entry.
                    if (tokenStatus == SSStatus.Completed)
                    {
                        ServiceHelperUtil.CheckTrailLimitation(tokenManagement.DomainName);
                        ServiceHelperUtil.MailNotifications(tokenManagement.UserName, tokenManagement.ComputerName,
                            tokenManagement.DomainName, EmailAction.Unlock, tokenManagement.Interface, SSActions.Unlock, GetTokenId(tokenManagement), false, string.Empty);
                    }
                    else
                    {
                        AuditManagement.CreateLog(tokenManagement.UserName, tokenManagement.ComputerName, DateTime.Now, tokenManagement.Interface,
                            AuditType.HDUnlock, SSActions.Unlock, tokenStatus, message, GetTokenId(tokenManagement), tokenManagement.DomainName);
                    }
                }
            }
            catch
            {
            }

            return status;
        }

        /// <summary>
        /// Verifies whether the help desk login is valid for performing the help desk operations in the domain
        /// </summary>
        /// <param name="helpdeskName">helpDeskName</param>
        /// <param name="userName">UserName</param>
        /// <param name="scopeDn">Scope DN</param>
        /// <param name="message">Reference Message</param>
        /// <returns>True if the help desk user is valid, False otherwise</returns>
        public bool HDHasPermission(string helpdeskName, string userName, string scopeDn, out string message)
        {
            bool status;
            message = string.Empty;

            try
            {
                // Unlike the token-processing methods, the scope here is resolved from the scope
                // DN argument rather than from a token's domain name.
                ScopeManagement scopeObj = (ScopeManagement)ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
                status = AuthorizationManager.HavePermission(helpdeskName, userName, scopeObj, out message);
            }
            catch
            {
                // Any exception is reported as no permission; message may still hold text written
                // before the exception.
                return false;
            }

            return status;
        }

        /// <summary>
        /// Updates the status of a token
        /// </summary>
        /// <param name="token">Token number</param>
        /// <param name="status">Processing status</param>
        /// <param name="approvalInterface">Approval Interface</param>        
        /// <param name="approvalTime">Approval Time</param>
        /// <param name="approvalComputer">Approval Computer</param>
        /// <param name="approvalBy">Approved by</param>        
        /// <param name="message">Result message</param>
        /// <returns>true if updation happens successfully; else false</returns>
        public bool UpdateToken(int token, SSStatus status, ClientInterface approvalInterface, string data, DateTime? approvalTime,
            string approvalComputer, string approvalBy, string message)
        {
            try
            {
                // The token is loaded first because the domain, interface, action, user and
                // computer used below come from the stored token, not from the parameters.
                TokenManagement tokenManagement = TokenManagement.GetTokenObjectByToken(token);
                // The trail limitation is checked only when the new status is Completed.
                if (status == SSStatus.Completed)
                {
                    ServiceHelperUtil.CheckTrailLimitation(tokenManagement.DomainName);
                }

                // Mail is sent only for tokens whose interface is neither KeysToGo nor Desktop and
                // whose action is Reset, Unlock or ProfileChange. It is sent before the token is
                // stored and for any new status.
                if (tokenManagement.Interface != ClientInterface.KeysToGo && tokenManagement.Interface != ClientInterface.Desktop)
                {
                    if (tokenManagement.Action == SSActions.Reset || tokenManagement.Action == SSActions.Unlock || tokenManagement.Action == SSActions.ProfileChange)
                    {
                        // Reset maps to EmailAction.Reset and Unlock to EmailAction.Unlock.
                        // ProfileChange, the only other action reaching here, maps to
                        // ChangePassword.
                        EmailAction emailAction = tokenManagement.Action == SSActions.Reset ? EmailAction.Reset :
                            tokenManagement.Action == SSActions.Unlock ? EmailAction.Unlock : EmailAction.ChangePassword;

                        ServiceHelperUtil.MailNotifications(tokenManagement.UserName,
                            tokenManagement.ComputerName, tokenManagement.DomainName, emailAction, tokenManagement.Interface,
                            tokenManagement.Action, token, false, string.Empty);
                    }
                }

                // Forwards every argument unchanged to the static TokenManagement.UpdateToken and
                // returns its result.
                return TokenManagement.UpdateToken(token, status, approvalInterface, data, approvalTime, approvalComputer, approvalBy, message);
            }
            catch
            {
            }
            // Reached only when an exception was caught above.
            return false;
        }
        #endregion

        #region IAdminClient Members
        /// <summary>
        /// Process Unlock Request
        /// </summary>
        /// <param name="helpDesk">Helpdesk Name</param>
        /// <param name="username">UserName</param>
        /// <param name="computerName">ComputerName, the machine in which request is made</param>
        /// <param name="scopeDn">Scope Dn</param>
        /// <param name="clientInterface">Client Interface</param>
        /// <param name="message">Reference Message</param>
        /// <returns>Success - Returns true => Unlock Failed - Returns false</returns>
        public bool HDProcessUnlock(string helpDesk, string computerName, string username, string scopeDn, ClientInterface clientInterface, out string message)
        {
            // Defaults describe a refused or failed unlock. The token stays 0 until it is created
            // after the unlock attempt.
            bool retVal = false;
            SSStatus status = SSStatus.Failed;
            int token = 0;
            message = string.Empty;

            try
            {
                ScopeManagement objScopeMgmt = (ScopeManagement)ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                // The DN is resolved before the checks, and the checks below overwrite the message
                // it produces.
                string pstrUserDn = ADCommonMethods.GetUserDn(username, ADCommonMethods.GetDirectoryEntry(objScopeMgmt, out message), out message);

                // The user must first be valid in the scope, and then the help desk must have
                // permission for that user. Either failure sets a fixed message key and skips the
                // unlock, token creation and audit, so no token exists for refused requests.
                if (!AuthorizationManager.IsValidUser(username, objScopeMgmt, out message))
                {
                    message = "USER_NOT_LEGIBLE_FOR_ACTION";
                }
                else if (!AuthorizationManager.HavePermission(helpDesk, username, objScopeMgmt, out message))
                {
                    message = "NO_PERMISSION_FOR_OPERATION";
                }
                else
                {
                    // On a successful unlock, mail is sent while token is still 0, because the
                    // token is created only after this block.
                    if (ADCommonMethods.Unlock(pstrUserDn, objScopeMgmt, out message))
                    {
                        status = SSStatus.Completed;
                        ServiceHelperUtil.MailNotifications(username, computerName, scopeDn, EmailAction.HDUnlock,
                            clientInterface, SSActions.Unlock, token, false, string.Empty);
                        retVal = true;
                        ServiceHelperUtil.CheckTrailLimitation(scopeDn);
                    }

                    // A token is created for both outcomes. It records the help desk as approver,
                    // the client computer as approval computer, the current time as both request
                    // and approval time, and the unlock message.
                    token = TokenManagement.CreateToken(username, computerName, DateTime.Now, clientInterface, SSActions.Unlock, status,
                        clientInterface, DateTime.Now, computerName, helpDesk, string.Empty, message, scopeDn);

                    // Failures are audited as HDAdminUnlock under the new token number.
                    if (status != SSStatus.Completed)
                    {
                        AuditManagement.CreateLog(username, computerName, DateTime.Now, clientInterface,
                            AuditType.HDAdminUnlock, SSActions.Unlock, status, message, token, scopeDn);
                    }
                }
            }
            catch (Exception exc)
            {
                // retVal keeps its value, so an exception after a successful unlock still returns
                // true while message carries the exception text.
                message = exc.Message;
            }

            return retVal;
        }

        /// <summary>
        /// Load Template With Values
        /// </summary>
        /// <param name="helpdesk"></param>
        /// <param name="username"></param>
        /// <param name="scopeDn"></param>
        /// <param name="message"></param>
        /// <returns>Success - object of ADPropertiesTemplate with values stored in it</returns>
        public string HDLoadTemplateWithValues(string helpdesk, string username, string scopeDn, out string message)
        {
            message = string.Empty;

            try
            {
                ScopeManagement objScopeMgmt = (ScopeManagement)ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                // This is the same validity and permission gate as the admin unlock. A refusal
                // leaves the fixed key in message and falls through to return an empty string.
                if (!AuthorizationManager.IsValidUser(username, objScopeMgmt, out message))
                {
                    message = "USER_NOT_LEGIBLE_FOR_ACTION";
                }
                else if (!AuthorizationManager.HavePermission(helpdesk, username, objScopeMgmt, out message))
                {
                    message = "NO_PERMISSION_FOR_OPERATION";
                }
                else
                {
                    // The scope's AccountManagement supplies the template, which is then filled
                    // with this user's attribute values and serialized. The ToString of the
                    // serialized form is returned.
                    AccountManagement accountManagement = (AccountManagement)ServiceHelperUtil.GetAccountMgmtInstance(scopeDn);
                    ADPropertiesTemplate propertyTemplate = accountManagement.propertiesObj;

                    propertyTemplate = ADCommonMethods.LoadTemplateWithValues(username, scopeDn, propertyTemplate, out message);
                    return SerializeAdPropertiesTemplate(propertyTemplate).ToString();
                }
            }
            catch
            {
            }

            // An empty string is returned both for refused checks and for caught exceptions. Only
            // message tells them apart, and it is not set by the catch.
            return string.Empty;
        }

        /// <summary>
        /// Updates AD Object Attributes
        /// </summary>
        /// <param name="helpdesk">HelpDesk Name</param>
        /// <param name="username">User Login Name</param>
        /// <param name="objData">Dictionary Holding Attributes and corresponding Values to be set</param>
        /// <param name="updateMode">Update Mode</param>
        /// <param name="domainName">Domain Name</param>
        /// <param name="computerName">Client Machine</param>
        /// <param name="interfaceType">Interface Type</param>
        /// <param name="message">Reference Message</param>
        /// <returns>Returns Summary Data</returns>
        public string HDUpdateObject(string helpdesk, string username, Dictionary<string, object> objData, string updateMode,
            string domainName, string computerName, ClientInterface interfaceType, out string message)
        {
            string result = string.Empty;
            bool success = false;
            message = string.Empty;
            int token = 0;

            try
            {
                // The domain name is used both to resolve the DN and as the scope for the update.
                string userDn = ServiceHelperUtil.GetUserDn(username, domainName, out message);
                // The update mode string is parsed by name into AttributeUpdationMode. Enum.Parse
                // is case-sensitive here and throws on an unknown name, which the catch turns into
                // an empty result with no token.
                result = ADObjectCreationUtil.UpdateObject(userDn, objData, (ADUtil.AttributeUpdationMode)
                    Enum.Parse(typeof(ADUtil.AttributeUpdationMode), updateMode), domainName, out success, AuditType.HDObjectUpdate, string.Empty, out message);

                // Completion is judged from the result text, not from the success out value. The
                // result must be exactly "USER_PROFILE_UPDATED", or contain "USER_ADDED_TO_GROUP"
                // anywhere, for example a longer text that includes that key. Anything else counts
                // as Failed.
                SSStatus status = result == "USER_PROFILE_UPDATED" ||
                    result.Contains("USER_ADDED_TO_GROUP") ? SSStatus.Completed : SSStatus.Failed;

                // The token's return value is converted through ToString and int.Parse. The token
                // stores XML built from the changed attributes and records the help desk as
                // approver.
                token = int.Parse(TokenManagement.CreateToken(username, computerName, DateTime.Now, interfaceType,
                    SSActions.ProfileChange, status, ClientInterface.ServerComponent, DateTime.Now, computerName, helpdesk,
                    ServiceHelperUtil.GetProfileUpdateXmlData(objData, username, domainName), message, domainName).ToString());

                // Completed changes check the trail limitation and send profile-change mail;
                // failures write an HDProfileChange audit entry.
                if (status == SSStatus.Completed)
                {
                    ServiceHelperUtil.CheckTrailLimitation(domainName);
                    ServiceHelperUtil.MailNotifications(username, computerName, domainName,
                        EmailAction.ProfileChange, interfaceType, SSActions.ProfileChange, token, false, string.Empty);
                }
                else
                {
                    AuditManagement.CreateLog(username, computerName, DateTime.Now, interfaceType,
                       AuditType.HDProfileChange, SSActions.ProfileChange, status, message, token, domainName);
                }
            }
            catch
            {
            }

            // result is returned even if a later step threw, because it is assigned before token
            // creation.
            return result;
        }

        /// <summary>
        /// Gets Helpdesk Process Reports
        /// </summary>
        /// <param name="helpDesk">Helpdesk Name</param>
        /// <param name="scopeDn">Scope Dn</param>
        /// <param name="action">Action Name</param>
        /// <param name="status">Status</param>
        /// <param name="from">Start Date</param>
        /// <param name="to">End Date</param>
        /// <param name="message">Reference Message</param>
        /// <returns>Success - Returns data => Failure - Returns empty table</returns>
        public DataTable GetHelpDeskProcessReports(string helpDesk, string scopeDn, SSActions action, SSStatus status, DateTime? from, DateTime? to, out string message)
        {
            try
            {
                // The Process kind selects processed-request data. The conditional expressions
                // pass each nullable date through as it is: null stays null, and otherwise its
                // value is passed.
                return HelpDeskUtil.GetHelpDeskRequests(helpDesk, ServiceHelperUtil.GetScopeMgmtInstance(scopeDn),
                    action, HDReqData.Process, status, from == null ? from : from.Value, to == null ? to : to.Value, out message);
            }
            catch (Exception exc)
            {
                message = exc.Message;
                // On any exception the caller gets an empty table named "Failed", and message
                // holds the exception text.
                return new DataTable("Failed");
            }
        }

        /// <summary>
        /// Gets Helpdesk Notify Reports
        /// </summary>
        /// <param name="helpDesk">Helpdesk Name</param>
        /// <param name="scopeDn">Scope Dn</param>
        /// <param name="lastNotifyTime">Last Notify Time</param>
        /// <param name="message">Reference Message</param>
        /// <returns>Success - Returns data => Failure - Returns empty table</returns>
        public DataTable GetHelpDeskNotifyReports(string helpDesk, string scopeDn, DateTime lastNotifyTime, out string message)
        {
            try
            {
                // Notify reports are fixed to open FirstLogin requests from lastNotifyTime onward,
                // with no upper date bound.
                return HelpDeskUtil.GetHelpDeskRequests(helpDesk, ServiceHelperUtil.GetScopeMgmtInstance(scopeDn),
                    SSActions.FirstLogin, HDReqData.Notify, SSStatus.Open, lastNotifyTime, null, out message);
            }
            catch (Exception exc)
            {
                message = exc.Message;
                return new DataTable("Failed");
            }
        }
        #endregion

        #region IUserClient Members

        /// <summary>
        /// Load Template With Values
        /// </summary>       
        /// <param name="username"></param>
        /// <param name="scopeDn"></param>
        /// <param name="message"></param>
        /// <returns>Success - object of ADPropertiesTemplate with values stored in it</returns>
        public string LoadTemplateWithValues(string username, string scopeDn, out string message)
        {
            ADPropertiesTemplate propertyTemplate;
            string result;

            try
            {
                // Unlike the help-desk variant, this runs no validity or permission check before
                // loading the user's values.
                AccountManagement accountManagement = (AccountManagement)ServiceHelperUtil.GetAccountMgmtInstance(scopeDn);
                propertyTemplate = accountManagement.propertiesObj;

                propertyTemplate = ADCommonMethods.LoadTemplateWithValues(username, scopeDn, propertyTemplate, out message);
                result = SerializeAdPropertiesTemplate(propertyTemplate).ToString();
            }
            catch (Exception exc)
            {
                // Exceptions return an empty string, with the exception text in message.
                message = exc.Message;
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Updates AD Object Attributes
        /// </summary>
        /// <param name="username">User Login Name</param>
        /// <param name="objData">Dictionary Holding Attributes and corresponding Values to be set</param>
        /// <param name="updateMode">Update Mode</param>
        /// <param name="scopeDn">Scope Dn</param>
        /// <param name="message">Reference Message</param>
        /// <param name="auditType">Audit Type</param>
        /// <param name="computerName">Client Machine</param>
        /// <param name="interfaceType">Interface Type</param>
        /// <param name="action">Action Name</param>
        /// <param name="time">Time</param>
        /// <param name="success">Flag Success</param>
        /// <param name="language">Language</param>
        /// <returns>Returns Summary Data</returns>
        public string UpdateObject(string username, Dictionary<string, object> objData, string updateMode, string scopeDn,
            out string message, AuditType auditType, string computerName, ClientInterface interfaceType,
            SSActions action, DateTime time, out bool success, string language)
        {
            string result = string.Empty;
            // Both start empty. A non-empty logMessage later replaces message with its localized
            // text.
            string logMessage = message = string.Empty;
            success = false;
            int token;
            string userDN;
            SSStatus status;

            try
            {
                token = 0;
                userDN = ServiceHelperUtil.GetUserDn(username, scopeDn, out message);

                // Only the ProfileChange audit type changes the directory. Other types, such as
                // ForgotUsername, skip the update, leaving result empty and success false.
                if (auditType == AuditType.ProfileChange)
                {
                    result = ADObjectCreationUtil.UpdateObject(userDN, objData, (ADUtil.AttributeUpdationMode)
                        Enum.Parse(typeof(ADUtil.AttributeUpdationMode), updateMode), scopeDn, out success, auditType, language, out message);

                    if (success)
                    {
                        ServiceHelperUtil.CheckTrailLimitation(scopeDn);
                    }

                    // Set even when the update fails, so the localized text replaces the update's
                    // own message either way.
                    logMessage = "PROFILE_HAS_BEEN_MODIFIED";
                }

                // A success with action ProfileChange gives Completed, and a success with any
                // other action gives Open. A failure with an empty result, where no update was
                // attempted, gives Open. A failure with a non-empty result gives Failed.
                status = success ? (action == SSActions.ProfileChange ? SSStatus.Completed : SSStatus.Open) :
                    (string.IsNullOrEmpty(result) ? SSStatus.Open : SSStatus.Failed);

                // The token uses the caller's time as request time and leaves the approval time,
                // computer and approver empty. The XML of the requested changes is stored as its
                // data.
                token = int.Parse(TokenManagement.CreateToken(username, computerName, time, interfaceType,
                    action, status, ClientInterface.ServerComponent, null, string.Empty, string.Empty,
                    ServiceHelperUtil.GetProfileUpdateXmlData(objData, username, scopeDn), message, scopeDn).ToString());

                // For ForgotUsername, a created token with a positive number counts as success.
                if (auditType == AuditType.ForgotUsername && token > 0)
                {
                    success = true;
                    logMessage = "RETRIEVED_USER_OBJECT";
                }

                // When a key was chosen above, message becomes the text for that key in the
                // requested language.
                if (!string.IsNullOrEmpty(logMessage))
                {
                    message = SelfServiceComman.LanguageSettings.GetLanguageValue(logMessage, language);
                }

                // An audit entry is written for every outcome here, whereas the help-desk methods
                // log only failures.
                AuditManagement.CreateLog(username, computerName, time, interfaceType, auditType, action,
                    status, message, token, scopeDn);

                // Mail is sent for every outcome. ProfileChange sends user-profile-change mail
                // with the flag set to true; every other audit type sends forgot-username mail.
                ServiceHelperUtil.MailNotifications(username, computerName, scopeDn,
          auditType == AuditType.ProfileChange ? EmailAction.UserProfileChange : EmailAction.ForgotUsername,
          interfaceType, action, token, auditType == AuditType.ProfileChange, string.Empty);
            }
            catch (Exception exc)
            {
                // success is not reset here, so it may already be true when an exception reaches
                // this point.
                message = exc.Message;
            }

            return result;
        }
        #endregion
    }
}
