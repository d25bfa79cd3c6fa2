using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Resources;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Rdl;
namespace StartupSupport
{
	internal partial class StartupGuard
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartupGuard()
		{
			InitializeInstance(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static StartupGuard()
		{
		}

		private static bool initialized = false;
	}
}
