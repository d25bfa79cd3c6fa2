/*
 * Defines the enumerations and one UI interface shared across the program, all passed around as
 * plain integer values. Most enums number their members from 0 in declaration order. Their
 * trailing names are aliases set to an earlier member, so two spellings store and compare as one
 * number, and ToString on such a value yields only one of its names. PasswordChangeOptions and
 * SSActions fix their numbers explicitly.
 */
namespace SelfServiceComman
{
    using System;

    /// <summary>
    /// Audit codes run 0 through 38 by position; each alias takes an earlier member's value, so
    /// AccountLoginSuccess is stored as 0, the same as Login.
    /// </summary>
    public enum AuditType
    {
        Login,
        Register,
        QAError,
        QAProgress,
        QACompleted,
        Locked,
        UpdationRequest,
        ResetRequest,
        UnlockRequest,
        PasswordRequest,
        Update,
        Reset,
        Unlock,
        ChangePassword,
        ResetInit,
        UnlockInit,
        ResetRequestInit,
        UnlockRequestInit,
        HDReset,
        HDUnlock,
        HDUpdate,
        HDLogin,
        Other,
        MailVerificationProcess,
        MailVerificationCodeSend,
        HDUserLogin,
        FindLogonName,
        None,
        // names used by the service and the storage layer (aliases where both name one event)
        All,
        AccountSelfServiceNotAvailable,
        AdminEmail,
        AffectedOP,
        Email,
        HelpDeskManagement,
        PasswordResetFail,
        PasswordUnlockFail,
        UserManagement,
        UserProfileManagement,
        UserSelfManagement,
        AccountLoginSuccess = Login,
        AccountResetpwdAttempt = ResetInit,
        /// <summary>
        /// WrongAnswer and OTPVerification both equal QAError (2), so a stored 2 cannot show which
        /// of the three names was meant.
        /// </summary>
        WrongAnswer = QAError,
        OTPVerification = QAError,
        AttemptsExceeded = Locked,
        AnswerVerification = QACompleted,
        SecurityQuestion = QACompleted,
        VerificationCode = MailVerificationProcess,
        VerificationMethod = MailVerificationProcess,
        ForgotUsername = FindLogonName,
        HDAdminUnlock = HDUnlock,
        HelpDeskUnlock = HDUnlock,
        HelpDeskReset = HDReset,
        HDObjectUpdate = HDUpdate,
        HDProfileChange = HDUpdate,
        ProfileChange = Update,
        ResetPassword = Reset,
        SelfServiceReset = Reset,
        SelfServiceUnlock = Unlock,
        UnlockUser = Unlock,
        UnlockUserAccount = Unlock
    }
    /// <summary>
    /// Four distinct values, User 0 to Common 3; because aliases share those values, a switch needs
    /// at most four case labels, and a second label for an alias of the same value does not
    /// compile.
    /// </summary>
    public enum AuthorizationType
    {
        User,
        HelpDesk,
        Admin,
        Common,
        // one endpoint per distinct value: the other names are aliases (server and client format the same value)
        Normal = User,
        Helpdesk = HelpDesk,
        HD = HelpDesk,
        Group = HelpDesk,
        SuperAdmin = Admin,
        ALL = Common,
        MIMEHandling = Common
    }
    /// <summary>
    /// HelpDesk is an alias of HDClient, so both read as 1.
    /// </summary>
    public enum AutoContentApllication
    {
        AdminConsole,
        HDClient,
        HelpDesk = HDClient
    }
    /// <summary>
    /// Values run from HdNative 0 to ServerComponent 13; HelpDesk reads as 0, and NA reads as 8,
    /// the value of None.
    /// </summary>
    public enum ClientInterface
    {
        HdNative,
        HdWeb,
        UserNative,
        UserWeb,
        AdminNative,
        AdminWeb,
        UserLogon,
        UserWebGina,
        None,
        All,
        Desktop,
        KeysToGo,
        Init,
        ServerComponent,
        HelpDesk = HdNative,
        NA = None
    }
    /// <summary>
    /// T is limited to reference types, so GetFromUI may return null; the interface itself fixes no
    /// order among its three methods.
    /// </summary>
    public interface CommonUInterfaceMethod<T> where T: class
    {
        T GetFromUI();
        void SetToUI(T t);
        bool UIValidation();
    }
    public enum EmailAction
    {
        Register,
        ChangePassowrd,
        Reset,
        ResetRequest,
        HDReplyResetRequest,
        HDReset,
        Unlock,
        UnlockRequest,
        HDReplyUnlockRequest,
        HDUnlock,
        ProfileUpdate,
        ProfileUpdateRequest,
        HDReplyProfileUpdateRequest,
        HDProfileUpdate,
        None,
        ForgotUsername,
        ResetSelfService,
        PwdExpiryNotify,
        SelfServiceAdmin,
        ChangeDate,
        MobileVerification,
        EmailVerification,
        EmailUnverifiedByAdmin,
        EmailNotChanged,
        MobileUnverified,
        EmailUnverified,
        Registered = Register,
        ResetPassword = Reset,
        UnlockAccount = Unlock,
        UnlockUserAccount = Unlock,
        ChangePassword = ChangePassowrd,
        ProfileChange = ProfileUpdate,
        UserProfileChange = ProfileUpdate,
        ResetPasswordRejected = HDReplyResetRequest,
        UnlockUserAccountRejected = HDReplyUnlockRequest,
        UpdateAttributes = HDProfileUpdate
    }
    /// <summary>
    /// Thirty members, from EntrolNotify 0 to HelpdeskMultiUserHelpdeskAdmin 29; the four trailing
    /// aliases rename values 0 to 3, for example ResetPasswordUser is 1.
    /// </summary>
    public enum EmailNotifyType
    {
        EntrolNotify,
        ResetNotify,
        UnlockNotify,
        ProfileUpdateNotify,
        ChangePassword,
        UBResetRequestNotify,
        HBResetRequestNotify,
        UBUnlockRequestNotify,
        HBUnlockRequestNotify,
        UBProfileRequestNotify,
        HBProfileRequestNotify,
        UBResetReplyNotify,
        HBResetReplyNotify,
        UBUnlockReplyNotify,
        HBUnlockReplyNotify,
        UBProfileReplyNotify,
        HBProfileReplyNotify,
        SelfServiceResetUser,
        PasswordExpiryAdmin,
        PasswordExpiryUser,
        SelfServiceAdmin,
        InformUser,
        MobileNoChangeAdmin,
        MobileNoVerificationUser,
        EmailNotificationWithoutVerificationAdmin,
        EmailNotificatioWithoutVerificationUser,
        EmailNotChangeUser,
        EmailNotChangeAdmin,
        UserNotify,
        HelpdeskMultiUserHelpdeskAdmin,
        SelfServiceRegistrationUser = EntrolNotify,
        ResetPasswordUser = ResetNotify,
        UnlockAccountUser = UnlockNotify,
        ProfileUpdateUser = ProfileUpdateNotify
    }
    /// <summary>
    /// SelfService is 0, so a default Features value reads as SelfService, which PasswordReset also
    /// names; PM and AdminUI both read as Admin, 2.
    /// </summary>
    public enum Features
    {
        SelfService,
        Helpdesk,
        Admin,
        AccountManagement,
        PM = Admin,
        AdminUI = Admin,
        PasswordReset = SelfService
    }
    /// <summary>
    /// Four values, Request 0 to Process 3, with no aliases.
    /// </summary>
    public enum HDReqData
    {
        Request,
        Report,
        Notify,
        Process
    }
    /// <summary>
    /// Both (2) is a value of its own, not a combination: Email | QA gives 0 | 1 = 1, which is QA.
    /// </summary>
    public enum HDVerifyType
    {
        Email,
        QA,
        Both
    }
    /// <summary>
    /// Success is 0, so a default or unset InfoAction reads as Success; Error, Err and ERROR all
    /// equal Failed, 1.
    /// </summary>
    public enum InfoAction
    {
        Success,
        Failed,
        Info,
        None,
        Warning,
        Clear,
        BEGIN,
        CAPTION,
        Invoke,
        OK = Success,
        Error = Failed,
        Err = Failed,
        ERROR = Failed,
        Information = Info
    }
    public enum InstallMode
    {
        Service,
        Client,
        Both,
        Standard,
        ServerWeb
    }
    /// <summary>
    /// Trial is 0, so an uninitialised LicStatus reads as Trial; the aliases let Enum.Parse accept
    /// extra spellings, so LicenseExporied parses to Expired, 4.
    /// </summary>
    public enum LicStatus
    {
        Trial,
        TrialExpired,
        Valid,
        Invalid,
        Expired,
        CountExceeded,
        Actual,
        NotExists,
        OFF,
        Trail = Trial,
        TrailVersion = Trial,
        TrialVersion = Trial,
        TrialActive = Trial,
        TrailExpired = TrialExpired,
        Normal = Valid,
        Licensed = Valid,
        LicensedVersion = Valid,
        LicenseActive = Valid,
        Registered = Valid,
        InValidLicense = Invalid,
        LicenseExpired = Expired,
        LicenseExporied = Expired,
        LicenseCountExceeded = CountExceeded
    }
    public enum MissingConfiguration
    {
        ServiceConnection,
        DataBase,
        DomainSettings,
        Both,
        Login,
        WebClient,
        None,
        AuthenticationServiceConfiguration,
        AuthorizationServiceConfiguration,
        LicenseServiceConfiguration,
        ConfigNotLoaded,
        Instance,
        Version,
        DomainName,
        Scope,
        WebConfig,
        Service = ServiceConnection,
        ServiceConfiguration = ServiceConnection,
        /// <summary>
        /// Database, DATABASE and database differ only in case, and all equal DataBase, 1, so each
        /// spelling parses even with exact-case matching.
        /// </summary>
        Database = DataBase,
        DATABASE = DataBase,
        database = DataBase,
        DatabaseConfiguration = DataBase,
        ManageDomains = DomainSettings,
        WebService = WebClient,
        /// <summary>
        /// AllServicesConfigured shares 6 with None, so the two compare equal.
        /// </summary>
        AllServicesConfigured = None,
        Host = DomainSettings
    }
    /// <summary>
    /// The numbers 0 to 6 count by one and are not bits: ChangeAtNextLogon | NeverExpires gives 3,
    /// which is CannotChange, so one value holds only one option.
    /// </summary>
    public enum PasswordChangeOptions
    {
        None = 0,
        ChangeAtNextLogon = 1,
        NeverExpires = 2,
        CannotChange = 3,
        NotRequired = 4,
        EnableUser = 5,
        ChallengeResponse = 6,
        Default = None,
        Zero = None,
        ChangeAtLogon = ChangeAtNextLogon,
        PasswordMustBeChangedAtNextLogon = ChangeAtNextLogon,
        UserMustChangePasswordAtNextLogon = ChangeAtNextLogon
    }
    public enum ResetUnlockSettingType
    {
        EnableDisable,
        PasswordChagngeOption,
        UnlockLock,
        RandomPassword,
        None
    }
    /// <summary>
    /// Register 2, Unlock 4 and Reset 8 are powers of two, but from UpdateProfile 64 the values
    /// count by one up to All 72, and the unnumbered names continue from 73. No member is 0, so
    /// default(SSActions).ToString() gives "0".
    /// </summary>
    public enum SSActions
    {
        Register = 2,
        Unlock = 4,
        Reset = 8,
        /// <summary>
        /// Combining members with OR does not build a new action: UpdateProfile | Register is 64 |
        /// 2 = 66, the value of Other.
        /// </summary>
        UpdateProfile = 0x40,
        ChangePassword = 0x41,
        Other = 0x42,
        NotifyMailSend = 0x43,
        Login = 0x44,
        FindLogonName = 0x45,
        CheckRequestStatus = 70,
        None = 0x47,
        All = 0x48,
        Ageing,
        Approve,
        Reject,
        Cancel,
        BiometricChange,
        FirstLogin,
        HDLogin,
        HelpDeskReports,
        Helpdesk,
        HelpdeskAction,
        SelfserviceAction,
        ResetUserPassword,
        Search,
        SecurityAnswerValidation,
        SecurityQuestion,
        SecurityQuestionsChange,
        TempAdmin,
        TempAdminPM,
        Unknown,
        Verification,
        ALL = All,
        HelpdeskLogin = HDLogin,
        AccountUnlock = Unlock,
        UnlockAccount = Unlock,
        UnlockUserAccount = Unlock,
        ResetPassword = Reset,
        Enrollment = Register,
        FindLogOnName = FindLogonName,
        ProfileChange = UpdateProfile,
        AttributesUpdated = UpdateProfile,
        OtherRequest = Other,
        SelfServicelogin = Login,
        SendMail = NotifyMailSend,
        NA = None
    }

