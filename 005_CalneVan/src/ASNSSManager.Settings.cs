/*
 * Handles scope (domain) configuration and per-scope settings queries for the help desk, admin,
 * user and common client contracts. SaveDomainSettings validates a scope, saves it, and records it
 * in the static DomainSettings.ConfiguredScopes cache keyed by the lower-cased scope name. The
 * other methods use a scope DN to load that scope's account configuration and answer requests:
 * statistics, the find-logon-name email flow, enrollment rules, self-service, help desk and
 * password reset settings, and whether an action is shown. User-facing text comes from numeric
 * LocalizedStrings ids passed through LanguageSettings for the requested language. Most methods
 * catch all exceptions and return false, an empty string or a default object instead of throwing.
 */
namespace CalneVan
{
    #region Using directives

    using ADLibrary;

    using SydaVan;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using System.ServiceModel;
    using System.Xml.Serialization;

    using GeneralLib;

    using ISSManager;

    using SelfServiceComman;

    using StorageUtil;
    #endregion

    /// <summary>
    /// Class inherits from Manager Contracts
    /// </summary>
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        /// <summary>
        /// Saves the domain settings.
        /// </summary>
        /// <param name="scopeManagementString">The scope management string.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public bool SaveDomainSettings(string scopeManagementString, out string message)
        {
            // Stays false unless SaveSettingsValue reports success; a failed scope check or any
            // exception returns false early.
            bool result = false;
            message = string.Empty;
            try
            {
                // The serialized settings built here hold only the one submitted scope.
                DomainSettings deserializeddomainsettings = new DomainSettings();
                // A failed parse or an invalid cast is caught by the outer handler and returns
                // false.
                ScopeManagement deserializedscopemgmt = (ScopeManagement)ScopeFromXmlString(scopeManagementString);

                // Validation runs before anything is written; on failure the caller gets the
                // check's own message.
                if (!ADLibrary.ADCommonMethods.CheckScopeStatus(deserializedscopemgmt, null, out message))
                {
                    return false;
                }

                deserializeddomainsettings.Scopes.Add(deserializedscopemgmt);

                // The result reflects only this save, so the cache update and the default-settings
                // copy below still run when the save returns false.
                result = SaveSettingsValue(DomainSettingsToXmlString(deserializeddomainsettings), SSCommanVariables.DomainSettingsFileName);

                #region Configured Domain Management

                // Assigning through the indexer replaces an existing entry instead of throwing, so
                // reconfiguring a scope overwrites it, and names differing only in case share one
                // entry.
                DomainSettings.ConfiguredScopes[deserializedscopemgmt.Scope.ToLower()] = deserializedscopemgmt;

                #endregion

                // The return value is ignored and message is overwritten, so the caller sees this
                // copy's message rather than the check's. An exception here makes the method
                // return false even after the save succeeded.
                DoCopyDefaultSettingsToDomainFolder(deserializedscopemgmt.Scope, out message);
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Checks the scope status before configure.
        /// </summary>
        /// <param name="scopeManagementString">The scope management string.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public bool CheckScopeStatusBeforeConfigure(string scopeManagementString, out string message)
        {
            bool result = false;
            message = string.Empty;
            try
            {
                // Runs the same parse-and-check as SaveDomainSettings but saves nothing, so a
                // client can validate a scope before configuring it.
                ScopeManagement scopemgmts = (ScopeManagement)ScopeFromXmlString(scopeManagementString);

                result = ADLibrary.ADCommonMethods.CheckScopeStatus(scopemgmts, null, out message);
            }
            catch
            {
                return false;
            }

            return result;
        }

        /// <summary>
        /// Gets the home statistics.
        /// </summary>
        /// <param name="scopeDn">The scope dn.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public string GetHomeStatistics(string scopeDn, out string message)
        {
            string retString = string.Empty;
            message = string.Empty;
            try
            {
                // The statistics for the scope are serialized to XML and returned; message comes
                // from the statistics gathering.
                retString = StatisticsData.GetXmlString(ServiceHelperUtil.GetAllStatisticsData(scopeDn, out message));
                // The XML is also saved under a path built from the scope DN. The save result is
                // ignored, and an exception here still returns the XML already assigned.
                SaveSettingsValue(retString, Path.Combine(scopeDn, LocalizedStrings.Strings.GetString(4400)));
            }
            catch
            {
            }

            return retString;
        }

        /// <summary>
        /// Finds the user logon name.
        /// </summary>
        /// <param name="scopeDn">The scope dn.</param>
        /// <param name="attrValue">The attr value.</param>
        /// <param name="clinetinterface">The clinetinterface.</param>
        /// <param name="computername">The computername.</param>
        /// <param name="language">The language.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public bool FindUserLogonName(string scopeDn, string attrValue, ClientInterface clinetinterface, string computername, string language, out string message)
        {
            bool retStatus = false;

            string attrName = null;

            ScopeManagement scopemgmts = null;
            List<string> lstUsers = null;
            bool hasSelfService, hasHelpDesk;

            string subject = string.Empty;
            string body = string.Empty;

            // The chained assignment sets both message and attrName to empty.
            message = attrName = string.Empty;

            try
            {
                string auditMessage = string.Empty;
                string emailAddr = string.Empty;
                SSStatus ssstatus = SSStatus.Failed;
                // If the scope's settings file yields null or empty content, the method returns
                // false with a localized message and writes no audit entry.
                string settings = LoadSettings(Path.Combine(scopeDn, LocalizedStrings.Strings.GetString(4440)));

                if (string.IsNullOrEmpty(settings))
                {
                    message = LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(4486), language);
                    return retStatus;
                }

                LicStatus licensestatus = LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);

                // Only Valid and Trail licences go on to the lookup and audit log; any other
                // status returns false with a licence message.
                if (licensestatus == LicStatus.Valid || licensestatus == LicStatus.Trail)
                {
                    try
                    {
                        AccountManagement scopemgmtSchemaObj = (AccountManagement)LoadAccount(scopeDn);
                        scopemgmts = (ScopeManagement)GetScopeManagementInstance(scopeDn);
                        // Finds the accounts whose configured logon attribute matches attrValue;
                        // the branches below depend on how many names come back.
                        lstUsers = ADLibrary.ADCommonMethods.LogOnName(scopemgmts, scopemgmtSchemaObj.ulogonSettings.ldabAttr, attrValue, out message);

                        // Exactly one match is needed. For example, 0 matches gives the not-found
                        // message naming attrValue, and 3 matches gives the ambiguous message with
                        // an audit text naming only the first two.
                        retStatus = lstUsers.Count == 1;

                        if (retStatus)
                        {
                            // The recipient address is resolved from the configured email
                            // attribute template for the matched user before any permission check.
                            emailAddr = SydaVan.TokenManagement.ResolveMacros(scopemgmtSchemaObj.ulogonSettings.emailattr, string.Empty, 0, lstUsers[0], scopeDn, out message);
                            // These checks overwrite message each time; only the text set by a
                            // later branch reaches the caller.
                            hasSelfService = SydaVan.AuthorizationManager.HasSelfService(lstUsers[0], scopemgmts, out message);
                            hasHelpDesk = SydaVan.AuthorizationManager.HasHelpDesk(lstUsers[0], scopemgmts, out message);

                            if (hasSelfService || hasHelpDesk)
                            {
                                // A role counts only if its own ShowFinLogOnName flag is set. A
                                // user with only help desk rights is refused when the help desk
                                // flag is off, even if the self-service flag is on.
                                if ((hasHelpDesk && scopemgmtSchemaObj.hdMgrObj.ShowFinLogOnName) || (hasSelfService && scopemgmtSchemaObj.ssSelfService.ShowFinLogOnName))
                                {
                                    subject = SydaVan.TokenManagement.ResolveMacros(scopemgmtSchemaObj.ulogonSettings.subject, string.Empty, 0, lstUsers[0], scopeDn, out message);
                                    body = SydaVan.TokenManagement.ResolveMacros(scopemgmtSchemaObj.ulogonSettings.content, string.Empty, 0, lstUsers[0], scopeDn, out message);

                                    // With no address, retStatus remains true while the audit
                                    // status stays Failed, and message names the configured email
                                    // attribute.
                                    if (string.IsNullOrEmpty(emailAddr))
                                    {
                                        attrName = LocalizedStrings.Strings.GetString(4624);
                                        message = string.Format(LanguageSettings.GetLanguageValue(attrName, language), scopemgmtSchemaObj.ulogonSettings.emailattr);
                                    }
                                    else
                                    {
                                        // Success is judged by Sendmail's message containing a
                                        // localized marker string, not by a return value.
                                        SelfServiceComman.SSCommonMethods.Sendmail(scopeDn, subject, body, new List<string>() { emailAddr }, out message);

                                        if (message.Contains(LocalizedStrings.Strings.GetString(4528)))
                                        {
                                            ssstatus = SSStatus.Success;
                                            // The audit text on success records the searched value
                                            // and the matched name.
                                            auditMessage = string.Format(LocalizedStrings.Strings.GetString(4546), attrValue, lstUsers[0]);
                                            attrName = LocalizedStrings.Strings.GetString(4566);
                                            message = string.Format(LanguageSettings.GetLanguageValue(attrName, language), emailAddr);
                                        }
                                        else
                                        {
                                            ssstatus = SSStatus.Failed;
                                            // A send failure makes the method return false and
                                            // leaves Sendmail's message for the caller.
                                            retStatus = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // On this refusal, and on the one below, retStatus is still
                                    // true from the match count; the reason is carried only in
                                    // message.
                                    attrName = LocalizedStrings.Strings.GetString(4672);
                                    message = string.Format(LanguageSettings.GetLanguageValue(attrName, language));
                                }
                            }
                            else
                            {
                                attrName = LocalizedStrings.Strings.GetString(4716);
                                message = string.Format(LanguageSettings.GetLanguageValue(attrName, language));
                            }
                        }
                        else if (lstUsers.Count > 1)
                        {
                            attrName = LocalizedStrings.Strings.GetString(4760);
                            auditMessage = string.Format(LocalizedStrings.Strings.GetString(4824), attrValue, lstUsers[0], lstUsers[1]);
                            message = string.Format(LanguageSettings.GetLanguageValue(attrName, language));
                        }
                        else
                        {
                            attrName = LocalizedStrings.Strings.GetString(4854);
                            message = string.Format(LanguageSettings.GetLanguageValue(attrName, language), attrValue);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any lookup exception becomes the message, and retStatus keeps the value
                        // it held when the exception occurred; the audit entry is still written.
                        message = (string)GetExceptionMessage(ex);
                    }

                    // Every attempt with a valid licence is audited, including not-found and
                    // ambiguous results; the status is Success only when the mail marker was
                    // found.
                    CreateAuditLog(auditMessage, computername, GetCurrentTime(), clinetinterface, AuditType.AffectedOP, SSActions.FindLogOnName, ssstatus, message, 0, scopeDn);
                }
                else
                {
                    attrName = LocalizedStrings.Strings.GetString(4908);
                    message = LanguageSettings.GetLanguageValue(attrName, language);
                }
            }
            catch
            {
            }

            return retStatus;
        }

        /// <summary>
        /// Searches the name of the LDAP.
        /// </summary>
        /// <param name="domain">The domain.</param>
        /// <returns></returns>
        public string SearchLdapName(string domain)
        {
            try
            {
                // Returns the configured display name from the logon settings; any exception,
                // including a null account, gives an empty string.
                AccountManagement scopemgmtSchemaObj = (AccountManagement)LoadAccount(domain);

                return scopemgmtSchemaObj.ulogonSettings.displayName;
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the entroll info.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="scopeDn">The scope dn.</param>
        /// <param name="language">The language.</param>
        /// <param name="regMessage">The reg message.</param>
        /// <returns></returns>
        public List<string> GetEntrollInfo(string username, string scopeDn, string language, out string regMessage)
        {
            List<string> entrollInfo = new List<string>();
            regMessage = string.Empty;
            try
            {
                // Registration state only selects the text of regMessage; the rule list is the
                // same either way.
                bool isRegistered = EnrollManagement.IsRegistered(username, scopeDn);

                // The return value is discarded.
                ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);

                // Loads the configuration directly with AccountManagement.Load instead of the
                // LoadAccount helper used elsewhere.
                AccountManagement scopemgmtSchemaObj = AccountManagement.Load(scopeDn);
                SelfServiceComman.SSRegistration registrationObj = scopemgmtSchemaObj.ssRegObj;

                regMessage = isRegistered ? LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(4978), language) :
                    LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(4950), language);

                // The question-count line is always added first, with fallback text when the count
                // is zero or less. For example, 3 questions, 0 characters, minimum answer length
                // 4, ansNotExistinQue true and sameAnsForQue true give three entries.
                entrollInfo.Add(registrationObj.noofUserQuestn > 0 ?
                    string.Format(LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5072), language), registrationObj.noofUserQuestn) :
                    LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5020), language));

