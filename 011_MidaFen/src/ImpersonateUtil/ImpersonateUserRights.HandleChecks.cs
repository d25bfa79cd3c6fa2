using System;
using System.Security.Permissions;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace GeneralLib.ImpersonateUtil
{
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ImpersonateUserRights : IDisposable
    {
        public sealed partial class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
#if OTHER_VERSION
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected override bool ReleaseHandle()
            {
                return CloseHandle(handle);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FreeCheck()
            {
                CheckHandle.RunCheck();
            }
#endif

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsOkToClose()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsHandleOpen()
            {
                return false;
            }
        }
    }
}
