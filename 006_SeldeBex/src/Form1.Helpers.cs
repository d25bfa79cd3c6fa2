/*
 * Partial Form1 code with two jobs: event handlers that route the form's buttons to installing or
 * restarting the service, creating the database and saving a scope, and a set of static wrappers
 * that cast an object argument to a concrete WinForms, service or library type and then read, set
 * or call one member. The handlers report results through lblMainInfo, green for success and red
 * for failure. The wrappers hold no state of their own. Each one relies on its caller passing the
 * right type.
 */
namespace ServiceController
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.ServiceProcess;
	using System.Windows.Forms;
	using ADLibrary;
	using GeneralLib;
	using GeneralLib.Install;
	using ValriRix;
	using SelfServiceComman;
	using ISSManager;
	using StorageUtil;
	using System.IO;
	using GeneralLib.WebServerUtil;

	public partial class Form1 : FormBase
	{
		/// <summary>
		/// Handles the request by calling LoadServiceDetails and does nothing else.
		/// </summary>
		private void OnServiceDetailsRequested(object sender, EventArgs e)
		{
			LoadServiceDetails();
		}

		/// <summary>
		/// The installed field decides the action: when it is false the service is installed,
		/// otherwise it is restarted.
		/// </summary>
		private void OnInstallOrRestartService(object sender, EventArgs e)
		{
			if (!installed)
				InstallService();
			else
				RestartService();
		}

		/// <summary>
		/// CreateDataBase fills message in both outcomes. On failure the text is shown in red and
		/// the form stays open. On success the database radio button takes the theme's button
		/// colour, the message is shown in green and in a dialog, and then the application exits.
		/// </summary>
		private void OnDatabaseSetupRequested(object sender, EventArgs e)
		{
			string message = string.Empty;
			if (!ucdbConfiguration1.CreateDataBase(ref message))
			{
				lblMainInfo.ForeColor = Color.Red;
				lblMainInfo.Text = message;
				return;
			}

			rbDatabase.BackColor = FormBase.themeManager.ButtonBackColor;
			lblMainInfo.Text = message;
			lblMainInfo.ForeColor = Color.Green;
			MessageBox.Show(lblMainInfo.Text, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			Application.Exit();
		}

		/// <summary>
		/// The three checks short-circuit from left to right, so SaveScope runs only if both form
		/// checks pass. If a form check fails, message is still string.Empty, so the label is
		/// cleared and turned red. On success the label text and missedconfig are both set to the
		/// database step.
		/// </summary>
		private void OnSaveScopeRequested(object sender, EventArgs e)
		{
			lblMainInfo.ForeColor = Color.Green;
			// Wraps SetProgress so SaveScope can report progress back to the form.
			ProgressDelegate progressdelegate = new ProgressDelegate(SetProgress);
			string message = string.Empty;
			if (!IsScopeFormValid(formNewScopeManagement1) || !IsScopeFormComplete(formNewScopeManagement1) || !formNewScopeManagement1.SaveScope(progressdelegate, out message))
			{
				lblMainInfo.ForeColor = Color.Red;
				lblMainInfo.Text = message;
				return;
			}

			lblMainInfo.Text = "OLD Database";
			missedconfig = MissingConfiguration.database;
		}

		/// <summary>
		/// Builds a request address from the executing assembly's version and sends a GET with a
		/// fixed user agent. It reads one line from the response. The empty catch means any network
		/// or stream error is swallowed and never reaches the caller.
		/// </summary>
		private static void CheckForLatestVersion(object sender, object i)
		{
			try
			{
				string link = string.Format("{0}://www.quasavel.hu/AdLibDownload.xml", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

				System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(link);
				request.UserAgent = "AdSysNetClient"; 
				request.Method = "GET"; 
				
				StreamReader readS = new StreamReader(request.GetResponse().GetResponseStream());
				string line = readS.ReadLine();
				readS.Close();
			}
			catch { }
		}

		/// <summary>
		/// Every wrapper from here on casts its object argument directly. A mismatched type throws
		/// InvalidCastException, and a null target throws NullReferenceException when the member is
		/// accessed.
		/// </summary>
		internal static void SetTextBoxReadOnly(object target, bool value)
		{
			((TextBoxBase)target).ReadOnly = value;
		}
		internal static object GetButtonFlatAppearance(object target)
		{
			return ((ButtonBase)target).FlatAppearance;
		}
		internal static Color GetMainHeaderStartBackColor(object target)
		{
			return ((ASNThemeManager)target).MainHeaderStartBackColor;
		}
		internal static void SetFlatAppearanceCheckedBackColor(object target, Color value)
		{
			((FlatButtonAppearance)target).CheckedBackColor = value;
		}
		internal static void PaintFormHeaderLabel(object target, object args)
		{
			FormBase.PaintHeaderLabel(target, (PaintEventArgs)args);
		}
		internal static bool IsRadioButtonChecked(object target)
		{
			return ((RadioButton)target).Checked;
		}
		internal static void SetControlEnabled(object target, bool value)
		{
			((Control)target).Enabled = value;
		}
		internal static object GetControlText(object target)
		{
			return ((Control)target).Text;
		}
		/// <summary>
		/// Returns true for both null and "", so callers do not have to tell the two apart.
		/// </summary>
		internal static bool IsStringNullOrEmpty(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}
		/// <summary>
		/// int.Parse uses the current culture. It throws ArgumentNullException for null,
		/// FormatException for non-numeric text such as "80a", and OverflowException for values
		/// outside the Int32 range.
		/// </summary>
		internal static int ParseInt(object text)
		{
			return int.Parse((string)text);
		}
		/// <summary>
		/// Passes the candidate port straight to IISUtil.GetUnusedSitePort and returns whatever
		/// that method returns.
		/// </summary>
		internal static int GetUnusedPort(int port)
		{
			return IISUtil.GetUnusedSitePort(port);
		}
		/// <summary>
		/// Same green that the handlers above use for success messages.
		/// </summary>
		internal static Color GetSuccessColor()
		{
			return Color.Green;
		}
		internal static void SetControlForeColor(object target, Color value)
		{
			((Control)target).ForeColor = value;
		}
		/// <summary>
		/// string.Format throws FormatException if the format refers to a missing argument, for
		/// example "{1}" when only one argument is given.
		/// </summary>
		internal static object FormatString(object format, object arg)
		{
			return string.Format((string)format, arg);
		}
		internal static void SetControlText(object target, object text)
		{
			((Control)target).Text = (string)text;
		}
		/// <summary>
		/// Same red that the handlers above use for error messages.
		/// </summary>
		internal static Color GetErrorColor()
		{
			return Color.Red;
		}
		internal static object FormatStringWithTwoArgs(object format, object arg0, object arg1)
		{
			return string.Format((string)format, arg0, arg1);
		}
		/// <summary>
		/// ServiceController.Start sends the start request and returns without waiting for the
		/// service to reach Running.
		/// </summary>
		internal static void StartServiceController(object target)
		{
			((ServiceController)target).Start();
		}
		internal static void SleepMilliseconds(int milliseconds)
		{
			System.Threading.Thread.Sleep(milliseconds);
		}
		/// <summary>
		/// ServiceController caches Status until Refresh is called, so repeated reads on the same
		/// instance can return an old value.
		/// </summary>
		internal static ServiceControllerStatus GetServiceControllerStatus(object target)
		{
			return ((ServiceController)target).Status;
		}
		/// <summary>
		/// Unlike GetServiceControllerStatus, this looks the service up by name through
		/// WinServiceInstallUtil and returns its ServiceState.
		/// </summary>
		internal static ServiceState GetInstalledServiceState(object serviceName)
		{
			return WinServiceInstallUtil.GetServiceStatus((string)serviceName);
		}
		/// <summary>
		/// RunWorkerAsync throws InvalidOperationException if the worker is already busy.
		/// </summary>
		internal static void StartBackgroundWorker(object target)
		{
			((BackgroundWorker)target).RunWorkerAsync();
		}
		/// <summary>
		/// Control.Invoke runs the delegate synchronously on the control's UI thread and returns
		/// the delegate's result, or null for a void delegate.
		/// </summary>
		internal static object InvokeOnControl(object target, object method)
		{
			return ((Control)target).Invoke((Delegate)method);
		}
		internal static void CloseForm(object target)
		{
			((Form)target).Close();
		}
		internal static void SetTabSelectedIndex(object target, int index)
		{
			((TabControl)target).SelectedIndex = index;
		}
		internal static void SetRadioButtonChecked(object target, bool value)
		{
			((RadioButton)target).Checked = value;
		}
		internal static object GetExecutableDirectory()
		{
			return SSCommanVariables.GetExeDirectory;
		}
		internal static object CombinePaths(object path1, object path2)
		{
			return System.IO.Path.Combine((string)path1, (string)path2);
		}
		/// <summary>
		/// Loads settings from a path. SaveServiceSettings writes them back through
		/// ServiceSetting.Save, given a path.
		/// </summary>
		internal static object LoadServiceSettings(object path)
		{
			return ServiceSetting.Load((string)path);
		}
		internal static object GetServiceName(object target)
		{
			return ((ServiceController)target).ServiceName;
		}
		internal static object GetServiceDisplayName(object target)
		{
			return ((ServiceController)target).DisplayName;
		}
		internal static void SetControlVisible(object target, bool value)
		{
			((Control)target).Visible = value;
		}
		internal static object GetRowStyles(object target)
		{
			return ((TableLayoutPanel)target).RowStyles;
		}
		/// <summary>
		/// An index outside the collection throws ArgumentOutOfRangeException. The same applies to
		/// GetTabPageAt.
		/// </summary>
		internal static object GetRowStyleAt(object target, int index)
		{
			return ((TableLayoutRowStyleCollection)target)[index];
		}
		internal static void SetRowStyleHeight(object target, float value)
		{
			((RowStyle)target).Height = value;
		}
		internal static object GetTabPages(object target)
		{
			return ((TabControl)target).TabPages;
		}
		internal static object GetTabPageAt(object target, int index)
		{
			return ((TabControl.TabPageCollection)target)[index];
		}
		internal static object GetControls(object target)
		{
			return ((Control)target).Controls;
		}
		/// <summary>
		/// ControlCollection.Clear removes the child controls but does not dispose them.
		/// </summary>
		internal static void ClearControls(object target)
		{
			((Control.ControlCollection)target).Clear();
		}
		internal static void SetControlDock(object target, DockStyle value)
		{
			((Control)target).Dock = value;
		}
		internal static void AddControl(object target, object control)
		{
			((Control.ControlCollection)target).Add((Control)control);
		}
		internal static void ShowControl(object target)
		{
			((Control)target).Show();
		}
		internal static void ApplyControlStyles(object target, object control)
		{
			((FormBase)target).SetControlStyles((Control)control);
		}
		internal static void SetControlHeight(object target, int value)
		{
			((Control)target).Height = value;
		}
		internal static void SetTableLayoutSizeType(object target, SizeType value)
		{
			((TableLayoutStyle)target).SizeType = value;
		}
		internal static void ShowOnStartup(object target)
		{
			((UCDBConfiguration)target).ShowOnApplicationStart();
		}
		internal static void SetHideFooter(object target, bool value)
		{
			((FormNewScopeManagement)target).HideFooter = value;
		}
		internal static void SaveServiceSettings(object target, object path)
		{
			((ServiceSetting)target).Save((string)path);
		}
		/// <summary>
		/// The five strings are passed to InstallAndStart in the same order they arrive.
		/// </summary>
		internal static void InstallAndStartService(object arg0, object arg1, object arg2, object arg3, object arg4)
		{
			WinServiceInstallUtil.InstallAndStart((string)arg0, (string)arg1, (string)arg2, (string)arg3, (string)arg4);
		}
		internal static DateTime GetCurrentDateTime()
		{
			return DateTime.Now;
		}
		internal static object GetInvariantCulture()
		{
			return System.Globalization.CultureInfo.InvariantCulture;
		}
		/// <summary>
		/// Returns the assembly that contains this code, not the assembly of the caller.
		/// </summary>
		internal static object GetCurrentAssembly()
		{
			return System.Reflection.Assembly.GetExecutingAssembly();
		}
		internal static object GetAssemblyName(object target)
		{
			return ((System.Reflection.Assembly)target).GetName();
		}
		internal static object GetAssemblyVersion(object target)
		{
			return ((System.Reflection.AssemblyName)target).Version;
		}
		internal static object GetExceptionMessage(object target)
		{
			return ((Exception)target).Message;
		}
		internal static Color GetButtonBackColor(object target)
		{
			return ((ASNThemeManager)target).ButtonBackColor;
		}
		internal static void SetControlBackColor(object target, Color value)
		{
			((Control)target).BackColor = value;
		}
		internal static void SetFormDialogResult(object target, DialogResult value)
		{
			((Form)target).DialogResult = value;
		}
		internal static void StopServiceController(object target)
		{
			((ServiceController)target).Stop();
		}
		internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show((string)text, (string)caption, buttons, icon);
		}
		internal static char GetKeyChar(object target)
		{
			return ((KeyPressEventArgs)target).KeyChar;
		}
		/// <summary>
		/// Assigning KeyChar changes the character that the control receives for this key press.
		/// </summary>
		internal static void SetKeyChar(object target, char value)
		{
			((KeyPressEventArgs)target).KeyChar = value;
		}
		internal static CloseReason GetCloseReason(object target)
		{
			return ((FormClosingEventArgs)target).CloseReason;
		}
		/// <summary>
		/// Setting Cancel to true on FormClosingEventArgs, which derives from CancelEventArgs,
		/// stops the form from closing.
		/// </summary>
		internal static void SetCancel(object target, bool value)
		{
			((CancelEventArgs)target).Cancel = value;
		}
		/// <summary>
		/// FormBase.ShowChildDialog receives the parent form and the child form, in that order.
		/// </summary>
		internal static DialogResult ShowChildFormDialog(object parent, object child)
		{
			return FormBase.ShowChildDialog((Form)parent, (Form)child);
		}
		internal static void ExitApplication()
		{
			Application.Exit();
		}
		/// <summary>
		/// Callers must call MoveEnumeratorNext before GetEnumeratorCurrent. Reading Current before
		/// the first MoveNext, or after MoveNext has returned false, throws
		/// InvalidOperationException.
		/// </summary>
		internal static object GetTabPageEnumerator(object target)
		{
			return ((TabControl.TabPageCollection)target).GetEnumerator();
		}
		internal static object GetEnumeratorCurrent(object target)
		{
			return ((System.Collections.IEnumerator)target).Current;
		}
		internal static bool MoveEnumeratorNext(object target)
		{
			return ((System.Collections.IEnumerator)target).MoveNext();
		}
		internal static void DisposeObject(object target)
		{
			((IDisposable)target).Dispose();
		}
		internal static void AddTabPage(object target, object page)
		{
			((TabControl.TabPageCollection)target).Add((TabPage)page);
		}
		internal static object GetTableLayoutControls(object target)
		{
			return ((TableLayoutPanel)target).Controls;
		}
		/// <summary>
		/// The column comes before the row, matching TableLayoutControlCollection.Add.
		/// </summary>
		internal static void AddTableLayoutControl(object target, object control, int column, int row)
		{
			((TableLayoutControlCollection)target).Add((Control)control, column, row);
		}
		/// <summary>
		/// Returns the HasSqlInstance value of the UCDBConfiguration control that is passed in.
		/// </summary>
		internal static bool HasSqlInstanceConfigured(object target)
		{
			return ((UCDBConfiguration)target).HasSqlInstance;
		}
	}
}
