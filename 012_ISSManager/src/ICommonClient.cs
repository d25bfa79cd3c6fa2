/*
 * Declares the session-bound WCF contract for end-user clients: sign-in, verification, password
 * reset and unlock, audit records, and queries for settings and control visibility.
 * BeforeResetOrUnlockInit is the only operation here that hands out a token, through its out
 * parameter. The other token-taking operations receive a token as input. The contract itself does
 * not enforce any order among these calls.
 */
using System;
using SelfServiceComman;
using SydaVan;
using System.ServiceModel;
using System.Collections.Generic;

namespace ISSManager
{
    /// <summary>
    /// Once this session channel faults, the proxy cannot be reused, and a new proxy and session
    /// are needed.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface ICommonClient
    {
        /// <summary>
        /// This contract defines its own operations, so it does not clash with the IAdminClient
        /// operation of the same name, which takes an extra scope argument.
        /// </summary>
        [OperationContract]
        Boolean CheckScopeNameExist(String scopeName, out String message);
        
        [OperationContract]
        Dictionary<String, String> LoadConfiguredDomainsXml();

        [OperationContract]
        Boolean CheckUserStatus(String userName, String password, String scopeDn, out String message);
        
        /// <summary>
        /// The Boolean result and five out values return in one reply. language comes after the
        /// outs in the list, but as an input it is still sent in the request.
        /// </summary>
        [OperationContract]
        Boolean LoginUser(String username, String password, String computerName, ClientInterface interfaceType,String scopeDn, out String message, out Boolean isReguser, out Boolean hasSelfService, out Boolean isHDReqMem, out Boolean licStatus,String language);

        [OperationContract]
        Boolean LoginHelpDesk(String userName, String password, String scopeDn, out String message);

        [OperationContract]
        Boolean LoginAdmin(String userName, String password, String scopeDn, out String scopeManagement, out String message);

        [OperationContract]
        String GetRegisterdQuestion(Int32 token, String username, out String message);

        [OperationContract]
        Boolean SendMailVerificationCode(Int32 token, out String message, String language);

        /// <summary>
        /// auditType and data are passed through to the service with the reset options, all in one
        /// request.
        /// </summary>
        [OperationContract]
        Boolean ResetPassword(Int32 token, String username, Boolean isChangeNextlogon, Boolean enable, Boolean unlock, String password, AuditType auditType, String data, out String message);

        [OperationContract]
        Boolean Unlock(Int32 token, String username, AuditType auditType, String data, out String message);
       
        [OperationContract]
        Boolean IsValidAnswer(Int32 token, String username, String scopeDn,String question, String answer,String language, out String message);

        [OperationContract]
        Boolean IsValidCode(Int32 token, String code);

        [OperationContract]
        Dictionary<string, string> GetKeysAndValues(String language);
       
        [OperationContract]
        String GetLanguageSettings();

        /// <summary>
        /// The serializer writes a DateTime together with its kind, so a local or UTC time reaches
        /// the service as the caller set it.
        /// </summary>
        [OperationContract]
        Boolean SaveAudit(String userName, String computerName, DateTime time, ClientInterface interfaceType, AuditType auditType, SSActions action, SSStatus status, Int32 token, String scopeDn, String message);

        /// <summary>
        /// Outs and inputs are interleaved here: language is sent, while token, state,
        /// hasSelfsevice and message come back.
        /// </summary>
        [OperationContract]
        void BeforeResetOrUnlockInit(String username, String scopeDn, String computerName, ClientInterface interfaceType, SSActions action, out int token, out State state, out bool hasSelfsevice, string language, out String message);

        /// <summary>
        /// The Int32 result returns with three more values, state, trytime and locktime, in one
        /// reply.
        /// </summary>
        [OperationContract]
        Int32 GetResetUnlockQuestionSteps(String scopeDn, out State state, out Int32 trytime, out Int32 locktime);        

        [OperationContract]
        String GetLocalDomainSetting();

        [OperationContract]
        Boolean SaveDomainSettings(String scopeManagementString, out string message);

        [OperationContract]
        Boolean CheckScopeStatusBeforeConfigure(String scopeManagementString, out String message);

        [OperationContract]
        String GetHomeStatistics(String scopeDn, out String message);

        [OperationContract]
        Boolean FindUserLogonName(String scopeDn, String attrValue, ClientInterface clinetinterface, String computername, String language, out String message);

        [OperationContract]
        String SearchLdapName(String doamin);

        [OperationContract]
        List<String> GetEntrollInfo(String username, String scopeDn, String language, out String regMessage);

        [OperationContract]
        String GetRandomPassword(int minimumLength);

        [OperationContract]
        SSSelfService GetSelfServiceSettings(String scopeDn);

        [OperationContract]
        HDMgr GetHelpDeskSettings(String username, String scopeDn);

        [OperationContract]
        SSPasswordResetSettings GetPasswordResetSettings(String userName, String scopeDn,ClientInterface clientInterface,SSActions action,string language, out int pwdMinimumLength, out string message);

        [OperationContract]
        Boolean ActionVisibilty(String scopeDn, SSActions action, string language, out String message);

        /// <summary>
        /// missingConfig is returned alongside the Boolean, so the caller learns both the overall
        /// answer and the detail in one call.
        /// </summary>
        [OperationContract]
        Boolean AllSettingsConfigured(out MissingConfiguration missingConfig);

        /// <summary>
        /// All seven flags return in one reply, so a client can set its front controls with a
        /// single round trip.
        /// </summary>
        [OperationContract]
        void FrontControlVisibility(String scopeDn, out Boolean reset, out Boolean unlock, out Boolean changepassword, out Boolean updateprofile, out Boolean history, out Boolean findlogonname, out Boolean checkrequest);

        /// <summary>
        /// Four flags come back together in the same way as FrontControlVisibility, with no return
        /// value.
        /// </summary>
        [OperationContract]
        void HDControlVisibility(String scopeDn, out Boolean reset, out Boolean unlock, out Boolean updateprofile, out Boolean other);

        [OperationContract]
        Boolean CheckRequestStatus(String scopeDn, String username, Int32 tokenid,String language, out SSActions action,out SSStatus status, out String message);

        [OperationContract]
        String ServiceVersion();

        [OperationContract]
        Boolean DataBaseConfigured();

        [OperationContract]
        void RefreshDBManagement();

        [OperationContract]
        List<String> GetPageSizes();

        [OperationContract]
        LicStatus IsValidTrialorLicensedVersion(String scopeDn, out String licMessage);

        [OperationContract]
        String GetDisplaySettings(out String message);

        /// <summary>
        /// This DBStatus declares no fault contract, so callers of this contract see any fault it
        /// raises only as an untyped FaultException.
        /// </summary>
        [OperationContract]
        DBManagement DBStatus(out string message);        
    }
}
