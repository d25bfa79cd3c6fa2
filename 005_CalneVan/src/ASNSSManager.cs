/*
 * Runs the gate checks that come before a password reset or unlock, and answers several related
 * client queries against a scope. BeforeResetOrUnlockInit works through these checks in order:
 * licence, user validity, help-desk and self-service rights, whether the action is enabled,
 * blocking, pending requests and verification settings. Each check can stop the flow with a state
 * and a localized message, and most failures also write an audit entry. When every check passes,
 * it closes open tokens, creates a new one and decides whether email or questions come first.
 * GetResetUnlockQuestionSteps reports the verification mode and limits, GetLocalDomainSetting
 * serializes a scope, and CheckScopeStatus retries the scope lookup once after clearing the
 * configured-scope cache.
 */
using ISSManager;
using System;
using System.Security;
using SydaVan;
using GeneralLib;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ADLibrary;

namespace CalneVan
{
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeforeResetOrUnlockInit(string username, string scopeDn, string computerName, SelfServiceComman.ClientInterface interfaceType, SelfServiceComman.SSActions action, 
            out int token, out SelfServiceComman.State state, out bool hasSelfsevice, string language,out string message)
        {
            // Filled by IsLockedUser and used only to format the blocked message.
            int maxNoOfAttampts = 0;
            // Every out parameter gets a value before the try, so callers receive defined values
            // on early exits and exceptions; token stays 0 unless a token is actually created.
            hasSelfsevice = false;
            message = string.Empty;
            token = 0;
            state = SelfServiceComman.State.None;
            try
            {
                // The loop body runs exactly once, and each break skips all remaining checks while
                // keeping the state and message already set.
                do
                {
                    SelfServiceComman.AccountManagement objAccountManagement = (SelfServiceComman.AccountManagement)LoadAccount(scopeDn);
                    SelfServiceComman.AuditType auditType;

                    // The return value is discarded and only message is touched here; later calls
                    // overwrite that message.
                    ServiceHelperUtil.GetUserDn(username, scopeDn, out message);
                    ScopeManagement objScope = (ScopeManagement)GetScopeManagementInstance(scopeDn);

                    // Only Valid or Trial licence states let the request continue; any other
                    // status ends it as LicenseExpired.
                    SelfServiceComman.LicStatus licstat = SydaVan.LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);
                    if (licstat != SelfServiceComman.LicStatus.Valid && licstat != SelfServiceComman.LicStatus.Trial)
                    {
                        state = SelfServiceComman.State.LicenseExpired;
                        message = (string)GetLanguageValue2("Trail version over, contact vendor for licnce", language);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        // No token exists yet at this point, so the audit entries for these early
                        // failures carry token 0.
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    bool isValidUser = SydaVan.AuthorizationManager.IsValidUser(username, objScope, out message);
                    if (!isValidUser)
                    {
                        state = SelfServiceComman.State.DisplayMsg;
                        message = (string)GetLanguageValue2(Constants.InvalidUser, language);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    // Both calls write the same message out parameter, so only HasHelpDesk's
                    // message survives.
                    hasSelfsevice = SydaVan.AuthorizationManager.HasSelfService(username, objScope, out message);
                    bool hashd = SydaVan.AuthorizationManager.HasHelpDesk(username, objScope, out message);
                    if (!hashd && !hasSelfsevice)
                    {
                        state = SelfServiceComman.State.DisplayMsg;
                        message = (string)GetLanguageValue2(Constants.NoSelfserviceMessage, language);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    // Help desk takes precedence: if it is allowed and shows this action,
                    // self-service is never consulted. For example, with hashd true but ShowReset
                    // false on a Reset, hd stays false, so self-service's ShowReset is checked
                    // next.
                    bool hd = false;
                    if (hashd)
                    {
                        hd = action == SelfServiceComman.SSActions.Reset ? objAccountManagement.hdMgrObj.ShowReset : objAccountManagement.hdMgrObj.ShowUnlock;
                    }

                    bool ss = false;
                    if (!hd && hasSelfsevice)
                    {
                        ss = action == SelfServiceComman.SSActions.Reset ? objAccountManagement.ssSelfService.ShowReset : objAccountManagement.ssSelfService.ShowUnlock;
                    }

                    // The request stops here when neither route shows this action, even if the
                    // user holds both rights.
                    if (!hd && !ss)
                    {
                        state = SelfServiceComman.State.DisplayMsg;
                        message = (string)GetLanguageValue2(Constants.InitSettings, language);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    // The lock check is keyed by the action's enum name, so reset and unlock
                    // attempts are tracked separately.
                    if (SydaVan.TokenManagement.IsLockedUser(username, scopeDn, action.ToString(), out maxNoOfAttampts))
                    {
                        state = SelfServiceComman.State.Blocked;
                        message = (string)FormatString(GetLanguageValue2(Constants.UserBlocked, language), maxNoOfAttampts);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    // A request for the same action that is still open blocks a new one.
                    if (HasPendingRequest(username, scopeDn, action))
                    {
                        state = SelfServiceComman.State.RequestPending;
                        message = (string)GetLanguageValue2(Constants.RequestPending, language);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    // The audit type of open tokens to close depends on whether the user has
                    // self-service rights, not on which route was chosen above. A self-service
                    // user with an action other than Reset or Unlock falls back to HelpDeskUnlock.
                    SelfServiceComman.AuditType closeAuditType;
                    if (hasSelfsevice)
                    {
                        if (action == SelfServiceComman.SSActions.Reset)
                            closeAuditType = SelfServiceComman.AuditType.SelfServiceReset;
                        else if (action == SelfServiceComman.SSActions.Unlock)
                            closeAuditType = SelfServiceComman.AuditType.SelfServiceUnlock;
                        else
                            closeAuditType = SelfServiceComman.AuditType.HelpDeskUnlock;
                    }
                    else
                    {
                        if (action == SelfServiceComman.SSActions.Reset)
                            closeAuditType = SelfServiceComman.AuditType.HelpDeskReset;
                        else
                            closeAuditType = SelfServiceComman.AuditType.HelpDeskUnlock;
                    }

                    // At least one verification method, questions or email, must be enabled to
                    // continue.
                    if (!objAccountManagement.ssVerificationObj.chkAnsQue && !objAccountManagement.ssVerificationObj.chkEmail)
                    {
                        state = SelfServiceComman.State.DisplayMsg;
                        message = (string)GetLanguageValue2(Constants.NoVerificationPages, language);
                        if (action == SelfServiceComman.SSActions.Unlock)
                            auditType = SelfServiceComman.AuditType.PasswordUnlockFail;
                        else
                            auditType = SelfServiceComman.AuditType.PasswordResetFail;
                        CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType, auditType, action,
                         SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                        break;
                    }

                    // Open tokens of the chosen type are closed and the result is passed to
                    // DeleteVerificationRows before a new token is created.
                    DeleteVerificationRows(CloseOpenTokens(username, scopeDn, closeAuditType));

                    // The new token starts in BeginInit status, with the Init interface and no
                    // verification data.
                    int tokenId = SydaVan.TokenManagement.CreateToken(username, computerName, GetCurrentTime(), interfaceType, action, SelfServiceComman.SSStatus.BeginInit, 
                        SelfServiceComman.ClientInterface.Init, null, null, null, null, null, scopeDn);
                    token = ParseInt(tokenId.ToString());

                    // With both methods enabled, isMailFirst picks the initial order; the branch
                    // below then sets state again.
                    if (objAccountManagement.ssVerificationObj.chkAnsQue && objAccountManagement.ssVerificationObj.chkEmail)
                    {
                        state = objAccountManagement.isMailFirst ? SelfServiceComman.State.EmailFirst : SelfServiceComman.State.QuestionsFirst;
                    }

                    // The email path runs when email is the only method, or when both are on and
                    // mail comes first. With only questions enabled, or both enabled with
                    // isMailFirst false, the questions branch runs.
                    if (objAccountManagement.ssVerificationObj.chkEmail && (!objAccountManagement.ssVerificationObj.chkAnsQue || objAccountManagement.isMailFirst))
                    {
                        // Missing mail settings leave the freshly created token in place but
                        // report DisplayMsg instead of sending a code.
                        if (IsNullOrEmptyText(LoadSettingsObject(CombinePaths(scopeDn, Constants.MailSetting))))
                        {
                            state = SelfServiceComman.State.DisplayMsg;
                            message = (string)GetLanguageValue2(Constants.NoMailId, language);
                        }
                        else
                        {
                            state = SelfServiceComman.State.EmailFirst;
                            SendMailVerificationCode(token, out message, language);
                        }
                    }
                    else
                    {
                        // Registered questions are fetched before the registration check, and its
                        // message output is overwritten on every later path.
                        string strregquestion = SydaVan.EnrollManagement.GetRegisteredQuestins(username, scopeDn, out message);
                        // Unlike the other stops, an unregistered user ends the flow here without
                        // an audit entry.
                        if (!IsUserRegistered(username, scopeDn))
                        {
                            state = SelfServiceComman.State.NotRegistered;
                            message = (string)GetLanguageValue2(Constants.UserNoQues, language);
                            break;
                        }

                        // The number of registered answers is the count of entries in the
                        // '#'-separated question string.
                        int intnoofQunAttended = GetListCount(((IEnumerable<string>)SplitString(strregquestion, new[] { "#" }, StringSplitOptions.None)).ToList());

                        // The required count comes from the registration setting when all
                        // registered questions must be answered, otherwise from the verification
                        // setting. For example, if 3 answers are needed and 2 are registered, the
                        // state becomes AnswersNotMatch.
                        if (objAccountManagement.ssVerificationObj.chkAnsAllRegQue)
                            state = objAccountManagement.ssRegObj.noofAnswersToReg > intnoofQunAttended ? SelfServiceComman.State.AnswersNotMatch : SelfServiceComman.State.QuestionsFirst;
                        else
                            state = objAccountManagement.ssVerificationObj.noofAnsNeeded > intnoofQunAttended ? SelfServiceComman.State.AnswersNotMatch : SelfServiceComman.State.QuestionsFirst;

                        // On success the message carries the raw question string back to the
                        // client instead of display text.
                        if (state == SelfServiceComman.State.AnswersNotMatch)
                            message = (string)GetLanguageValue2(Constants.NoofAnsNotMatch, language);
                        else
                            message = strregquestion;
                    }
                } while (false);
            }
            catch (Exception x)
            {
                // Any exception becomes a DisplayMsg state with the exception text, and is audited
                // as a failure of the requested action.
                state = SelfServiceComman.State.DisplayMsg;
                message = x.Message;
                CreateAuditLog(username, computerName, GetCurrentTime(), interfaceType,
                    action == SelfServiceComman.SSActions.Unlock ? SelfServiceComman.AuditType.PasswordUnlockFail : SelfServiceComman.AuditType.PasswordResetFail,
                    action, SelfServiceComman.SSStatus.Completed, message, token, scopeDn);
                // The token is cleared after the audit, so a token created before the exception is
                // reported in the log but not returned to the caller.
                token = 0;
            }
        }     

        /// <summary>
        /// Reports the verification mode for a scope in state, fills the invalid-attempt limit and
        /// lock time, and returns how many question answers are required.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetResetUnlockQuestionSteps(string scopeDn, out SelfServiceComman.State state, out int trytime, out int locktime)
        {
            int noofanswer2attempt = 0;
            locktime = trytime = 0;
            state = SelfServiceComman.State.None;

            try
            {
                SelfServiceComman.AccountManagement objAccountManagement = (SelfServiceComman.AccountManagement)LoadAccount(scopeDn);

                // Both methods enabled means the user chooses (Selection); a single method maps
                // directly to its own state; no method gives None.
                if (objAccountManagement.ssVerificationObj.chkAnsQue && objAccountManagement.ssVerificationObj.chkEmail)
                {
                    state = SelfServiceComman.State.Selection;
                }
                else if (objAccountManagement.ssVerificationObj.chkAnsQue)
                {
                    state = SelfServiceComman.State.QuestionsFirst;
                }
                else if (objAccountManagement.ssVerificationObj.chkEmail)
                {
                    state = SelfServiceComman.State.EmailFirst;
                }
                else
                {
                    state = SelfServiceComman.State.None;
                }
                
                // Attempt and lock limits are reported only when user blocking is enabled;
                // otherwise both stay 0.
                trytime = objAccountManagement.ssVerificationObj.isUserBlock ? objAccountManagement.ssVerificationObj.noofInvAttempt : 0;
                locktime = objAccountManagement.ssVerificationObj.isUserBlock ? objAccountManagement.ssVerificationObj.blocktime : 0;
                // Uses the same choice between registration and verification counts as
                // BeforeResetOrUnlockInit.
                noofanswer2attempt = objAccountManagement.ssVerificationObj.chkAnsAllRegQue ? objAccountManagement.ssRegObj.noofAnswersToReg : objAccountManagement.ssVerificationObj.noofAnsNeeded;

            }
            catch (Exception x)
            {
            }

            // The answer count is returned only when questions can be part of verification. On an
            // exception, state stays None or noofanswer2attempt stays 0, so 0 is returned.
            if (state == SelfServiceComman.State.Selection || state == SelfServiceComman.State.QuestionsFirst)
                return noofanswer2attempt;
            else
                return 0;
        }


        /// <summary>
        /// Serializes the local scope when IsCurrentDomain holds, and otherwise a freshly
        /// constructed ScopeManagement. Any exception yields an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLocalDomainSetting()
        {
            string result = string.Empty;
            try
            {
                ScopeManagement objScope = new ScopeManagement();
                if (IsCurrentDomain())
                {
                    objScope = (ScopeManagement)GetLocalScopeManagement();
                }
                result = (string)ScopeToXmlString(objScope);
            }
            catch (Exception x)
            {

            }
            return result;
        }

        /// <summary>
        /// Returns the result of ADCommonMethods.CheckScopeStatus for the scope, or false if the
        /// scope cannot be found or anything throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckScopeStatus(string scopeDn, out string message)
        {
            message = string.Empty;
            bool res = false;
            try
            {
                
                    ScopeManagement objScope = (ScopeManagement)GetScopeManagementInstance(scopeDn);
                    // A missing scope triggers one retry after DomainSettings.ConfiguredScopes is
                    // set to null.
                    if (objScope == null)
                    {
                        DomainSettings.ConfiguredScopes = null;
                        objScope = (ScopeManagement)GetScopeManagementInstance(scopeDn);
                    }
                    if (objScope != null)
                        res = ADCommonMethods.CheckScopeStatus(objScope, null, out message);
                    else
                    {
                        // When the scope is still missing after the retry, the NotConfigured
                        // member is returned as the message.
                        message = NotConfigured;
                        return false;
                    }

                
            }
            catch
            {
                // An exception returns false and keeps whatever message was set before it, which
                // may still be empty.
                return false;
            }
            return res;
        }
    }
}
