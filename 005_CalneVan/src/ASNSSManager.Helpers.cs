using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ADLibrary;
using GeneralLib;
using GeneralLib.ADUtil;
using GeneralLib.DesktopControls;
using GeneralLib.PasswordUtil;
using ISSManager;
using SelfServiceComman;
using SydaVan;

namespace CalneVan
{
    /// <summary>
    /// The lost piece of ASNSSManager: the private one-line helpers the other pieces call.
    /// Each one forwards to the method or member of the tree that does the work.
    /// </summary>
    public partial class ASNSSManager
    {
        /// <summary>
        /// Message given when a scope is not in the configured domains.
        /// </summary>
        private const string NotConfigured = "The scope is not configured.";

        #region Token accessors

        private static TokenManagement GetTokenObject(int token)
        {
            return TokenManagement.GetTokenObjectByToken(token);
        }

        private static string GetTokenUserName(TokenManagement t)
        {
            return t.UserName;
        }

        private static string GetTokenDomainName(TokenManagement t)
        {
            return t.DomainName;
        }

        private static string GetTokenComputerName(TokenManagement t)
        {
            return t.ComputerName;
        }

        private static ClientInterface GetTokenInterface(TokenManagement t)
        {
            return t.Interface;
        }

        private static SSStatus GetTokenStatus(TokenManagement t)
        {
            return t.Status;
        }

        private static SSActions GetTokenAction(TokenManagement t)
        {
            return t.Action;
        }

        private static DateTime GetTokenTime(TokenManagement t)
        {
            return t.Time;
        }

        private static int GetTokenId(TokenManagement t)
        {
            return t.Token;
        }

        private static string GetTokenData(TokenManagement t)
        {
            return t.Data;
        }

        private static string GetTokenMessage2(TokenManagement t)
        {
            return t.Message;
        }

        private static ClientInterface GetApprovalInterface(TokenManagement t)
        {
            return t.ApprovalInterface;
        }

        private static string GetApprovalComputer(TokenManagement t)
        {
            return t.ApprovalComputer;
        }

        private static string GetApprovalBy(TokenManagement t)
        {
            return t.ApprovalBy;
        }

        private static DateTime GetApprovalTime(TokenManagement t)
        {
            return t.ApprovalTime;
        }

        #endregion

        #region Scope and settings

        private static ScopeManagement GetScopeManagementInstance(string scopeDn)
        {
            return ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
        }

        private static ScopeManagement GetScopeMgmtInstance(string scopeDn)
        {
            return ServiceHelperUtil.GetScopeMgmtInstance(scopeDn);
        }

        private static AccountManagement LoadAccount(string scopeDn)
        {
            return AccountManagement.Load(scopeDn);
        }

        private static string LoadSettingsObject(string fileName)
        {
            return SSCommonMethods.LoadSettings(fileName);
        }

        private static bool SaveSettingsValue(string settings, string fileName)
        {
            return SSCommonMethods.SaveSettings(settings, fileName);
        }

        private static DomainSettings LoadDomainSettings()
        {
            return DomainSettings.Load();
        }

        private static DomainSettings ParseDomainSettings(string xml)
        {
            return DomainSettings.ConvertStringToInstance(xml);
        }

        private static string DomainSettingsToXmlString(DomainSettings domainSettings)
        {
            return domainSettings.ConvertInstanceToString();
        }

        private static ScopeManagement ScopeFromXmlString(string xml)
        {
            return ScopeManagement.GetInstanceFromXmlStr(xml);
        }

        private static string ScopeToXmlString(ScopeManagement scope)
        {
            return scope.ConvertInstanceToString();
        }

        private static AccountManagement DeserializeAccountManagement(string xml)
        {
            return AccountManagement.GetInstanceFromXML(xml);
        }

        private static DBManagement DeserializeDbManagement(string xml)
        {
            return DBManagement.GetInstanceFromXmlString(xml);
        }

        private static string GetConfigDirectoryPath()
        {
            return SSCommanVariables.GetConfigDirectory;
        }

        private static string GetLicenseFilePath()
        {
            return SSCommanVariables.GetLicenseFilePath;
        }

        private static bool IsCurrentDomain()
        {
            return ADCommonMethods.CheckIsCurrentDomain();
        }

        private static ScopeManagement GetLocalScopeManagement()
        {
            return ADCommonMethods.GetLocalScopeManagement();
        }

        private static RoleManagement GetRoleFromXml(string xml)
        {
            return RoleManagement.GetInstanceFromXml(xml);
        }

