/*
 * Central source of the program's on-disk layout and object-type display names. Every folder and
 * file path is rebuilt on each read by joining fixed names, set once in the static constructor,
 * onto a base directory that defaults to the folder of the loaded assembly. Because no derived
 * path is cached, assigning a new base directory through the setter redirects all of them at once.
 * The display-name table is built lazily on first access.
 */
using System.Collections.Generic;
using System.Reflection;
using GeneralLib.DesktopControls;
using System.IO;
using System.Runtime.CompilerServices;

namespace GeneralLib
{
    public class GeneralVariables
    {
        /// <summary>
        /// Null or empty means not yet resolved, and the getter fills it from the assembly location
        /// on the next read.
        /// </summary>
        static string exeDirectory;

        public static readonly string ConfigDirName;
        public static readonly string MailServerConfigurationFileName;
        public static readonly string DomainSettingsFileName;
        public static readonly string GPODirName;
        public static readonly string PropertyFilesDirName;
        public static readonly string DefaultPropertyFilesDirName;
        public static readonly string ADObjectsCreateTemplateDirName;
        public static readonly string DefaultADObjectsCreateTemplateDirName;
        public static readonly string SearchSettingsFileName;
        public static readonly string ServiceExe = "CalneVan.exe";
        
        private static Dictionary<ObjectType, string> objectTypesDisplayNames;

        public static string GetExeDirectory 
        { 
            // NoInlining keeps this getter in its own frame, so Assembly.GetExecutingAssembly
            // reports this assembly rather than a caller the getter could otherwise be inlined
            // into.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // A null or empty value assigned through the setter is also replaced by the
                // assembly folder again on the next read.
                if (string.IsNullOrEmpty(exeDirectory))
                {
                    exeDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
                return exeDirectory; 
            } 
            set { exeDirectory = value; } // the installer points it at the service's folder while it sets up the service's storage
        }

        public static string GetConfigDirectory 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Path.Combine(GetExeDirectory, ConfigDirName); } 
        }

        public static string GetGPOReportsDirectoryDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the other paths here, this folder is created on demand. CreateDirectory
                // also makes any missing parent folders.
                string folder = Path.Combine(GetExeDirectory, GPODirName);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        public static string GetDomainSettingsFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With a base of C:\App this yields C:\App\Config\Domains.xml.
                return Path.Combine(GetConfigDirectory, DomainSettingsFileName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDomainConfigFolder(string domainName)
        {
            // Path.Combine returns domainName unchanged when it is a rooted path, so the result is
            // then not under the config folder.
            return Path.Combine(GetConfigDirectory, domainName);
        }

        public static string GetPropertyFilesDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(GetConfigDirectory, PropertyFilesDirName);
            }
        }


        public static string GetDefaultPropertyFilesDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Nested one level below the property folder, for example
                // C:\App\Config\Attributes\Default.
                return Path.Combine(GetPropertyFilesDirectory, DefaultPropertyFilesDirName);
            }
        }


        public static string GetADObjectsCreateTemplateDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine(GetConfigDirectory, ADObjectsCreateTemplateDirName);
            }
        }


        public static string GetDefaultADObjectsCreateTemplateDirectory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This gives, for example, C:\App\Config\ADObjectsCreateTemplate\Default. Both
                // default folders are named Default but sit under different parents.
                return Path.Combine(GetADObjectsCreateTemplateDirectory, DefaultADObjectsCreateTemplateDirName);
            }
        }

        public static Dictionary<ObjectType, string> ObjectTypesDisplayNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The table is filled once, on the first read, and the same mutable dictionary is
                // returned after that, so edits by one caller are seen by every later reader.
                // Looking up an ObjectType not added below with the indexer throws
                // KeyNotFoundException.
                if (objectTypesDisplayNames == null)
                {
                    objectTypesDisplayNames = new Dictionary<ObjectType, string>();
                    objectTypesDisplayNames[ObjectType.User] = "Пользователь";
                    objectTypesDisplayNames[ObjectType.Group] = "Группа";
                    objectTypesDisplayNames[ObjectType.Computer] = "Компьютер";
                    objectTypesDisplayNames[ObjectType.Contact] = "Контакт";
                    objectTypesDisplayNames[ObjectType.OrganizationalUnit] = "Организационное подразделение";
                    objectTypesDisplayNames[ObjectType.GroupPolicyContainer] = "Политика";

                    // Twelve entries in total: six directory object kinds above and six
                    // password-policy and Exchange kinds here.
                    objectTypesDisplayNames[ObjectType.msDS_PasswordSettings] = "Политика паролей";
                    objectTypesDisplayNames[ObjectType.Exch_MailBox] = "Почтовый ящик Exchange";
                    objectTypesDisplayNames[ObjectType.Exch_DistGroup] = "Группа рассылки Exchange";
                    objectTypesDisplayNames[ObjectType.Exch_DistList] = "Список рассылки Exchange";
                    objectTypesDisplayNames[ObjectType.Exch_Contact] = "Почтовый контакт Exchange";
                    objectTypesDisplayNames[ObjectType.Exch_MailUser] = "Почтовый пользователь Exchange";
                }
                return objectTypesDisplayNames;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeneralVariables()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GeneralVariables()
        {
            // The ServiceExe field initializer runs before this body. Leaving exeDirectory empty
            // and the table null makes both lazy getters build their values on first use.
            DefaultPropertyFilesDirName = "Default";
            SearchSettingsFileName = "SearchSettings.xml";
            GPODirName = "GPO";
            PropertyFilesDirName = "Attributes";
            ConfigDirName = "Config";
            MailServerConfigurationFileName = "MailServerConfiguration.xml";
            exeDirectory = string.Empty;
            DomainSettingsFileName = "Domains.xml";
            ADObjectsCreateTemplateDirName = "ADObjectsCreateTemplate";
            DefaultADObjectsCreateTemplateDirName = "Default";
            objectTypesDisplayNames = null;
        }
    }
}