                // The character-count rule shows only when questions are required.
                if (registrationObj.noofCharinQue > 0 && registrationObj.noofUserQuestn > 0)
                {
                    entrollInfo.Add(string.Format(LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5128), language),
                        registrationObj.noofCharinQue));
                }

                if (registrationObj.minAnsLength > 0)
                {
                    entrollInfo.Add(string.Format(LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5174), language),
                        registrationObj.minAnsLength));
                }

                if (registrationObj.ansNotExistinQue)
                {
                    entrollInfo.Add(LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5234), language));
                }

                // A line is added only when sameAnsForQue is false.
                if (registrationObj.sameAnsForQue == false)
                {
                    entrollInfo.Add(LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5300), language));
                }
            }
            catch
            {
            }

            // An exception partway through still returns the entries added before it.
            return entrollInfo;
        }

        /// <summary>
        /// Gets the self service settings.
        /// </summary>
        /// <param name="scopeDn">The scope dn.</param>
        /// <returns></returns>
        public SSSelfService GetSelfServiceSettings(string scopeDn)
        {
            SSSelfService selfServiceSettings;
            try
            {
                AccountManagement scopemgmtSchemaObj = (AccountManagement)LoadAccount(scopeDn);

                // A null account or any exception gives a new default SSSelfService instead of
                // null.
                if (scopemgmtSchemaObj != null)
                {
                    selfServiceSettings = scopemgmtSchemaObj.ssSelfService;
                }
                else
                {
                    return new SSSelfService();
                }
            }
            catch
            {
                return new SSSelfService();
            }

            return selfServiceSettings;
        }

        /// <summary>
        /// Gets the random password.
        /// </summary>
        /// <param name="minimumLength">Minimum length of the password.</param>
        /// <returns></returns>
        public string GetRandomPassword(int minimumLength)
        {
            try
            {
                // Delegates generation; an exception or a non-string result gives an empty string.
                return (string)GetRandomPassword2(minimumLength);
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the password reset settings.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="scopeDn">The scope dn.</param>
        /// <param name="clientInterface">The client interface.</param>
        /// <param name="action">The action.</param>
        /// <param name="language">The language.</param>
        /// <param name="pwdMinimumLength">Minimum length of the password.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public SSPasswordResetSettings GetPasswordResetSettings(string userName, string scopeDn, ClientInterface clientInterface, SSActions action, string language, out int pwdMinimumLength, out string message)
        {
            pwdMinimumLength = 0;
            try
            {
                AccountManagement scopemgmtSchemaObj = (AccountManagement)LoadAccount(scopeDn);
                ScopeManagement scopemgmts = (ScopeManagement)GetScopeManagementInstance(scopeDn);

                // The value stored in isHdUser is the HasSelfService result, and true selects the
                // self-service reset settings below.
                bool isHdUser = SydaVan.AuthorizationManager.HasSelfService(userName, scopemgmts, out message);
                string userdn = ADLibrary.ADCommonMethods.GetUserDn(userName, ADLibrary.ADCommonMethods.GetDirectoryEntry(scopemgmts, out message), out message);
                List<PasswordPolicyInfo> listOfPasswordDetails = ADLibrary.ADCommonMethods.GetPolicies(scopemgmts);
                PasswordPolicyInfo passwordObj = null;

                // The resolved policy name is compared with a localized sentinel string to tell a
                // matched fine-grained policy from the local default.
                string policyName = (string)GetResolvedPolicy(userdn, scopemgmts);

                // A fine-grained match is tried only when the name is not the sentinel and
                // policies exist. Otherwise, including when the list is empty, the local policy is
                // used.
                if (policyName != LocalizedStrings.Strings.GetString(5354) && listOfPasswordDetails.Count() > 0)
                {
                    try
                    {
                        // Matches either the exact policy name or an ADSPath ending in "/" plus
                        // the name, ignoring case.
                        passwordObj = listOfPasswordDetails.Single(policyobj => policyobj.PolicyName == policyName || policyobj.ADSPath.EndsWith("/" + policyName, StringComparison.OrdinalIgnoreCase)); // msDS-ResultantPSO is the PSO's DN
                        pwdMinimumLength = GetMinPasswordLength(passwordObj);
                    }
                    catch
                    {
                        // Single throws on zero or several matches; passwordObj is then null, and
                        // pwdMinimumLength stays 0 unless it was already set before the exception.
                        passwordObj = null;
                    }
                }
                else
                {
                    passwordObj = (PasswordPolicyInfo)LoadLocalPasswordPolicy(scopemgmts);
                    pwdMinimumLength = GetMinPasswordLength(passwordObj);
                }

                // With no policy object the message is empty; otherwise it states the minimum
                // length, read again from the policy.
                message = passwordObj != null ? string.Format(LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5400), language), GetMinPasswordLength(passwordObj)) : string.Empty;
                if (scopemgmtSchemaObj != null)
                {
                    // A null account falls through to a default settings object, keeping the
                    // message above.
                    return isHdUser ? scopemgmtSchemaObj.ssSelfService.ssPasswordResetSettings : scopemgmtSchemaObj.hdMgrObj.ssPasswordResetSettings;
                }
            }
            catch (Exception ex)
            {
                // On an exception pwdMinimumLength keeps whatever value it had, and a default
                // settings object is returned.
                message = (string)GetExceptionMessage(ex);
            }

            return new SSPasswordResetSettings();
        }

        /// <summary>
        /// Gets the help desk settings.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="scopeDn">The scope dn.</param>
        /// <returns></returns>
        public HDMgr GetHelpDeskSettings(string username, string scopeDn)
        {
            HDMgr hdMgrObj;
            try
            {
                // A null account or any exception gives a new default HDMgr.
                AccountManagement scopemgmtSchemaObj = (AccountManagement)LoadAccount(scopeDn);
                if (scopemgmtSchemaObj != null)
                {
                    hdMgrObj = scopemgmtSchemaObj.hdMgrObj;
                }
                else
                {
                    return new HDMgr();
                }
            }
            catch
            {
                return new HDMgr();
            }

            return hdMgrObj;
        }

        /// <summary>
        /// The action need show in UI or not.
        /// </summary>
        /// <param name="scopeDn">The scope dn.</param>
        /// <param name="action">The user action.</param>
        /// <param name="language">The language.</param>
        /// <param name="message">The licence message.</param>
        /// <returns></returns>
        public bool ActionVisibilty(string scopeDn, SSActions action, string language, out string message)
        {
            bool showAction = false;
            LicStatus licensestatus;
            try
            {
                // The account loads before the licence check, so a load exception skips the
                // licence message and returns false with the exception text.
                AccountManagement scopemgmtSchemaObj = (AccountManagement)LoadAccount(scopeDn);

                licensestatus = LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);

                if (licensestatus == LicStatus.Valid || licensestatus == LicStatus.Trail)
                {
                    // This message is set for every licensed request, whatever the action and
                    // whether or not it is shown.
                    message = LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5444), language);

                    // Actions with no case here stay hidden.
                    switch (action)
                    {
                        case SSActions.Reset:
                            // Reset is shown if either the help desk or the self-service
                            // configuration enables it.
                            showAction = scopemgmtSchemaObj.hdMgrObj.ShowReset || scopemgmtSchemaObj.ssSelfService.ShowReset;
                            break;
                        case SSActions.Unlock:
                            showAction = scopemgmtSchemaObj.hdMgrObj.ShowUnlock || scopemgmtSchemaObj.ssSelfService.ShowUnlock;
                            break;
                        case SSActions.FindLogOnName:
                            showAction = scopemgmtSchemaObj.hdMgrObj.ShowFinLogOnName || scopemgmtSchemaObj.ssSelfService.ShowFinLogOnName;
                            break;
                        case SSActions.CheckRequestStatus:
                            // Request status depends only on the help desk flag.
                            showAction = scopemgmtSchemaObj.hdMgrObj.ShowCheckRequestStatus;
                            break;
                    }
                }
                else
                {
                    message = LanguageSettings.GetLanguageValue(LocalizedStrings.Strings.GetString(5488), language);
                }
            }
            catch (Exception ex)
            {
                message = (string)GetExceptionMessage(ex);
            }

            return showAction;
        }
    }
}
