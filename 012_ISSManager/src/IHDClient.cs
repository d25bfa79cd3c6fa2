/*
 * Declares the session-bound WCF contract for the HD client: credential and license checks,
 * password reset, unlock and attribute updates on users, and listing or processing queued requests
 * by token. TokenManagement crosses the wire in both directions. GetTokenObjectByToken returns
 * one, and the HDProcess request operations take one back, so the type must serialize identically
 * on both ends.
 */
using System;
using System.Collections.Generic;
using System.Security;
using SelfServiceComman;
using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;
using SydaVan;
using System.ServiceModel;
using System.Data;

namespace ISSManager
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IHDClient
    {
        [OperationContract]
        Dictionary<String, String> LoadConfiguredDomainsXml();

        /// <summary>
        /// licStatus returns as a typed out value, alongside the message and the Boolean result.
        /// </summary>
        [OperationContract]
        Boolean IsValidHelpDesk(string userName, string password, string scopeDn, ClientInterface clientUI, String clientMachine, out string message, out LicStatus licStatus);

        [OperationContract]
        String GetUserLogonName(String userDn, String scopeDn, out String message);
        
        [OperationContract]
        Boolean HDPasswordReset(string userName, String scopeDn, int token, bool enable, bool unlock, string password, PasswordChangeOptions passwordOption, out string message);

        /// <summary>
        /// The int result comes back with passwordInfo and message in the same reply.
        /// </summary>
        [OperationContract]
        int HDPasswordResetInit(string userName,String scopeDn,string helpDesk,ClientInterface clientUI,string clientMachine, out string passwordInfo, out string message);
        
        [OperationContract]
        Boolean HDProcessRequest(int tokenId, String scopeDn, String helpDesk, ClientInterface clientUI, String clientMachine, SSStatus status, string message);
                
        [OperationContract]
        DataTable GetHelpDeskRequests(string helpDesk, string scopeDn, SSActions action, DateTime? from, DateTime? to, out string message);
        
        [OperationContract]
        TokenManagement GetTokenObjectByToken(Int32 token);

        /// <summary>
        /// approvalTime is nullable, so a caller can send the update without any approval time.
        /// </summary>
        [OperationContract]
        Boolean UpdateToken(Int32 token, SSStatus status, ClientInterface approvalInterface, String data, DateTime? approvalTime, String approvalComputer, String approvalBy, String message);

        /// <summary>
        /// The update mode here is typed as AttributeUpdationMode, and the service returns a String
        /// result with message.
        /// </summary>
        [OperationContract]
        String HDProcessUpdateRequest(AttributeUpdationMode updateMode, TokenManagement tokenManagement, out String message);
        
        [OperationContract]
        Boolean HDProcessResetRequest(TokenManagement tokenManagement, Boolean isChangeNextlogon, Boolean unlock, Boolean enable, String password, out String message);
       
        [OperationContract]
        Boolean HDProcessUnlockRequest(TokenManagement tokenManagement, out String message);

        [OperationContract]
        Boolean HDHasPermission(String helpdeskName, String userName, String scopeDn, out String message);
        
        [OperationContract]
        Boolean HDProcessUnlock(String helpDesk,String computerName,String username,String scopeDn,ClientInterface clientInterface,out String message);
        
        [OperationContract]
        String HDLoadTemplateWithValues(String helpdesk, String username, String scopeDn, out String message);

        /// <summary>
        /// updateMode is a plain String here. Values in objData are sent as untyped objects, so
        /// their runtime types must be known to the serializer.
        /// </summary>
        [OperationContract]
        String HDUpdateObject(String helpdesk, String username, Dictionary<String,Object>objData, String updateMode, String scopeDn,String computerName,SelfServiceComman.ClientInterface interfaceType, out String message);

        [OperationContract]
        DataTable GetHelpDeskProcessReports(string helpDesk, string scopeDn, SSActions action, SSStatus status, DateTime? from, DateTime? to, out string message);

        /// <summary>
        /// Unlike the other report operations, this takes a required, non-nullable DateTime, so a
        /// caller must always send a lastNotifyTime.
        /// </summary>
        [OperationContract]
        DataTable GetHelpDeskNotifyReports(string helpDesk, string scopeDn, DateTime lastNotifyTime, out string message);

        [OperationContract]
        List<String> GetOUAndContainerObjPropertiesFromDN(String distinguishedName, String scopeDn);

        [OperationContract]
        DataTable GetADobjProperties(String scope, ObjectType objectType, String keyword, String scopeDn);

        [OperationContract]
        LicStatus IsValidTrialorLicensedVersion(String scopeDn, out String licMessage);
    }
}
