namespace GeneralLib.ImpersonateUtil
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// User impersonation for remote credentials
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ImpersonateUserRights : IDisposable
    {
        #region Constants
        /// <summary>
        /// The const new credentials for login
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        #endregion Constants

        #region Variables
        /// <summary>
        /// The windows impersonation context
        /// </summary>
        private readonly WindowsImpersonationContext _context;
        private SafeTokenHandle _handle;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out SafeTokenHandle phToken);
        #endregion Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImpersonateUserRights"/> class with admin domain credentials.
        /// </summary>
        /// <param name="domain">The domain name</param>
        /// <param name="username">The username</param>
        /// <param name="password">The password</param>
        /// <exception cref="System.ApplicationException">Unable to impersonate domain right</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImpersonateUserRights(string domain, string username, string password)
        {
            bool loginResult = false;
            int errorCode;

            // Log on with the credentials
            loginResult = LogonUser(username, domain, password,
                          LOGON32_LOGON_NEW_CREDENTIALS, 0,
                          out this._handle);

            if (loginResult == false)
            {
                errorCode = Marshal.GetLastWin32Error();
                throw new ApplicationException(string.Format("Unable to impersonate domain right {0}", errorCode));
            }

            // Impersonate the domain administrator rights
            this._context = System.Security.Principal.WindowsIdentity.Impersonate(this._handle.DangerousGetHandle());
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Dispose the user impersonation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this._context.Dispose();
            this._handle.Dispose();
        }
        #endregion Methods
    }
}