        private static string SerializeRoleToXml(RoleManagement roleManagement)
        {
            return roleManagement.GetXmlFromInstance();
        }

        #endregion

        #region Storage

        private static bool CreateAuditLog(string userName, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType,
            SSActions action, SSStatus status, string message, int token, string domainName)
        {
            return AuditManagement.CreateLog(userName, computerName, time, interfaceType, auditType, action, status, message, token, domainName);
        }

        private static int CloseOpenTokens(string username, string domainName, AuditType auditType)
        {
            return TokenManagement.CloseOpenTokens(username, domainName, auditType);
        }

        private static bool HasPendingRequest(string username, string domainName, SSActions action)
        {
            return TokenManagement.HasPendingRequest(username, domainName, action);
        }

        private static bool DeleteVerificationRows(int token)
        {
            return AuditManagement.DeleteVerificationRows(token);
        }

        private static int GetSucceedQuestionCount(int token)
        {
            return AuditManagement.GetSucceedQuestionCount(token);
        }

        private static bool IsMailVerifiedToken(int token)
        {
            return AuditManagement.IsMailVerifiedToken(token);
        }

        private static int GetTryTime(int token)
        {
            return AuditManagement.GetTryTime(token);
        }

        private static string GetVerificationCode(int token)
        {
            return VerificationManagement.GetVerificationCode(token);
        }

        private static string GetEnrollAnswer(string username, string domainName, string question)
        {
            return EnrollManagement.GetAnswer(username, domainName, question);
        }

        private static bool IsUserRegistered(string username, string domainName)
        {
            return EnrollManagement.IsRegistered(username, domainName);
        }

        private static DataTable GetGinaDataByDomain(string domainName)
        {
            return VerificationManagement.GetAllGinaDataByDomain(domainName);
        }

        private static bool IsGinaInstalled(string computerName, string domainName)
        {
            return VerificationManagement.IsInstalled(computerName, domainName);
        }

        private static bool SaveGinaInstall(string computerName, string installedFrom, string installedBy, string status, string message,
            string domainName, string action, string version, string link, string linkText)
        {
            return VerificationManagement.SaveGinaInstallDetail(computerName, installedFrom, installedBy, status, message, domainName, action, version, link, linkText);
        }

        private static string GetGinaComputerName(GinaManagement gina)
        {
            return gina.ComputerName;
        }

        private static string GetGinaStatus(GinaManagement gina)
        {
            return gina.Status;
        }

        private static string GetGinaAction(GinaManagement gina)
        {
            return gina.Action;
        }

        private static string GetGinaVersion(GinaManagement gina)
        {
            return gina.Version;
        }

        private static string GetGinaLink(GinaManagement gina)
        {
            return gina.Link;
        }

        private static string GetGinaLinkText(GinaManagement gina)
        {
            return gina.LinkText;
        }

        #endregion

        #region Mail and licence

        private static void SendNotificationMail(string username, string computerName, string domainName, EmailAction emailAction,
            ClientInterface interfaceType, SSActions action, int token, bool selfservice, string password)
        {
            ServiceHelperUtil.MailNotifications(username, computerName, domainName, emailAction, interfaceType, action, token, selfservice, password);
        }

        private static void CheckTrailLimitation(string scopeDn)
        {
            ServiceHelperUtil.CheckTrailLimitation(scopeDn);
        }

        private static string RefreshDomainLicense2(string scopeDn)
        {
            return ServiceHelperUtil.RefreshDomainLicense(scopeDn);
        }

        private static LicenseInfo ParseLicenseInfo(string xml)
        {
            return LicenseInfo.ConvertXmlToClass(xml);
        }

        private static Licenses GetLicensesFromXmlElement(XElement element)
        {
            return Licenses.GetLicensesFromXml(element);
        }

        private static XElement SerializeLicenses(Licenses licenses)
        {
            return licenses.GetXmlFromInstance();
        }

        private static XElement ConvertLicenseInfoToKeyXml(LicenseInfo info)
        {
            return info.ConvertClassObjToLicKeyXml();
        }

        private static string EncryptPassword(string text)
        {
            return PasswordUtils.GetEncryptPasswordString(text);
        }

        private static int GetObjectsCount(ObjectType objectType, ScopeManagement scope)
        {
            return ADCommonMethods.GetObjectsCount(objectType, scope);
        }

        private static void SaveXElement(XElement element, string fileName)
        {
            element.Save(fileName);
        }

