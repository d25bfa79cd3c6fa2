// SelfServiceComman.SSCommanVariables: paths, file names, names, UI texts and lookup tables of the suite.
// Missing from the first commit; written from its callers. Paths and the config file names point at
// GeneralLib.GeneralVariables so that both name the same files.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GeneralLib;

namespace SelfServiceComman
{
    public static class SSCommanVariables
    {
        public delegate bool SaveScope(ScopeManagement scope);
        public delegate void EditScope(string scope);
        public delegate string ScopeStatus(string scope);
        public delegate DataTable PopulateScopes();
        public delegate bool CreateDatabase(DBManagement dbManagement, out string message);
        public delegate DBManagement GetDBManagement();

        // names
        public const string ApplicationName = "SelfService";
        public const string CompanyName = "GardaLin";
        public const string ServiceName = "SelfServiceManager";
        public const string DisplayName = "Self Service Manager";
        public const string FileName = "CalneVan";
        public const string licProduct = "SelfService";
        public const string licBilling = "Per user";

        // directories (the same as GeneralLib's)
        public static string GetExeDirectory
        {
            get { return GeneralVariables.GetExeDirectory; }
        }

        public static string GetConfigDirectory
        {
            get { return GeneralVariables.GetConfigDirectory; }
        }

        public static string GetDomainConfigFolder(string scopeDn)
        {
            return GeneralVariables.GetDomainConfigFolder(scopeDn);
        }

        public static string GetLicenseFilePath
        {
            get { return Path.Combine(GetConfigDirectory, LicenseFileName); }
        }

        // file and folder names (relative to the config directory unless said)
        public static readonly string DomainSettingsFileName = GeneralVariables.DomainSettingsFileName;
        public static readonly string SearchSettingsFileName = GeneralVariables.SearchSettingsFileName;
        public static readonly string PropertyFilesDirName = GeneralVariables.PropertyFilesDirName;
        public static readonly string DefaultPropertyFilesDirName = GeneralVariables.DefaultPropertyFilesDirName;
        public const string DefaultPropertyFilesSuffix = "_Default";
        public const string LicenseFileName = "Licenses.xml";
        public const string AccMgmtSettingsFileName = "AccountManagement.xml";
        public const string MacroActionsFileName = "MacroActions.xml";
        public const string MacroMgmtFileName = "MacroManagement.xml";
        public const string RoleMgmtSettingsFileName = "RoleManagement.xml";
        public const string ExportSettingsFileName = "ExportSettings.xml";
        public const string Language = "Language.xml";
        public const string cszDefaultSubjectContent = "MailSubjectContent.xml";
        // the DB settings file: one name for all its spellings (EnrollManagement reads the literal "Settings.xml")
        public const string SQLDetails = DBVariables.DataBaseSettingFile;
        public const string DBSettings = DBVariables.DataBaseSettingFile;
        // appended with '+' to a folder path by the installer, so they start with the separator
        public static readonly string ServiceSettingsName = Path.DirectorySeparatorChar + "ServiceSetting.xml";
        public static readonly string InstallationModeXMLName = Path.DirectorySeparatorChar + Properties.Settings.Default.ModeFile;

        // data
        public const string SplitDataString = "<;>";
        public const string NewScopeFormName = "FormNewScopeManagement";

        // UI texts
        public const string ConfigurationChange = "The configuration has changed. Restart the service to apply it.";
        public const string ConfirmInstallationService = "The service is installed.";
        public const string PewConfigurationCompleted = "The configuration is completed.";
        public const string ProblemDBText = "Checking the database . . .";
        public const string ServicePortInfo0 = "The service listens on port {0}.";

        public static readonly Dictionary<Features, string> FeatursDisplayNames = new Dictionary<Features, string>
        {
            { Features.SelfService, "Self Service" },
            { Features.Helpdesk, "Help Desk" },
            { Features.Admin, "Admin" },
            { Features.AccountManagement, "Account Management" },
        };

        /// <summary>
        /// Rows of the report filter of one category: (action, status) and the text shown for it.
        /// </summary>
        public static List<KeyValuePair<KeyValuePair<SSActions, SSStatus>, string>> GetRowDisplayFilterByCategory(Features feature)
        {
            List<KeyValuePair<KeyValuePair<SSActions, SSStatus>, string>> items = new List<KeyValuePair<KeyValuePair<SSActions, SSStatus>, string>>();
            switch (feature)
            {
                case Features.SelfService:
                    Add(items, SSActions.Reset, SSStatus.Success, "Successful password resets");
                    Add(items, SSActions.Reset, SSStatus.Failed, "Failed password resets");
                    Add(items, SSActions.Unlock, SSStatus.Success, "Successful account unlocks");
                    Add(items, SSActions.Unlock, SSStatus.Failed, "Failed account unlocks");
                    Add(items, SSActions.ChangePassword, SSStatus.Success, "Password changes");
                    Add(items, SSActions.Register, SSStatus.Success, "Enrollments");
                    Add(items, SSActions.UpdateProfile, SSStatus.Success, "Profile updates");
                    break;
                case Features.Helpdesk:
                    Add(items, SSActions.ResetUserPassword, SSStatus.All, "Help desk password resets");
                    Add(items, SSActions.Unlock, SSStatus.All, "Help desk account unlocks");
                    Add(items, SSActions.HDLogin, SSStatus.All, "Help desk logins");
                    Add(items, SSActions.UpdateProfile, SSStatus.All, "Help desk profile updates");
                    break;
                case Features.AccountManagement:
                    Add(items, SSActions.Login, SSStatus.All, "Logins");
                    Add(items, SSActions.Verification, SSStatus.All, "Verifications");
                    Add(items, SSActions.SecurityQuestionsChange, SSStatus.All, "Security question changes");
                    break;
                default:
                    Add(items, SSActions.All, SSStatus.All, "All actions");
                    break;
            }
            return items;
        }

        private static void Add(List<KeyValuePair<KeyValuePair<SSActions, SSStatus>, string>> items, SSActions action, SSStatus status, string text)
        {
            items.Add(new KeyValuePair<KeyValuePair<SSActions, SSStatus>, string>(new KeyValuePair<SSActions, SSStatus>(action, status), text));
        }
    }
}
