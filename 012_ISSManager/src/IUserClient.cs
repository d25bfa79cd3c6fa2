namespace ISSManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.ServiceModel;
    using GeneralLib.DesktopControls;
    using SelfServiceComman;

    /// <summary>
    /// User client service contract
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IUserClient
    {
        /// <summary>
        /// Load Configured Domains Xml
        /// </summary>
        /// <returns>Retrun Configured Domains</returns>
        [OperationContract]
        Dictionary<string, string> LoadConfiguredDomainsXml();

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <param name="fileName">Reterive the file name</param>
        /// <returns>Retrun the settings</returns>
        [OperationContract]
        string LoadSettings(string fileName);

        /// <summary>
        /// Loads the template with values.
        /// </summary>
        /// <param name="username">Retrive the logged in username</param>
        /// <param name="scopeDn">Retrive the scoping distinguished name</param>
        /// <param name="message">Retrive the message</param>
        /// <returns>Returns Xml</returns>
        [OperationContract]
        string LoadTemplateWithValues(string username, string scopeDn, out string message);

        /// <summary>
        /// Get OU and Containser Object Properties
        /// </summary>
        /// <param name="distinguishedName">Retruve the distinguish name</param>
        /// <param name="scopeDn">Retrive the scoping distinguished name</param>
        /// <returns>Reterive the distinguishname</returns>
        [OperationContract]
        List<string> GetOUAndContainerObjPropertiesFromDN(string distinguishedName, string scopeDn);

        /// <summary>
        /// Gets the AD object properties.
        /// </summary>
        /// <param name="scopeDN">Retrive the scoping distinguished name</param>
        /// <param name="objectType">Retrive the object Type</param>
        /// <param name="keyword">Retrive the key word</param>
        /// <param name="currentScope">Retrive the current scope</param>
        /// <param name="language">Retrive the language</param>
        /// <param name="message">Retrive the message</param>
        /// <returns>Return the objects</returns>
        [OperationContract]
        DataTable GetADobjProperties(string scopeDN, ObjectType objectType, string keyword, string currentScope, string language, out string message);

        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="userName">Retrive the UserName</param>
        /// <param name="scopeDn">Retrive the scoping distingushedname</param>
        /// <param name="intrefaceType">Retrive the htmlPage name</param>
        /// <param name="computerName">Retrive command name</param>
        /// <param name="currentPassword">Retrive the current password</param>
        /// <param name="newPassword">Retrive the New Password</param>
        /// <param name="language">Retrive the language</param>
        /// <param name="message">Retrive the message for successfull Password</param>
        /// <returns>returns true</returns>
        [OperationContract]
        bool ChangePassword(string userName, string scopeDn, ClientInterface intrefaceType, string computerName, string currentPassword, string newPassword, string language, out string message);

        /// <summary>
        /// Gets the keys and values.
        /// </summary>
        /// <param name="language">Retrive language</param>
        /// <returns>returns the resourse</returns>
        [OperationContract]
        Dictionary<string, string> GetKeysAndValues(string language);

        /// <summary>
        /// Updates the object.
        /// </summary>
        /// <param name="username">Reterive the User Name</param>
        /// <param name="objData">Reterive the object data</param>
        /// <param name="updateMode">Reterive the Update mode</param>
        /// <param name="scopeDn">Reterive the scoping distinguishedname</param>
        /// <param name="message">Reterive the message</param>
        /// <param name="auditType">Reterive the audit type</param>
        /// <param name="computerName">Reterive the command nmae</param>
        /// <param name="interfaceType">Reterive the interface Name</param>
        /// <param name="action">Reterive the Action Name</param>
        /// <param name="time">Reterive the Time</param>
        /// <param name="success">Reterive the success message</param>
        /// <param name="language">Reterive the language</param>
        /// <returns>Retruns Xml</returns>
        [OperationContract]
        string UpdateObject(string username, Dictionary<string, object> objData, string updateMode, string scopeDn, out string message, AuditType auditType, string computerName, ClientInterface interfaceType, SSActions action, DateTime time, out bool success, string language);

        /// <summary>
        /// Saves the enrollment.
        /// </summary>
        /// <param name="userName">Retrieve user name</param>
        /// <param name="computerName">Retrieve command name</param>
        /// <param name="time">Retrieve the time</param>
        /// <param name="data">Retrieve data</param>
        /// <param name="interfaceType">Retrieve htmpage name</param>
        /// <param name="entrollType">Retrieve authorization type</param>
        /// <param name="isRegistered">Retrieve whether register or not</param>
        /// <param name="scopeDn">Retrieve the domainname</param>
        /// <param name="selfservice">Retrieve the self service name</param>
        /// <param name="language">Retrieve the language</param>
        /// <param name="message">Retrieve the message</param>
        /// <returns>returns success</returns>
        [OperationContract]
        bool SaveEnroll(string userName, string computerName, DateTime time, string data, ClientInterface interfaceType, AuthorizationType entrollType, bool isRegistered, string scopeDn, bool selfservice, string language, out string message);

        /// <summary>
        /// Saves the audit.
        /// </summary>
        /// <param name="userName">Reterive the User Name</param>
        /// <param name="computerName">Reterive the command nmae</param>
        /// <param name="time">Reterive the time</param>
        /// <param name="interfaceType">Reterive the interface Name</param>
        /// <param name="auditType">Reterive the audit Type</param>
        /// <param name="action">Reterive the Action Name</param>
        /// <param name="status">Reterive the status</param>
        /// <param name="token">Rteriver the token</param>
        /// <param name="scopeDn">Retreive the scoping distinguushname</param>
        /// <param name="message">Retreive the message</param>
        /// <returns>returns success</returns>
        [OperationContract]
        bool SaveAudit(string userName, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType, SSActions action, SSStatus status, int token, string scopeDn, string message);

        /// <summary>
        /// Handles the user after logging in.
        /// </summary>
        /// <param name="username">Retrieve the User Name</param>
        /// <param name="computerName">Retrieve the command name</param>
        /// <param name="time">Retrieve the time</param>
        /// <param name="interfaceType">Retrieve the htmpage name</param>
        /// <param name="auditType">Retrieve the audit type</param>
        /// <param name="action">Retrieve the action name</param>
        /// <param name="status">Retrieve the status name</param>
        /// <param name="scopeDn">Retrieve the scoping distingushname</param>
        /// <param name="message">Retrieve the message</param>
        /// <param name="isReguser">Retrieve whether the user is register or not</param>
        /// <param name="hasSelfService">Retrieve whether user have selfservice or not</param>
        /// <param name="isHDReqMem">Retreive whether user is part of HD or not</param>
        [OperationContract]
        void AfterUserLoggedIn(string username, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType, SSActions action, SSStatus status, string scopeDn, out string message, out bool isReguser, out bool hasSelfService, out bool isHDReqMem);

        /// <summary>
        /// Saves the request.
        /// </summary>
        /// <param name="username">Reterive the User Name</param>
        /// <param name="scopeDn">Reterive the Scoping distingushname</param>
        /// <param name="computerName">Reterive the command name</param>
        /// <param name="data">Reterive the data</param>
        /// <param name="interfaceType">Reterive the htmlpage Name</param>
        /// <returns>Retrun Success</returns>
        [OperationContract]
        bool SaveRequest(string username, string scopeDn, string computerName, string data, ClientInterface interfaceType);

        /// <summary>
        /// Gets the user requests.
        /// </summary>
        /// <param name="userName">Reteirve User Name</param>
        /// <param name="startDate">Reterive the start date</param>
        /// <param name="endDate">Reterive the end date</param>
        /// <param name="action">Reterive the Action name</param>
        /// <param name="scopeDn">Reterive the Scoping name</param>
        /// <returns>Retrun selected User</returns>
        [OperationContract]
        DataTable GetUserRequests(string userName, DateTime startDate, DateTime endDate, SSActions action, string scopeDn);

        /// <summary>
        /// Gets all user requests.
        /// </summary>
        /// <param name="userName">Reterive the User Name</param>
        /// <param name="scopeDn">Reterive the Scoping name</param>
        /// <returns>Retrun User</returns>
        [OperationContract]
        DataTable GetUserAllRequests(string userName, string scopeDn);

        /// <summary>
        /// Gets the DN form object GUID.
        /// </summary>
        /// <param name="objGuidlist">Reterive the object Guid</param>
        /// <param name="scopeDn">Retreive the scoping distingushname</param>
        /// <returns>reterive the object</returns>
        [OperationContract]
        Dictionary<string, string> GetDNFormObjectGuid(List<string> objGuidlist, string scopeDn);

        /// <summary>
        /// Updates the token.
        /// </summary>
        /// <param name="token">Retreive the token</param>
        /// <param name="status">Retreive the status</param>
        /// <param name="message">Retreive the message</param>
        /// <returns>returns the success message</returns>
        [OperationContract]
        bool UserUpdateToken(int token, SSStatus status, string message);
    }
}
