/*
 * Stores an account-management settings object as XML and builds it back from that XML. The object
 * groups six sub-settings objects (registration, verification, logon, self-service, help-desk
 * manager and a properties template), which the constructor creates. GetXElement writes them as
 * fixed sections under an "AccountManagement" root, and GetAccObj reads those same sections back,
 * filling in defaults where elements are missing. Load and Save do the round trip through a
 * settings file, and GetInstanceFromXML and GetXMLFromInstance do it through strings. Load reads
 * from a folder named by the scope under the config directory, while Save writes to the folder
 * that GetDomainConfigFolder returns for a domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelfServiceComman
{
    public partial class AccountManagement
    {
        /// <summary>
        /// The constructor creates each of these sub-settings objects, so they are non-null on a
        /// fresh instance. GetAccObj fills them field by field, except propertiesObj, which it
        /// replaces with whatever ADPropertiesTemplate.GetInstanceFromXml returns.
        /// </summary>
        public SSRegistration ssRegObj;
        public SSVerificationSettings ssVerificationObj;
        public GeneralLib.DesktopControls.ADPropertiesTemplate propertiesObj;
        public ULogonSetting ulogonSettings;
        public SSSelfService ssSelfService;
        public HDMgr hdMgrObj;

        /// <summary>
        /// GetXElement never writes these two flags and GetAccObj never reads them, so they keep
        /// their false default after any save and reload.
        /// </summary>
        public bool isQuestionFirst = false;
        public bool isMailFirst = false;
        /// <summary>
        /// This list is shared by all instances and is filled once by the static constructor with
        /// four task names taken from General.
        /// </summary>
        public static List<string> SelfServiceTypes;

        /// <summary>
        /// The runtime runs this once, before the type is first used, so SelfServiceTypes is
        /// populated before any instance or static method can read it.
        /// </summary>
        static AccountManagement()
        {
            SelfServiceTypes = new List<string>();

            SelfServiceTypes.Add(General.ChgPassTask);
            SelfServiceTypes.Add(General.UnlockTask);
            SelfServiceTypes.Add(General.ReqStatusTask);
            SelfServiceTypes.Add(General.MyReqTask);
        }
        /// <summary>
        /// Every sub-object is built here so that GetAccObj can assign into nested fields, such as
        /// ssRegObj.Questionlist and ssSelfService.emailNotify, without null checks of its own.
        /// </summary>
        public AccountManagement()
        {
            ssRegObj = new SSRegistration();
            ssVerificationObj = new SSVerificationSettings();
            propertiesObj = new GeneralLib.DesktopControls.ADPropertiesTemplate();
            ulogonSettings = new ULogonSetting();
            ssSelfService = new SSSelfService();
            hdMgrObj = new HDMgr();
        }
        /// <summary>
        /// Returns a default instance when the file is missing or when anything fails. The empty
        /// catch swallows IO errors, XML parse errors and exceptions from GetAccObj alike, so the
        /// caller cannot tell a missing file from a corrupt one.
        /// </summary>
        public static AccountManagement Load(string scopeDn)
        {
            AccountManagement objAccMgmt = new AccountManagement();
            try
            {
                // The path is built as config directory / scopeDn / settings file name, so scopeDn
                // is used directly as a folder name.
                string accmgmtPath = System.IO.Path.Combine(System.IO.Path.Combine(SSCommanVariables.GetConfigDirectory, scopeDn), SSCommanVariables.AccMgmtSettingsFileName);

                if (!System.IO.File.Exists(accmgmtPath))
                {
                    // A missing file is not an error. The caller gets the constructor's defaults.
                    return objAccMgmt;
                }

                var settingsXml = System.Xml.Linq.XElement.Load(accmgmtPath);
                // If GetAccObj throws partway through, objAccMgmt still holds the default instance
                // from the top of the method, because the assignment never happens.
                objAccMgmt = GetAccObj(settingsXml);
            }
            catch { }

            return objAccMgmt;
        }
        /// <summary>
        /// Returns true with "File Saved" on success. On any exception, including one rethrown by
        /// GetXElement, it returns false with the exception's message in message. The target folder
        /// has to exist already, because XElement.Save does not create directories.
        /// </summary>
        public bool Save(string domainName, out string message)
        {
            try
            {
                string accmgmtPath = System.IO.Path.Combine(GeneralLib.GeneralVariables.GetDomainConfigFolder(domainName), SSCommanVariables.AccMgmtSettingsFileName);

                // The whole tree is built before any file is written, so a failure inside
                // GetXElement leaves an existing file untouched.
                GetXElement().Save(accmgmtPath);
                message = "File Saved";

                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return false;
        }
        /// <summary>
        /// A null or empty string gives the constructor defaults. There is no catch here, so
        /// malformed XML throws from XElement.Parse, and any exception from GetAccObj reaches the
        /// caller.
        /// </summary>
        public static AccountManagement GetInstanceFromXML(string xmlStr)
        {
            AccountManagement objAccMgmt = new AccountManagement();
            if (!string.IsNullOrEmpty(xmlStr))
            {
                var settingsXml = System.Xml.Linq.XElement.Parse(xmlStr);
                objAccMgmt = GetAccObj(settingsXml);
            }

            return objAccMgmt;
        }
        /// <summary>
        /// This is the string counterpart of Save. Its output parses back through
        /// GetInstanceFromXML into an equivalent object, within the lossy cases described in
        /// GetAccObj.
        /// </summary>
        public string GetXMLFromInstance()
        {
            return GetXElement().ToString();
        }
        /// <summary>
        /// Builds the sections in a fixed order: registration, verification, logon, self-service,
        /// help-desk manager, then the properties template. The catch only rethrows, so callers see
        /// the original exception and stack.
        /// </summary>
        public System.Xml.Linq.XElement GetXElement()
        {
            System.Xml.Linq.XElement accMgmtSettingsEle = new System.Xml.Linq.XElement("AccountManagement");
            try
            {
                //Registration Settings
                System.Xml.Linq.XElement regSettingsEle = new System.Xml.Linq.XElement("RegistrationSettings");
                // The XML element names often differ from the field names, as with
                // noofAnswersToReg written as NotLessThanUseAns. GetAccObj has to use exactly
                // these names, so a rename must be made in both methods.
                regSettingsEle.Add(new System.Xml.Linq.XElement("UserQuestion", ssRegObj.noofUserQuestn));
                regSettingsEle.Add(new System.Xml.Linq.XElement("NotLessThanUseAns", ssRegObj.noofAnswersToReg));
                regSettingsEle.Add(new System.Xml.Linq.XElement("AnsMinLength", ssRegObj.minAnsLength));
                regSettingsEle.Add(new System.Xml.Linq.XElement("AnsChar", ssRegObj.noofCharinQue));
                regSettingsEle.Add(new System.Xml.Linq.XElement("AnsNotSameAsQ", ssRegObj.ansNotExistinQue));
                regSettingsEle.Add(new System.Xml.Linq.XElement("AnsSame", ssRegObj.sameAnsForQue));
                // Writes one Question element per entry. GetAccObj reads every child of
                // IgnoredQuestionList without checking its name.
                System.Xml.Linq.XElement regSettingsQuestionList = new System.Xml.Linq.XElement("IgnoredQuestionList");
                foreach (string que in ssRegObj.Questionlist)
                    regSettingsQuestionList.Add(new System.Xml.Linq.XElement("Question", que));
                regSettingsEle.Add(regSettingsQuestionList);

                accMgmtSettingsEle.Add(regSettingsEle);

                //Verification Settings
                System.Xml.Linq.XElement verSettingsEle = new System.Xml.Linq.XElement("VerificationSettings");
                verSettingsEle.Add(new System.Xml.Linq.XElement("VerifyAnswForAllRegisteredQuestion", ssVerificationObj.chkAnsAllRegQue));
                verSettingsEle.Add(new System.Xml.Linq.XElement("VerifyAnswForchangedQuestion", ssVerificationObj.chkAnsQue));
                verSettingsEle.Add(new System.Xml.Linq.XElement("VerifyEmailID", ssVerificationObj.chkEmail));
                verSettingsEle.Add(new System.Xml.Linq.XElement("CaseSensitive", ssVerificationObj.isCaseSensitve));
                verSettingsEle.Add(new System.Xml.Linq.XElement("VerifyAnswer", ssVerificationObj.noofAnsNeeded));
                verSettingsEle.Add(new System.Xml.Linq.XElement("InvalidAttempt", ssVerificationObj.noofInvAttempt));
                // The enum is written as its name text. GetAccObj parses it back without regard to
                // case.
                verSettingsEle.Add(new System.Xml.Linq.XElement("VerificationType", ssVerificationObj.verifyType));
                verSettingsEle.Add(new System.Xml.Linq.XElement("BlockUser", ssVerificationObj.isUserBlock));
                verSettingsEle.Add(new System.Xml.Linq.XElement("BlockTime", ssVerificationObj.blocktime));
                verSettingsEle.Add(new System.Xml.Linq.XElement("CustomMsg", ssVerificationObj.content));
                verSettingsEle.Add(new System.Xml.Linq.XElement("Subject", ssVerificationObj.subject));
                verSettingsEle.Add(new System.Xml.Linq.XElement("EmailAttribute", ssVerificationObj.emailattr));

                accMgmtSettingsEle.Add(verSettingsEle);

                //UlogonSettings
                System.Xml.Linq.XElement ulogEle = new System.Xml.Linq.XElement("UlogonSettings");
                ulogEle.Add(new System.Xml.Linq.XElement("LDAPAttribute", this.ulogonSettings.ldabAttr));
                ulogEle.Add(new System.Xml.Linq.XElement("DisplayName", this.ulogonSettings.displayName));
                ulogEle.Add(new System.Xml.Linq.XElement("EmailAttribute", this.ulogonSettings.emailattr));
                ulogEle.Add(new System.Xml.Linq.XElement("Subject", this.ulogonSettings.subject));
                ulogEle.Add(new System.Xml.Linq.XElement("Content", this.ulogonSettings.content));

                accMgmtSettingsEle.Add(ulogEle);

                //Self Service Settings
                System.Xml.Linq.XElement ssEle = new System.Xml.Linq.XElement("SelfServiceSettings");
                // Copies the tasks into a plain list so they can be joined into one ';'-separated
                // string, for example ["A","B"] becomes "A;B". A task name that contains ';' comes
                // back as two entries after the split in GetAccObj.
                List<string> lstSelfService = new List<string>();
                foreach (string task in this.ssSelfService.ListSelfService)
                {
                    lstSelfService.Add(task);
                }
                // An empty task list writes an empty element. Splitting "" on ';' yields one empty
                // string, so a reloaded object holds a single "" entry instead of no entries.
                ssEle.Add(new System.Xml.Linq.XElement("SelfServices", string.Join(";", lstSelfService)));
                // These element names, ChangePass through Unlock, are the exact names GetAccObj
                // looks for in SelfServiceSettings.
                ssEle.Add(new System.Xml.Linq.XElement("ChangePass", this.ssSelfService.ShowChangePassword));
                ssEle.Add(new System.Xml.Linq.XElement("FinalLogOn", this.ssSelfService.ShowFinLogOnName));
                ssEle.Add(new System.Xml.Linq.XElement("MyRequest", this.ssSelfService.ShowMyRequest));
                ssEle.Add(new System.Xml.Linq.XElement("EditProfile", this.ssSelfService.ShowProfileUpdation));
                ssEle.Add(new System.Xml.Linq.XElement("ResetPass", this.ssSelfService.ShowReset));
                ssEle.Add(new System.Xml.Linq.XElement("Unlock", this.ssSelfService.ShowUnlock));
                //Password Reset Settings
                System.Xml.Linq.XElement pwdEle = new System.Xml.Linq.XElement("PasswordResetSettings");
                pwdEle.Add(new System.Xml.Linq.XElement("EnableDisableUser", this.ssSelfService.ssPasswordResetSettings.EnableDisableUser));
                pwdEle.Add(new System.Xml.Linq.XElement("PasswordChangeOption", this.ssSelfService.ssPasswordResetSettings.PasswordChangeOption));
                pwdEle.Add(new System.Xml.Linq.XElement("RandomPasswordSettings", this.ssSelfService.ssPasswordResetSettings.RandomPasswordSettings));
                pwdEle.Add(new System.Xml.Linq.XElement("UnlockLockedUser", this.ssSelfService.ssPasswordResetSettings.UnlockLockedUser));
                pwdEle.Add(new System.Xml.Linq.XElement("ShowPassword", this.ssSelfService.ssPasswordResetSettings.ShowPassword));

                ssEle.Add(pwdEle);

                System.Xml.Linq.XElement emailNotifyEle = new System.Xml.Linq.XElement("EmailNotify");
                // Writes one Notify element per dictionary value, with every field stored as an
                // attribute. Only To is replaced by an empty string when it is null. Subject and
                // Content must be non-null, because XAttribute rejects a null value.
                foreach (EmailNotify emailNotify in this.ssSelfService.emailNotify.Values)
                {
                    System.Xml.Linq.XElement ele = new System.Xml.Linq.XElement("Notify");
                    ele.Add(new System.Xml.Linq.XAttribute("Status", emailNotify.Status));
                    ele.Add(new System.Xml.Linq.XAttribute("NotifyType", emailNotify.NotifyType.ToString()));
                    ele.Add(new System.Xml.Linq.XAttribute("Subject", emailNotify.Subject));
                    ele.Add(new System.Xml.Linq.XAttribute("Content", emailNotify.Content));
                    ele.Add(new System.Xml.Linq.XAttribute("To", emailNotify.To ?? string.Empty));

                    emailNotifyEle.Add(ele);
                }
                ssEle.Add(emailNotifyEle);

                accMgmtSettingsEle.Add(ssEle);

                //HD Manager
                System.Xml.Linq.XElement hdMgrEle = new System.Xml.Linq.XElement("HelpDeskManager");
                // Writes one Group element per role key, carrying the key and its
                // InheritGroupSettings string. GetAccObj lower-cases the names on read, so a key
                // such as "Admins" comes back as "admins".
                foreach (string key in this.hdMgrObj.helpdeskRolesDic.Keys)
                {
                    System.Xml.Linq.XElement groupEle = new System.Xml.Linq.XElement("Group");
                    groupEle.Add(new System.Xml.Linq.XAttribute("GroupName", key));
                    groupEle.Add(new System.Xml.Linq.XAttribute("InheritGroupSettings", this.hdMgrObj.helpdeskRolesDic[key]));


                    hdMgrEle.Add(groupEle);
                }

                // These flags and the Show* flags below are written as bool text. GetAccObj reads
                // the first four with TryParse (default true) and the Show* ones with bool.Parse
                // (default false).
                hdMgrEle.Add(new System.Xml.Linq.XElement("VerificationFormNeeded", this.hdMgrObj.isVerifyNeed));
                hdMgrEle.Add(new System.Xml.Linq.XElement("AllowDirectMembersToAccessHD", this.hdMgrObj.allowDirectMembersToAccessHD));
                hdMgrEle.Add(new System.Xml.Linq.XElement("AllowDirectMembersToHDRequest", this.hdMgrObj.allowDirectMembersToHDRequest));
                hdMgrEle.Add(new System.Xml.Linq.XElement("AllowAllChildToHDRequest", this.hdMgrObj.allowAllChildToHDRequest));

                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowChangePassword", this.hdMgrObj.ShowChangePassword));
                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowFinLogOnName", this.hdMgrObj.ShowFinLogOnName));
                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowMyRequest", this.hdMgrObj.ShowMyRequest));
                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowProfileUpdation", this.hdMgrObj.ShowProfileUpdation));
                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowReset", this.hdMgrObj.ShowReset));
                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowUnlock", this.hdMgrObj.ShowUnlock));
                hdMgrEle.Add(new System.Xml.Linq.XElement("ShowCheckRequestStatus", this.hdMgrObj.ShowCheckRequestStatus));
                //Password Reset Settings
                System.Xml.Linq.XElement pwdEle2 = new System.Xml.Linq.XElement("PasswordResetSettings");
                pwdEle2.Add(new System.Xml.Linq.XElement("EnableDisableUser", this.hdMgrObj.ssPasswordResetSettings.EnableDisableUser));
                pwdEle2.Add(new System.Xml.Linq.XElement("PasswordChangeOption", this.hdMgrObj.ssPasswordResetSettings.PasswordChangeOption));
                pwdEle2.Add(new System.Xml.Linq.XElement("RandomPasswordSettings", this.hdMgrObj.ssPasswordResetSettings.RandomPasswordSettings));
                pwdEle2.Add(new System.Xml.Linq.XElement("UnlockLockedUser", this.hdMgrObj.ssPasswordResetSettings.UnlockLockedUser));
                pwdEle2.Add(new System.Xml.Linq.XElement("ShowPassword", this.hdMgrObj.ssPasswordResetSettings.ShowPassword));

                hdMgrEle.Add(pwdEle2);
                //EmailNotify

                System.Xml.Linq.XElement emailNotifyEle2 = new System.Xml.Linq.XElement("EmailNotify");
                // This repeats the self-service EmailNotify logic for the help-desk dictionary,
                // and the same non-null rule applies to Subject and Content.
                foreach (EmailNotify emailNotify in this.hdMgrObj.emailNotify.Values)
                {
                    System.Xml.Linq.XElement ele = new System.Xml.Linq.XElement("Notify");
                    ele.Add(new System.Xml.Linq.XAttribute("Status", emailNotify.Status));
                    ele.Add(new System.Xml.Linq.XAttribute("NotifyType", emailNotify.NotifyType.ToString()));
                    ele.Add(new System.Xml.Linq.XAttribute("Subject", emailNotify.Subject));
                    ele.Add(new System.Xml.Linq.XAttribute("Content", emailNotify.Content));
                    ele.Add(new System.Xml.Linq.XAttribute("To", emailNotify.To ?? string.Empty));

                    emailNotifyEle2.Add(ele);
                }
                hdMgrEle.Add(emailNotifyEle2);

                accMgmtSettingsEle.Add(hdMgrEle);

                // The template's own XML is appended last. GetAccObj looks for it as a child
                // element named "template".
                accMgmtSettingsEle.Add(this.propertiesObj.GetXmlFromInstance());
            }
            catch { throw; }

            return accMgmtSettingsEle;
        }
        /// <summary>
        /// Each section is optional except RegistrationSettings. That section is read without a
        /// null check, so a non-empty root without it throws NullReferenceException. Load turns
        /// that into a default instance, while GetInstanceFromXML passes it on.
        /// </summary>
        private static AccountManagement GetAccObj(System.Xml.Linq.XElement xElt)
        {
            AccountManagement objAccMgmt = new AccountManagement();

            // IsEmpty is true only for a self-closing root such as <AccountManagement/>. A root
            // written as an open and close tag pair with nothing inside is not empty and goes on
            // to the registration read.
            if (xElt.IsEmpty)
                return objAccMgmt;

            System.Xml.Linq.XElement ele = null;

            //Registration Settings
            System.Xml.Linq.XElement regElt = (System.Xml.Linq.XElement)xElt.Element("RegistrationSettings");
            objAccMgmt.ssRegObj.noofAnswersToReg = int.TryParse((string)(regElt.Element("NotLessThanUseAns") ?? new System.Xml.Linq.XElement("NotLessThanUseAns", -1)), out objAccMgmt.ssRegObj.noofAnswersToReg) ? objAccMgmt.ssRegObj.noofAnswersToReg : -1;
            objAccMgmt.ssRegObj.noofUserQuestn = int.TryParse((string)(regElt.Element("UserQuestion") ?? new System.Xml.Linq.XElement("UserQuestion", -1)), out objAccMgmt.ssRegObj.noofUserQuestn) ? objAccMgmt.ssRegObj.noofUserQuestn : -1;
            objAccMgmt.ssRegObj.minAnsLength = int.TryParse((string)(regElt.Element("AnsMinLength") ?? new System.Xml.Linq.XElement("AnsMinLength", -1)), out objAccMgmt.ssRegObj.minAnsLength) ? objAccMgmt.ssRegObj.minAnsLength : -1;
            objAccMgmt.ssRegObj.noofCharinQue = int.TryParse((string)(regElt.Element("AnsChar") ?? new System.Xml.Linq.XElement("AnsChar", -1)), out objAccMgmt.ssRegObj.noofCharinQue) ? objAccMgmt.ssRegObj.noofCharinQue : -1;
            // Booleans default to false when the element is missing or its text is not "true" or
            // "false". bool.TryParse ignores case, so "True" is accepted.
            objAccMgmt.ssRegObj.ansNotExistinQue = bool.TryParse((string)(regElt.Element("AnsNotSameAsQ") ?? new System.Xml.Linq.XElement("AnsNotSameAsQ", false)), out objAccMgmt.ssRegObj.ansNotExistinQue) ? objAccMgmt.ssRegObj.ansNotExistinQue : false;
            objAccMgmt.ssRegObj.sameAnsForQue = bool.TryParse((string)(regElt.Element("AnsSame") ?? new System.Xml.Linq.XElement("AnsSame", false)), out objAccMgmt.ssRegObj.sameAnsForQue) ? objAccMgmt.ssRegObj.sameAnsForQue : false;
            // The question list is optional. Each child's text is appended to
            // ssRegObj.Questionlist, so the file's questions are added to whatever that list
            // already holds.
            ele = (System.Xml.Linq.XElement)regElt.Element("IgnoredQuestionList");
            if (ele != null)
            {
                foreach (var q in ele.Elements())
                {
                    objAccMgmt.ssRegObj.Questionlist.Add((string)(q.Value));
                }
            }

            //Verification Settings
            System.Xml.Linq.XElement verElt = (System.Xml.Linq.XElement)xElt.Element("VerificationSettings");
            // When the section is absent, these fields keep whatever SSVerificationSettings set
            // when it was constructed, rather than the fallbacks used below.
            if (verElt != null)
            {
                // These two answer checks are the only verification flags that default to true
                // when missing or unparseable.
                objAccMgmt.ssVerificationObj.chkAnsAllRegQue = bool.TryParse((string)(verElt.Element("VerifyAnswForAllRegisteredQuestion") ?? new System.Xml.Linq.XElement("VerifyAnswForAllRegisteredQuestion", true)), out objAccMgmt.ssVerificationObj.chkAnsAllRegQue) ? objAccMgmt.ssVerificationObj.chkAnsAllRegQue : true;
                objAccMgmt.ssVerificationObj.chkAnsQue = bool.TryParse((string)(verElt.Element("VerifyAnswForchangedQuestion") ?? new System.Xml.Linq.XElement("VerifyAnswForchangedQuestion", true)), out objAccMgmt.ssVerificationObj.chkAnsQue) ? objAccMgmt.ssVerificationObj.chkAnsQue : true;
                objAccMgmt.ssVerificationObj.chkEmail = bool.TryParse((string)(verElt.Element("VerifyEmailID") ?? new System.Xml.Linq.XElement("VerifyEmailID", false)), out objAccMgmt.ssVerificationObj.chkEmail) ? objAccMgmt.ssVerificationObj.chkEmail : false;
                objAccMgmt.ssVerificationObj.isCaseSensitve = bool.TryParse((string)(verElt.Element("CaseSensitive") ?? new System.Xml.Linq.XElement("CaseSensitive", false)), out objAccMgmt.ssVerificationObj.isCaseSensitve) ? objAccMgmt.ssVerificationObj.isCaseSensitve : false;
                objAccMgmt.ssVerificationObj.noofAnsNeeded = int.TryParse((string)(verElt.Element("VerifyAnswer") ?? new System.Xml.Linq.XElement("VerifyAnswer", -1)), out objAccMgmt.ssVerificationObj.noofAnsNeeded) ? objAccMgmt.ssVerificationObj.noofAnsNeeded : -1;
                objAccMgmt.ssVerificationObj.noofInvAttempt = int.TryParse((string)(verElt.Element("InvalidAttempt") ?? new System.Xml.Linq.XElement("InvalidAttempt", -1)), out objAccMgmt.ssVerificationObj.noofInvAttempt) ? objAccMgmt.ssVerificationObj.noofInvAttempt : -1;
                // Unlike the fields around it, this uses Enum.Parse with case ignored and no
                // fallback. A missing element gives QA, but an unrecognised name throws.
                objAccMgmt.ssVerificationObj.verifyType = (HDVerifyType)Enum.Parse(typeof(HDVerifyType), (string)(verElt.Element("VerificationType") ?? new System.Xml.Linq.XElement("VerificationType", HDVerifyType.QA)), true);
                objAccMgmt.ssVerificationObj.isUserBlock = bool.TryParse((string)(verElt.Element("BlockUser") ?? new System.Xml.Linq.XElement("BlockUser", false)), out objAccMgmt.ssVerificationObj.isUserBlock) ? objAccMgmt.ssVerificationObj.isUserBlock : false;
                // Block time defaults to 0, not the -1 used for the count settings, when it is
                // missing or not an integer.
                objAccMgmt.ssVerificationObj.blocktime = int.TryParse((string)(verElt.Element("BlockTime") ?? new System.Xml.Linq.XElement("BlockTime", 0)), out objAccMgmt.ssVerificationObj.blocktime) ? objAccMgmt.ssVerificationObj.blocktime : 0;
                // Text settings fall back to an empty string when missing. A present but empty
                // element also gives "".
                objAccMgmt.ssVerificationObj.content = (string)(verElt.Element("CustomMsg") ?? new System.Xml.Linq.XElement("CustomMsg", ""));
                objAccMgmt.ssVerificationObj.subject = (string)(verElt.Element("Subject") ?? new System.Xml.Linq.XElement("Subject", ""));
                objAccMgmt.ssVerificationObj.emailattr = (string)(verElt.Element("EmailAttribute") ?? new System.Xml.Linq.XElement("EmailAttribute", ""));
            }

            //Ulogon Settings
            System.Xml.Linq.XElement ulogEle = (System.Xml.Linq.XElement)xElt.Element("UlogonSettings");
            // Each logon text field falls back to "" when its element is missing. When the whole
            // section is absent, the fields keep their ULogonSetting defaults.
            if (ulogEle != null)
            {
                objAccMgmt.ulogonSettings.ldabAttr = (string)(ulogEle.Element("LDAPAttribute") ?? new System.Xml.Linq.XElement("LDAPAttribute", ""));
                objAccMgmt.ulogonSettings.displayName = (string)(ulogEle.Element("DisplayName") ?? new System.Xml.Linq.XElement("DisplayName", ""));
                objAccMgmt.ulogonSettings.emailattr = (string)(ulogEle.Element("EmailAttribute") ?? new System.Xml.Linq.XElement("EmailAttribute", ""));
                objAccMgmt.ulogonSettings.subject = (string)(ulogEle.Element("Subject") ?? new System.Xml.Linq.XElement("Subject", ""));
                objAccMgmt.ulogonSettings.content = (string)(ulogEle.Element("Content") ?? new System.Xml.Linq.XElement("Content", ""));
            }

            //Self Service Settings
            System.Xml.Linq.XElement ssEle = (System.Xml.Linq.XElement)xElt.Element("SelfServiceSettings");
            if (ssEle != null)
            {
                // Split entries are appended to ListSelfService as they are. Empty pieces are
                // kept, so "A;;B" adds three entries, one of them "".
                foreach (string selt in ((string)(ssEle.Element("SelfServices") ?? new System.Xml.Linq.XElement("SelfServices", string.Empty))).ToString().Split(new char[] { ';' }).ToList())
                {
                    objAccMgmt.ssSelfService.ListSelfService.Add(selt);
                }
                // bool.Parse has no fallback for bad text. A missing element gives false, but a
                // present one holding anything other than true or false throws FormatException.
                objAccMgmt.ssSelfService.ShowChangePassword = bool.Parse((string)(ssEle.Element("ChangePass") ?? new System.Xml.Linq.XElement("ChangePass", false)));
                objAccMgmt.ssSelfService.ShowFinLogOnName = bool.Parse((string)(ssEle.Element("FinalLogOn") ?? new System.Xml.Linq.XElement("FinalLogOn", false)));
                objAccMgmt.ssSelfService.ShowMyRequest = bool.Parse((string)(ssEle.Element("MyRequest") ?? new System.Xml.Linq.XElement("MyRequest", false)));
                objAccMgmt.ssSelfService.ShowProfileUpdation = bool.Parse((string)(ssEle.Element("EditProfile") ?? new System.Xml.Linq.XElement("EditProfile", false)));
                objAccMgmt.ssSelfService.ShowReset = bool.Parse((string)(ssEle.Element("ResetPass") ?? new System.Xml.Linq.XElement("ResetPass", false)));
                objAccMgmt.ssSelfService.ShowUnlock = bool.Parse((string)(ssEle.Element("Unlock") ?? new System.Xml.Linq.XElement("Unlock", false)));

                ele = (System.Xml.Linq.XElement)ssEle.Element("PasswordResetSettings");
                if (ele != null)
                {
                    // This Enum.Parse is case-sensitive and defaults to Visible only when the
                    // element is missing. A misspelled value throws ArgumentException.
                    objAccMgmt.ssSelfService.ssPasswordResetSettings.EnableDisableUser = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("EnableDisableUser") ?? new System.Xml.Linq.XElement("EnableDisableUser", VisibleTypes.Visible.ToString())));
                    objAccMgmt.ssSelfService.ssPasswordResetSettings.PasswordChangeOption = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("PasswordChangeOption") ?? new System.Xml.Linq.XElement("PasswordChangeOption", VisibleTypes.Visible.ToString())));
                    objAccMgmt.ssSelfService.ssPasswordResetSettings.RandomPasswordSettings = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("RandomPasswordSettings") ?? new System.Xml.Linq.XElement("RandomPasswordSettings", VisibleTypes.Visible.ToString())));
                    objAccMgmt.ssSelfService.ssPasswordResetSettings.UnlockLockedUser = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("UnlockLockedUser") ?? new System.Xml.Linq.XElement("UnlockLockedUser", VisibleTypes.Visible.ToString())));
                    objAccMgmt.ssSelfService.ssPasswordResetSettings.ShowPassword = bool.Parse((string)(ele.Element("ShowPassword") ?? new System.Xml.Linq.XElement("ShowPassword", false)));
                }

                // The EmailNotify block is optional. Each Notify child must carry Content, Status,
                // NotifyType and Subject, because a missing attribute makes .Value throw
                // NullReferenceException. To is optional and becomes "".
                foreach (var mail in ((ssEle.Element("EmailNotify") ?? new System.Xml.Linq.XElement("EmailNotify")).Elements()))
                {
                    var email = new EmailNotify();
                    email.Content = mail.Attribute("Content").Value;
                    email.Status = bool.Parse(mail.Attribute("Status").Value);
                    email.NotifyType = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), mail.Attribute("NotifyType").Value);
                    email.Subject = mail.Attribute("Subject").Value;
                    email.To = (string)mail.Attribute("To") ?? string.Empty;

                    // Entries are stored by their notify type, so if two Notify elements share a
                    // type, the later one wins. Types not in the file keep any entry the
                    // dictionary already had.
                    objAccMgmt.ssSelfService.emailNotify[email.NotifyType] = email;
                }
            }

            //HD Manager
            System.Xml.Linq.XElement hdEle = (System.Xml.Linq.XElement)xElt.Element("HelpDeskManager");
            if (hdEle != null)
            {
                // The help-desk access flags default to true when missing or unparseable, unlike
                // the Show* flags below.
                objAccMgmt.hdMgrObj.isVerifyNeed = bool.TryParse((string)(hdEle.Element("VerificationFormNeeded") ?? new System.Xml.Linq.XElement("VerificationFormNeeded", true)), out objAccMgmt.hdMgrObj.isVerifyNeed) ? objAccMgmt.hdMgrObj.isVerifyNeed : true;
                objAccMgmt.hdMgrObj.allowDirectMembersToAccessHD = bool.TryParse((string)(hdEle.Element("AllowDirectMembersToAccessHD") ?? new System.Xml.Linq.XElement("AllowDirectMembersToAccessHD", true)), out objAccMgmt.hdMgrObj.allowDirectMembersToAccessHD) ? objAccMgmt.hdMgrObj.allowDirectMembersToAccessHD : true;
                objAccMgmt.hdMgrObj.allowDirectMembersToHDRequest = bool.TryParse((string)(hdEle.Element("AllowDirectMembersToHDRequest") ?? new System.Xml.Linq.XElement("AllowDirectMembersToHDRequest", true)), out objAccMgmt.hdMgrObj.allowDirectMembersToHDRequest) ? objAccMgmt.hdMgrObj.allowDirectMembersToHDRequest : true;
                objAccMgmt.hdMgrObj.allowAllChildToHDRequest = bool.TryParse((string)(hdEle.Element("AllowAllChildToHDRequest") ?? new System.Xml.Linq.XElement("AllowAllChildToHDRequest", true)), out objAccMgmt.hdMgrObj.allowAllChildToHDRequest) ? objAccMgmt.hdMgrObj.allowAllChildToHDRequest : true;

                // These flags use bool.Parse, so a present but non-boolean value throws. Only a
                // missing element falls back to false.
                objAccMgmt.hdMgrObj.ShowChangePassword = bool.Parse((string)(hdEle.Element("ShowChangePassword") ?? new System.Xml.Linq.XElement("ShowChangePassword", false)));
                objAccMgmt.hdMgrObj.ShowFinLogOnName = bool.Parse((string)(hdEle.Element("ShowFinLogOnName") ?? new System.Xml.Linq.XElement("ShowFinLogOnName", false)));
                objAccMgmt.hdMgrObj.ShowMyRequest = bool.Parse((string)(hdEle.Element("ShowMyRequest") ?? new System.Xml.Linq.XElement("ShowMyRequest", false)));
                objAccMgmt.hdMgrObj.ShowProfileUpdation = bool.Parse((string)(hdEle.Element("ShowProfileUpdation") ?? new System.Xml.Linq.XElement("ShowProfileUpdation", false)));
                objAccMgmt.hdMgrObj.ShowReset = bool.Parse((string)(hdEle.Element("ShowReset") ?? new System.Xml.Linq.XElement("ShowReset", false)));
                objAccMgmt.hdMgrObj.ShowUnlock = bool.Parse((string)(hdEle.Element("ShowUnlock") ?? new System.Xml.Linq.XElement("ShowUnlock", false)));
                objAccMgmt.hdMgrObj.ShowCheckRequestStatus = bool.Parse((string)(hdEle.Element("ShowCheckRequestStatus") ?? new System.Xml.Linq.XElement("ShowCheckRequestStatus", false)));
                // The roles dictionary is replaced rather than merged, so any entries from HDMgr's
                // constructor are discarded before the groups are read.
                objAccMgmt.hdMgrObj.helpdeskRolesDic = new Dictionary<string, string>();
                foreach (var ele1 in (hdEle.Elements("Group")))
                {
                    // Group names are lower-cased with the current culture and used as keys. A
                    // missing GroupName becomes the "" key. Names that differ only in case
                    // collapse to one key, and the last one read wins.
                    objAccMgmt.hdMgrObj.helpdeskRolesDic[((string)(ele1.Attribute("GroupName") ?? new System.Xml.Linq.XAttribute("GroupName", string.Empty))).ToLower()] = (string)(ele1.Attribute("InheritGroupSettings") ?? new System.Xml.Linq.XAttribute("InheritGroupSettings", string.Empty));
                }
                // This reads the help-desk password-reset block with the same case-sensitive
                // Enum.Parse and Visible defaults as the self-service block.
                ele = (System.Xml.Linq.XElement)hdEle.Element("PasswordResetSettings");
                if (ele != null)
                {
                    objAccMgmt.hdMgrObj.ssPasswordResetSettings.EnableDisableUser = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("EnableDisableUser") ?? new System.Xml.Linq.XElement("EnableDisableUser", VisibleTypes.Visible.ToString())));
                    objAccMgmt.hdMgrObj.ssPasswordResetSettings.PasswordChangeOption = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("PasswordChangeOption") ?? new System.Xml.Linq.XElement("PasswordChangeOption", VisibleTypes.Visible.ToString())));
                    objAccMgmt.hdMgrObj.ssPasswordResetSettings.RandomPasswordSettings = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("RandomPasswordSettings") ?? new System.Xml.Linq.XElement("RandomPasswordSettings", VisibleTypes.Visible.ToString())));
                    objAccMgmt.hdMgrObj.ssPasswordResetSettings.UnlockLockedUser = (VisibleTypes)Enum.Parse(typeof(VisibleTypes), (string)(ele.Element("UnlockLockedUser") ?? new System.Xml.Linq.XElement("UnlockLockedUser", VisibleTypes.Visible.ToString())));
                    objAccMgmt.hdMgrObj.ssPasswordResetSettings.ShowPassword = bool.Parse((string)(ele.Element("ShowPassword") ?? new System.Xml.Linq.XElement("ShowPassword", false)));
                }

                // This follows the same attribute rules as the self-service notifications, and
                // here too a repeated notify type overwrites the earlier entry in
                // hdMgrObj.emailNotify.
                foreach (var mail in ((hdEle.Element("EmailNotify") ?? new System.Xml.Linq.XElement("EmailNotify")).Elements()))
                {
                    var email = new EmailNotify();
                    email.Content = mail.Attribute("Content").Value;
                    email.Status = bool.Parse(mail.Attribute("Status").Value);
                    email.NotifyType = (EmailNotifyType)Enum.Parse(typeof(EmailNotifyType), mail.Attribute("NotifyType").Value);
                    email.Subject = mail.Attribute("Subject").Value;
                    email.To = (string)mail.Attribute("To") ?? string.Empty;

                    objAccMgmt.hdMgrObj.emailNotify[email.NotifyType] = email;
                }
            }

            // The template element may be absent, in which case null is passed on. Either way, the
            // returned object replaces the one the constructor made.
            System.Xml.Linq.XElement propertiesElt = (System.Xml.Linq.XElement)xElt.Element("template");
            objAccMgmt.propertiesObj = GeneralLib.DesktopControls.ADPropertiesTemplate.GetInstanceFromXml(propertiesElt);

            return objAccMgmt;
        }
    }
}
