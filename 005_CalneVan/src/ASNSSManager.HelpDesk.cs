/*
 * Runs help desk operations against Active Directory through a scope's stored bind settings. Some
 * calls look up single objects by DN: a computer's cn or a user's userPrincipalName. Others check
 * that user names exist, or validate a help desk login and write an audit entry for it. Password
 * resets take two steps: HDPasswordResetInit checks the user and the help desk permission, then
 * creates a token. HDPasswordReset then checks the token against the same user name before
 * resetting, updating the token, notifying and optionally unlocking or enabling. The token-reading
 * methods serve profile update requests, which HDProcessUpdateRequest applies. Failures come back
 * as default return values plus a message, or are swallowed.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ISSManager;
using SelfServiceComman;
using ADLibrary;
using GeneralLib;
using SydaVan;
using StorageUtil;
using System.Runtime.CompilerServices;
using System.DirectoryServices;
using System.Linq;

namespace CalneVan
{
    /// <summary>
    /// Class defining methods to be exposed as web service for
    /// client access.
    /// </summary>
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        #region IWCFManager Members

        /// <summary>
        /// A method to get the computer name of the given DN
        /// </summary>
        /// <param name="compuerDn">Computer DN to process</param>
        /// <param name="scopeDn">Scope DN</param>
        /// <param name="message">Message object reference for any message</param>
        /// <returns>computer name or string.Empty</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetComputerName(string compuerDn, string scopeDn, out string message)
        {
            // Stays empty unless the cn read succeeds, so callers should check message to tell a
            // failure from a blank result.
            string computerName = string.Empty;
            message = string.Empty;

            try
            {
                // The scope settings supply both the credentials and the input for choosing a
                // domain controller for the bind.
                ScopeManagement scopeLoginInfo = (ScopeManagement)GetScopeManagementInstance(scopeDn);

                string connectedDC = ADCommonMethods.GetConnectedDC(scopeLoginInfo, out message);
                string ldapPrefix = string.IsNullOrEmpty(connectedDC) ?
                    string.Format(@"LDAP://{0}", compuerDn) :
                    string.Format(@"LDAP://{0}/{1}", connectedDC, compuerDn);

                // With no stored password, the entry binds with the calling process's own security
                // context instead of the scope's username.
                DirectoryEntry adEntiry = (string.IsNullOrEmpty(scopeLoginInfo.Password)) ?
                    new DirectoryEntry(ldapPrefix) :
                    new DirectoryEntry(ldapPrefix, scopeLoginInfo.Username, scopeLoginInfo.Password);

                try
                {
                    // If the object has no cn value, indexing element 0 throws, and the outer
                    // catch puts the error into message.
                    computerName = adEntiry.Properties["cn"][0].ToString();
                }
                finally
                {
                    // Disposing in finally releases the bind even when the property read throws.
                    if (adEntiry != null)
                        adEntiry.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Replaces any message set earlier by GetConnectedDC, so only the exception text
                // reaches the caller.
                message = ex.GetErrorMessage();
            }
            return computerName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveAccountSettings(string accMgmtXml, string scopeDn, out string message)
        {
            // Starts false, and the catch forces it back to false, so any exception during
            // deserializing or saving reports failure.
            bool returnValue = default(bool);
            try
            {
                // Set to the success text before the work, so it survives only if nothing throws.
                message = AdminMessages.MSG_ACCOUNT_SETTINGS_SAVED_SUCCESS;
                // The deserialized settings are assigned before the file is written, so the
                // assigned settings stay in place even if saving returns false.
                AuthorizationManager.accountManagement = (AccountManagement)DeserializeAccountManagement(accMgmtXml);
                // The target path is built from scopeDn and the settings file name, so settings
                // are stored per scope.
                returnValue = SaveSettingsValue(accMgmtXml, CombinePaths(scopeDn, SSCommanVariables.AccMgmtSettingsFileName));
            }
            catch (System.Exception ex)
            {
                message = ex.GetErrorMessage();
                returnValue = false;
            }
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckScopeNameExist(string scopeName, string scope, out string message)
        {
            // Delegates entirely to the helper, including how message is filled.
            return ServiceHelperUtil.CheckScopeNameExist(scopeName, scope, out message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckUserExist(List<string> userNames, string scopeDn, out List<string> validUser, out string message)
        {
            message = string.Empty;
            bool returnValue = false;
            // Created before the try, so the caller always receives a list, empty if lookup fails
            // early.
            validUser = new List<string>();
            try
            {
                ScopeManagement scopeLoginInfo = ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
                // Scope is replaced with the value derived from the domain name before any user
                // search; the message from this call is overwritten by the per-user lookups.
                scopeLoginInfo.Scope = ADCommonMethods.GetScopeDnFromDomain(scopeLoginInfo.DomainName, out message);
                foreach (string userName in userNames)
                {
                    // A directory entry is built for each name, and message ends up holding
                    // whatever the last lookup reported.
                    string userDn = ADCommonMethods.GetUserDn(userName,
                        ADCommonMethods.GetDirectoryEntry(scopeLoginInfo, out message), out message);
                    // Names that do not resolve are skipped silently: for ["a","b"] where only "b"
                    // resolves, validUser holds b's DN and the result is true.
                    if (!string.IsNullOrEmpty(userDn))
                    {
                        validUser.Add(userDn);
                        returnValue = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Uses the raw exception message, unlike the other methods' GetErrorMessage.
                message = ex.Message;
            }
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsValidHelpDesk(string userName, string password, string scopeDn, ClientInterface clientUI,
            string clientMachine, out string message, out LicStatus licStatus)
        {
            bool returnValue = false;
            // Stays Actual unless the credential check passes and the licence check runs.
            licStatus = LicStatus.Actual;
            message = string.Empty;

            try
            {
                ScopeManagement scopeLoginInfo = (ScopeManagement)GetScopeManagementInstance(scopeDn);
                // The licence and help desk role checks run only after the username and password
                // are accepted.
                if (AuthorizationManager.IsLogin(userName, password, scopeLoginInfo, out message))
                {
                    licStatus = LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);
                    // Overwrites the licence check's message. The audit entry that follows is
                    // written for both success and failure, with token 0 because no token exists
                    // for a login.
                    returnValue = AuthorizationManager.IsValidHelpDesk(userName, scopeLoginInfo, out message);
                }

                //  Audit the logged information
                CreateAuditLog(userName, clientMachine, DateTime.Now,
                    clientUI, AuditType.HelpDeskManagement, SSActions.HDLogin, returnValue ? SSStatus.Success : SSStatus.Failure,
                    message, 0, scopeDn);
            }
            catch { }
            // Any exception, including one from audit logging, is swallowed, and the value set so
            // far is returned.
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HDPasswordReset(string userName, string scopeDn, int token, bool enable, bool unlock,
            string password, PasswordChangeOptions passwordOption, out string message)
        {
            bool returnValue = false;
            message = string.Empty;
            try
            {
                SSStatus status = SSStatus.Failure;
                ScopeManagement scopeLoginInfo = (ScopeManagement)GetScopeManagementInstance(scopeDn);

                // The token carries the user name, computer, interface and approval fields
                // recorded when HDPasswordResetInit created it.
                TokenManagement userDataset = (TokenManagement)GetTokenObject(token);

                //  Only the user the token was created for may be reset with it
                if (userDataset == null ||
                    !string.Equals((string)GetTokenUserName(userDataset), userName, StringComparison.OrdinalIgnoreCase))
                {
                    // Returns before any directory change, token update or audit entry, so a
                    // mismatched or unknown token leaves everything unchanged.
                    message = Messages.MSG_USER_NOT_AUTH_TO_ACCESS_THIS_FUNCTIONALITY;
                    return false;
                }

                string userDn = string.Empty;


                // The DN is found through the scope's directory entry; message is reused and
                // overwritten by each step.
                userDn = ADCommonMethods.GetUserDn(userName, ADCommonMethods.GetDirectoryEntry(scopeLoginInfo, out message), out message);

                //  Set new password
                if (ADCommonMethods.ResetPassword(userDn, password, scopeLoginInfo, passwordOption, out message))
                {
                    // The notification receives the new password and the token's original computer
                    // and interface.
                    returnValue = true;
                    SendNotificationMail(userName, GetTokenComputerName(userDataset), scopeDn, EmailAction.ResetPassword,
                        GetTokenInterface(userDataset), SSActions.ResetUserPassword, token, false, password);
                    CheckTrailLimitation(scopeDn);
                    status = SSStatus.Success;
                }
                // The token is updated in both outcomes with the final status, carrying over its
                // data and approval fields from the stored token.
                TokenManagement.UpdateToken(token, status, GetApprovalInterface(userDataset), userDataset.Data,
                    DateTime.Now, (string)GetApprovalComputer(userDataset), (string)GetApprovalBy(userDataset), message);

                //  Audit the logged information
                if (status != SSStatus.Success)
                {
                    // Only failed resets are audited at this point.
                    CreateAuditLog(userName, GetTokenComputerName(userDataset), GetTokenTime(userDataset),
                        GetTokenInterface(userDataset), AuditType.UserManagement, SSActions.ResetUserPassword, status,
                        message, token, scopeDn);
                }

                // Unlock and enable results go into a separate variable so they never replace the
                // reset message returned to the caller.
                string aduMessage = string.Empty;
                if (unlock)
                {
                    // Unlock and enable run even when the password reset failed, as long as
                    // nothing before them threw.
                    ADCommonMethods.Unlock(userDn, scopeLoginInfo, out aduMessage);
                }
                //  Enable the AD object if requested
                if (enable)
                {
                    // This call is reached only when enable is true, so it can only enable the
                    // account here.
                    ADCommonMethods.EnableDisableAcc(userDn, enable, scopeLoginInfo, out aduMessage);
                }
            }
            catch { }
            // Exceptions are swallowed; a true result can come back even if a later unlock or
            // enable call threw.
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int HDPasswordResetInit(string userName, string scopeDn, string helpDesk, ClientInterface clientUI,
            string clientMachine, out string passwordInfo, out string message)
        {
            message = string.Empty;
            // -1 tells the caller that no token was created.
            int passwordToken = -1;
            passwordInfo = string.Empty;
            try
            {
                // Uses GetScopeMgmtInstance, unlike the other methods, which call
                // GetScopeManagementInstance.
                ScopeManagement scopeLoginInfo = (ScopeManagement)GetScopeMgmtInstance(scopeDn);

                //  Varify whether user exist & is a domain user
                if (AuthorizationManager.IsValidUser(userName, scopeLoginInfo, out message))
                {
                    PasswordPolicyInfo passwordPolicy = null;

                    string userDn = ADCommonMethods.GetUserDn(userName,
                        ADCommonMethods.GetDirectoryEntry(scopeLoginInfo, out message), out message);

                    // Every policy known to the scope, searched below for the one that applies to
                    // this user.
                    List<PasswordPolicyInfo> passwordPolicies = ADCommonMethods.GetPolicies(scopeLoginInfo);

                    // The resolved name is compared with both the policy name and the tail of the
                    // policy's ADSPath.
                    string policyName = (string)GetResolvedPolicy(userDn, scopeLoginInfo);

                    // The local policy is used when the resolved name is the domain controller
                    // constant or no policies exist.
                    if (policyName != ScopeConstants.SCOPE_DOMAINCONTROLLER_POLICY && passwordPolicies.Count() > 0)
                    {
                        try
                        {
                            passwordPolicy = passwordPolicies.Single(p => { return p.PolicyName.ToLower() == policyName.ToLower() || p.ADSPath.EndsWith("/" + policyName, StringComparison.OrdinalIgnoreCase); }); // msDS-ResultantPSO is the PSO's DN
                        }
                        catch
                        {
                            // Leaving the policy null makes passwordInfo empty instead of failing
                            // the request.
                            passwordPolicy = null;
                        }
                    }
                    else
                    {
                        passwordPolicy = (PasswordPolicyInfo)LoadLocalPasswordPolicy(scopeLoginInfo);
                    }

                    // The policy text is prepared before the permission check, so it is returned
                    // even when permission is denied.
                    passwordInfo = (passwordPolicy != null) ? string.Format(AdminMessages.MSG_PASSWORD_POLICY_INFO, GetMinPasswordLength(passwordPolicy)) : string.Empty;

                    if (AuthorizationManager.HavePermission(helpDesk, userName, scopeLoginInfo, out message))
                    {
                        //  At the time of token creation supply the submitted by user name & client machine as additional info to
                        //  authorize at the time of password reset by the same user
                        passwordToken = TokenManagement.CreateToken(userName, clientMachine, DateTime.Now,
                            clientUI, SSActions.ResetUserPassword, SSStatus.Canceled, clientUI, null, clientMachine, helpDesk, null, message, scopeDn);
                    }
                    else
                    {
                        // Overwrites the message from HavePermission, and passwordToken stays -1.
                        message = Messages.MSG_USER_NOT_AUTH_TO_ACCESS_THIS_FUNCTIONALITY;
                    }
                }
                else
                {
                    // Reached when IsValidUser fails; its own message is replaced by this one.
                    message = Messages.MSG_USER_NOT_EXIST;
                }
            }
            catch { }
            // Returns -1 whenever the user check, the permission check or any earlier step fails.
            return passwordToken;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HDProcessRequest(int tokenId, string domainName, string helpDesk, ClientInterface clientUI,
            string clientMachine, SSStatus status, string message)
        {
            try
            {
                // Passes empty data and a null time together with the help desk identity; false is
                // returned only if the update throws.
                return TokenManagement.UpdateToken(tokenId, status, clientUI, string.Empty, null, clientMachine, helpDesk, message);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// This method is used to get userLogonName property of given DN
        /// </summary>
        /// <param name="userDn"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserLogonName(string userDn, string scopeDn, out string message)
        {
            // Stays empty on any failure. The inner catch fills message, while failures in scope
            // or controller lookup leave message as GetConnectedDC set it.
            string logonName = string.Empty;
            message = string.Empty;
            try
            {
                ScopeManagement scopeLoginInfo = (ScopeManagement)GetScopeManagementInstance(scopeDn);

                string connectedDC = ADCommonMethods.GetConnectedDC(scopeLoginInfo, out message);
                string ldapPrefix = string.IsNullOrEmpty(connectedDC) ?
                    string.Format(@"LDAP://{0}", userDn) :
                    string.Format(@"LDAP://{0}/{1}", connectedDC, userDn);

                try
                {
                    // Binds with the scope's credentials when a password is stored, and otherwise
                    // with the process's own context.
                    DirectoryEntry adEntiry = (string.IsNullOrEmpty(scopeLoginInfo.Password)) ?
                        new DirectoryEntry(ldapPrefix) :
                        new DirectoryEntry(ldapPrefix, scopeLoginInfo.Username, scopeLoginInfo.Password);
                    try
                    {
                        // A user without a userPrincipalName value makes the index throw, and the
                        // inner catch records the error.
                        logonName = adEntiry.Properties["userPrincipalName"][0].ToString();
                    }
                    finally
                    {
                        if (adEntiry != null)
                            adEntiry.Dispose();
                    }
                }
                catch (System.Exception ex)
                {
                    message = ex.GetErrorMessage();
                }
            }
            catch { }

            return logonName;
        }

        /// <summary>
        /// This method is used to get the update profile data against the given token.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, object[]> GetUpdateProfileData(int token)
        {
            try
            {
                // Throws when the token is unknown or its data does not parse; the catch then
                // returns an empty dictionary.
                return ServiceHelperUtil.GetProfileUpdateDataFromXml(TokenManagement.GetTokenObjectByToken(token).Data);
            }
            catch { }
            return new Dictionary<string, object[]>();
        }

        /// <summary>
        /// This method is used to get the other then update profile data
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, string> GetOtherRequestData(int token)
        {
            // An empty dictionary is returned when the token cannot be read or its data has no
            // separator.
            Dictionary<string, string> retDataset = new Dictionary<string, string>();
            try
            {
                // Only the first two parts are used: "k<sep>v<sep>x" yields {k: v}, and anything
                // after the second part is dropped.
                string[] data = TokenManagement.GetTokenObjectByToken(token).Data.Split(new[] { SSCommanVariables.SplitDataString }, StringSplitOptions.None);
                if (data.Length > 1)
                    retDataset[data[0]] = data[1];
            }
            catch { }
            return retDataset;
        }

        /// <summary>
        /// This method is used to get the message object against the given token
        /// </summary>
        /// <param name="token">Token number to get user message</param>
        /// <returns>Message against the given token</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetTokenMessage(int token)
        {
            // Fallback object handed to GetTokenMessage2 when the token lookup throws.
            TokenManagement userDataset = new TokenManagement();
            try
            {
                userDataset = (TokenManagement)GetTokenObject(token);
            }
            catch { }
            // Called outside the try, so any exception it raises reaches the caller.
            return (string)GetTokenMessage2(userDataset);
        }

        /// <summary>
        /// This method is used to get the token object for given token
        /// </summary>
        /// <param name="token">Token no to get UserDataset</param>
        /// <returns>Token object for the given token</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenManagement GetTokenObjectByToken(int token)
        {
            try
            {
                // Exceptions are swallowed here and replaced by a new empty token object.
                return (TokenManagement)GetTokenObject(token);
            }
            catch { }
            return new TokenManagement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string HDProcessUpdateRequest(GeneralLib.ADUtil.AttributeUpdationMode updateMode, TokenManagement tokenManagement, out string message)
        {
            message = string.Empty;
            string returnValue = string.Empty;
            try
            {
                Dictionary<string, object> updateData = new Dictionary<string, object>();
                // Each entry's array holds several values, and only element 1 is applied.
                foreach (KeyValuePair<string, object[]> dataElement in ServiceHelperUtil.GetProfileUpdateDataFromXml(tokenManagement.Data))
                {
                    // Example: an entry "title" with values ["a","b"] sets title to "b".
                    updateData[dataElement.Key] = dataElement.Value[1];
                }
                bool changeAccess = false;
                // The DN is located from the user name and domain stored in the token, not from a
                // caller argument.
                string userDn = ServiceHelperUtil.GetUserDn((string)GetTokenUserName(tokenManagement), (string)GetTokenDomainName(tokenManagement), out message);

                // Returns result text that the status check below inspects; the update is audited
                // as user self-management.
                returnValue = ADObjectCreationUtil.UpdateObject(userDn, updateData, updateMode, (string)GetTokenDomainName(tokenManagement), out changeAccess, AuditType.UserSelfManagement, string.Empty, out message);
                //  Send email & Update token with result
                SSStatus status = (CheckResultText(returnValue, NotificationConstants.ERROR_STRING) || ContainsText(returnValue, SchemaConstants.VALUE_DOES_NOT_EXIST)) ? SSStatus.Success : SSStatus.Failure;
                // Status is Success when either helper check on the result text holds; the token
                // keeps its data and approval fields and gets the update message.
                TokenManagement.UpdateToken(GetTokenId(tokenManagement), status, GetApprovalInterface(tokenManagement), tokenManagement.Data, GetApprovalTime(tokenManagement), (string)GetApprovalComputer(tokenManagement), (string)GetApprovalBy(tokenManagement), message);

                //  Audit the logged information
                if (status != SSStatus.Success)
                {
                    // Failures are audited with the current time and the token's id and domain.
                    CreateAuditLog(GetTokenUserName(tokenManagement), GetTokenComputerName(tokenManagement), DateTime.Now,
                        GetTokenInterface(tokenManagement), AuditType.UserProfileManagement, SSActions.AttributesUpdated,
                        status, message, GetTokenId(tokenManagement), GetTokenDomainName(tokenManagement));
                }
                else
                {
                    // Notification and the trial check happen only on success, and the mail uses
                    // the approval interface rather than the submitting one.
                    CheckTrailLimitation(GetTokenDomainName(tokenManagement));
                    SendNotificationMail(GetTokenUserName(tokenManagement), GetTokenComputerName(tokenManagement),
                        GetTokenDomainName(tokenManagement), EmailAction.UpdateAttributes, GetApprovalInterface(tokenManagement),
                        SSActions.AttributesUpdated, GetTokenId(tokenManagement), false, string.Empty);
                }
            }
            catch { }
            // Returns the update result text, or empty if anything threw before the update call.
            return returnValue;
        }
        #endregion
    }
}