    /// <summary>
    /// Pending is 0, so a default SSStatus reads as Pending, and the Warning and Requested aliases
    /// are that same 0.
    /// </summary>
    public enum SSStatus
    {
        Pending,
        Process,
        Canceled,
        Failed,
        Success,
        Rejected,
        Progress,
        Verified,
        None,
        All,
        Open,
        Closed,
        Unverified,
        Active,
        Disabled,
        Locked,
        Invalid,
        Unknown,
        SelfServiceFuncNotAvail,
        Error = Failed,
        BeginInit = Open,
        Requested = Pending,
        InProcess = Process,
        Cancelled = Canceled,
        Completed = Success,
        Fail = Failed,
        Failure = Failed,
        NA = None,
        Warning = Pending
    }

    /// <summary>
    /// Both is 0, so a default State reads as Both; Blocked, LicenseExpired, NotRegistered and
    /// RequestPending reuse Locked 5, Unlicensed 8, UnRegistered 7 and Pending 4.
    /// </summary>
    public enum State
    {
        Both,
        Question,
        Mail,
        Invalid,
        Pending,
        Locked,
        Exceed,
        UnRegistered,
        Unlicensed,
        ConfigChanged,
        None,
        AnswersNotMatch,
        DisplayMsg,
        EmailFirst,
        QuestionsFirst,
        Selection,
        Blocked = Locked,
        LicenseExpired = Unlicensed,
        NotRegistered = UnRegistered,
        RequestPending = Pending
    }

    /// <summary>
    /// Five positional values, UserVerification 0 to Unlock 4.
    /// </summary>
    public enum Steps
    {
        UserVerification,
        QuestionVerification,
        MailVerification,
        Reset,
        Unlock
    }
    /// <summary>
    /// Always is 0 and Locked aliases it, so a default VisibleTypes reads as Always; Visible and
    /// Editable both equal Optional, 2, and cannot be told apart once stored.
    /// </summary>
    public enum VisibleTypes
    {
        Always,
        Never,
        Optional,
        None,
        Visible = Optional,
        Editable = Optional,
        Locked = Always
    }
}
