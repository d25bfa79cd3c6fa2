using System.Collections.Generic;

namespace CalneVan
{
    /// <summary>
    /// Lost obfuscator string table of the service (calls LocalizedStrings.Strings.GetString(id)); each id returns the
    /// literal inferred from its use. Language keys are looked up in the language file (LanguageSettings).
    /// </summary>
    internal static class LocalizedStrings
    {
        internal static class Strings
        {
            private static readonly Dictionary<int, string> texts = new Dictionary<int, string>
            {
                { 4400, "HomeStatistics.xml" },                                         // cache file of the home statistics (per scope)
                { 4440, GeneralLib.GeneralVariables.MailServerConfigurationFileName },  // mail settings of a scope (the file SSCommonMethods.Sendmail reads)
                { 4486, "Mail settings are not configured for this domain." },          // language key
                { 4528, "Sent" },                                                       // MailClient answers "Mail Details: Sent." on success
                { 4546, "Logon name of '{0}' sent to {1}" },                            // audit text: attribute value, user
                { 4566, "Your logon name has been sent to {0}." },                      // language key: mail address
                { 4624, "No mail address is stored in the attribute {0}." },            // language key: attribute name
                { 4672, "Find logon name is not enabled for you." },                    // language key
                { 4716, "You are not allowed to use self service." },                   // language key
                { 4760, "More than one user matches the value." },                      // language key
                { 4824, "More than one user matches '{0}': {1}, {2}" },                 // audit text: value, first user, second user
                { 4854, "No user matches '{0}'." },                                     // language key: attribute value
                { 4908, "The licence is not valid. Contact your administrator." },      // language key
                { 4950, "You are not registered yet." },                                // language key
                { 4978, "You are already registered." },                                // language key
                { 5020, "Choose your questions from the list." },                       // language key
                { 5072, "Enter {0} questions of your own." },                           // language key: number of questions
                { 5128, "A question must have at least {0} characters." },              // language key: number of characters
                { 5174, "An answer must have at least {0} characters." },               // language key: number of characters
                { 5234, "An answer must not be part of its question." },                // language key
                { 5300, "Each answer must be different." },                             // language key
                { 5354, "Default Domain Policy" },                                      // name ADCommonMethods.GetResolvedPolicy gives when no PSO applies
                { 5400, "The password must have at least {0} characters." },            // language key: minimum length
                { 5444, "The licence is valid." },                                      // language key
                { 5488, "The licence is not valid. Contact your administrator." }       // language key
            };

            internal static string GetString(int id)
            {
                string text;
                return texts.TryGetValue(id, out text) ? text : string.Empty;
            }
        }
    }

    /// <summary>
    /// Lost text resources of the service: error and status texts keyed by name (SSFErrorsMessages).
    /// </summary>
    internal static class TextFileResource
    {
        internal static class ApplicationSettings
        {
            internal static readonly Dictionary<string, string> SSFErrorsMessages = new Dictionary<string, string>
            {
                { "LoginAttempt", "Invalid user name or password." },
                { "DBUpdate", "Mail Details: Sent." },                                  // the answer SSCommonMethods.Sendmail gives on success
                { "SendMail", "A verification code has been sent to your mail address." }
            };
        }
    }

    /// <summary>
    /// Message codes of AppLanguage (lost string table).
    /// </summary>
    internal enum MSG_CODES
    {
        MSG_2043 = 2043,
        MSG_2044 = 2044,
        MSG_2073 = 2073
    }

    /// <summary>
    /// Lost message table of the self-service answers.
    /// </summary>
    internal static class AppLanguage
    {
        internal static string GetMessageText(int code)
        {
            switch (code)
            {
                case (int)MSG_CODES.MSG_2043:
                    return "The request is not verified for this user; the password cannot be reset.";
                case (int)MSG_CODES.MSG_2044:
                    return "The request does not belong to this user; the account cannot be unlocked.";
                case (int)MSG_CODES.MSG_2073:
                    return "The answer is not correct.";
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Message codes of MessageStore (lost string table).
    /// </summary>
    internal enum MessageCode
    {
        MacroSettingsCopySuccess,
        MacroSettingsCopyFailure,
        MacroSettingsCopyMsg
    }

    /// <summary>
    /// Lost message table of the settings copy.
    /// </summary>
    internal static class MessageStore
    {
        internal static string GetMessage(MessageCode code)
        {
            switch (code)
            {
                case MessageCode.MacroSettingsCopySuccess:
                    return "Copied successfully";
                case MessageCode.MacroSettingsCopyFailure:
                    return "Error" + System.Environment.NewLine + "{0}";
                default:
                    return "{0} : {1} ";
            }
        }
    }
}

namespace CalneVan.Resources
{
    /// <summary>
    /// Lost resource class of the service (Resources.Resources.X). The enrolment texts are keys of the language file.
    /// </summary>
    internal static class Resources
    {
        internal const string CreateDatabaseFailed = "Database created. ";
        internal const string CreateTableFailed = "Tables created. ";
        internal const string NoOfAnsLimitError = "The number of answers does not match the required number.";
        internal const string NoOfCharLimitError = "A question has fewer characters than required.";
        internal const string ResponseNotContainInQue = "An answer must not be part of its question.";
        internal const string ResponseMinimumCharacters = "An answer has fewer characters than required.";
        internal const string ResponseNotAlreadyUsed = "Each answer must be different.";
    }
}