        private static XElement LoadXElement(string fileName)
        {
            return XElement.Load(fileName);
        }

        #endregion

        #region Language and AD

        private static string GetLanguageValue2(string key, string language)
        {
            return LanguageSettings.GetLanguageValue(key, language);
        }

        private static string LoadLanguageSettings2()
        {
            return LanguageSettings.LoadLanuageSettings();
        }

        private static bool IsLanguageExists(string language)
        {
            return LanguageSettings.IsExistLanguage(language);
        }

        private static string GetResolvedPolicy(string objDn, ScopeManagement scope)
        {
            return ADCommonMethods.GetResolvedPolicy(objDn, scope);
        }

        private static PasswordPolicyInfo LoadLocalPasswordPolicy(ScopeManagement scope)
        {
            return ADCommonMethods.GetLocalPasswordPolicy(scope);
        }

        private static int GetMinPasswordLength(PasswordPolicyInfo policy)
        {
            return policy.MinPasswordLength;
        }

        private static DataTable GetAdObjectProperties(string scope, ObjectType objectType, string keyword, ScopeManagement scopeMgmt)
        {
            return ObjectPickerUtil.GetADobjProperties(scope, objectType, keyword, scopeMgmt);
        }

        private static XElement SerializeAdPropertiesTemplate(ADPropertiesTemplate template)
        {
            return template.GetXmlFromInstance();
        }

        private static string GetClientVersionString(string msiFolderPath)
        {
            return ClientInstUtil.GetClientVersion(msiFolderPath);
        }

        private static string CreateRandomString(int size)
        {
            return ServiceHelperUtil.RandomString(size);
        }

        /// <summary>
        /// A random password of at least the policy's minimum length (and 8), holding upper and lower case letters and digits
        /// so that it passes a domain's complexity rule.
        /// </summary>
        private static string GetRandomPassword2(int minimumLength)
        {
            const string lower = "abcdefghijkmnopqrstuvwxyz";
            const string digits = "23456789";
            string upper = ServiceHelperUtil.RandomString(Math.Max(minimumLength, 8) - 4);
            byte[] buffer = new byte[4];
            StringBuilder builder = new StringBuilder(upper);
            using (System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                for (int count = 0; count < 4; count++)
                {
                    string set = count % 2 == 0 ? lower : digits;
                    random.GetBytes(buffer);
                    char ch = set[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)set.Length)];
                    random.GetBytes(buffer);
                    builder.Insert((int)(BitConverter.ToUInt32(buffer, 0) % (uint)(builder.Length + 1)), ch);
                }
            }
            return builder.ToString();
        }

        #endregion

        #region Plain wrappers

        private static string CombinePaths(params string[] paths)
        {
            return Path.Combine(paths);
        }

        private static void CopyFile(string source, string destination, bool overwrite)
        {
            File.Copy(source, destination, overwrite);
        }

        private static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        private static void DeleteDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        private static bool IsNullOrEmptyText(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        private static string[] SplitString(string text, string[] separators, StringSplitOptions options)
        {
            return text.Split(separators, options);
        }

        private static int GetListCount(List<string> list)
        {
            return list.Count;
        }

        private static int ParseInt(string text)
        {
            return int.Parse(text);
        }

        private static bool StringEqual(string first, string second)
        {
            return string.Equals(first, second);
        }

        private static bool StringNotEqual(string first, string second)
        {
            return !string.Equals(first, second);
        }

        private static bool StringEqualsWithComparison(string first, string second, StringComparison comparison)
        {
            return string.Equals(first, second, comparison);
        }

        private static string ToLowerText(string text)
        {
            return text.ToLower();
        }

        private static string FormatString(string format, params object[] args)
        {
            return string.Format(format, args);
        }

        private static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        private static string GetExceptionMessage(Exception ex)
        {
            return ex.Message;
        }

        private static string ConcatTwoStrings(string text, string prefix)
        {
            return prefix + text;
        }

        private static bool ContainsText(string text, string part)
        {
            return text != null && text.Contains(part);
        }

        /// <summary>
        /// Success test on an update result: true when the result holds no error text.
        /// </summary>
        private static bool CheckResultText(string result, string errorText)
        {
            return !string.IsNullOrEmpty(result) && !result.Contains(errorText);
        }

        private static void SetFaultAdditionalDetails(FormatFault fault, string details)
        {
            fault.AdditionalDetails = details;
        }

        #endregion
    }
}
