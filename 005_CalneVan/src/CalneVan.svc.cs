/*
 * Exposes service operations that read the configured scope list and settings text, check user,
 * help desk and admin logins, and send a verification code by mail. Most login methods follow the
 * same path: they load the ScopeManagement for a scope DN through
 * SSCommonMethods.LoadscopeSettingsForScope and then check the credentials with
 * AuthorizationManager.IsLogin. Results come back as a bool or string, and the out message carries
 * the explanation. The token-based methods use TokenManagement.GetTokenObjectByToken to find the
 * user and domain bound to the token. Most methods catch exceptions and return their initial
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelfServiceComman;
using SydaVan;
using GeneralLib;
using ADLibrary;
using System.Data.SqlClient;
using System.ServiceProcess;



namespace CalneVan
{
    [ISSManager.ErrorHandlerBehavior]      
    public partial class ASNSSManager : ISSManager.IHDClient,ISSManager.IAdminClient,ISSManager.IUserClient, ISSManager.ICommonClient 
    {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dictionary<string, string> LoadConfiguredDomainsXml()
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			try
			{
				DomainSettings xml = DomainSettings.Load();
				foreach (ScopeManagement scope in xml.Scopes)
				{
					// Indexer assignment is used instead of Add, so a repeated Scope key replaces
					// the earlier name instead of throwing. For example, two scopes keyed X keep
					// the second one's ScopeName.
					result[scope.Scope] = scope.ScopeName;
				}
			}
			catch { }
			// If loading or iterating throws, the entries collected before the failure are still
			// returned, which may be none.
			return result;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string LoadSettings(string fileName)
		{
			string xmlText = string.Empty;
			try
			{
				// A non-string result makes the cast throw, and the caller then gets an empty
				// string. A null object passes the cast and is returned as null.
				xmlText = (string)LoadSettingsObject(fileName);

			}
			catch { }
			return xmlText;
		} 
               

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckScopeNameExist(string scopeName, out string message)
        {
            bool result = false;
            try
            {
                // message is assigned inside the try, and the catch assigns it again, so every
                // path sets the out parameter.
                message = string.Empty;
                DomainSettings domainSettings = (DomainSettings)DomainSettings.Load();
                foreach (ScopeManagement scope in domainSettings.Scopes)
                {
					// Both sides are lower-cased for a case-insensitive match. A null name on
					// either side throws, and that exception goes to the catch below with result
					// still false.
					if (string.Equals(scope.ScopeName.ToLower(), scopeName.ToLower()))
					{
						result = true;
						break;
					}
                }
            }
            catch (Exception ex)
            {

                // The text returned by the error logger becomes the caller's message.
                message = (string)SSCommonMethods.LogError(ex);
            }
            return result;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckUserStatus(string userName, string password, string scopeDn, out string message)
        {
            bool result = false;
            message = string.Empty;
            try
            {
                ScopeManagement objscope = (ScopeManagement)SSCommonMethods.LoadscopeSettingsForScope(scopeDn);
                // The result and message are whatever IsLogin reports for the loaded scope.
                result = AuthorizationManager.IsLogin(userName, password, objscope, out message);
            }
            catch
            {
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> GetPageSizes()
        {
            return SSCommonMethods.GetPageSize();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool LoginUser(string username, string password, string computerName, ClientInterface interfaceType, string scopeDn, out string message, out bool isReguser, out bool hasSelfService, out bool isHDReqMem, out bool licStatus, string language)
        {
            var result = false;
            // All out flags are set before the try, because the empty catch must still leave every
            // out parameter assigned.
            hasSelfService = isHDReqMem = isReguser = false;
            licStatus = false;

            message = string.Empty;
			// Only the successful-credential branch reassigns these two values, so a failed
			// IsLogin is audited with these initial values.
			AuditType auditstatus = AuditType.AccountLoginSuccess;
			SSStatus auditstat = SSStatus.SelfServiceFuncNotAvail;
            try
            {
                var objscope = (ScopeManagement)SSCommonMethods.LoadscopeSettingsForScope(scopeDn);
                if (AuthorizationManager.IsLogin(username, password, objscope, out message))
                {
                    LicStatus licstatus = LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);
                    // The licence counts as valid only for Normal or TrialVersion. Any other
                    // status leaves licStatus false.
                    licStatus = ((licstatus == LicStatus.Normal) || (licstatus == LicStatus.TrialVersion));
                     // Each of these calls overwrites message, so only the last writer's text
                     // survives to the checks below.
                     hasSelfService = AuthorizationManager.HasSelfService(username, objscope, out message);
                     isHDReqMem = AuthorizationManager.HasHelpDesk(username, objscope, out message);
                    isReguser = CommonMethods.CheckRegUserExists(username, scopeDn);
                    auditstatus = (hasSelfService) ? SelfServiceComman.AuditType.AccountLoginSuccess : SelfServiceComman.AuditType.AccountSelfServiceNotAvailable;
					auditstat = (hasSelfService) ? SSStatus.Success : SSStatus.SelfServiceFuncNotAvail;
					// Self service with a valid licence returns true. Self service without a
					// licence returns false with the licensing text. Help desk membership without
					// self service returns true whatever the licence says. Having neither returns
					// false with the administrator text.
					if (hasSelfService)
					{
						if (licStatus)
						{
							result = true;
						}
						else
						{
							message = "(Please contact your administrator to resolve licensing issues.)";
						}
					}
					else if (isHDReqMem)
					{
						result = true;
					}
					else
					{
						message = "(Please contact your administrator to resolve the issue.)";
					}
                }
                else
                {
                    message = TextFileResource.ApplicationSettings.SSFErrorsMessages["LoginAttempt"];
                }
                // Only non-empty messages are translated. A login whose calls leave message empty
                // returns an empty string.
                if(!string.IsNullOrEmpty(message))
                {
                    message = (string)GetLanguageValue2(message, language);
                }
                // The audit is written whether or not the credentials passed. It is skipped only
                // if an exception occurs earlier in the try.
                CommonMethods.LogAudit(username, computerName, DateTime.Now, interfaceType, auditstatus, SSActions.SelfServicelogin, auditstat, message, 0, scopeDn);
            }
            catch
            {
            }
            return result;
        } 



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool LoginHelpDesk(string userName, string password, string scopeDn, out string message)
        {
            bool result = false;
            message = string.Empty;
            try
            {
                ScopeManagement objscope = (ScopeManagement)SSCommonMethods.LoadscopeSettingsForScope(scopeDn);
                // Only credential validity is checked here, and no group membership is tested.
                result = AuthorizationManager.IsLogin(userName, password, objscope, out message);

            }
            catch
            {
            }
            return result;
        } 
        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool LoginAdmin(string userName, string password, string scopeDn, out string scopeManagement, out string message)
        {
            bool res = false;
            message = string.Empty;
            scopeManagement = "";
            res = false;
			RoleManagement roleSettings;
			string xmlFile;
			string userdn = null;
            try
            {
                ScopeManagement objscope = (ScopeManagement)SSCommonMethods.LoadscopeSettingsForScope(scopeDn);
                // The XML is captured before Scope is overwritten on the next line, so the string
                // returned to the caller reflects the settings as loaded.
                string scopeXml = (string)ScopeToXmlString(objscope);
                objscope.Scope = ADCommonMethods.GetScopeDnFromDomain(objscope.DomainName, out message);
                // If the scope status check fails, the method returns false with the check's
                // message, and scopeManagement stays empty.
                if (!ADCommonMethods.CheckScopeStatus(objscope, null, out message))
                {
                    return res;
                }

                userdn = ADCommonMethods.GetUserDn(userName, ADCommonMethods.GetDirectoryEntry(objscope,out message), out message);
                xmlFile = (string)LoadSettingsObject(CombinePaths(scopeDn, SSCommanVariables.RoleMgmtSettingsFileName));
                roleSettings = new RoleManagement();
                // When the role file has content, its stored user identifiers are mapped to DNs
                // through GetDNFromObjectGuid so they can be compared with userdn.
                if (xmlFile != "")
                {
                    roleSettings = (RoleManagement)GetRoleFromXml(xmlFile);
                    roleSettings.Users = ADCommonMethods.GetDNFromObjectGuid(roleSettings.Users, scopeDn).Values.ToList<string>();
                }
                if (userdn != null)
                {
                    // Access is allowed when the DN is in the role list, or is a key in the domain
                    // admins, or the name matches the scope's Username case-insensitively.
                    // Evaluation short-circuits, so domain admins are fetched only when the role
                    // list lacks the DN. The password is verified only after one of these passes.
                    if (roleSettings.Users.Contains(userdn)
                        || AuthorizationManager.GetDomainAdmins(objscope, out message).Keys.Contains(userdn)
                        || string.Equals(objscope.Username, userName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        res = AuthorizationManager.IsLogin(userName, password, objscope, out message);
                        if (res)
                        {
                            // The scope XML is handed out only after a successful password check.
                            scopeManagement = scopeXml;
                        }
                    }
                    else
                    {
                        message = TextFileResource.ApplicationSettings.SSFErrorsMessages["LoginAttempt"];
                    }
                }
                else
                {
                    message = TextFileResource.ApplicationSettings.SSFErrorsMessages["LoginAttempt"];
                }
            }
            catch
            {
            }
            return res;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetRegisterdQuestion(int token, string username, out string message)
        {
            string regQue = string.Empty;
            message = string.Empty;

            try
            {
                TokenManagement tokenManage = (TokenManagement)TokenManagement.GetTokenObjectByToken(token);

                // The supplied name must match the token's user case-insensitively. A mismatch
                // yields the LoginAttempt message and an empty question.
                if (username.ToLower() != tokenManage.UserName.ToLower())
                {
                    message = TextFileResource.ApplicationSettings.SSFErrorsMessages["LoginAttempt"];
                }
                else
                {
                    regQue = EnrollManagement.GetRegisteredQuestins(tokenManage.UserName, tokenManage.DomainName, out message);
                }
            }
            catch
            {

            }
            return regQue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool SendMailVerificationCode(int token, out string message,string language)
        {
            bool res = false;
            message = string.Empty;
            try
            {
                Random rndm = new Random();
                // Random.Next excludes its upper bound, so vcode is 7, 8 or 9 before it is passed
                // to CreateRandomString.
                int vcode = rndm.Next(7, 10);
                string verificationCode = (string)CreateRandomString(vcode);

                // The code is stored against the token with the current time before any mail is
                // attempted, so it stays saved even if sending fails.
                VerificationManagement.SaveVerificationCode(token, DateTime.Now, verificationCode, out message);

                TokenManagement tokenManage = (TokenManagement)TokenManagement.GetTokenObjectByToken(token);
                string mobile;

                string ToAddress, content, subject;
                AccountManagement accmgnt = (AccountManagement)AccountManagement.GetAccountManagementInstance(tokenManage.DomainName);
                subject = accmgnt.ssVerificationObj.subject;
                subject = TokenManagement.ResolveMacros(subject, string.Empty, token, tokenManage.UserName, tokenManage.DomainName, out message);
                mobile = accmgnt.ssVerificationObj.emailattr;
                mobile = TokenManagement.ResolveMacros(mobile, string.Empty, token, tokenManage.UserName, tokenManage.DomainName, out message);
                // The recipient is the macro-resolved emailattr value from the account's
                // verification settings.
                ToAddress = mobile;
                content = accmgnt.ssVerificationObj.content;
                content = TokenManagement.ResolveMacros(content, string.Empty, token, tokenManage.UserName, tokenManage.DomainName, out message);
                // Messages left by the macro resolution are discarded, so only the send outcome
                // reaches the caller.
                message = string.Empty;
                if (string.IsNullOrEmpty(ToAddress))
                {
                    // An empty resolved address skips sending, and res stays false.
                    message = (string)GetLanguageValue2("Send Mail", language);
                }
                else
                {
                    SelfServiceComman.SSCommonMethods.Sendmail(tokenManage.DomainName, subject, content, new List<string> { ToAddress }, out message);
                    // Success is detected by comparing Sendmail's message with the DBUpdate
                    // resource text. Only then is res set to true and message replaced by the
                    // translated SendMail text. Otherwise Sendmail's own message is returned.
                    if (message.Equals(TextFileResource.ApplicationSettings.SSFErrorsMessages["DBUpdate"]))
                    {
                        message = (string)GetLanguageValue2(TextFileResource.ApplicationSettings.SSFErrorsMessages["SendMail"], language);
                        res = true;
                    }
                }
                // Every send attempt, including one with an empty address, is audited as
                // AccountResetpwdAttempt with Success or Failure taken from res.
                CommonMethods.LogAudit(tokenManage.UserName, tokenManage.ComputerName, DateTime.Now, tokenManage.Interface, SelfServiceComman.AuditType.AccountResetpwdAttempt, tokenManage.Action, res ? SSStatus.Success : SSStatus.Failure, message, tokenManage.Token, tokenManage.DomainName);
            }
            catch
            {
            }
            return res;
        }
    }
}
