/*
 * Wraps a Windows token handle in a SafeHandle so that releasing it calls kernel32 CloseHandle.
 * The outer class also exposes CloseHandle publicly for handles held as raw IntPtr values.
 */
using System;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Runtime.CompilerServices;

namespace GeneralLib.ImpersonateUtil
{
    [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    public partial class ImpersonateUserRights : IDisposable
    {
        // Use interop to call the CloseHandle function.
        // The sSecurity check is suppressed,
        // as the code is only deployed with full-trust.
        [SuppressUnmanagedCodeSecurity]
        [DllImport("kernel32.dll", SetLastError = true)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr handle);

        // Declare the SafeHandle class.
        public sealed partial class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            /// <summary>
            /// Passing true marks the handle as owned, so ReleaseHandle runs on Dispose or
            /// finalization; the private constructor leaves creation to this class or to P/Invoke
            /// marshalling of a SafeTokenHandle result.
            /// </summary>
            private SafeTokenHandle()
                : base(true)
            {
            }

            [DllImport("kernel32.dll")]
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool CloseHandle(IntPtr handle);

            /// <summary>
            /// The base class treats 0 and -1 as invalid, so this runs only for a real handle.
            /// </summary>
            [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
            protected override bool ReleaseHandle()
            {
                // Returning false reports to the runtime that the release failed.
                return CloseHandle(handle);
            }
        }
    }

}
