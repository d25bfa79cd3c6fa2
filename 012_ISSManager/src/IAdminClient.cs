/*
 * Declares the WCF contract through which an administration client calls the service, covering
 * domains and scopes, settings and macro files, directory object lookups, reports, licensing and
 * machine installation. Every operation is request-reply, not one-way. The caller waits for each
 * reply, even on void methods, and that reply carries the out parameters along with the return
 * value. The required session ties all calls made through one proxy to a single channel.
 */
using System;
using System.Collections.Generic;
using GeneralLib.DesktopControls;
using SelfServiceComman;
using SydaVan;
using System.ServiceModel;
using System.Data;

namespace ISSManager
{
    /// <summary>
    /// SessionMode.Required makes WCF reject, when the host or channel opens, any binding that
    /// cannot carry a session, such as the basic HTTP binding.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IAdminClient
    {
        /// <summary>
        /// WCF uses each method name as its operation name, so names must stay unique within this
        /// contract. Renaming a method breaks clients built against the old name.
        /// </summary>
        [OperationContract]
        Dictionary<String, String> LoadConfiguredDomainsXml();

        /// <summary>
        /// A DataTable reply carries its schema as well as its rows, so large results can exceed
        /// the binding's message size quota.
        /// </summary>
        [OperationContract]
        DataTable GetAllComputers(String scopeDn,String scope);

        /// <summary>
        /// Out parameters such as message are not sent in the request. The service fills them and
        /// returns them in the reply with the bool, so a caller cannot pass a starting value in
        /// through them.
        /// </summary>
        [OperationContract]
        bool GinaInstallation(String machineName,String clientUrl,String customTxt,String scopeDn,String installedBy,String installedFrom, Boolean isInstallation,out String message);

        [OperationContract]
        String LoadSettings(String fileName);

        [OperationContract]
        Boolean SaveSettings(String settingString, String fileName);

        /// <summary>
        /// ObjectType travels as a message parameter, so the client and the service must share the
        /// same definition of it.
        /// </summary>
        [OperationContract]
        List<String> LoadSchemaAttributes(String scope, ObjectType type, out String message);

        [OperationContract]
        DataTable GetADobjProperties(String scope, ObjectType objectType, String keyword, String scopeDn);

        [OperationContract]
        List<String> GetOUAndContainerObjPropertiesFromDN(String distinguishedName, String domain);

        [OperationContract]
        String GetConnectedDC(String scopeDn, out String message);

        [OperationContract]
        String GetScopeManagement(String scopeDn);

        /// <summary>
        /// Although this returns void, it is still request-reply: the caller blocks until the reply
        /// arrives carrying result.
        /// </summary>
        [OperationContract]
        void CopySettingsToAllDomains(String scopeDn, String fileName, out String result);

        [OperationContract]
        String LoadMacroSettings(Boolean isNotify, String scopeDn);

        [OperationContract]
        Boolean SaveMacroSettings(Boolean isNotify, String scopeDn, String xmlString, out String message);

        [OperationContract]
        void CopyMacroSettingsToAllDomains(Boolean isNotify, String scopeDn, out String result);

        [OperationContract]
        void DoCopyDefaultSettingsToDomainFolder(String scopeDn, out String message);

        [OperationContract]
        void DeleteScope(String scopeDn);
       
        /// <summary>
        /// Lists are sent whole in the request. An empty list is a valid message, and a null list
        /// arrives at the service as null.
        /// </summary>
        [OperationContract]
        Dictionary<String, String> GetobjectClassAndDNFormObjectGuid(List<String> objGuidlist,String scopeDn);       

        [OperationContract]
        Dictionary<String, String> GetObjectGuidFromDn(List<String> userdnlist, String scopeDn);
       
        [OperationContract]
        Boolean CheckScopeStatus(String scopeDn, out String message);

        [OperationContract]
        Dictionary<String, String> GetDefaultNotifyMacros();

        /// <summary>
        /// The out dictionary sits between inputs in the parameter list. WCF still sends moList,
        /// hdList and scopeDn in the request and returns hdDictn with the result dictionary in the
        /// reply.
        /// </summary>
        [OperationContract]
        Dictionary<String, String> GetDNFromObjectGuidForHD(List<String> moList, List<String> hdList, out Dictionary<String, String> hdDictn , String scopeDn);
        
        [OperationContract]
        Dictionary<String, String> GetObjectGuidFromDnForHD(List<String> moList, List<String> hdList, out Dictionary<String, String> hdDictn,String scopeDn);
        
        [OperationContract]
        Boolean IsExistLanguage(String language);

        [OperationContract]
        Boolean SaveRoleSettings(String roleManagement, String scopeDn);

        [OperationContract]
        String LoadRoleSettings(String scopeDn);

        [OperationContract]
        String LoadDomainSettingsWithRoles(out Dictionary<String, String> domainWithRoleManagementSettings);

        /// <summary>
        /// Both nullable DateTime bounds let a caller send no value for either date. SSActions and
        /// SSStatus come from SelfServiceComman, which the client and the service share.
        /// </summary>
        [OperationContract]
        DataTable GetAdminReports(SelfServiceComman.SSActions action, SelfServiceComman.SSStatus status, DateTime? dateFrom,DateTime? dateTo, String scopeDn);

        [OperationContract]
        DataTable GetSelfServiceReports(SelfServiceComman.SSActions action, SelfServiceComman.SSStatus status, DateTime? dateFrom, DateTime? dateTo, String scopeDn);

        [OperationContract]
        DataTable GetHelpDeskReports(SelfServiceComman.SSActions action, SelfServiceComman.SSStatus status, DateTime? dateFrom, DateTime? dateTo, String scopeDn);

        /// <summary>
        /// The Object[] values are sent as untyped items. Every runtime type placed in them must be
        /// known to the serializer, or the reply fails to serialize.
        /// </summary>
        [OperationContract]
        Dictionary<string, Object[]> GetUpdateProfileData(int token);

        [OperationContract]
        Dictionary<string, String> GetOtherRequestData(int token);

        [OperationContract]
        String GetTokenMessage(int token);

        [OperationContract]
        LicStatus IsValidTrialorLicensedVersion(String scopeDn, out String licMessage);

        [OperationContract]
        LicStatus IsValidLicense(String licenceInfo, out String message);

        [OperationContract]
        void GetInstalledDate(out String regLic);

        [OperationContract]
        bool SaveLicence(String licenseInfo);

        [OperationContract]
        String GetLicenseInfo();

        [OperationContract]
        String RefreshDomainLicense(string domainName);

        /// <summary>
        /// This is the only operation in this contract with a typed fault. A
        /// FaultException&lt;FormatFault&gt; reaches the client typed and leaves the session
        /// usable. An unhandled ordinary exception reaches the client as a general fault and faults
        /// the session channel.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FormatFault))]
        DBManagement DBStatus(out string message);

        [OperationContract]
        DataTable GetGinaReports(String scopeDn);

        /// <summary>
        /// Results come back as name-to-count pairs, and a failure text comes back through message
        /// in the same reply.
        /// </summary>
        [OperationContract]
        Dictionary<String, Int32> StatisticsReport(String scopeDn, String reportType, SelfServiceComman.SSActions action, SelfServiceComman.SSStatus status, DateTime? startDate, DateTime? endDate,out String message);

        [OperationContract]
        String LoadLanguageSettings();

        [OperationContract]
        GinaManagement CheckGinaStatus(String machineName,String scopeDn,out String message);

        [OperationContract]
        String GetComputerName(String compuerDn,String scopeDn,out String message);

        [OperationContract]
        DataTable GetLicInfo();

        [OperationContract]
        Boolean SaveAccountSettings(String accMgmtXml, String scopeDn, out String message);
        
        [OperationContract]
        Boolean CheckScopeNameExist(String scopeName, String scope, out String message);

        /// <summary>
        /// Two out values return with the Boolean, so the caller gets validUser and message from a
        /// single round trip.
        /// </summary>
        [OperationContract]
        Boolean CheckUserExist(List<String> userNames, String scopeDn, out List<String> validUser, out String message);        
    }
}
