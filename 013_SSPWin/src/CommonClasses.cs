// Small SelfServiceComman classes of names, texts and helpers that the first commit uses but does not contain:
// SSCommonClasses, Constants, AppMessages, LanguageMessage, ConstantParameters, SettingsFileNames, SerializeHelper,
// Resources and Properties.Settings. Written from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;

[assembly: InternalsVisibleTo("ISSManager")]

namespace SelfServiceComman
{
    public static class SSCommonClasses
    {
        /// <summary>DB settings file (relative to the config directory).</summary>
        public const string AppConfigPath = DBVariables.DataBaseSettingFile;

        /// <summary>
        /// Home page statistics: name and title. The service and SydaVan read them by position: 0 and 1 count over the
        /// account-management actions, 2 and 3 over the self-service actions; 1 and 3 count by action, 0 and 2 by day.
        /// </summary>
        public static readonly Dictionary<string, string> HomeStatisticsHeadings = new Dictionary<string, string>
        {
            { "AccountManagementTrend", "Account management in the last 10 days" },
            { "AccountManagementActions", "Account management actions" },
            { "SelfServiceTrend", "Self service in the last 10 days" },
            { "SelfServiceActions", "Self service actions" },
        };

        public static readonly Dictionary<EmailNotifyType, string> EmailNotifyHeaderText = CreateEmailNotifyHeaderText();

        private static Dictionary<EmailNotifyType, string> CreateEmailNotifyHeaderText()
        {
            Dictionary<EmailNotifyType, string> texts = new Dictionary<EmailNotifyType, string>();
            foreach (EmailNotifyType type in Enum.GetValues(typeof(EmailNotifyType)))
            {
                // names like "UBResetRequestNotify" become "UB Reset Request Notify"
                string name = type.ToString();
                System.Text.StringBuilder text = new System.Text.StringBuilder();
                for (int i = 0; i < name.Length; i++)
                {
                    if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                        text.Append(' ');
                    text.Append(name[i]);
                }
                texts[type] = text.ToString();
            }
            return texts;
        }
    }

    public static class Constants
    {
        public const string DbManagementFileName = DBVariables.DataBaseSettingFile;
        public const string Computers = "Computers";
        public const string SuccessfulyCopyied = "Successfully copied.";
    }

    public static class AppMessages
    {
        public const string PortStatusNotUseMsg = "This port is free: ";
        public const string PortStatusSuggestionMsg = "Port {0} is in use; port {1} is free.";
        public const string InstallIISMessage = "IIS is not installed. Install it now?";
    }

    /// <summary>Message keys looked up in the language settings.</summary>
    public static class LanguageMessage
    {
        public const string invalid_licence = "Invalid licence, contact the vendor.";
        public const string checkRequest3 = "No request with this number was found for this user.";
        public const string record_returned = "Records returned: ";
        public const string no_record_available = "No record available.";
    }

    public static class ConstantParameters
    {
        /// <summary>Installer mode of the home (setup start) screen.</summary>
        public const string Home = "Home";
    }

    public static class SettingsFileNames
    {
        /// <summary>GINA settings file, relative to the Windows directory of a client computer.</summary>
        public const string GinaFilePath = "System32\\SelfServiceGina.ini";
    }

    /// <summary>Client-side resource texts.</summary>
    internal static class Resources
    {
        /// <summary>net.tcp address of a service endpoint: {0} host, {1} port, {2} AuthorizationType (as the server builds it).</summary>
        internal const string SERVICE_END_POINT = "net.tcp://{0}:{1}/{2}/";
    }

    public static class SerializeHelper
    {
        /// <summary>
        /// Reads a settings file as the given type: through the type's own static Load(string) when it has one
        /// (the format its Save writes), else with XmlSerializer.
        /// </summary>
        public static object SerializeFile(string filePath, Type type)
        {
            MethodInfo load = type.GetMethod("Load", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (load != null && type.IsAssignableFrom(load.ReturnType))
            {
                return load.Invoke(null, new object[] { filePath });
            }

            using (FileStream stream = File.OpenRead(filePath))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        /// <summary>
        /// Turns a string sent by the service back into its object: DisplaySettings XML into DisplaySettings,
        /// other XML into an XElement, anything else (an image) from Base64 into byte[].
        /// </summary>
        public static object SerializeFromString(string data)
        {
            string text = (data ?? string.Empty).Trim();
            if (text.StartsWith("<"))
            {
                XElement element = XElement.Parse(text);
                if (element.Name.LocalName == "displaysettings")
                    return DisplaySettings.GetSettingsFromXMLString(text);
                return element;
            }
            return Convert.FromBase64String(text);
        }
    }
}

namespace SelfServiceComman.Properties
{
    public sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>File (in the exe directory) that holds the installer mode.</summary>
        public string ModeFile
        {
            get { return "InstallMode.xml"; }
        }
    }
}
