using System;
using System.IO;
using System.Windows.Forms;
using ValriRix;
using SelfServiceComman;


namespace Setup
{
	public partial class FormInstasller : FormBase
	{
		internal static bool EndsWithText(string text, string suffix)
		{
			return text.EndsWith(suffix);
		}

		internal static void DeleteDirectory(string directory)
		{
			Directory.Delete(directory);
		}

		internal static void DeleteDatabase()
		{
			StorageUtil.DbUtil.DeleteDataBase();
		}

		internal static object LoadClientSetting(string path)
		{
			return ClientSetting.Load(path);
		}

		internal static Form GetParentForm(ContainerControl control)
		{
			return control.ParentForm;
		}

		internal static bool Is64BitOs()
		{
			return Environment.Is64BitOperatingSystem;
		}

#if OTHER_VERSION
		private sealed class ResponseViewer
		{
			public string strResponse;

			public void OpenResponseWindow(object sender, EventArgs e)
			{
				Uri uriToOpen = new Uri(strResponse);

				FormWeb frmWeb = new FormWeb(uriToOpen);

				frmWeb.Text = StringTable.StringTable.GetString(48314);

				frmWeb.ShowDialog();
			}
		}
#endif
	}
}
