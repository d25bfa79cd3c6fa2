/*
 * Static helpers behind the self-service service: startup setup, per-scope configuration, database
 * setup, notification mail, enrollment checks, license and trial state, and statistics reports.
 * ServiceStartupConfiguration loads the stored database settings into DbUtil.DatabaseInstance,
 * copies the logon provider installers next to the executable, moves Express-edition data into
 * file storage and then records the running version in the registry, in that order. Mail goes
 * through MailNotifications, which starts a new thread running SendNotifyMail; that method picks
 * the configured templates for the action and hands each one to a single-user or a help-desk
 * sender, and both senders write an audit entry. DomainsLicenseStatus is a static cache shared by
 * CheckDomainLicense, RefreshDomainLicense, SetLicenseExpiredStatusToAll and CheckTrailLimitation.
 * CheckTrailLimitation fills the cache on first use and counts trial tokens through
 * RegisterTokenCount.
 */
namespace CalneVan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.DirectoryServices;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;
    using ADLibrary;
    using SydaVan;
    using GeneralLib;
    using GeneralLib.DBUtil;
    using GeneralLib.Install;
    using GeneralLib.PasswordUtil;
    using Microsoft.Win32;
    using SelfServiceComman;
    using StorageUtil;

    /// <summary>
    /// Service Helper Util
    /// </summary>
    public class ServiceHelperUtil
    {
        /// <summary>
        /// Key - Domain Name, Value - License Status, License expired message
        /// </summary>
        public static Dictionary<string, object[]> DomainsLicenseStatus = new Dictionary<string, object[]>();

        /// <summary>
        /// Get Scope Management Instance.
        /// </summary>
        /// <param name="scopeDn">Scope Dn</param>
        /// <returns>ScopeManagement Instance.</returns>
        public static GeneralLib.ScopeManagement GetScopeMgmtInstance(string scopeDn)
        {
            //// Check if the specified domain exists.
            GeneralLib.ScopeManagement scopeMgmt = !DomainSettings.ConfiguredScopes.ContainsKey(scopeDn.ToLower()) ? null : DomainSettings.ConfiguredScopes[scopeDn.ToLower()];
            // The lookup lowercases the DN first, so "DC=Corp,DC=Local" is looked up as
            // "dc=corp,dc=local". An unconfigured scope yields null, and callers such as GetUserDn
            // and SendNotifyMail pass that null straight on to ADCommonMethods.GetDirectoryEntry.
            return scopeMgmt;
        }

        /// <summary>
        /// Service startup configuration.
        /// </summary>
        public static void ServiceStartupConfiguration()
        {
            //// Load the database settings.
            string sqlDetails = SSCommonMethods.LoadSettings(SelfServiceComman.SSCommanVariables.SQLDetails);
            // DbUtil.DatabaseInstance is replaced only when stored settings exist. With no
            // settings file the previously held instance is left in place.
            if (!string.IsNullOrEmpty(sqlDetails))
            {
                // This instance is the one the rest of startup and the DbUtil calls work with.
                // CompactToFileSystem below may rewrite the stored settings but does not replace
                // this in-memory instance.
                DbUtil.DatabaseInstance = (SelfServiceComman.DBManagement)SelfServiceComman.DBManagement.GetInstanceFromXmlString(sqlDetails);
            }

            // The installer copy is best effort. Any exception, including a null product info or a
            // missing source file, lands in the empty catch, and startup goes on to compaction and
            // registration.
            try
            {
                //// Get the install path form the regisrty.
                ProgramInfo program = ProgramInfo.GetProductInfo(SydaVan.ClientInstUtil.GardaLinSSRegkeyPath);
                string msiPath;
                // Two entries, the 32-bit and the 64-bit provider installer. Only their file names
                // are used, joined to the product's install path.
                string[] installProviderDlls = new string[2];
                installProviderDlls[0] = SydaVan.ClientInstUtil.GardaLinSSLogonProvider32Msi;
                installProviderDlls[1] = SydaVan.ClientInstUtil.GardaLinSSLogonProvider64Msi;

                // An empty install path means nothing is copied.
                if (!string.IsNullOrEmpty(program.installationPath))
                {
                    int count = 0;
                    // Each installer is copied from the install folder into the executable's
                    // folder, overwriting any older copy. If the first copy throws, the second is
                    // skipped.
                    while (count < installProviderDlls.Length)
                    {
                        msiPath = Path.Combine(program.installationPath, Path.GetFileName(installProviderDlls[count]));
                        File.Copy(msiPath, Path.Combine(SelfServiceComman.SSCommanVariables.GetExeDirectory, Path.GetFileName(installProviderDlls[count])), true);
                        count++;
                    }
                }
            }
            catch
            {
            }

            //// Compact SQL Database and restore to XML.
            CompactToFileSystem();

            //// Register the application if the library, dll and exe version is mismatched.
            RegisterApplication();
        }

        /// <summary>
        /// Do copy the default settings to Domain folder
        /// </summary>
        /// <param name="scopeDn">DN of the scope</param>
        /// <param name="message">Error message</param>
        public static void DoCopyDefaultSettingsToDomainFolder(string scopeDn, out string message)
        {
            // The whole setup runs only when the scope's config folder does not exist yet, so a
            // second call for the same scope does nothing and returns an empty message.
            try
            {
                // Set first so the out parameter is assigned on every path. It stays empty on
                // success unless Save reports something.
                message = string.Empty;
                string domainconfigFolder = SSCommanVariables.GetDomainConfigFolder(scopeDn);

                if (!Directory.Exists(domainconfigFolder))
                {
                    // The folder is created before anything is copied. If a later step fails, the
                    // folder remains and a later call skips the setup for this scope.
                    Directory.CreateDirectory(domainconfigFolder);

                    //// Copy files from Config root folder path to Domain folder
                    try
                    {
                        // Only the .xml files directly in the config root act as templates;
                        // subfolders are not searched.
                        string[] configFiles = Directory.GetFiles(SSCommanVariables.GetConfigDirectory, "*.xml", SearchOption.TopDirectoryOnly);

                        for (int count = 0; count < configFiles.Length; count++)
                        {
                            // The marker "DefaultSettings" is removed from the file name, so a
                            // template "MailDefaultSettings.xml" becomes "Mail.xml" in the scope
                            // folder.
                            string templateFile = Path.Combine(domainconfigFolder, Path.GetFileName(configFiles[count]).Replace("DefaultSettings", string.Empty));

                            // Existing files are kept. If two templates map to the same name, the
                            // first one copied wins.
                            if (!File.Exists(templateFile))
                            {
                                File.Copy(configFiles[count], templateFile);
                            }
                        }
                    }
                    catch
                    {
                    }

                    // This copy has its own try, so a failure while copying the XML templates does
                    // not stop the property files from being copied.
                    try
                    {
                        //// Copy files from PropertyFiles folder path to Domain folder
                        string propfiles = Path.Combine(domainconfigFolder, SSCommanVariables.PropertyFilesDirName);
                        Directory.CreateDirectory(propfiles);
                        // Source folder is
                        // Config\<PropertyFilesDirName>\<DefaultPropertyFilesDirName>, and all of
                        // its top-level files are copied.
                        string[] srcPath = Directory.GetFiles(Path.Combine(SSCommanVariables.GetConfigDirectory, SSCommanVariables.PropertyFilesDirName, SSCommanVariables.DefaultPropertyFilesDirName), "*.*", SearchOption.TopDirectoryOnly);

                        for (int count = 0; count < srcPath.Length; count++)
                        {
                            string dest = srcPath[count];
                            string dest1 = Path.Combine(propfiles, Path.GetFileName(dest));

                            // With overwrite false, File.Copy throws if the destination exists.
                            // That ends the loop in the empty catch and leaves the remaining files
                            // uncopied.
                            File.Copy(dest, dest1, false);
                        }
                    }
                    catch
                    {
                    }

                    // Loaded after the copies, so it runs against whatever settings the scope now
                    // has.
                    AccountManagement accountManagement = (AccountManagement)AccountManagement.Load(scopeDn);
                    // Adds the objectGUID of the scope DN itself to the self-service list. The
                    // lookup returns a dictionary keyed by DN; if the DN does not resolve, the
                    // indexer throws KeyNotFoundException and the outer catch turns it into the
                    // message.
                    accountManagement.ssSelfService.ListSelfService.Add(ADCommonMethods.GetObjectGuidFromDn(new List<string>() { scopeDn }, scopeDn)[scopeDn]);
                    // Save's message replaces the empty one and is what the caller sees.
                    accountManagement.Save(scopeDn, out message);
                }
            }
            catch (Exception ex)
            {
                // Failures outside the two inner tries are reported here: creating the folder,
                // loading, resolving the GUID or saving.
                message = ex.Message;
            }
        }

        /// <summary>
        /// Create a new sql database.
        /// </summary>
        /// <param name="dbManagement">DBManagement</param>
        /// <param name="message">string empty</param>
        /// <returns>Returns true or false</returns>
        public static bool CreateDatabase(DBManagement dbManagement, out string message)
        {
            bool success = false;
            message = string.Empty;
            // The instance is installed before any work, because CreateSqlDatabase, CreateTables
            // and InsertInstallSettings all act on DbUtil.DatabaseInstance.
            DbUtil.DatabaseInstance = dbManagement;
            // The file-system edition needs no server work. Only the installation settings row is
            // written, and success is reported with the config directory in the message.
            if (dbManagement.Edition.IsFileSystem)
            {
                //// File edition: no database or tables to create, the table files are written on first use
                InsertInstallSettings();
                message = string.Format("The file storage is set up in {0}.", SSCommanVariables.GetConfigDirectory);
                success = true;
            }
            else if (DbUtil.CreateSqlDatabase(dbManagement.DatabaseName, out message))
            {
                message += Resources.Resources.CreateDatabaseFailed;
                Thread.Sleep(100);

                // Tables are created only after the database itself is created. success becomes
                // true only when both steps succeed; if CreateSqlDatabase fails, success stays
                // false and its message is returned.
                if (TableUtil.CreateTables())
                {
                    InsertInstallSettings();
                    message += Resources.Resources.CreateTableFailed;

                    //// For 100 Percent Progress Bar, if finished all process
                    success = true;
                }
            }

            // The outcome is stored on the object itself, and the object is set again as
            // DbUtil.DatabaseInstance, so later readers of that instance see Status and Message.
            dbManagement.Message = message;
            dbManagement.Status = success;
            DbUtil.DatabaseInstance = dbManagement;
            return success;
        }

        /// <summary>
        /// Insert default installation settings.
        /// </summary>
        private static void InsertInstallSettings()
        {
            // Writes one InstallationSettings row through DbUtil, holding the table name, the
            // encrypted install date and an encrypted token count of "0". CreateDatabase calls it
            // after setup, and RegisterApplication calls it on every startup.
            string message = string.Empty;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(DBVariables.tblName, DBVariables.InstallationSettings);
            // Date only, formatted with the invariant culture, so the text has the pattern
            // "MM/dd/yyyy HH:mm:ss" with a time of 00:00:00 before it is encrypted.
            dic.Add(DBVariables.InstDat, GeneralLib.PasswordUtil.PasswordUtils.GetEncryptPasswordString(DateTime.Now.Date.ToString(CultureInfo.InvariantCulture)));
            dic.Add(DBVariables.TokCnt, GeneralLib.PasswordUtil.PasswordUtils.GetEncryptPasswordString("0"));
            // The insert's message is dropped; a failed insert is not reported to the caller.
            DbUtil.InsertCommon(DBVariables.InstallationSettings, dic, out message);
        }

        /// <summary>
        /// Get Database Management List.
        /// </summary>
        /// <param name="message">string empty</param>
        /// <returns>List - DatabaseManagement</returns>
        public static List<DBManagement> GetDBManagementList(out string message)
        {
            message = string.Empty;
            List<DBManagement> dbManagementList = new List<DBManagement>();
            try
            {
                List<string> instanceList = new List<string>();
                // Only instances on this machine are listed, so every entry is marked local.
                instanceList = GeneralLib.DBUtil.SQLManager.GetSQLServerInstances(Environment.MachineName, out message);

                foreach (string instance in instanceList)
                {
                    DBManagement dbManagement = new DBManagement();
                    dbManagement.SqlInstance = instance;
                    dbManagement.IsLocal = true;
                    // The edition is inferred from the instance name. "SQLEXPRESS" is tested
                    // first, so a name containing both markers counts as Express. A name with
                    // neither keeps the DBManagement default edition.
                    if (instance.Contains("SQLEXPRESS"))
                    {
                        dbManagement.Edition = "EXPRESS_EDITION";
                    }
                    else if (instance.Contains("MSSQLSERVER"))
                    {
                        dbManagement.Edition = "STANDARD_EDITION";
                    }

                    dbManagementList.Add(dbManagement);
                }
            }
            catch (Exception ex)
            {
                // On failure the list holds the instances added before the exception, and message
                // carries the error.
                message = ex.Message;
            }

            return dbManagementList;
        }

        /// <summary>
        /// Send a Notify mail.
        /// </summary>
        /// <param name="obj">Object.</param>
        public static void SendNotifyMail(object obj)
        {
            // Runs on the thread started by MailNotifications, which always passes an EmailObject,
            // so this cast holds for that path.
            SelfServiceComman.EmailObject emailObj = (SelfServiceComman.EmailObject)obj;
            GeneralLib.ScopeManagement scopeMgmt = (GeneralLib.ScopeManagement)GetScopeMgmtInstance(emailObj.ScopeDn);
            string userDN, message;
            SelfServiceComman.AccountManagement accountManagement = (SelfServiceComman.AccountManagement)SelfServiceComman.AccountManagement.Load(emailObj.ScopeDn);
            // The user's DN is resolved once. Only the admin notifications use it, to find which
            // help-desk role covers the user. message is overwritten by each later call and is
            // never returned.
            userDN = ADCommonMethods.GetUserDn(emailObj.Username, ADCommonMethods.GetDirectoryEntry(scopeMgmt, out message), out message);

            //// Get the email notify objects
            Dictionary<SelfServiceComman.EmailNotifyType, SelfServiceComman.EmailNotify> emailNotifies = new Dictionary<SelfServiceComman.EmailNotifyType, SelfServiceComman.EmailNotify>();

            // The selfservice flag chooses between the self-service templates and the help-desk
            // manager templates. The same notify type may be set up differently in each.
            if (emailObj.selfservice)
            {
                emailNotifies = accountManagement.ssSelfService.emailNotify;
            }
            else
            {
                emailNotifies = accountManagement.hdMgrObj.emailNotify;
            }

            SelfServiceComman.EmailNotify selfRegistrationUserNotify;
            SelfServiceComman.EmailNotify selfResetPasswordUserNotify;
            SelfServiceComman.EmailNotify selfServiceResetUserNotify;
            SelfServiceComman.EmailNotify selfServiceAdminNotify;
            SelfServiceComman.EmailNotify hdMultiUserHelpDeskAdminNotify;
            SelfServiceComman.EmailNotify passwordExpiryAdminNotify;
            SelfServiceComman.EmailNotify passwordExpiyUserNotify;
            SelfServiceComman.EmailNotify emailNotVerificationUserNotify;
            SelfServiceComman.EmailNotify emailNotVerificationAdminNotify;
            SelfServiceComman.EmailNotify unlockAccountUserNotify;
            SelfServiceComman.EmailNotify profileUpdateUserNotify;
            SelfServiceComman.EmailNotify informUserNotify;
            SelfServiceComman.EmailNotify mobileVerificationUserNotify;
            SelfServiceComman.EmailNotify MobileNumberChangedAdminNotify;
            SelfServiceComman.EmailNotify emailNotChangedAdminNotify;
            SelfServiceComman.EmailNotify template;

            // Each action maps to one or two notify types. A template is sent only if the
            // dictionary has it and its Status is true. Admin types go to
            // HDMultiUserNotifyMailSend, which mails help-desk members; user types go to
            // SingleUserNotifyMailSend. Actions with no case send nothing.
            switch (emailObj.emailAction)
            {
                case SelfServiceComman.EmailAction.Registered:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.SelfServiceRegistrationUser))
                    {
                        selfRegistrationUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.SelfServiceRegistrationUser];

                        if (selfRegistrationUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, selfRegistrationUserNotify, out message);
                        }
                    }

                    break;
                case SelfServiceComman.EmailAction.ResetPassword:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.ResetPasswordUser))
                    {
                        selfResetPasswordUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.ResetPasswordUser];

                        if (selfResetPasswordUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, selfResetPasswordUserNotify, out message);
                        }
                    }

                    break;
                case SelfServiceComman.EmailAction.ResetSelfService:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.SelfServiceResetUser))
                    {
                        selfServiceResetUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.SelfServiceResetUser];

                        if (selfServiceResetUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, selfServiceResetUserNotify, out message);
                        }
                    }

                    break;
                // Both the admin and the user notification can go out for one expiry event. They
                // are checked independently, admin first.
                case SelfServiceComman.EmailAction.PwdExpiryNotify:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.PasswordExpiryAdmin))
                    {
                        passwordExpiryAdminNotify = emailNotifies[SelfServiceComman.EmailNotifyType.PasswordExpiryAdmin];

                        if (passwordExpiryAdminNotify.Status)
                        {
                            HDMultiUserNotifyMailSend(userDN, accountManagement, emailObj, passwordExpiryAdminNotify, out message);
                        }
                    }

                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.PasswordExpiryUser))
                    {
                        passwordExpiyUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.PasswordExpiryUser];

                        if (passwordExpiyUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, passwordExpiyUserNotify, out message);
                        }
                    }

                    break;
                // Both actions share the admin notification plus the InformUser mail to the user.
                case SelfServiceComman.EmailAction.SelfServiceAdmin:
                case SelfServiceComman.EmailAction.ChangeDate:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.SelfServiceAdmin))
                    {
                        selfServiceAdminNotify = emailNotifies[SelfServiceComman.EmailNotifyType.SelfServiceAdmin];

                        if (selfServiceAdminNotify.Status)
                        {
                            HDMultiUserNotifyMailSend(userDN, accountManagement, emailObj, selfServiceAdminNotify, out message);
                        }
                    }

                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.InformUser))
                    {
                        informUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.InformUser];

                        if (informUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, informUserNotify, out message);
                        }
                    }

                    break;
                // Self-service and help-desk profile updates use the same user template.
                case SelfServiceComman.EmailAction.ProfileUpdate:
                case SelfServiceComman.EmailAction.HDProfileUpdate:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.ProfileUpdateUser))
                    {
                        profileUpdateUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.ProfileUpdateUser];

                        if (profileUpdateUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, profileUpdateUserNotify, out message);
                        }
                    }

                    break;
                case SelfServiceComman.EmailAction.ChangePassword:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.ChangePassword))
                    {
                        template = emailNotifies[SelfServiceComman.EmailNotifyType.ChangePassword];

                        if (template.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, template, out message);
                        }
                    }

                    break;
                // A mobile verification tells the help-desk admins about the changed number and
                // also sends the verification mail to the user.
                case SelfServiceComman.EmailAction.MobileVerification:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.MobileNoChangeAdmin))
                    {
                        MobileNumberChangedAdminNotify = emailNotifies[SelfServiceComman.EmailNotifyType.MobileNoChangeAdmin];

                        if (MobileNumberChangedAdminNotify.Status)
                        {
                            HDMultiUserNotifyMailSend(userDN, accountManagement, emailObj, MobileNumberChangedAdminNotify, out message);
                        }
                    }

                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.MobileNoVerificationUser))
                    {
                        mobileVerificationUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.MobileNoVerificationUser];

                        if (mobileVerificationUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, mobileVerificationUserNotify, out message);
                        }
                    }

                    break;
                // An admin-side unverify and a user verification trigger the same pair of
                // templates.
                case SelfServiceComman.EmailAction.EmailVerification:
                case SelfServiceComman.EmailAction.EmailUnverifiedByAdmin:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.EmailNotificationWithoutVerificationAdmin))
                    {
                        emailNotVerificationAdminNotify = emailNotifies[SelfServiceComman.EmailNotifyType.EmailNotificationWithoutVerificationAdmin];

                        if (emailNotVerificationAdminNotify.Status)
                        {
                            HDMultiUserNotifyMailSend(userDN, accountManagement, emailObj, emailNotVerificationAdminNotify, out message);
                        }
                    }

                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.EmailNotificatioWithoutVerificationUser))
                    {
                        emailNotVerificationUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.EmailNotificatioWithoutVerificationUser];

                        if (emailNotVerificationUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, emailNotVerificationUserNotify, out message);
                        }
                    }

                    break;
                // Self-service unlock and help-desk unlock share the user template.
                case SelfServiceComman.EmailAction.UnlockAccount:
                case SelfServiceComman.EmailAction.HDUnlock:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.UnlockAccountUser))
                    {
                        unlockAccountUserNotify = emailNotifies[SelfServiceComman.EmailNotifyType.UnlockAccountUser];

                        if (unlockAccountUserNotify.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, unlockAccountUserNotify, out message);
                        }
                    }

                    break;
                // Here the user mail goes before the admin mail, the reverse of the other paired
                // cases.
                case SelfServiceComman.EmailAction.EmailNotChanged:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.EmailNotChangeUser))
                    {
                        template = emailNotifies[SelfServiceComman.EmailNotifyType.EmailNotChangeUser];

                        if (template.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, template, out message);
                        }
                    }

                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.EmailNotChangeAdmin))
                    {
                        emailNotChangedAdminNotify = emailNotifies[SelfServiceComman.EmailNotifyType.EmailNotChangeAdmin];

                        if (emailNotChangedAdminNotify.Status)
                        {
                            HDMultiUserNotifyMailSend(userDN, accountManagement, emailObj, emailNotChangedAdminNotify, out message);
                        }
                    }

                    break;
                // Unverified mobile or email: the user is notified, and the help-desk admins
                // covering the user get the multi-user admin template.
                case SelfServiceComman.EmailAction.MobileUnverified:
                case SelfServiceComman.EmailAction.EmailUnverified:
                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.UserNotify))
                    {
                        template = emailNotifies[SelfServiceComman.EmailNotifyType.UserNotify];

                        if (template.Status)
                        {
                            SingleUserNotifyMailSend(emailObj, template, out message);
                        }
                    }

                    if (emailNotifies.ContainsKey(SelfServiceComman.EmailNotifyType.HelpdeskMultiUserHelpdeskAdmin))
                    {
                        hdMultiUserHelpDeskAdminNotify = emailNotifies[SelfServiceComman.EmailNotifyType.HelpdeskMultiUserHelpdeskAdmin];

                        if (hdMultiUserHelpDeskAdminNotify.Status)
                        {
                            HDMultiUserNotifyMailSend(userDN, accountManagement, emailObj, hdMultiUserHelpDeskAdminNotify, out message);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Generate Random String.
        /// </summary>
        /// <param name="size">Random String Size.</param>
        /// <returns>String Random</returns>
        public static string RandomString(int size)
        {
            char ch;
            // Four random bytes are drawn for each character.
            byte[] buffer = new byte[4];

            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                StringBuilder builder = new StringBuilder();

                // A size of zero or less gives an empty string.
                for (int count = 0; count < size; count++)
                {
                    random.GetBytes(buffer);
                    // The unsigned value divided by 2^32 lies in [0, 1). For example 2147483648
                    // gives 0.5.
                    double value = BitConverter.ToUInt32(buffer, 0) / ((double)uint.MaxValue + 1);
                    // 26 × value + 65 lies in [65, 91), so floor gives a code from 65 to 90,
                    // meaning only uppercase 'A' to 'Z'. The example 0.5 gives 13 + 65 = 78, 'N';
                    // the largest uint gives 25.999… + 65, which floors to 90, 'Z'.
                    ch = Convert.ToChar(Convert.ToInt32(Math.Floor((26 * value) + 65)));
                    builder.Append(ch);
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Get User Dn.
        /// </summary>
        /// <param name="username">String username</param>
        /// <param name="scopeDn">String scope dn</param>
        /// <param name="message">string empty</param>
        /// <returns>String User Dn.</returns>
        public static string GetUserDn(string username, string scopeDn, out string message)
        {
            // Same path SendNotifyMail uses: scope settings, then the directory entry, then the
            // user's DN. An unknown scope passes null into GetDirectoryEntry.
            GeneralLib.ScopeManagement scopeMgmt = (GeneralLib.ScopeManagement)GetScopeMgmtInstance(scopeDn);

            DirectoryEntry domainEntry = ADCommonMethods.GetDirectoryEntry(scopeMgmt, out message);

            // message from this lookup replaces the one from GetDirectoryEntry, so only the last
            // error reaches the caller.
            string userndomain = ADCommonMethods.GetUserDn(username, domainEntry, out message);
            return userndomain;
        }

        /// <summary>
        /// Send MailNotification
        /// </summary>
        /// <param name="username">string Username</param>
        /// <param name="computername">string computer name</param>
        /// <param name="domain">string domain</param>
        /// <param name="emailAction">EmailAction emailAction</param>
        /// <param name="interfaceType">ClientInterface interfaceType</param>
        /// <param name="action">SSActions action</param>
        /// <param name="token">int Token</param>
        /// <param name="selfservice">bool selfservice</param>
        /// <param name="password">string password</param>
        public static void MailNotifications(string username, string computername, string domain, SelfServiceComman.EmailAction emailAction, SelfServiceComman.ClientInterface interfaceType, SelfServiceComman.SSActions action, int token, bool selfservice, string password)
        {
            // Packs every argument into one EmailObject, because ParameterizedThreadStart accepts
            // a single object.
            SelfServiceComman.EmailObject em = new SelfServiceComman.EmailObject();
            em.action = action;
            em.selfservice = selfservice;
            em.password = password;
            em.ScopeDn = domain;
            em.ComputerName = computername;
            em.Username = username;
            em.InterfaceType = interfaceType;
            em.Token = token;
            em.emailAction = emailAction;
            // A new thread for each call, so the caller returns at once. Nothing joins the thread,
            // and send results reach only the audit log. Threads created this way are foreground
            // threads, so the process stays alive until the mail work finishes.
            ParameterizedThreadStart threadStart = new ParameterizedThreadStart(SendNotifyMail);
            Thread thread = new Thread(threadStart);
            thread.Start(em);
        }

        /// <summary>
        /// Get Profile update Xml Data.
        /// </summary>
        /// <param name="data">Dictionary Profile field with data.</param>
        /// <param name="userName">String username.</param>
        /// <param name="domain">String domain.</param>
        /// <returns>String Profile update Xml Data.</returns>
        public static string GetProfileUpdateXmlData(Dictionary<string, object> data, string userName, string domain)
        {
            // Output shape: <ProfileUpdateData> with one <attribute name="…" value="…"
            // dataType="…"/> per entry, which is the shape GetProfileUpdateDataFromXml reads back.
            XElement xElement = new XElement("ProfileUpdateData");
            string sy = string.Empty;
            foreach (var field in data)
            {
                XElement attElement = new XElement("attribute");
                attElement.Add(new XAttribute("name", field.Key));
                // A null value in data throws NullReferenceException here.
                attElement.Add(new XAttribute("value", field.Value.ToString()));
                // Each field costs one directory lookup for its data type. A null result is stored
                // as an empty string, and the out message sy is ignored.
                attElement.Add(new XAttribute("dataType", ADLibrary.ADCommonMethods.GetAttributeValue(userName, domain, field.Key, out sy) ?? string.Empty));
                xElement.Add(attElement);
            }

            return xElement.ToString();
        }

        /// <summary>
        /// Get Profile Data From Xml.
        /// </summary>
        /// <param name="data">string Data.</param>
        /// <returns>Dictionary Profile Data From Xml.</returns>
        public static Dictionary<string, object[]> GetProfileUpdateDataFromXml(string data)
        {
            Dictionary<string, object[]> fields = new Dictionary<string, object[]>();
            // An empty string yields an empty dictionary. null is not equal to string.Empty, so it
            // reaches XElement.Parse, which throws.
            if (data != string.Empty)
            {
                XElement parent = XElement.Parse(data);
                foreach (XElement xml in parent.Elements("attribute"))
                {
                    // Each entry holds two strings: [0] is the value and [1] is the data type.
                    object[] temp = new object[2];
                    temp[0] = xml.Attribute("value").Value;
                    temp[1] = xml.Attribute("dataType").Value;
                    // A repeated attribute name overwrites the earlier one. An element missing
                    // name, value or dataType throws NullReferenceException.
                    fields[xml.Attribute("name").Value] = temp;
                }
            }

            return fields;
        }

        /// <summary>
        /// Get Question Answer From Xml.
        /// </summary>
        /// <param name="xmlString">XML Answer Details.</param>
        /// <returns>Dictionary Key - Question, Value - Answer</returns>
        private static Dictionary<string, string> GetQuestionAnswerFromXml(object xmlString)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Expects a root element with <Item><Question/><Answer/></Item> children. Each answer
            // is stored encrypted and is decrypted here.
            foreach (XElement xml in XElement.Parse((string)xmlString).Elements("Item"))
            {
                // A question that appears twice keeps only its last answer, so the count check in
                // IsValidEnroll sees one entry.
                dic[xml.Element("Question").Value] = PasswordUtils.GetDecryptedPasswordString(xml.Element("Answer").Value);
            }

            return dic;
        }

        /// <summary>
        /// Validating the questions and answers.
        /// </summary>
        /// <param name="questionAnswer">Questions and Answers.</param>
        /// <param name="domain">Selected domain name.</param>
        /// <param name="language">language.</param>
        /// <param name="message">Information Resource.</param>
        /// <returns>Returns true or false</returns>
        public static bool IsValidEnroll(string questionAnswer, string domain, string language, out string message)
        {
            message = string.Empty;

            // Single throws if the language has no match, or more than one, in the language
            // settings.
            SelfServiceComman.LanguageSettings languageSetting = LanguageSettings.GetListLanguageSetting(LanguageSettings.LoadLanuageSettings()).Single(l => l.Language == language);

            // Answers arrive as XML with encrypted values. The checks below run on the decrypted
            // text.
            Dictionary<string, string> dic = GetQuestionAnswerFromXml(questionAnswer);

            AccountManagement accountManagement = (AccountManagement)AccountManagement.Load(domain);
            SelfServiceComman.SSRegistration regobj = accountManagement.ssRegObj;

            List<string> enteredAnswers = new List<string>();

            int counter = 0;

            // The number of distinct questions must equal the configured number exactly. With 3
            // configured, 2 or 4 answers both fail.
            if (dic.Keys.Count != regobj.noofAnswersToReg)
            {
                message = SelfServiceComman.LanguageSettings.GetLanguageValue(Resources.Resources.NoOfAnsLimitError, languageSetting);
                return false;
            }

            // Rules run per pair in dictionary order, and the first rule that fails returns its
            // localized message.
            foreach (KeyValuePair<string, string> ans in dic)
            {
                // A question not in the configured list is one the user wrote. It is counted and
                // must meet the minimum question length.
                if (!accountManagement.ssRegObj.Questionlist.Contains(ans.Key))
                {
                    counter++;

                    // With noofCharinQue 10, a custom question "Pet name?" (9 characters) fails.
                    if (regobj.noofCharinQue > ans.Key.Length)
                    {
                        message = SelfServiceComman.LanguageSettings.GetLanguageValue(Resources.Resources.NoOfCharLimitError, languageSetting);
                        return false;
                    }
                }

                if (regobj.ansNotExistinQue)
                {
                    // When enabled, the answer must not appear inside its question. "blue" fails
                    // for "Is the sky blue?". An empty answer also fails, since every string
                    // contains the empty string.
                    if (ans.Key.Contains(ans.Value))
                    {
                        message = SelfServiceComman.LanguageSettings.GetLanguageValue(Resources.Resources.ResponseNotContainInQue, languageSetting);
                        return false;
                    }
                }

                // Applies to every answer. With minAnsLength 3, "ab" fails.
                if (regobj.minAnsLength > ans.Value.Length)
                {
                    message = SelfServiceComman.LanguageSettings.GetLanguageValue(Resources.Resources.ResponseMinimumCharacters, languageSetting);
                    return false;
                }

                // When repeats are not allowed, an answer already given to an earlier question
                // fails. List.Contains compares exactly, so "Blue" and "blue" count as different.
                if (!regobj.sameAnsForQue && enteredAnswers.Contains(ans.Value))
                {
                    message = SelfServiceComman.LanguageSettings.GetLanguageValue(Resources.Resources.ResponseNotAlreadyUsed, languageSetting);
                    return false;
                }

                enteredAnswers.Add(ans.Value);
            }

            if (counter > regobj.noofAnswersToReg)
            {
                message = SelfServiceComman.LanguageSettings.GetLanguageValue(Resources.Resources.NoOfAnsLimitError, languageSetting);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to register application.
        /// </summary>
        /// <returns>Returns true or false</returns>
        private static bool RegisterApplication()
        {
            bool registered = false;
            Microsoft.Win32.RegistryKey hkml;
            Microsoft.Win32.RegistryKey swKey;

            try
            {
                // The registry view follows the OS bitness, so a 32-bit process on 64-bit Windows
                // still writes the 64-bit view.
                if (Environment.Is64BitOperatingSystem == true)
                {
                    hkml = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Registry64);
                }
                else
                {
                    hkml = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Registry32);
                }

                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                System.Reflection.AssemblyName assemblName = asm.GetName();
                System.Version currentVersion = assemblName.Version;
                System.Version version;

                // Opened writable under HKEY_CLASSES_ROOT. If this throws, for example for lack of
                // rights, the catch below absorbs it and the rest of the method still runs.
                swKey = (RegistryKey)hkml.OpenSubKey(SelfServiceComman.SSCommonMethods.GardaLinSSRegkeyPath, true);

                // First run: the key is created with an encrypted timestamp as its default value,
                // the running version, and an encrypted token count of "0".
                if (swKey == null)
                {
                    swKey = (RegistryKey)hkml.CreateSubKey(SelfServiceComman.SSCommonMethods.GardaLinSSRegkeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    swKey.SetValue(string.Empty, PasswordUtils.GetEncryptPasswordString(DateTime.Now.ToString(CultureInfo.InvariantCulture)));
                    swKey.SetValue("Version", currentVersion.ToString(), RegistryValueKind.String);
                    swKey.SetValue(DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString("0"), RegistryValueKind.String);
                    registered = true;
                }
                else
                {
                    // A key without a token count gets "0". An existing count is left untouched.
                    if (swKey.GetValue(DBVariables.TokCnt) == null)
                    {
                        swKey.SetValue(DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString("0"), RegistryValueKind.String);
                    }

                    // A missing Version is filled in and counts as a registration, but the
                    // timestamp is not rewritten.
                    if (swKey.GetValue("Version") == null)
                    {
                        swKey.SetValue("Version", currentVersion.ToString(), RegistryValueKind.String);
                        registered = true;
                    }
                    else
                    {
                        // A stored version that cannot be parsed is treated as 4.0, so any newer
                        // assembly version replaces it.
                        if (System.Version.TryParse(swKey.GetValue("Version").ToString(), out version) == false)
                        {
                            version = new System.Version(4, 0);
                        }

                        if (currentVersion > version)
                        {
                            swKey.SetValue("Version", currentVersion.ToString(), RegistryValueKind.String);
                            swKey.SetValue(string.Empty, PasswordUtils.GetEncryptPasswordString(DateTime.Now.ToString(CultureInfo.InvariantCulture)));
                            registered = true;
                        }
                    }
                }

                swKey.Close();
                hkml.Close();
            }
            catch (Exception ex)
            {
                // Registry errors are swallowed; the exception text is read and discarded.
                ex.Message.ToString();
            }

            // Runs on every call, whatever the registry outcome.
            InsertInstallSettings();

            XElement licenseDataXml;

            // A license file that exists but is not in the Licenses format is read as a single
            // license key, wrapped in a new Licenses collection and saved back over the file. Read
            // or convert errors leave the file as it was.
            if (File.Exists(SelfServiceComman.SSCommanVariables.GetLicenseFilePath))
            {
                try
                {
                    licenseDataXml = XElement.Load(SelfServiceComman.SSCommanVariables.GetLicenseFilePath);

                    if (!Licenses.IsValidXml(licenseDataXml))
                    {
                        Licenses licenseObj = new Licenses();
                        licenseObj.RegdLicenses.Add(SelfServiceComman.LicenseInfo.ConvertLicKeyStrToClass(licenseDataXml.ToString()));
                        licenseObj.GetXmlFromInstance().Save(SelfServiceComman.SSCommanVariables.GetLicenseFilePath);
                    }
                }
                catch
                {
                }
            }

            // True when the key was created, the version was filled in, or the version was
            // upgraded. ServiceStartupConfiguration discards this value.
            return registered;
        }

        /// <summary>
        /// Get Network Computers.
        /// </summary>
        /// <returns>List - Computers</returns>
        public static List<string> GetNetworkMechines()
        {
            List<string> list = new List<string>();
            // The root of the WinNT provider lists the domains and workgroups. Each one is
            // filtered to computer objects, and their names are collected.
            using (DirectoryEntry e = new DirectoryEntry("WinNT:"))
            {
                foreach (DirectoryEntry child in e.Children)
                {
                    child.Children.SchemaFilter.Add("computer");

                    foreach (DirectoryEntry entity in child.Children)
                    {
                        // An entry named "Schema" is skipped so it does not appear in the result
                        // as a computer name.
                        if (entity.Name != "Schema")
                        {
                            list.Add(entity.Name);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Get scope license status, license validity.
        /// </summary>
        /// <param name="scopeDn">string scope Dn</param>
        /// <param name="message">string empty</param>
        /// <returns>Returns LicenseStatus</returns>
        public static LicStatus CheckDomainLicense(string scopeDn, out string message)
        {
            // The cache entry layout is [0] the LicStatus and [1] the message from the license
            // check.
            object[] result = new object[2];
            result[0] = SydaVan.LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);
            result[1] = message;
            // The indexer replaces any earlier entry for this scope, so the cache always reflects
            // the latest check.
            DomainsLicenseStatus[scopeDn] = result;

            return (LicStatus)result[0];
        }

        /// <summary>
        /// Refresh scope license, license validity.
        /// </summary>
        /// <param name="scopeDn">string scope Dn</param>
        /// <returns>Returns Result</returns>
        public static string RefreshDomainLicense(string scopeDn)
        {
            string message = string.Empty;
            object[] result = new object[2];

            // The scope is checked again even if cached; the old entry is dropped and a fresh
            // result stored.
            if (DomainsLicenseStatus.ContainsKey(scopeDn))
            {
                //// If exists revalidate the license status and replace it in dictonary
                DomainsLicenseStatus.Remove(scopeDn);
            }

            result[0] = LicenceUtil.IsValidTrialorLicensedVersion(scopeDn, out message);
            result[1] = message;
            DomainsLicenseStatus[scopeDn] = result;

            // Returns the enum name, for example "Trial", rather than the value.
            return result[0].ToString();
        }

        /// <summary>
        /// Checking ScopeName already Exist.
        /// </summary>
        /// <param name="scopeName">string scopeName</param>
        /// <param name="scope">string scope</param>
        /// <param name="message">string empty</param>
        /// <returns>Returns True or False</returns>
        public static bool CheckScopeNameExist(string scopeName, string scope, out string message)
        {
            bool exist = false;

            try
            {
                message = string.Empty;
                // Scopes are loaded fresh on each call, and names are compared case-insensitively.
                // A match on the same scope DN is the scope being edited, so keeping its own name
                // returns false.
                foreach (GeneralLib.ScopeManagement item in DomainSettings.Load().Scopes)
                {
                    if (item.ScopeName.ToLower() == scopeName.ToLower() && item.Scope.ToLower() != scope.ToLower())
                    {
                        exist = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return exist;
        }

        /// <summary>
        /// Getting the statistics count of different services using by user.
        /// </summary>
        /// <param name="scopeDn">string scopeDn</param>
        /// <param name="message">string empty</param>
        /// <returns>Returns List<StatisticsData></returns>
        public static List<SelfServiceComman.StatisticsData> GetAllStatisticsData(string scopeDn, out string message)
        {
            message = string.Empty;

            List<SelfServiceComman.StatisticsData> lst = new List<SelfServiceComman.StatisticsData>();

            // One StatisticsData per heading, in the order the headings dictionary enumerates.
            foreach (KeyValuePair<string, string> key in SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings)
            {
                SelfServiceComman.StatisticsData data = new SelfServiceComman.StatisticsData();
                // message is overwritten per heading, so only the last heading's message is
                // returned.
                DataTable dtStaData = SydaVan.TokenManagement.GetStaticData(scopeDn, key.Key, out message);

                data.Name = key.Key;
                data.Title = key.Value;
                data.UpdatedTime = DateTime.Now.ToString();

                // The headings at positions 1 and 3 of the key list get per-action counts. All
                // other headings get per-day counts. This depends on the enumeration order of
                // HomeStatisticsHeadings.
                if (key.Key.Equals(SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[1]) || key.Key.Equals(SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[3]))
                {
                    // Every SSActions name is visited, and the switch decides which are counted
                    // under the current heading.
                    foreach (string action in Enum.GetNames(typeof(SelfServiceComman.SSActions)))
                    {
                        SelfServiceComman.SSActions sSAction = (SelfServiceComman.SSActions)Enum.Parse(typeof(SelfServiceComman.SSActions), action);
                        switch (sSAction)
                        {
                            case SelfServiceComman.SSActions.SecurityAnswerValidation:
                            case SelfServiceComman.SSActions.Search:
                                continue;
                            // Help-desk logins are counted only under heading 1.
                            case SelfServiceComman.SSActions.HelpdeskLogin:
                                if (!key.Key.Equals(SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[1]))
                                {
                                    continue;
                                }
                                else
                                {
                                    data.Values[action] = StatisticsData.GetActionsCount(dtStaData, sSAction);
                                    continue;
                                }

                            // These three actions are counted under both headings 1 and 3.
                            case SelfServiceComman.SSActions.Verification:
                            case SelfServiceComman.SSActions.SecurityQuestionsChange:
                            case SelfServiceComman.SSActions.BiometricChange:
                                data.Values[action] = StatisticsData.GetActionsCount(dtStaData, sSAction);
                                continue;
                            // Self-service logins are counted only under heading 3, and are stored
                            // under the key "SelfServiceLogin".
                            case SelfServiceComman.SSActions.Login:
                                if (key.Key.Equals(SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[3]))
                                {
                                    data.Values["SelfServiceLogin"] = StatisticsData.GetActionsCount(dtStaData, sSAction);
                                }

                                continue;
                            default:
                                continue;
                        }
                    }
                }
                else
                {
                    // Ten entries, from nine days ago up to today, oldest first. Each key is the
                    // short date string in the current culture.
                    for (int j = -9; j <= 0; j++)
                    {
                        DateTime dt = DateTime.Now.AddDays(j);
                        data.Values[dt.ToShortDateString()] = StatisticsData.GetDateCount(dtStaData, dt);
                    }
                }

                lst.Add(data);
            }

            return lst;
        }

        /// <summary>
        /// Getting the statistic reports through several actions.
        /// </summary>
        /// <param name="scopeDn">scopeDn.</param>
        /// <param name="reportType">reportType</param>
        /// <param name="action">action</param>
        /// <param name="status">status</param>
        /// <param name="startDate">startDate</param>
        /// <param name="endDate">endDate</param>
        /// <param name="message">message</param>
        /// <returns>Dictionary<string, int></returns>
        public static Dictionary<string, int> StatisticReportData(string scopeDn, string reportType, SelfServiceComman.SSActions action, SelfServiceComman.SSStatus status, Nullable<DateTime> startDate, Nullable<DateTime> endDate, out string message)
        {
            Dictionary<string, int> reportCountData = new Dictionary<string, int>();
            DataTable statisticsDetails;
            message = string.Empty;

            // Rows are already filtered by action, status and dates. The branches below only group
            // them.
            statisticsDetails = SydaVan.AuditManagement.GetStatisticsReports(action, status, startDate, endDate, scopeDn, out message);

            // Spaces are removed and case is ignored, so "Help Desk" becomes "HelpDesk" and
            // matches. null is treated as empty and takes the self-service branch.
            if (string.Equals((reportType ?? string.Empty).Replace(" ", string.Empty), "Helpdesk", StringComparison.OrdinalIgnoreCase)) // the statistics page sends its caption "Help Desk"
            {
                // The rows are narrowed to help-desk or self-service data for the scope before any
                // counting.
                statisticsDetails = HelpDeskUtil.GetHelpDeskData(ServiceHelperUtil.GetScopeMgmtInstance(scopeDn), statisticsDetails, out message);
            }
            else
            {
                statisticsDetails = HelpDeskUtil.GetSelfServiceData(ServiceHelperUtil.GetScopeMgmtInstance(scopeDn), statisticsDetails, out message);
            }

            // No dates, no status, and the generic self-service action means one count per action.
            if (startDate == null && endDate == null && (int)SelfServiceComman.SSStatus.None == (int)status && action == SelfServiceComman.SSActions.SelfserviceAction)
            {
                foreach (string actionValue in Enum.GetNames(typeof(SelfServiceComman.SSActions)))
                {
                    SelfServiceComman.SSActions sSAction = (SelfServiceComman.SSActions)Enum.Parse(typeof(SelfServiceComman.SSActions), actionValue);
                    switch (sSAction)
                    {
                        // The aggregate and mail actions are not counted as rows of their own.
                        case SelfServiceComman.SSActions.SendMail:
                        case SelfServiceComman.SSActions.HelpdeskAction:
                        case SelfServiceComman.SSActions.SelfserviceAction:
                            continue;
                        case SelfServiceComman.SSActions.Login:
                            // Logins are reported under "SelfServiceLogin" rather than the enum
                            // name.
                            reportCountData["SelfServiceLogin"] = StatisticsData.GetActionsCount(statisticsDetails, sSAction);
                            continue;
                        case SelfServiceComman.SSActions.UnlockAccount:
                        case SelfServiceComman.SSActions.ResetUserPassword:
                        default:
                            // Every other action, including UnlockAccount and ResetUserPassword,
                            // is counted under its own enum name.
                            reportCountData[actionValue] = StatisticsData.GetActionsCount(statisticsDetails, sSAction);
                            continue;
                    }
                }
            }
            else if (startDate == null && endDate == null && (int)SelfServiceComman.SSStatus.None == (int)status)
            {
                // No dates and no status, but a specific action: one count per status value. Which
                // statuses appear depends on the action.
                string[] strActions = Enum.GetNames(typeof(SelfServiceComman.SSStatus));
                for (int i = 0; i < strActions.Length; i++)
                {
                    string statusS = strActions[i];
                    SelfServiceComman.SSStatus statusValue = (SelfServiceComman.SSStatus)Enum.Parse(typeof(SelfServiceComman.SSStatus), statusS);

                    switch (action)
                    {
                        case SelfServiceComman.SSActions.Login:
                        case SelfServiceComman.SSActions.UnlockAccount:
                            // For logins and unlocks only Success and Failed are reported.
                            if (statusValue == SelfServiceComman.SSStatus.Success || SelfServiceComman.SSStatus.Failed == statusValue)
                            {
                                reportCountData[statusS] = StatisticsData.GetStatusCount(statisticsDetails, statusValue);
                            }

                            break;

                        case SelfServiceComman.SSActions.Verification:
                        case SelfServiceComman.SSActions.SecurityQuestionsChange:
                        case SelfServiceComman.SSActions.BiometricChange:
                        case SelfServiceComman.SSActions.HelpdeskLogin:
                            // For these actions every status except None, Active, Locked and
                            // Disabled is reported.
                            if (statusValue != SelfServiceComman.SSStatus.None && statusValue != SelfServiceComman.SSStatus.Active && statusValue != SelfServiceComman.SSStatus.Locked && statusValue != SelfServiceComman.SSStatus.Disabled)
                            {
                                reportCountData[statusS] = StatisticsData.GetStatusCount(statisticsDetails, statusValue);
                            }

                            break;
                        default:
                            // Other actions add no entries, so the result is empty. continue and
                            // break have the same effect at this point.
                            continue;
                    }
                }
            }
            else if (startDate == null && endDate == null)
            {
                // No dates but a status: one entry, keyed by the status name, holding the number
                // of rows.
                reportCountData[status.ToString()] = statisticsDetails.Rows.Count;
            }
            else if (startDate == endDate && startDate != null && endDate != null)
            {
                // Nullable equality compares the full DateTime values, time included. An exact
                // match gives one entry holding the number of rows.
                reportCountData[((DateTime)startDate).ToShortDateString()] = statisticsDetails.Rows.Count;
            }
            else if (startDate != null && endDate != null)
            {
                // The range includes both ends: Monday to Wednesday gives Days = 2, so j runs 0,
                // 1, 2 and makes three entries. If only one of the two dates is given, no branch
                // matches and the dictionary is empty.
                for (int j = 0; j <= (endDate.Value.Date - startDate.Value.Date).Days; j++) // every day of the range, the last (today) included
                {
                    DateTime nextDate = ((DateTime)startDate).Date.AddDays(j);
                    reportCountData[nextDate.ToShortDateString()] = StatisticsData.GetDateCount(statisticsDetails, nextDate);
                }
            }

            return reportCountData;
        }

        /// <summary>
        /// Getting service current version.
        /// </summary>
        /// <returns>Returns System.Version</returns>
        public static System.Version ServiceVersion()
        {
            // The same assembly version that RegisterApplication stores in the registry.
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// Register Token Count.
        /// </summary>
        /// <param name="token">Token count.</param>
        public static void RegisterTokenCount(int token)
        {
            try
            {
                Microsoft.Win32.RegistryKey swKey;
                // Same view choice as RegisterApplication, so both read and write the same key.
                if (Environment.Is64BitOperatingSystem == true)
                {
                    Microsoft.Win32.RegistryKey hkml = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Registry64);
                    swKey = (RegistryKey)hkml.OpenSubKey(SelfServiceComman.SSCommonMethods.GardaLinSSRegkeyPath, true);
                }
                else
                {
                    Microsoft.Win32.RegistryKey hkml = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.ClassesRoot, Microsoft.Win32.RegistryView.Registry32);
                    swKey = (RegistryKey)hkml.OpenSubKey(SelfServiceComman.SSCommonMethods.GardaLinSSRegkeyPath, true);
                }

                // If RegisterApplication never created the key, nothing is written, neither to the
                // registry nor to storage.
                if (swKey == null)
                {
                    return;
                }

                // The registry always gets the new encrypted count, whatever the storage edition.
                swKey.SetValue(SelfServiceComman.DBVariables.TokCnt, GeneralLib.PasswordUtil.PasswordUtils.GetEncryptPasswordString(token.ToString()), RegistryValueKind.String);

                // For editions other than Express, every row of the settings table is updated
                // through SQL. Single quotes in the encrypted text are doubled so the text stays
                // inside the literal.
                if (DbUtil.DatabaseInstance.Edition != "EXPRESS_EDITION")
                {
                    string query = string.Format(@"UPDATE [{0}] SET [{1}] = '{2}'", DBVariables.InstallationSettings, DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString(token.ToString()).Replace("'", "''"));
                    DbUtil.ExecuteCustomQuery(query);
                    return;
                }

                // Express data lives in file storage (see CompactToFileSystem), so the settings
                // file is rebuilt instead.
                DataTable dtInstallationLog = new DataTable();
                string percentText = string.Empty;
                dtInstallationLog = StorageUtil.DMUtil.GetDataFromFile(SelfServiceComman.DBVariables.InstallationSettings, out percentText);

                // The install date is taken from the first row and the token count replaced. The
                // rebuilt file holds one row. With no rows the file is left untouched.
                if (dtInstallationLog.Rows.Count > 0)
                {
                    XElement root = new XElement(DBVariables.InstallationSettings);
                    XElement parent = new XElement(DBVariables.tblName);

                    XElement instDate = new XElement(DBVariables.InstDat, dtInstallationLog.Rows[0][DBVariables.InstDat].ToString());
                    XElement tokenCount = new XElement(DBVariables.TokCnt, PasswordUtils.GetEncryptPasswordString(token.ToString()));

                    parent.Add(instDate);
                    parent.Add(tokenCount);
                    root.Add(parent);
                    // The file name is derived from the path that DMUtil uses for this table, so
                    // the later read finds the rewritten file.
                    SSCommonMethods.SaveSettings(root.ToString(), Path.GetFileName(StorageUtil.DMUtil.GetFilePath(DBVariables.InstallationSettings)));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Set License Status of all domains
        /// </summary>
        /// <param name="message">Indicates License Status</param>
        public static void SetLicenseExpiredStatusToAll(string message)
        {
            LicStatus licenseStatus;
            // Only array elements are changed, not the dictionary itself, so changing them while
            // enumerating Keys is allowed.
            foreach (var domain in DomainsLicenseStatus.Keys)
            {
                licenseStatus = (LicStatus)DomainsLicenseStatus[domain][0];
                // Only trial scopes expire. Licensed or already expired entries keep their status
                // and message.
                if (licenseStatus == LicStatus.Trial)
                {
                    DomainsLicenseStatus[domain][0] = LicStatus.TrialExpired;
                    DomainsLicenseStatus[domain][1] = message;
                }
            }
        }

        /// <summary>
        /// Check Trial Limitation and register the appliction for 50 tokens.
        /// </summary>
        /// <param name="scopeDn">Scope DN.</param>
        public static void CheckTrailLimitation(string scopeDn)
        {
            LicStatus licenseStatus;
            string message = string.Empty;

            // An unseen scope is checked and cached first, so the rest of the method works from
            // the cache.
            if (!DomainsLicenseStatus.ContainsKey(scopeDn))
            {
                RefreshDomainLicense(scopeDn);
            }

            if (DomainsLicenseStatus.ContainsKey(scopeDn))
            {
                licenseStatus = (LicStatus)DomainsLicenseStatus[scopeDn][0];
            }
            else
            {
                return;
            }

            // Only trial scopes use up tokens; any other status returns without counting.
            if (licenseStatus != LicStatus.Trial)
            {
                return;
            }

            // A non-empty message means the count could not be read. Every trial scope is then
            // marked expired with that message.
            int tokenCount = LicenceUtil.GetTokenCount(out message);

            if (!string.IsNullOrEmpty(message))
            {
                SetLicenseExpiredStatusToAll(message);
                return;
            }

            // Below 50 the stored count goes up by one. Starting from 0, calls that see 0 through
            // 49 succeed (50 in all); the next call sees 50 and expires every trial scope.
            if (tokenCount < 50)
            {
                ServiceHelperUtil.RegisterTokenCount(tokenCount + 1);
            }
            else
            {
                // message is empty at this point, so the expired entries get an empty text.
                SetLicenseExpiredStatusToAll(message);
            }
        }

        /// <summary>
        /// Send a notification mail to the user.
        /// </summary>
        /// <param name="emailObj">Mail data.</param>
        /// <param name="emailNot">Notification text.</param>
        /// <param name="message">Information.</param>
        private static void SingleUserNotifyMailSend(object emailObj, object emailNot, out string message)
        {
            AuditType auditType = AuditType.None;
            SelfServiceComman.SSStatus status = SelfServiceComman.SSStatus.Invalid;

            // The "To" template is resolved with macros for the requesting user. An empty result
            // skips sending and is logged as Invalid with audit type None.
            string userEmail = SydaVan.TokenManagement.ResolveMacros(((SelfServiceComman.EmailNotify)emailNot).To, ((SelfServiceComman.EmailObject)emailObj).password, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ScopeDn, out message);
            if (string.IsNullOrEmpty(userEmail))
            {
                message = "Notify Mail('To' field) is empty";
                status = SelfServiceComman.SSStatus.Invalid;
            }
            else
            {
                // Subject and body use the same macro values. message keeps only the last result.
                string mailTitle = SydaVan.TokenManagement.ResolveMacros(((SelfServiceComman.EmailNotify)emailNot).Subject, ((SelfServiceComman.EmailObject)emailObj).password, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ScopeDn, out message);
                string mailContent = SydaVan.TokenManagement.ResolveMacros(((SelfServiceComman.EmailNotify)emailNot).Content, ((SelfServiceComman.EmailObject)emailObj).password, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ScopeDn, out message);

                SelfServiceComman.SSCommonMethods.Sendmail(((SelfServiceComman.EmailObject)emailObj).ScopeDn, mailTitle, mailContent, new List<string>() { userEmail }, out message);
                auditType = AuditType.Email;
                // The send counts as a success only when Sendmail's message equals the
                // ApplicationSettings error-message entry under the key "DBUpdate". Any other text
                // is logged as Failed.
                bool blStatus = message == TextFileResource.ApplicationSettings.SSFErrorsMessages["DBUpdate"];
                if (blStatus)
                {
                    status = SelfServiceComman.SSStatus.Success;
                }
                else
                {
                    status = SelfServiceComman.SSStatus.Failed;
                }
            }

            // An audit entry is written on every path, with the SendMail action and the final
            // message.
            SydaVan.AuditManagement.CreateLog(((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ComputerName, DateTime.Now, ((SelfServiceComman.EmailObject)emailObj).InterfaceType, auditType, SelfServiceComman.SSActions.SendMail, status, message, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).ScopeDn);
        }

        /// <summary>
        /// Send a notification mail.
        /// </summary>
        /// <param name="userDN">User dn.</param>
        /// <param name="accountManagement">Account Management.</param>
        /// <param name="emailObj">Mail data.</param>
        /// <param name="emailNot">Mail Notification.</param>
        /// <param name="message">Information.</param>
        private static void HDMultiUserNotifyMailSend(object userDN, object accountManagement, object emailObj, object emailNot, out string message)
        {
            AuditType auditType = AuditType.None;
            SelfServiceComman.SSStatus status = SelfServiceComman.SSStatus.Invalid;
            bool containsDn = false;
            List<string> memberList = new List<string>();

            // Each role maps semicolon-separated member GUIDs (the key) to semicolon-separated
            // managed-object GUIDs (the value). The first role whose managed object covers the
            // user supplies the recipients, and later roles are ignored.
            foreach (KeyValuePair<string, string> dic in ((SelfServiceComman.AccountManagement)accountManagement).hdMgrObj.helpdeskRolesDic)
            {
                foreach (string groupdn in ADLibrary.ADCommonMethods.GetDNFromObjectGuid(dic.Value.Split(';').ToList<string>(), ((SelfServiceComman.EmailObject)emailObj).ScopeDn).Values)
                {
                    // A managed DN covers the user if the user's DN contains it, as
                    // "CN=User1,OU=Sales,DC=x" contains "OU=Sales,DC=x", or if the two are equal
                    // ignoring case. The containment test is case-sensitive.
                    if (((string)userDN).Contains(groupdn) || groupdn.Equals((string)userDN, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The role's member GUIDs are turned into DNs, and these are the people
                        // who get the mail.
                        memberList = ADLibrary.ADCommonMethods.GetDNFromObjectGuid(dic.Key.Split(';').ToList<string>(), ((SelfServiceComman.EmailObject)emailObj).ScopeDn).Values.ToList<string>();
                        containsDn = true;
                        break;
                    }
                }

                if (containsDn)
                {
                    break;
                }
            }

            List<string> mailToList = new List<string>();
            message = string.Empty;
            GeneralLib.ScopeManagement scopeManagement = GetScopeMgmtInstance(((SelfServiceComman.EmailObject)emailObj).ScopeDn);
            foreach (string member in memberList)
            {
                // the 'To' field names the help-desk member's address: its macros are resolved for the member's logon name
                string memberName = ADLibrary.ADCommonMethods.LogOnName(scopeManagement, "distinguishedName", member, out message).FirstOrDefault() ?? member;
                // One address per member, added even if the resolved text is empty. Only an empty
                // list stops the send.
                mailToList.Add(SydaVan.TokenManagement.ResolveMacros(((SelfServiceComman.EmailNotify)emailNot).To, ((SelfServiceComman.EmailObject)emailObj).password, ((SelfServiceComman.EmailObject)emailObj).Token, memberName, ((SelfServiceComman.EmailObject)emailObj).ScopeDn, out message));
            }

            // No covering role, or a role without members, means no mail. It is logged as Invalid
            // with audit type None.
            if (mailToList.Count == 0)
            {
                message = "Notify Mail('To' field) is empty";
            }
            else
            {
                // Subject and body are resolved for the requesting user, not for each member, so
                // every member receives the same text.
                string mailTitle = SydaVan.TokenManagement.ResolveMacros(((SelfServiceComman.EmailNotify)emailNot).Subject, ((SelfServiceComman.EmailObject)emailObj).password, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ScopeDn, out message);
                string mailContent = SydaVan.TokenManagement.ResolveMacros(((SelfServiceComman.EmailNotify)emailNot).Content, ((SelfServiceComman.EmailObject)emailObj).password, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ScopeDn, out message);

                SelfServiceComman.SSCommonMethods.Sendmail(((SelfServiceComman.EmailObject)emailObj).ScopeDn, mailTitle, mailContent, mailToList, out message);
                // Logged as an admin mail, to tell it apart from the user mails sent by
                // SingleUserNotifyMailSend.
                auditType = AuditType.AdminEmail;
                bool blStatus = message == TextFileResource.ApplicationSettings.SSFErrorsMessages["DBUpdate"];
                if (blStatus)
                {
                    status = SelfServiceComman.SSStatus.Success;
                }
                else
                {
                    status = SelfServiceComman.SSStatus.Failed;
                }
            }

            SydaVan.AuditManagement.CreateLog(((SelfServiceComman.EmailObject)emailObj).Username, ((SelfServiceComman.EmailObject)emailObj).ComputerName, DateTime.Now, ((SelfServiceComman.EmailObject)emailObj).InterfaceType, auditType, SelfServiceComman.SSActions.SendMail, status, message, ((SelfServiceComman.EmailObject)emailObj).Token, ((SelfServiceComman.EmailObject)emailObj).ScopeDn);
        }

        /// <summary>
        /// Check Compact Installed or not.
        /// </summary>
        /// <returns>Returns true or false</returns>
        private static bool CompactInstalled()
        {
            string result;
            SelfServiceComman.DBManagement dBManagement;
            // True only when stored settings exist and name the Express edition. With no settings
            // file the result is false.
            result = SSCommonMethods.LoadSettings(SelfServiceComman.SSCommanVariables.SQLDetails);
            if (!string.IsNullOrEmpty(result))
            {
                dBManagement = (SelfServiceComman.DBManagement)SelfServiceComman.DBManagement.GetInstanceFromXmlString(result);
                return dBManagement.Edition == "EXPRESS_EDITION";
            }

            return false;
        }

        /// <summary>
        /// Compact To File System.
        /// </summary>
        public static void CompactToFileSystem()
        {
            // Only installations whose stored settings say Express are copied into file storage.
            if (!CompactInstalled())
            {
                return;
            }

            SelfServiceComman.DBManagement dbManagement;
            dbManagement = (SelfServiceComman.DBManagement)SelfServiceComman.DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(SelfServiceComman.SSCommanVariables.SQLDetails));

            // Five tables are copied one at a time. Each call has its own try, so one failing
            // table does not stop the others.
            string[] insertIntoSql = { SelfServiceComman.DBVariables.auditData, SelfServiceComman.DBVariables.enrollData, SelfServiceComman.DBVariables.tokenData, SelfServiceComman.DBVariables.InstallationSettings, SelfServiceComman.DBVariables.ginaData };

            foreach (string table in insertIntoSql)
            {
                CopyDataToFile(table);
            }

            // After the copy, the stored settings keep Edition as Express and blank all other
            // fields. CompactInstalled therefore still returns true on the next startup, and the
            // copy runs again.
            dbManagement.DatabaseName = string.Empty;
            dbManagement.Size = string.Empty;
            dbManagement.Edition = "EXPRESS_EDITION";
            dbManagement.IsLocal = false;
            dbManagement.Message = string.Empty;
            dbManagement.Status = false;
            dbManagement.SqlInstance = string.Empty;
            SSCommonMethods.SaveSettings(dbManagement.GetXmlStringFromInstance(), SelfServiceComman.SSCommanVariables.SQLDetails);
        }

        /// <summary>
        /// Copy the data of a table to the file system storage.
        /// </summary>
        /// <param name="tableName">table name</param>
        private static void CopyDataToFile(object tableName)
        {
            try
            {
                // Reads every row of the table through DMUtil.
                DataTable data = (DataTable)StorageUtil.DMUtil.GetDataTable("select * from " + tableName);
                List<Dictionary<string, string>> listDic = new List<Dictionary<string, string>>();
                string result = string.Empty;
                foreach (DataRow row in data.Rows)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    // Each row becomes a dictionary with tblName plus one string per column.
                    // DBNull values become empty strings, because DBNull.ToString() returns an
                    // empty string.
                    dic["tblName"] = (string)tableName;
                    foreach (DataColumn column in data.Columns)
                    {
                        dic[column.ColumnName] = row[column.ColumnName].ToString();
                    }

                    listDic.Add(dic);
                    // tableName is typed object but holds a string, so Equals compares by value.
                    // Each known table name routes the row to the file storage of that table.
                    if (tableName.Equals(SelfServiceComman.DBVariables.ginaData))
                    {
                        StorageUtil.DMUtil.InsertFileSystem(SelfServiceComman.DBVariables.ginaData, dic, out result);
                        continue;
                    }

                    if (tableName.Equals(SelfServiceComman.DBVariables.enrollData))
                    {
                        StorageUtil.DMUtil.InsertFileSystem(SelfServiceComman.DBVariables.enrollData, dic, out result);
                        continue;
                    }

                    if (tableName.Equals(SelfServiceComman.DBVariables.tokenData))
                    {
                        StorageUtil.DMUtil.InsertFileSystem(SelfServiceComman.DBVariables.tokenData, dic, out result);
                        continue;
                    }

                    if (tableName.Equals(SelfServiceComman.DBVariables.auditData))
                    {
                        StorageUtil.DMUtil.InsertFileSystem(SelfServiceComman.DBVariables.auditData, dic, out result);
                        continue;
                    }

                    if (tableName.Equals(SelfServiceComman.DBVariables.InstallationSettings))
                    {
                        StorageUtil.DMUtil.InsertFileSystem(SelfServiceComman.DBVariables.InstallationSettings, dic, out result);
                        continue;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// File of the display settings (titles and logos of the clients) in the config folder.
        /// </summary>
        private const string DisplaySettingsFileName = "DisplaySettings.xml";

        /// <summary>
        /// Account management settings of a scope (missing member; the work is AccountManagement.Load's).
        /// </summary>
        /// <param name="scopeDn">Scope DN</param>
        /// <returns>AccountManagement of the scope</returns>
        public static AccountManagement GetAccountMgmtInstance(string scopeDn)
        {
            // Loads afresh on each call; nothing is cached here. It is the same load that
            // DoCopyDefaultSettingsToDomainFolder, SendNotifyMail and IsValidEnroll use.
            return AccountManagement.Load(scopeDn);
        }

        /// <summary>
        /// Display settings XML of the clients (missing member).
        /// </summary>
        /// <returns>Display settings XML or empty</returns>
        public static string GetSelfServiceSettings()
        {
            // Read through the same LoadSettings call that ServiceStartupConfiguration uses for
            // the SQL details, only with the display settings file name.
            return SSCommonMethods.LoadSettings(DisplaySettingsFileName);
        }

        /// <summary>
        /// Writes a settings XML into the config folder (missing member; the work is SSCommonMethods.SaveSettings').
        /// </summary>
        /// <param name="settingString">Settings XML</param>
        /// <param name="fileName">File name relative to the config folder</param>
        /// <returns>Returns true or false</returns>
        public static bool WriteSelfServiceSettings(string settingString, string fileName)
        {
            // Passing DisplaySettingsFileName as fileName writes the file that
            // GetSelfServiceSettings reads back.
            return SSCommonMethods.SaveSettings(settingString, fileName);
        }

        /// <summary>
        /// Macro settings XML of a scope (missing member; the work is MacroSettings.LoadMacros').
        /// </summary>
        /// <param name="isNotify">Notification macros or management macros</param>
        /// <param name="domain">Scope DN</param>
        /// <returns>Macro settings XML or empty</returns>
        public static string LoadMacroSettingsXmlAsString(bool isNotify, string domain)
        {
            // isNotify chooses between the notification macros and the management macros of the
            // scope.
            return MacroSettings.LoadMacros(isNotify, domain);
        }
    }
}
