using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace AssemblyLoading
{
	internal partial class EmbeddedAssemblyResolver
	{
		private Hashtable loadedAssemblies;

		private static bool installed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmbeddedAssemblyResolver()
		{
            InitializeInstance(this);
            AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += OnAssemblyResolve;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Install()
		{
			if (!installed)
			{
				installed = true;
                new EmbeddedAssemblyResolver();
			}

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private System.Reflection.Assembly OnAssemblyResolve(object e, ResolveEventArgs o)
		{
            if (loadedAssemblies==null)
            {
                loadedAssemblies = new Hashtable();
            }
            if (loadedAssemblies[GetShortName(o.Name.Trim())] == null)
			{
				try
				{
                    RSACryptoServiceProvider.UseMachineKeyStore = true;
					MD5 mD = new MD5CryptoServiceProvider();
                    byte[] bytes = Encoding.Unicode.GetBytes(GetShortName(o.Name.Trim()));
                    string text = "WelleTor.Resources.GetAssemblyFile.androidreports." + Convert.ToBase64String(mD.ComputeHash(bytes));
					Stream stream = typeof(EmbeddedAssemblyResolver).Assembly.GetManifestResourceStream(text);
					if (stream != null)
					{
						try
						{
							BinaryReader binaryReader = new BinaryReader(stream);
							binaryReader.BaseStream.Position = 0L;
							byte[] array = new byte[stream.Length];
							binaryReader.Read(array, 0, array.Length);
							binaryReader.Close();
                            Assembly assembly = Assembly.Load(array);
                            loadedAssemblies.Add(GetShortName(assembly.FullName), assembly);
						}
						catch
						{
						}
					}

                }
                catch (Exception)
                {
                }


            }
			string text2 = "";
			string text3 = "";
			Assembly result = null;
			try
			{
                text2 = o.Name.Trim();
                text3 = GetShortName(text2);
                if (loadedAssemblies[text3] != null)
                {
                    result = (Assembly)loadedAssemblies[text3];

                }
            }
			catch
			{

			}

			return result;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetShortName(string e)
		{
			string text = e.Trim();
			int num = text.IndexOf(',');
			if (num >= 0)
			{
				text = text.Substring(0, num);
			}

			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static EmbeddedAssemblyResolver()
		{
		}

	}
}
