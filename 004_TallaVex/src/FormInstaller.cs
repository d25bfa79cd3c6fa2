/*
 * Runs the event handlers of a setup form for three products: a web component, a service component
 * and a logon client component. The install and repair handlers call InstallorUninstall, then look
 * the product up again through ProgramInfo.GetProductInfo and set the buttons and labels to match
 * the state found. The uninstall handlers read the install path that the registry holds under the
 * application name and report each step through formProgress. They then remove the service, or the
 * IIS site and application pool, delete files, prune parent folders left empty and finally call
 * Uninstall. The internal static helpers at the end take untyped object arguments, cast each one
 * to a framework type and forward exactly one call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Linq;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Net;
using System.Reflection;


namespace Setup
{
    public partial class FormInstasller : ValriRix.FormBase
    {
        /// <summary>
        /// Runs once per type before first use, so every Gina handler looks up the same product
        /// name.
        /// </summary>
        static FormInstasller()
        {
            GinaClientName = "ASNSetupMgr";
        }

        #region Web Installer
        private void UpdateWebButtons(object sender, EventArgs e)
        {
            // The install pass runs before the lookup so the lookup sees its outcome; the controls
            // change only when the product is reported installed, so a failed install leaves them
            // as they were.
            InstallorUninstall(true, UserComponentSetUp, WebComponentName);
            GeneralLib.Install.ProgramInfo prgInfo = GeneralLib.Install.ProgramInfo.GetProductInfo(this.WebComponentName);

            if (prgInfo.isInstalled)
            {
                btnWebInst.Enabled = false;
                lblUserInstVer.Text = string.Format("Self Service for Password Management {0}", prgInfo.version);
                btnWebUninst.Enabled = true;
                btnWebRepair.Enabled = true;
                llblLaunchHD.Enabled = true;
                btnWebConfig.Enabled = true;
                llblLaunchAdmin.Enabled = true;
                llblOpenWeb.Enabled = true;
            }
        }

        private void ResetWebButtons(object sender, EventArgs e)
        {
            // Mirrors UpdateWebButtons, but acts only when the lookup reports the product absent,
            // putting the controls back to their not-installed state.
            InstallorUninstall(true, UserComponentSetUp, WebComponentName);
            GeneralLib.Install.ProgramInfo prgInfo = GeneralLib.Install.ProgramInfo.GetProductInfo(WebComponentName);

            if (!prgInfo.isInstalled)
            {
                btnWebInst.Enabled = true;
                lblUserInstVer.Text = "Not installed";
                btnWebUninst.Enabled = false;
                btnWebRepair.Enabled = false;
                llblLaunchHD.Enabled = false;
                btnWebConfig.Enabled = false;
                llblLaunchAdmin.Enabled = false;
                llblOpenWeb.Enabled = false;
            }
        }

        private void UninstallUserComponents(object sender, EventArgs e)
        {
            Thread.Sleep(1000);
            string company = string.Empty;
            // The path is read from the "PathName" value under the application name; when nothing
            // is registered the handler returns before stopping services or deleting anything.
            Dictionary<string, string> regDetails = GeneralLib.RegUtil.RegUtils.GetRegisteredDetails(SelfServiceComman.SSCommanVariables.ApplicationName, "PathName");

            if (regDetails.Count > 0)
            {
                company = regDetails["PathName"];
            }
            else
            {
                return;
            }

            formProgress.UpdateProgress("Checking Installed Components");
            // The service is stopped and any process still left with that name is killed before
            // its files are deleted.
            StopService("ADSysNetPMService");
            KillProcess("ADSysNetPMService");
            Thread.Sleep(1000);
            formProgress.UpdateProgress("Deleting Application Files");
            DeleteFile(company + @"\Settings.xml");

            try
            {
                // fileRemove is the parent of the install folder, and fileCount counts only the
                // files directly in it (not subfolders). Both are taken before the install folder
                // is removed.
                string fileRemove = (string)System.IO.Path.GetDirectoryName(company);
                int fileCount = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(company)).Length;

                // The install-location registry entry is removed only when DeleteEmptyDir returns
                // true.
                if (DeleteEmptyDir(company))
                {
                    RemoveInstallLocationRegistry(company, true);
                }

                // Example: the install path is C:\P\Co\App\Inst, so fileRemove is C:\P\Co\App. If
                // that folder holds zero files and ends with the application name, it is deleted,
                // and fileRemove moves up to C:\P\Co, whose files are then recounted.
                if (fileCount == 0 && EndsWithText(fileRemove, SelfServiceComman.SSCommanVariables.ApplicationName))
                {
                    DeleteDirectory(fileRemove);
                    fileRemove = (string)System.IO.Path.GetDirectoryName(fileRemove);
                    fileCount = System.IO.Directory.GetFiles(fileRemove).Length;
                }

                // If the previous step was skipped, this test runs against the same first parent,
                // checking it for the company name instead.
                if (fileCount == 0 && EndsWithText(fileRemove, SelfServiceComman.SSCommanVariables.CompanyName))
                {
                    DeleteDirectory(fileRemove);
                }
            }
            catch
            {
            }

            // The database is removed only when the form's _deleteDatabase flag is set.
            if (_deleteDatabase)
            {
                formProgress.UpdateProgress("Deleting Database");
                DeleteDatabase();
            }

            formProgress.UpdateProgress("Removing Installed Components");
            Uninstall(ServiceComponentName);
            // The lookup only decides whether the final progress message appears; nothing else
            // happens if the service is still installed.
            GeneralLib.Install.ProgramInfo prgInfo = GeneralLib.Install.ProgramInfo.GetProductInfo(ServiceComponentName);

            if (!prgInfo.isInstalled)
            {
                formProgress.UpdateProgress("Finishing unistallation");
            }
        }

        private void UninstallWebComponent(object sender, EventArgs e)
        {
            try
            {
                string company = string.Empty;
                Dictionary<string, string> regDetails = GeneralLib.RegUtil.RegUtils.GetRegisteredDetails(SelfServiceComman.SSCommanVariables.ApplicationName, "PathName");

                if (regDetails.Count > 0)
                {
                    company = regDetails["PathName"];
                }
                else
                {
                    // This return is inside the try block, so it also skips the Uninstall call
                    // after the catch.
                    return;
                }

                // The site and pool names are read from Settings.xml in the install folder, so
                // this read must happen before any files are removed.
                SelfServiceComman.ClientSetting clsSetting = (SelfServiceComman.ClientSetting)LoadClientSetting(company + @"\Settings.xml");
                this.formProgress.UpdateProgress("Removing Web Sites");
                string removeMsg;
                // The message returned through removeMsg is not inspected for either removal.
                GeneralLib.WebServerUtil.IISUtil.RemoveWebsite(clsSetting.SiteName, out removeMsg);
                System.Threading.Thread.Sleep(1000);
                this.formProgress.UpdateProgress("Removing Application Pool");
                GeneralLib.WebServerUtil.IISUtil.RemoveApplicationPool(clsSetting.AppPoolName, out removeMsg);
                System.Threading.Thread.Sleep(1000);
                this.formProgress.UpdateProgress("Deleting Application Files");
                string fileRemove = (string)System.IO.Path.GetDirectoryName(company);
                int fileCount = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(company)).Length;

                if (DeleteEmptyDir(company))
                {
                    try
                    {
                        RemoveInstallLocationRegistry(company, true);
                    }      
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }
                }

                // Unlike the user-component path, the parent folders here are removed through
                // DeleteEmptyDir.
                if (fileCount == 0 && EndsWithText(fileRemove, SelfServiceComman.SSCommanVariables.ApplicationName))
                {
                    DeleteEmptyDir(fileRemove);
                    fileRemove = (string)System.IO.Path.GetDirectoryName(fileRemove);
                    fileCount = System.IO.Directory.GetFiles(fileRemove).Length;
                }

                if (fileCount == 0 && EndsWithText(fileRemove, SelfServiceComman.SSCommanVariables.CompanyName))
                {
                    DeleteEmptyDir(fileRemove);
                }

                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                // An error from any step is shown to the user, and execution then continues to
                // Uninstall below.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            formProgress.UpdateProgress("Removing Installed Components");
            Uninstall(WebComponentName);
        }

        private void UpdateServiceState(object sender, EventArgs e)
        {
            GeneralLib.Install.ProgramInfo prgInfo = GeneralLib.Install.ProgramInfo.GetProductInfo(ServiceComponentName);

            // The parent form is disabled while ConfigureComponent runs and re-enabled afterwards;
            // a form without a parent skips both steps.
            if (this.ParentForm != null)
            {
                this.ParentForm.Enabled = false;
            }

            // Configuration runs only when the service has a recorded install path.
            if (!string.IsNullOrEmpty(prgInfo.installationPath))
            {
                ConfigureComponent(ServiceComponentName, prgInfo.installationPath);
            }

            if (this.ParentForm != null)
            {
                this.ParentForm.Enabled = true;
            }
        }
        #endregion
        #region Gina Installer
        private void UpdateGinaButtons(object sender, EventArgs e)
        {          
            // Is64BitOs picks the package: true gives UserMgr\ASNGinaForVista.msi, false gives
            // UserMgr\ASNGina.msi.
            InstallorUninstall(true, Is64BitOs() ? @"UserMgr\ASNGinaForVista.msi" : @"UserMgr\ASNGina.msi", GinaClientName);
            GeneralLib.Install.ProgramInfo prgInfo = GeneralLib.Install.ProgramInfo.GetProductInfo(GinaClientName);

            if (prgInfo.isInstalled)
            {
                // Unlike the service, this component is configured with an empty path.
                ConfigureComponent(GinaClientName, string.Empty);
                btnGinaInst.Enabled = false;
                btnGinaUninst.Enabled = true;
                btnGinaRepair.Enabled = true;
                btnLaunchGina.Enabled = true;
            }
        }

        private void UpdateGinaRepairState(object sender, EventArgs e)
        {
            // This is the same install pass as in UpdateGinaButtons, but here the controls are
            // reset only when the product is reported absent.
            InstallorUninstall(true, Is64BitOs() ? @"UserMgr\ASNGinaForVista.msi" : @"UserMgr\ASNGina.msi", GinaClientName);
            GeneralLib.Install.ProgramInfo prgInfo = GeneralLib.Install.ProgramInfo.GetProductInfo(GinaClientName);

            if (!prgInfo.isInstalled)
            {
                btnGinaInst.Enabled = true;
                btnGinaRepair.Enabled = false;
                btnGinaUninst.Enabled = false;
                btnLaunchGina.Enabled = false;
            }
        }
        #endregion

        internal static object GetExecutingAssembly()
        {
            // GetAssemblyName and GetAssemblyVersion chain from this result to reach the version.
            // A wrong argument type throws InvalidCastException, and a null argument fails on
            // member access.
            return Assembly.GetExecutingAssembly();
        }

        internal static object GetAssemblyName(object assembly)
        {
            return ((Assembly)assembly).GetName();
        }

        internal static object GetAssemblyVersion(object assemblyName)
        {
            return ((AssemblyName)assemblyName).Version;
        }

        internal static object FormatText(object format, object arg)
        {
            // Throws FormatException when the format refers to an index above zero, such as "{1}",
            // because only one argument is supplied.
            return string.Format((string)format, arg);
        }

        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        internal static object CreateWebRequest(object url)
        {
            // The request type is chosen by the URI scheme; an unknown scheme throws
            // NotSupportedException.
            return WebRequest.Create((string)url);
        }

        internal static void SetRequestMethod(object request, object method)
        {
            ((WebRequest)request).Method = (string)method;
        }

        internal static void SetRequestContentType(object request, object contentType)
        {
            ((WebRequest)request).ContentType = (string)contentType;
        }

        internal static object GetWebResponse(object request)
        {
            // Sends the request. For HTTP, an error status code surfaces as a WebException rather
            // than as a returned response.
            return ((WebRequest)request).GetResponse();
        }

        internal static object GetResponseStream2(object response)
        {
            return ((WebResponse)response).GetResponseStream();
        }

        /// <summary>
        /// The reader passed to ReadAllText and CloseReader is built by the caller, for example
        /// over the stream from GetResponseStream2.
        /// </summary>
        internal static object ReadAllText(object reader)
        {
            return ((TextReader)reader).ReadToEnd();
        }

        internal static void CloseReader(object reader)
        {
            ((TextReader)reader).Close();
        }

        internal static bool StringsEqual(object first, object second, StringComparison comparison)
        {
            // Two nulls compare equal; a null and a non-null value compare unequal.
            return string.Equals((string)first, (string)second, comparison);
        }

        internal static object InvokeOnControl(object control, object method)
        {
            // Runs the delegate on the thread that owns the control and blocks the caller until it
            // returns, passing its return value back.
            return ((Control)control).Invoke((Delegate)method);
        }

        internal static object GetProcessStartInfo(object process)
        {
            // Set the file name and arguments on this StartInfo before StartProcess; changes made
            // after the process has started have no effect on it.
            return ((Process)process).StartInfo;
        }

        internal static void SetStartFileName(object startInfo, object fileName)
        {
            ((ProcessStartInfo)startInfo).FileName = (string)fileName;
        }

        internal static GeneralLib.Install.ProgramInfo GetProductInfo(object productName)
        {
            return GeneralLib.Install.ProgramInfo.GetProductInfo((string)productName);
        }

        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            // A null argument is concatenated as an empty string.
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static void SetStartArguments(object startInfo, object arguments)
        {
            ((ProcessStartInfo)startInfo).Arguments = (string)arguments;
        }

        internal static bool StartProcess(object process)
        {
            // Returns false when no new process resource is started.
            return ((Process)process).Start();
        }

        internal static bool WaitForInputIdle2(object process)
        {
            // Throws InvalidOperationException when the process has no graphical interface.
            return ((Process)process).WaitForInputIdle();
        }

        internal static void WaitForProcessExit(object process)
        {
            ((Process)process).WaitForExit();
        }

        internal static void CloseProcess(object process)
        {
            ((Process)process).Close();
        }

        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }
    }
}
