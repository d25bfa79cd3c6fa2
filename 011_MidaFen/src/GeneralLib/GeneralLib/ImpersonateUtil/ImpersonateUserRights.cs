/*
 * Wraps a token handle in a safe handle that frees it by passing it to CloseHandle when it is
 * disposed or finalized. Callers of the outer class must hold full trust.
 */
using System;
using System.Security.Principal;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;


namespace GeneralLib.ImpersonateUtil
{
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ImpersonateUserRights : IDisposable
    {
        public sealed partial class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override bool ReleaseHandle()
            {
                // The base class calls this only for handles other than zero or minus one.
                // Returning false reports a failed release.
                return CloseHandle(handle);
            }
        }
    }
}
