/*
 * Handles help-desk and self-service account requests that are keyed by an integer token.
 * IsValidAnswer checks security-question answers and IsValidCode checks emailed codes; once enough
 * answers succeed, and the mail code too where one is required, they move the token to Verified.
 * ResetPassword and Unlock act on the directory only when the token's user name matches and its
 * status is Verified. Each of them then updates the token, writes an audit log and sends a
 * notification mail. Every public method catches all exceptions and returns whatever result it had
 * reached by then.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using ADLibrary;
using SydaVan;
using GeneralLib;
using ISSManager;
using SelfServiceComman;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Principal;
using System.ServiceProcess;

namespace CalneVan
{
    public partial class ASNSSManager : IHDClient, IAdminClient, IUserClient, ICommonClient
    {
        #region IHDClient

        /// <summary>
        /// Resets the password only when auditType is ResetPassword. Any other audit type is
        /// recorded as a help-desk rejection and still returns true, because the rejection itself
        /// was handled. Unlock and enable run after the audit and mail whatever the reset's
        /// outcome, even after a rejection, and their out messages replace the one returned to the
        /// caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ResetPassword(int token, string username, bool isChangeNextlogon, bool enable, bool unlock, string password, AuditType auditType, string data, out string message)
        {
            bool ret = false;
            message = string.Empty;
            string userDn = string.Empty;
            ScopeManagement scope = null;
            SSStatus status;

            try
            {
                TokenManagement t = (TokenManagement)(GetTokenObject(token));
                // Refuses the request before any directory work when the token belongs to a
                // different user or has not reached Verified through IsValidAnswer or IsValidCode.
                if (!StringEqual(GetTokenUserName(t), username) || GetTokenStatus(t) != SSStatus.Verified)
                {
                    message = AppLanguage.GetMessageText((int)MSG_CODES.MSG_2043);
                    return false;
                }

                scope = (ScopeManagement)(GetScopeManagementInstance(GetTokenDomainName(t)));
                // The DN lookup sets message before the scope check, so a null scope returns false
                // carrying the lookup's message rather than a specific error.
                userDn = ServiceHelperUtil.GetUserDn((string)GetTokenUserName(t), (string)GetTokenDomainName(t), out message);
                if (scope == null)
                {
                    return false;
                }

                if (auditType == AuditType.ResetPassword)
                {
                    // isChangeNextlogon chooses between PasswordMustBeChangedAtNextLogon and
                    // Default. The out message from the reset is what the token, audit and mail
                    // then record.
                    ret = ADCommonMethods.ResetPassword(userDn, password, scope, isChangeNextlogon == true ? PasswordChangeOptions.PasswordMustBeChangedAtNextLogon : PasswordChangeOptions.Default, out message);

                    if (ret == true)
                    {
                        status = SSStatus.Success;
                    }
                    else
                    {
                        status = SSStatus.Fail;
                    }
                }
                else
                {
                    ret = true;
                    status = SSStatus.Rejected;
                }

                // The token stores the outcome status together with the caller's data and the
                // message current at this point.
                TokenManagement.UpdateToken(token, status, ClientInterface.HelpDesk, data, null, string.Empty, string.Empty, message);

                CreateAuditLog(GetTokenUserName(t), GetTokenComputerName(t), GetCurrentTime(), GetTokenInterface(t), auditType, SSActions.ResetPassword, status, message, token, GetTokenDomainName(t));

                if (status == SSStatus.Success)
                {
                    // The trail limitation is checked only after a successful reset, not after a
                    // failure or rejection.
                    CheckTrailLimitation(GetTokenDomainName(t));
                }

                // Rejections send the ResetPasswordRejected mail, and the flag argument is false
                // for them. The password is passed in either case.
                SendNotificationMail(GetTokenUserName(t), GetTokenComputerName(t), GetTokenDomainName(t), auditType == AuditType.ResetPassword ? EmailAction.ResetPassword : EmailAction.ResetPasswordRejected, GetTokenInterface(t), SSActions.ResetPassword, token, auditType == AuditType.ResetPassword, password);

                if (unlock == true)
                {
                    ADLibrary.ADCommonMethods.Unlock(userDn, scope, out message);
                }

                // enable only ever enables. A false value skips the call and never disables the
                // account.
                if (enable == true)
                {
                    ADLibrary.ADCommonMethods.EnableDisableAcc(userDn, enable, scope, out message);
                }

            }
            catch
            {
            }

            // An exception thrown after a successful reset still returns true, because ret was
            // already set.
            return ret;
        }

        /// <summary>
        /// Follows the same sequence as ResetPassword: check the token, find the scope and DN, act
        /// or reject, update the token, audit, check the trail limit on success, then mail. Its
        /// refusal text is MSG_2044 and it passes no password to the mail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Unlock(int token, string username, AuditType auditType, string data, out string message)
        {
            bool ret = false;
            message = string.Empty;
            string userDn = string.Empty;
            ScopeManagement scope = null;
            SSStatus status;

            try
            {
                TokenManagement t = (TokenManagement)(GetTokenObject(token));
                if (!StringEqual(GetTokenUserName(t), username) || GetTokenStatus(t) != SSStatus.Verified)
                {
                    message = AppLanguage.GetMessageText((int)MSG_CODES.MSG_2044);
                    return false;
                }

                scope = (ScopeManagement)(GetScopeManagementInstance(GetTokenDomainName(t)));
                userDn = ServiceHelperUtil.GetUserDn((string)GetTokenUserName(t), (string)GetTokenDomainName(t), out message);
                if (scope == null)
                {
                    return false;
                }

                if (auditType == AuditType.UnlockUserAccount)
                {
                    ret = ADLibrary.ADCommonMethods.Unlock(userDn, scope, out message);
                    if (ret == true)
                    {
                        status = SSStatus.Success;
                    }
                    else
                    {
                        status = SSStatus.Fail;
                    }
                }
                else
                {
                    // A non-unlock audit type is recorded as Rejected, but the call still returns
                    // true.
                    ret = true;
                    status = SSStatus.Rejected;
                }

                TokenManagement.UpdateToken(token, status, ClientInterface.HelpDesk, data, null, string.Empty, string.Empty, message);

                CreateAuditLog(GetTokenUserName(t), GetTokenComputerName(t), GetCurrentTime(), GetTokenInterface(t), auditType, SSActions.UnlockUserAccount, status, message, token, GetTokenDomainName(t));

                if (status == SSStatus.Success)
                {
                    CheckTrailLimitation(GetTokenDomainName(t));
                }

                SendNotificationMail(GetTokenUserName(t), GetTokenComputerName(t), GetTokenDomainName(t), auditType == AuditType.UnlockUserAccount ? EmailAction.UnlockUserAccount : EmailAction.UnlockUserAccountRejected, GetTokenInterface(t), SSActions.UnlockUserAccount, token, auditType == AuditType.UnlockUserAccount, string.Empty);
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// Checks only that the token's user and domain match, not its status. A true result means
        /// this one answer was correct; it does not mean the token is verified.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsValidAnswer(int token, string username, string domain, string question, string answer, string language, out string message)
        {
            AccountManagement ssMange = null;
            bool isValid = false;
            int ansRightCount = 0;
            message = string.Empty;
            try
            {

                TokenManagement t = (TokenManagement)(GetTokenObject(token));
                if (!StringEqual(GetTokenUserName(t), username) || !StringEqual(GetTokenDomainName(t), domain))
                {
                    message = AppLanguage.GetMessageText((int)MSG_CODES.MSG_2073);
                    return false;
                }

                ssMange = (AccountManagement)LoadAccount(domain);

                // The first comparison ignores case, and the second applies only when case
                // sensitivity is configured. For example, a stored "Paris" and a given "paris"
                // pass the first check but fail the second when isCaseSensitve is true.
                if (StringEqualsWithComparison(GetEnrollAnswer(username, domain, question), answer, StringComparison.InvariantCultureIgnoreCase))
                {
                    isValid = true;
                    if (ssMange.ssVerificationObj.isCaseSensitve == true)
                    {
                        if (StringNotEqual(GetEnrollAnswer(username, domain, question), answer))
                        {
                            isValid = false;
                        }
                    }
                }

                if (isValid == false)
                {
                    message = AppLanguage.GetMessageText((int)MSG_CODES.MSG_2073);

                    AuditType failAuditType;
                    // The fail audit type escalates one attempt early. With noofInvAttempt set to
                    // 3, a GetTryTime value of 2 or more logs AttemptsExceeded instead of
                    // WrongAnswer.
                    if (GetTryTime(token) >= ssMange.ssVerificationObj.noofInvAttempt - 1)
                    {
                        failAuditType = AuditType.AttemptsExceeded;
                    }
                    else
                    {
                        failAuditType = AuditType.WrongAnswer;
                    }

                    // Failed answers are audited against the token's stored action, using the
                    // caller's user name and domain.
                    CreateAuditLog(username, GetTokenComputerName(t), GetCurrentTime(), GetTokenInterface(t), failAuditType, GetTokenAction(t), SSStatus.Fail, message, token, domain);
                    return false;
                }

                CreateAuditLog(username, GetTokenComputerName(t), GetCurrentTime(), GetTokenInterface(t), AuditType.AnswerVerification, GetTokenAction(t), SSStatus.Success, string.Empty, token, domain);

                // The required count is either all registered answers or noofAnsNeeded.
                // Verification fires only when the succeeded count exactly equals it, so smaller
                // counts return true and leave the token unverified.
                ansRightCount = GetSucceedQuestionCount(token);
                int no;
                if (ssMange.ssVerificationObj.chkAnsAllRegQue == true)
                {
                    no = ssMange.ssRegObj.noofAnswersToReg;
                }
                else
                {
                    no = ssMange.ssVerificationObj.noofAnsNeeded;
                }

                if (ansRightCount == no)
                {
                    // When no email step is configured, the token is verified and its verification
                    // rows are deleted. When email is configured and already verified, the same
                    // happens. Otherwise a code is mailed, and the token waits for IsValidCode.
                    if (ssMange.ssVerificationObj.chkEmail != true)
                    {
                        TokenManagement.UpdateToken(token, SSStatus.Verified, ClientInterface.HelpDesk, string.Empty, null, string.Empty, string.Empty, string.Empty);
                        DeleteVerificationRows(token);
                    }
                    else if (IsMailVerifiedToken(token))
                    {
                        TokenManagement.UpdateToken(token, SSStatus.Verified, ClientInterface.HelpDesk, string.Empty, null, string.Empty, string.Empty, string.Empty);
                        DeleteVerificationRows(token);
                    }
                    else
                    {
                        // Sending the code overwrites message with the sender's output, yet true
                        // is still returned.
                        SendMailVerificationCode(token, out message, language);
                    }
                }

                return true;

            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// A wrong code is audited as a failure and returns false. A matching code is audited as a
        /// success before the account settings are loaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsValidCode(int token, string code)
        {
            AccountManagement ssMange = null;
            bool ret = false;

            try
            {
                TokenManagement t = (TokenManagement)(GetTokenObject(token));
                if (!StringEqual(GetVerificationCode(token), code))
                {
                    CreateAuditLog(GetTokenUserName(t), GetTokenComputerName(t), GetCurrentTime(), GetTokenInterface(t), AuditType.VerificationCode, GetTokenAction(t), SSStatus.Fail, string.Empty, token, GetTokenDomainName(t));
                    return false;
                }

                CreateAuditLog(GetTokenUserName(t), GetTokenComputerName(t), GetCurrentTime(), GetTokenInterface(t), AuditType.VerificationCode, GetTokenAction(t), SSStatus.Success, string.Empty, token, GetTokenDomainName(t));
                ssMange = (AccountManagement)LoadAccount(GetTokenDomainName(t));
                // When questions are also required, the code verifies the token only if the
                // succeeded-question count already equals the required number. Otherwise it
                // returns true and leaves the token pending. Without a question requirement, a
                // correct code alone verifies the token.
                if (ssMange.ssVerificationObj.chkAnsQue == true)
                {
                    int no;
                    if (ssMange.ssVerificationObj.chkAnsAllRegQue == true)
                    {
                        no = ssMange.ssRegObj.noofAnswersToReg;
                    }
                    else
                    {
                        no = ssMange.ssVerificationObj.noofAnsNeeded;
                    }

                    if (GetSucceedQuestionCount(token) != no)
                    {
                        ret = true;
                        return ret;
                    }

                    TokenManagement.UpdateToken(token, SSStatus.Verified, ClientInterface.HelpDesk, string.Empty, null, string.Empty, string.Empty, string.Empty);
                    DeleteVerificationRows(token);
                    ret = true;
                    return ret;
                }
                else
                {
                    TokenManagement.UpdateToken(token, SSStatus.Verified, ClientInterface.HelpDesk, string.Empty, null, string.Empty, string.Empty, string.Empty);
                    DeleteVerificationRows(token);
                    ret = true;
                    return ret;
                }


            }
            catch
            {
                // Any exception, such as a failure while loading the account, yields false even if
                // a success audit was already written.
                return false;
            }

        }

        /// <summary>
        /// Returns the value LoadLanguageSettings2 produces cast to string, or empty on any
        /// exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetLanguageSettings()
        {
            string ret = string.Empty;
            try
            {
                ret = (string)(LoadLanguageSettings2());
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Reads the settings from the same source GetLanguageSettings returns and uses it as the
        /// path for GetListLanguageSetting. Only the first entry whose language matches is
        /// searched; if the key is missing there, the result stays empty and later entries are not
        /// examined.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetLanguageValue(string key, string language)
        {
            string ret = string.Empty;
            try
            {
                string path = (string)(LoadLanguageSettings2());
                foreach (LanguageSettings languge in LanguageSettings.GetListLanguageSetting(path))
                {
                    if (StringEqual(languge.Language, language))
                    {
                        foreach (LKeysValues keysValue in languge.KeysValues)
                        {
                            if (StringEqual(keysValue.Key, key))
                            {
                                ret = keysValue.Value;
                                break;
                            }
                        }
                        // Stops after the first matching language whether or not the key was found
                        // in it.
                        break;
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        #endregion

        #region ICommonClient

        /// <summary>
        /// Passes the arguments straight to CreateAuditLog. Note the different order there: message
        /// comes before token and domain, whereas this signature takes message last.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveAudit(string userName, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType, SSActions action, SSStatus status, int token, string domainName, string message)
        {
            bool ret = false;

            try
            {
                ret = CreateAuditLog(userName, computerName, time, interfaceType, auditType, action, status, message, token, domainName);
            }
            catch
            {
            }
            // Returns false when CreateAuditLog throws, as well as when it returns false itself.
            return ret;
        }

        #endregion
    }
}
