// The help-desk console's message and title strings (lost in the first commit; UcHDReports.cs names the namespace
// HelpDeskClient.Localization). Texts inferred from their use in COL/.../FormHDClient.cs.
namespace HelpDeskClient.Localization
{
    public static class ResourcesMessage
    {
        public const string NotifictaionTitle = "New help desk request";
        public const string NotificationMessage = "New request(s) are waiting for the help desk.";
        public const string ApplicationMinimized = "Help desk console is still running";
        public const string RetriveRequestStatus = "The console keeps checking for new requests. Use Launch in the tray menu to open it.";
        public const string LogOff = "Do you want to log out?";
    }

    public static class ResourcesTitle
    {
        public const string HelpDakClientRequestReportTitle = "Help Desk Report";
        public const string MyProfileTitle = "Update Profile";
        public const string OtherUserProfileTitle = "Update Profile - {0}";
        public const string MyRequestTitle = "History";
        public const string RequestApproveTitle = "Pending Requests";
        public const string ResetPasswordTitle = "Reset Password";
        public const string OtherUserResetPasswordTitle = "Reset Password - {0}";
        public const string UnlockTitle = "Unlock Account";
    }
}
