namespace CalneVan
{
    /// <summary>
    /// Scope constants the service compares with (lost class).
    /// </summary>
    internal static class ScopeConstants
    {
        /// <summary>
        /// Name ADCommonMethods.GetResolvedPolicy gives when no fine-grained password policy applies.
        /// </summary>
        internal const string SCOPE_DOMAINCONTROLLER_POLICY = "Default Domain Policy";
    }

    /// <summary>
    /// Admin texts (lost class).
    /// </summary>
    internal static class AdminMessages
    {
        internal const string MSG_ACCOUNT_SETTINGS_SAVED_SUCCESS = "Account settings saved successfully.";
        internal const string MSG_PASSWORD_POLICY_INFO = "The password must have at least {0} characters.";
    }

    /// <summary>
    /// Help-desk texts (lost class).
    /// </summary>
    internal static class Messages
    {
        internal const string MSG_USER_NOT_AUTH_TO_ACCESS_THIS_FUNCTIONALITY = "You are not authorized to access this functionality for this user.";
        internal const string MSG_USER_NOT_EXIST = "The user does not exist.";
    }

    /// <summary>
    /// Text that marks a failed notification or update result (lost class).
    /// </summary>
    internal static class NotificationConstants
    {
        internal const string ERROR_STRING = "msgUnexpectederr";              // ADObjectCreationUtil.SetAttribute's text for a failed attribute
    }

    /// <summary>
    /// Schema texts (lost class).
    /// </summary>
    internal static class SchemaConstants
    {
        internal const string VALUE_DOES_NOT_EXIST = "VALUE_DOES_NOT_EXIST";
    }
}

namespace CalneVan
{
    /// <summary>
    /// Keys of the language file and a file name used by the reset/unlock start (lost class; BeforeResetOrUnlockInit).
    /// </summary>
    internal static class Constants
    {
        internal const string InvalidUser = "The user name is not valid.";
        internal const string NoSelfserviceMessage = "Self service is not available for you.";
        internal const string InitSettings = "This function is not enabled for you.";
        internal const string UserBlocked = "You are blocked. Try again after {0} minutes.";
        internal const string RequestPending = "A request of yours is pending.";
        internal const string NoVerificationPages = "No verification method is configured.";
        internal static readonly string MailSetting = GeneralLib.GeneralVariables.MailServerConfigurationFileName;  // the file SSCommonMethods.Sendmail reads
        internal const string NoMailId = "No mail address is configured.";
        internal const string UserNoQues = "You have not registered your security questions.";
        internal const string NoofAnsNotMatch = "You have registered fewer answers than needed.";
    }
}
