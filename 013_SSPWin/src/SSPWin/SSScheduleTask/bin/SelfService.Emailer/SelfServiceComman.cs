namespace SelfServiceComman
{
    using System;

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
        None
    }
    public enum AuthorizationType
    {
        User,
        HelpDesk,
        Admin,
        Common
    }
    public enum AutoContentApllication
    {
        AdminConsole,
        HDClient
    }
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
        None
    }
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
        None
    }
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
        HBProfileReplyNotify
    }
    public enum Features
    {
        SelfService,
        Helpdesk,
        Admin
    }
    public enum HDReqData
    {
        Request,
        Report,
        Notify
    }
    public enum HDVerifyType
    {
        Email,
        QA,
        Both
    }
    public enum InfoAction
    {
        Success,
        Failed,
        Info,
        None
    }
    public enum InstallMode
    {
        Service,
        Client,
        Both
    }
    public enum LicStatus
    {
        Trial,
        TrialExpired,
        Valid,
        Invalid,
        Expired,
        CountExceeded
    }
    public enum MissingConfiguration
    {
        ServiceConnection,
        DataBase,
        DomainSettings,
        Both,
        Login,
        WebClient,
        None
    }
    public enum PasswordChangeOptions
    {
        None = 0,
        ChangeAtNextLogon = 1,
        NeverExpires = 2,
        CannotChange = 3,
        NotRequired = 4,
        EnableUser = 5
    }
    public enum ResetUnlockSettingType
    {
        EnableDisable,
        PasswordChagngeOption,
        UnlockLock,
        RandomPassword,
        None
    }
    public enum SSActions
    {
        Register = 2,
        Unlock = 4,
        Reset = 8,
        UpdateProfile = 0x40,
        ChangePassword = 0x41,
        Other = 0x42,
        NotifyMailSend = 0x43,
        Login = 0x44,
        FindLogonName = 0x45,
        CheckRequestStatus = 70,
        None = 0x47
    }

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
        None
    }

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
        None
    }

    public enum Steps
    {
        UserVerification,
        QuestionVerification,
        MailVerification,
        Reset,
        Unlock
    }
    public enum VisibleTypes
    {
        Always,
        Never,
        Optional,
        None
    }
}
