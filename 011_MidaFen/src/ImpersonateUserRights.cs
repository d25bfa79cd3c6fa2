using System;
using System.DirectoryServices;
using System.Security.Principal;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace GeneralLib.ImpersonateUtil   
{
	/// <summary>
	/// Class ImpersonateUserRights. This class is used so that a user can impersonate another user for a limited amount of time.
	/// </summary>
	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public partial class ImpersonateUserRights : IDisposable
	{
		/// <summary>
		/// Zero and minus one count as invalid, so ReleaseHandle runs only for a real token.
		/// </summary>
		public sealed class SafeTokenHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
		{
			/// <summary>
			/// Passing true makes this wrapper own the token and release it on dispose or
			/// finalization.
			/// </summary>
			private SafeTokenHandle()
				: base(true)
			{
			}

			[MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			protected override bool ReleaseHandle()
			{
				return CloseHandle(handle);
			}
		}

	}
}
