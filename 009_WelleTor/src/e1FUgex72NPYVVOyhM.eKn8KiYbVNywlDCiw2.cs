using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Resources;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Rdl;
namespace MetadataSupport
{
	internal partial class MetadataTokenResolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			return MetadataTokenResolver.moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetFieldHandle(int token)
		{
			return MetadataTokenResolver.moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataTokenResolver()
		{
			InitializeInstance(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static MetadataTokenResolver()
		{
			MetadataTokenResolver.moduleHandle = MetadataTokenResolver.GetModuleHandle(((Module[])MetadataTokenResolver.GetModules(MetadataTokenResolver.GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle e)
		{
			return Type.GetTypeFromHandle(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object e)
		{
			return ((Assembly)e).GetModules();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object e)
		{
			return ((Module)e).ModuleHandle;
		}

		internal static ModuleHandle moduleHandle;
	}
}
