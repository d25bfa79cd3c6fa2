/*
 * Wraps a native token handle so the runtime closes it with CloseHandle when it is disposed or
 * finalized; handles of zero or minus one are never released.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace GeneralLib.ImpersonateUtil
{
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ImpersonateUserRights : IDisposable
    {
        #region 模拟登陆 kernel32.dll DLL

        public sealed class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            protected override bool ReleaseHandle()
            {
                // CloseHandle's result is returned, so false reports a failed release.
                return CloseHandle(handle);
            }
        }

        #endregion
    }
}
