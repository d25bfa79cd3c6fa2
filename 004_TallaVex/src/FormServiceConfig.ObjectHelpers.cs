/*
 * Static one-line forwarders take loosely typed object arguments, cast each to its concrete
 * framework or application type, and return the result of a single call or property read, so other
 * parts of FormServiceConfig can work only through object references. No method checks types
 * first: a wrong runtime type throws InvalidCastException, while a null passes the reference cast
 * and may fail inside the forwarded call instead. The static helpers keep no state, but some only
 * work in sequence, such as the WMI group (Get, GetEnumerator, MoveNext, Current, InvokeMethod,
 * ToInt32) and the XML group (ToXName, Element, Value). Three nested classes each hold one scope
 * value and expose a predicate that tests a ScopeManagement item's Scope against it.
 */
namespace Setup
{
    using ValriRix;
    using GeneralLib;
    using GeneralLib.Install;
    using GeneralLib.WebServerUtil;
    using ISSManager;
    using Microsoft.Web.Administration;
    using SelfServiceComman;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public partial class FormServiceConfig : FormBase
    {
        internal static object GetDBManagementFromXml(object xml)
        {
            return DBManagement.GetInstanceFromXmlString((string)xml);
        }

        /// <summary>
        /// Returns true for both null and "", so callers need no separate null check before the
        /// cast.
        /// </summary>
        internal static bool IsNullOrEmptyString(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        /// <summary>
        /// Only placeholders {0} and {1} can be filled; a format such as "{0}-{1}" with "a" and "b"
        /// gives "a-b", while "{2}" throws FormatException.
        /// </summary>
        internal static object FormatString(object format, object arg0, object arg1)
        {
            return string.Format((string)format, arg0, arg1);
        }

        /// <summary>
        /// Hands the name to Process.Start and returns the Process object it gives back, which can
        /// be null if no new process was started.
        /// </summary>
        internal static object StartProcess(object fileName)
        {
            return Process.Start((string)fileName);
        }

        internal static char GetKeyPressChar(object args)
        {
            return ((KeyPressEventArgs)args).KeyChar;
        }

        /// <summary>
        /// Assigning to KeyChar inside a KeyPress handler replaces the character the control goes
        /// on to process.
        /// </summary>
        internal static void SetKeyPressChar(object args, char keyChar)
        {
            ((KeyPressEventArgs)args).KeyChar = keyChar;
        }

        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// Accepts only plain integer text within Int32 range: "42" gives 42, while "4x" throws
        /// FormatException and "3000000000" throws OverflowException.
        /// </summary>
        internal static int ParseInt(object value)
        {
            return int.Parse((string)value);
        }

        internal static void SaveServiceSetting(object setting, object path)
        {
            ((ServiceSetting)setting).Save((string)path);
        }

        /// <summary>
        /// With overwrite false an existing destination throws IOException; with true the
        /// destination is replaced.
        /// </summary>
        internal static void CopyFileOverwrite(object source, object destination, bool overwrite)
        {
            File.Copy((string)source, (string)destination, overwrite);
        }

        /// <summary>
        /// Blocks the calling thread; on the UI thread the form stops repainting and answering
        /// input until the sleep ends.
        /// </summary>
        internal static void SleepThread(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }

        internal static void InstallAndStartService(object path, object serviceName, object displayName, object userName, object password)
        {
            WinServiceInstallUtil.InstallAndStart((string)path, (string)serviceName, (string)displayName, (string)userName, (string)password);
        }

        /// <summary>
        /// Strips the directory and the last extension: "C:\svc\Host.exe" gives "Host", the form
        /// GetProcessesByName expects.
        /// </summary>
        internal static object GetFileNameWithoutExtension(object path)
        {
            return Path.GetFileNameWithoutExtension((string)path);
        }

        /// <summary>
        /// Returns a Process array, empty when no process has that name.
        /// </summary>
        internal static object GetProcessesByName(object processName)
        {
            return Process.GetProcessesByName((string)processName);
        }

        internal static int GetProcessId(object process)
        {
            return ((Process)process).Id;
        }

        internal static object GetUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// Uses instance Equals, so a null first argument throws NullReferenceException, unlike
        /// StringEqualsWithComparison.
        /// </summary>
        internal static bool EqualsWithComparison(object first, object second, StringComparison comparison)
        {
            return ((string)first).Equals((string)second, comparison);
        }

        internal static void KillProcess(object process)
        {
            ((Process)process).Kill();
        }

        internal static bool SaveInstallerMode(object mode)
        {
            return ((InstallerMode)mode).Save();
        }

        /// <summary>
        /// Local time, not UTC.
        /// </summary>
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        internal static object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Returns the assembly that contains this code, not the one that called it.
        /// </summary>
        internal static object GetExecutingAssembly()
        {
            return System.Reflection.Assembly.GetExecutingAssembly();
        }

        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        internal static Color GetButtonBackColor(object themeManager)
        {
            return ((ASNThemeManager)themeManager).ButtonBackColor;
        }

        /// <summary>
        /// For a form shown with ShowDialog, setting a result other than None closes it and makes
        /// ShowDialog return that value.
        /// </summary>
        internal static void SetDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        /// <summary>
        /// Stop and Start only send the request to the service control manager and return without
        /// waiting for the new status.
        /// </summary>
        internal static void StopService(object controller)
        {
            ((System.ServiceProcess.ServiceController)controller).Stop();
        }

        internal static void StartServiceController(object controller)
        {
            ((System.ServiceProcess.ServiceController)controller).Start();
        }

        internal static object ConvertDomainSettingsToString(object settings)
        {
            return ((DomainSettings)settings).ConvertInstanceToString();
        }

        /// <summary>
        /// Malformed text throws XmlException; the text must have exactly one root element.
        /// </summary>
        internal static object ParseXElement(object text)
        {
            return XElement.Parse((string)text);
        }

        /// <summary>
        /// Writes the element to the named file, replacing any existing file.
        /// </summary>
        internal static void SaveXElement(object element, object fileName)
        {
            ((XElement)element).Save((string)fileName);
        }

        internal static bool ValidateScopeUi(object form)
        {
            return ((ServiceController.FormNewScopeManagement)form).UIValidation();
        }

        internal static bool IsConnected(object form)
        {
            return ((ServiceController.FormNewScopeManagement)form).CheckIsConnect();
        }

        internal static object GetScopeFromUi(object form)
        {
            return ((ServiceController.FormNewScopeManagement)form).GetFromUI();
        }

        /// <summary>
        /// Counts the pages currently in the collection, including hidden ones, because the
        /// collection holds them all.
        /// </summary>
        internal static int GetTabPageCount(object tabPages)
        {
            return ((TabControl.TabPageCollection)tabPages).Count;
        }

        internal static void ClearStringList(object list)
        {
            ((List<string>)list).Clear();
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// Creates every missing parent folder, does nothing when the folder already exists, and
        /// returns its DirectoryInfo.
        /// </summary>
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// SearchOption.AllDirectories adds matches from every subfolder; TopDirectoryOnly looks
        /// only in the given folder.
        /// </summary>
        internal static object GetFiles(object path, object searchPattern, SearchOption option)
        {
            return Directory.GetFiles((string)path, (string)searchPattern, option);
        }

        internal static object GetFileName(object path)
        {
            return Path.GetFileName((string)path);
        }

        /// <summary>
        /// Replaces every match, not only the first; a null or empty oldValue throws.
        /// </summary>
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Unlike CopyFileOverwrite with true, this two-argument overload throws IOException when
        /// the destination already exists.
        /// </summary>
        internal static void CopyFile(object source, object destination)
        {
            File.Copy((string)source, (string)destination);
        }

        /// <summary>
        /// Joins four segments with separators, "C:\a", "b", "c", "d.txt" giving "C:\a\b\c\d.txt";
        /// a rooted later segment drops all segments before it.
        /// </summary>
        internal static object CombinePath(object path1, object path2, object path3, object path4)
        {
            return Path.Combine((string)path1, (string)path2, (string)path3, (string)path4);
        }

        internal static object GetAccountManagementFromXml(object xml)
        {
            return AccountManagement.GetInstanceFromXML((string)xml);
        }

        internal static object GetAccountXElement(object account)
        {
            return ((AccountManagement)account).GetXElement();
        }

        internal static object GetDataTableColumns(object table)
        {
            return ((DataTable)table).Columns;
        }

        /// <summary>
        /// Columns are added in array order; a column name already in the table throws
        /// DuplicateNameException.
        /// </summary>
        internal static void AddDataColumns(object columns, object newColumns)
        {
            ((DataColumnCollection)columns).AddRange((DataColumn[])newColumns);
        }

        internal static object GetDataTableRows(object table)
        {
            return ((DataTable)table).Rows;
        }

        /// <summary>
        /// Values fill columns by position, so the array order must match the column order; more
        /// values than columns throws ArgumentException.
        /// </summary>
        internal static object AddDataRow(object rows, object values)
        {
            return ((DataRowCollection)rows).Add((object[])values);
        }

        internal static void SetShowHelp(object form, bool showHelp)
        {
            ((ServiceController.FormNewScopeManagement)form).ShowHelp = showHelp;
        }

        /// <summary>
        /// Counterpart of GetScopeFromUi; the scope argument must be a ScopeManagement instance or
        /// the cast throws.
        /// </summary>
        internal static void SetScopeToUi(object form, object scope)
        {
            ((ServiceController.FormNewScopeManagement)form).SetToUI((ScopeManagement)scope);
        }

        internal static Size GetControlSize(object control)
        {
            return ((Control)control).Size;
        }

        internal static void SetFormSize(object form, Size size)
        {
            ((Form)form).Size = size;
        }

        internal static void SetControlHeight(object control, int height)
        {
            ((Control)control).Height = height;
        }

        internal static void SetFormBorderStyle(object form, FormBorderStyle style)
        {
            ((Form)form).FormBorderStyle = style;
        }

        internal static void SetHeaderText(object form, object text)
        {
            ((ServiceController.FormNewScopeManagement)form).HeaderText = (string)text;
        }

        internal static void SetShowInTaskbar(object form, bool show)
        {
            ((Form)form).ShowInTaskbar = show;
        }

        internal static Color GetBlueColor()
        {
            return Color.Blue;
        }

        /// <summary>
        /// Runs the delegate on the thread that owns the control and blocks the caller until it
        /// returns, passing back the delegate's return value.
        /// </summary>
        internal static object InvokeDelegate(object control, object method)
        {
            return ((Control)control).Invoke((Delegate)method);
        }

        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        internal static object GetExeDirectory()
        {
            return SSCommanVariables.GetExeDirectory;
        }

        /// <summary>
        /// A missing file is not an error; a missing directory in the path throws
        /// DirectoryNotFoundException.
        /// </summary>
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        /// <summary>
        /// Closes all forms and ends the message loops; FormClosing then reports
        /// CloseReason.ApplicationExitCall, which GetCloseReason can read.
        /// </summary>
        internal static void ExitApplication()
        {
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// The static string.Equals accepts nulls: two nulls are equal, and one null is unequal to
        /// any string.
        /// </summary>
        internal static bool StringEqualsWithComparison(object first, object second, StringComparison comparison)
        {
            return string.Equals((string)first, (string)second, comparison);
        }

        internal static void StartWinService(object serviceName)
        {
            WinServiceInstallUtil.StartService((string)serviceName);
        }

        internal static object GetXmlStringFromDBManagement(object dbManagement)
        {
            return ((DBManagement)dbManagement).GetXmlStringFromInstance();
        }

        internal static bool IsServiceRunning(object client)
        {
            return ((ServiceClient)client).IsServiceRunning;
        }

        /// <summary>
        /// Goes through the ICommonClient interface, so any client implementing it works, unlike
        /// IsServiceRunning, which needs a ServiceClient.
        /// </summary>
        internal static void RefreshDBManagement2(object client)
        {
            ((ICommonClient)client).RefreshDBManagement();
        }

        internal static object ToXName(object name)
        {
            return (XName)(string)name;
        }

        /// <summary>
        /// Returns the first direct child with that name, or null when there is none; deeper
        /// descendants are not searched.
        /// </summary>
        internal static object GetChildElement(object container, object name)
        {
            return ((XContainer)container).Element((XName)name);
        }

        /// <summary>
        /// Returns the concatenated text of the element and all its descendants, not only its
        /// direct text.
        /// </summary>
        internal static object GetElementValue(object element)
        {
            return ((XElement)element).Value;
        }

        internal static object GetIisSiteDetail(object siteName)
        {
            return IISUtil.GetSiteDetail((string)siteName);
        }

        internal static object GetSiteBindings(object site)
        {
            return ((Site)site).Bindings;
        }

        internal static object GetAttributeValue2(object element, object attributeName)
        {
            return ((ConfigurationElement)element).GetAttributeValue((string)attributeName);
        }

        /// <summary>
        /// Empty entries are kept: "a,,b" split on ',' gives "a", "", "b".
        /// </summary>
        internal static object SplitString(object text, object separators)
        {
            return ((string)text).Split((char[])separators);
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison that throws NullReferenceException when first is
        /// null.
        /// </summary>
        internal static bool EqualsString(object first, object second)
        {
            return ((string)first).Equals((string)second);
        }

        /// <summary>
        /// Nulls are treated as empty strings, so the result is never null.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static CloseReason GetCloseReason(object args)
        {
            return ((FormClosingEventArgs)args).CloseReason;
        }

        /// <summary>
        /// Calls ToString on each argument and treats nulls as empty, so non-string values such as
        /// numbers can be joined.
        /// </summary>
        internal static object ConcatThreeObjects(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }

        /// <summary>
        /// Runs the searcher's query and returns the resulting ManagementObjectCollection.
        /// </summary>
        internal static object GetManagementObjects(object searcher)
        {
            return ((ManagementObjectSearcher)searcher).Get();
        }

        internal static object GetEnumerator2(object collection)
        {
            return ((ManagementObjectCollection)collection).GetEnumerator();
        }

        /// <summary>
        /// Valid only after MoveNext2 has returned true for this enumerator.
        /// </summary>
        internal static object GetCurrentManagementObject(object enumerator)
        {
            return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current;
        }

        /// <summary>
        /// Returns the WMI method's return value, usually numeric; ToInt32 turns it into an int.
        /// </summary>
        internal static object InvokeWmiMethod(object managementObject, object methodName, object args)
        {
            return ((ManagementObject)managementObject).InvokeMethod((string)methodName, (object[])args);
        }

        /// <summary>
        /// A null value gives 0 rather than an exception; a value that does not convert throws.
        /// </summary>
        internal static int ToInt32(object value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Must be called once before the first Current read; it returns false when the collection
        /// is exhausted.
        /// </summary>
        internal static bool MoveNext2(object enumerator)
        {
            return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
        }

        internal static object GetProductInfo(object productName)
        {
            return ProgramInfo.GetProductInfo((string)productName);
        }

        internal static object GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Opens a UTF-8 StreamReader the caller must dispose; a missing file throws
        /// FileNotFoundException.
        /// </summary>
        internal static object OpenTextFile(object path)
        {
            return File.OpenText((string)path);
        }

        /// <summary>
        /// Returns null at end of stream, which is how a read loop knows to stop.
        /// </summary>
        internal static object ReadLine2(object reader)
        {
            return ((TextReader)reader).ReadLine();
        }

        /// <summary>
        /// Operator comparison is ordinal and null-safe, so a null and a non-null string are simply
        /// unequal.
        /// </summary>
        internal static bool NotEqualsString(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static bool EqualsStringOperator(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// UTF-16 little-endian; WriteAllLines with it writes a byte order mark at the start of the
        /// file.
        /// </summary>
        internal static object GetUnicodeEncoding()
        {
            return Encoding.Unicode;
        }

        /// <summary>
        /// Creates or overwrites the whole file, ending each line with the platform newline.
        /// </summary>
        internal static void WriteAllLines(object path, object lines, object encoding)
        {
            File.WriteAllLines((string)path, (string[])lines, (Encoding)encoding);
        }

        internal static object GetDropDown(object item)
        {
            return ((ToolStripDropDownItem)item).DropDown;
        }

        internal static void HideControl(object control)
        {
            ((Control)control).Hide();
        }

        internal static object GetClickedItem(object args)
        {
            return ((ToolStripItemClickedEventArgs)args).ClickedItem;
        }

        internal static object GetTag(object item)
        {
            return ((ToolStripItem)item).Tag;
        }

        internal static void SaveWebServiceSettings(object settings, object path)
        {
            ((WebServiceSettings)settings).Save((string)path);
        }

        /// <summary>
        /// Passing an empty message removes the error icon from the control.
        /// </summary>
        internal static void SetError2(object errorProvider, object control, object message)
        {
            ((ErrorProvider)errorProvider).SetError((Control)control, (string)message);
        }

        /// <summary>
        /// Holds one ScopeManagement whose Scope the predicate compares against, so it can be
        /// passed as a single-argument match method.
        /// </summary>
        private sealed class SaveScopeContext
        {
            public ScopeManagement scopeMgmt;

            /// <summary>
            /// Compares case-insensitively with invariant culture: "Sales" matches "SALES"; a null
            /// item Scope throws NullReferenceException.
            /// </summary>
            public bool MatchesScopeIgnoreCase(ScopeManagement item)
            {
                return EqualsIgnoreCase(item.Scope, scopeMgmt.Scope, StringComparison.InvariantCultureIgnoreCase);
            }

            internal static bool EqualsIgnoreCase(object first, object second, StringComparison comparison)
            {
                return ((string)first).Equals((string)second, comparison);
            }
        }

        /// <summary>
        /// Holds the scope string for an exact, case-sensitive match.
        /// </summary>
        private sealed class EditScopeContext
        {
            public string scope;

            /// <summary>
            /// Ordinal comparison: "Sales" does not match "sales", but two null scopes match.
            /// </summary>
            public bool MatchesScope(ScopeManagement item)
            {
                return EqualsOrdinal(item.Scope, scope);
            }

            internal static bool EqualsOrdinal(object first, object second)
            {
                return (string)first == (string)second;
            }
        }

        private sealed partial class ConditionHelpers
        {
            /// <summary>
            /// Scope value compared against each item; the comparison itself is done by
            /// AreStringsEqual.
            /// </summary>
            public string scope;

            /// <summary>
            /// Passes the item's Scope first and the stored scope second to AreStringsEqual.
            /// </summary>
            public bool MatchesScopeName(ScopeManagement item)
            {
                return AreStringsEqual(item.Scope, scope);
            }
        }
    }
}
