// SelfServiceComman settings and data classes that the first commit uses but does not contain: the parts of
// AccountManagement (their public fields are the ones AccountManagement.GetXElement / GetAccObj read and write),
// EmailNotify, GinaManagement, AttributeInfo, ClientSetting, General. Written from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace SelfServiceComman
{
    [Serializable]
    public class SSRegistration
    {
        public int noofUserQuestn = -1;
        public int noofAnswersToReg = -1;
        public int minAnsLength = -1;
        public int noofCharinQue = -1;
        public bool ansNotExistinQue;
        public bool sameAnsForQue;
        public List<string> Questionlist = new List<string>();
    }

    [Serializable]
    public class SSVerificationSettings
    {
        public bool chkAnsAllRegQue = true;
        public bool chkAnsQue = true;
        public bool chkEmail;
        public bool isCaseSensitve;
        public bool isUserBlock;
        public int noofAnsNeeded = -1;
        public int noofInvAttempt = -1;
        public int blocktime;
        public HDVerifyType verifyType = HDVerifyType.QA;
        public string content = string.Empty;
        public string subject = string.Empty;
        public string emailattr = string.Empty;
    }

    [Serializable]
    public class ULogonSetting
    {
        public string ldabAttr = string.Empty;
        public string displayName = string.Empty;
        public string emailattr = string.Empty;
        public string subject = string.Empty;
        public string content = string.Empty;
    }

    [Serializable]
    public class SSPasswordResetSettings
    {
        public VisibleTypes EnableDisableUser = VisibleTypes.Visible;
        public VisibleTypes PasswordChangeOption = VisibleTypes.Visible;
        public VisibleTypes RandomPasswordSettings = VisibleTypes.Visible;
        public VisibleTypes UnlockLockedUser = VisibleTypes.Visible;
        public bool ShowPassword;
    }

    [Serializable]
    public class EmailNotify
    {
        public bool Status;
        public EmailNotifyType NotifyType;
        public string Subject = string.Empty;
        public string Content = string.Empty;
        /// <summary>Recipient (may hold macros the service resolves).</summary>
        public string To = string.Empty;
    }

    [Serializable]
    public class SSSelfService
    {
        public List<string> ListSelfService = new List<string>();
        public bool ShowChangePassword;
        public bool ShowFinLogOnName;
        public bool ShowMyRequest;
        public bool ShowProfileUpdation;
        public bool ShowReset;
        public bool ShowUnlock;
        public bool ShowCheckRequestStatus;
        public SSPasswordResetSettings ssPasswordResetSettings = new SSPasswordResetSettings();
        public Dictionary<EmailNotifyType, EmailNotify> emailNotify = new Dictionary<EmailNotifyType, EmailNotify>();
    }

    [Serializable]
    public class HDMgr
    {
        public Dictionary<string, string> helpdeskRolesDic = new Dictionary<string, string>();
        public bool isVerifyNeed = true;
        public bool allowDirectMembersToAccessHD = true;
        public bool allowDirectMembersToHDRequest = true;
        public bool allowAllChildToHDRequest = true;
        public bool ShowChangePassword;
        public bool ShowFinLogOnName;
        public bool ShowMyRequest;
        public bool ShowProfileUpdation;
        public bool ShowReset;
        public bool ShowUnlock;
        public bool ShowCheckRequestStatus;
        public SSPasswordResetSettings ssPasswordResetSettings = new SSPasswordResetSettings();
        public Dictionary<EmailNotifyType, EmailNotify> emailNotify = new Dictionary<EmailNotifyType, EmailNotify>();
    }

    /// <summary>
    /// Names of the self-service tasks (AccountManagement.SelfServiceTypes) and the DB settings file name.
    /// </summary>
    public static class General
    {
        public const string ChgPassTask = "ChangePassword";
        public const string UnlockTask = "Unlock";
        public const string ReqStatusTask = "RequestStatus";
        public const string MyReqTask = "MyRequests";
        public const string dbManagementFileName = DBVariables.DataBaseSettingFile;
    }

    /// <summary>
    /// GINA / credential-provider install record of one computer.
    /// </summary>
    [Serializable]
    public class GinaManagement
    {
        public string ComputerName;
        public string DomainName;
        public string InstalledBy;
        public string InstalledFrom;
        public DateTime Time;
        public string Message;
        public string Status;
        public string Action;
        public string Version;
        public string Link;
        public string LinkText;
    }

    [Serializable]
    public class AttributeInfo
    {
        public string Attribute = string.Empty;
        public List<string> CheckedItems = new List<string>();
    }

    /// <summary>
    /// Web site and application pool of the installed web client, read from the file WebServiceSettings writes.
    /// </summary>
    public class ClientSetting
    {
        public string SiteName = string.Empty;
        public string AppPoolName = string.Empty;

        public static ClientSetting Load(string filePath)
        {
            ClientSetting setting = new ClientSetting();
            WebServiceSettings web = WebServiceSettings.Load(filePath);
            if (web != null)
            {
                setting.SiteName = web.WebsiteName;
                setting.AppPoolName = web.ApplicationPool;
            }
            return setting;
        }
    }
}
