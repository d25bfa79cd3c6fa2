using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ProxyBinding
{
	internal class ProxyFieldBinder
	{
		internal delegate void ProxyCallback(object o);

		internal static Module manifestModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindProxyFields(int typemdt)
		{
			Type type = manifestModule.ResolveType(33554432 + typemdt);
			FieldInfo[] fields = type.GetFields();
			for (int num = 0; num < fields.Length; num++)
			{
				FieldInfo fieldInfo = fields[num];
				MethodInfo methodInfo = (MethodInfo)manifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				fieldInfo.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(type, methodInfo));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ProxyFieldBinder()
		{
			manifestModule = typeof(ProxyFieldBinder).Assembly.ManifestModule;
		}
	}
}
