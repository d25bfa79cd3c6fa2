/*
 * Wraps a token handle in a SafeHandle that passes it to CloseHandle on dispose or finalization.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Security;

namespace GeneralLib.ImpersonateUtil
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ImpersonateUserRights : IDisposable
    {
        public sealed class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// Passing true marks the handle as owned, so ReleaseHandle runs; values of zero or
            /// minus one count as invalid and skip it.
            /// </summary>
            private SafeTokenHandle()
                : base(true)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override bool ReleaseHandle()
            {
                return CloseHandle(handle);
            }
        }
    }
}
