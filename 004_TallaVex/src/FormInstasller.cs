/*
 * Shows which of three components are installed, switches the form's install, uninstall, repair
 * and launch controls to match, and runs downloads and uninstalls on background workers. Each
 * worker's completion handler closes the shared formProgress window. Download workers take a
 * target folder as their argument and, on success, return it as the result so the completion
 * handler can open it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Net;
using GeneralLib.Install;
using System.Diagnostics;

namespace Setup
{
    public partial class FormInstasller : ValriRix.FormBase
    {
        /// <summary>
        /// Checks the service, web and GinaClientName components in turn, reusing one programInfo
        /// variable. An installed component disables its install button and enables uninstall. A
        /// missing one disables its uninstall, repair and launch controls. The update check starts
        /// only after all three checks.
        /// </summary>
        public void LoadDetails()
        {
            ProgramInfo programInfo = GetProductInfo(ServiceComponentName);
            if (!programInfo.isInstalled)
            {
                btnSvcUninst.Enabled = false;
                btnSvcRepair.Enabled = false;
                btnLaunchService.Enabled = false;
            }
            else
            {
                // The label is set only when a version string exists, so an empty version leaves
                // the label's earlier text.
                if (!string.IsNullOrEmpty(programInfo.version))
                {
                    lblSvcInstalledVer.Text = "Installed Version " + programInfo.version;
                }
                btnSvcInst.Enabled = false;
                btnSvcUninst.Enabled = true;
            }

            programInfo = GetProductInfo(WebComponentName);
            if (!programInfo.isInstalled)
            {
                btnWebUninst.Enabled = false;
                btnWebRepair.Enabled = false;
                btnWebConfig.Enabled = false;
                llblOpenWeb.Enabled = false;
                llblLaunchAdmin.Enabled = false;
                llblLaunchHD.Enabled = false;
            }
            else
            {
                if (!string.IsNullOrEmpty(programInfo.version))
                {
                    lblUserInstVer.Text = "User Version " + programInfo.version;
                }
                btnWebInst.Enabled = false;
                btnWebUninst.Enabled = true;
                llblOpenWeb.Enabled = true;
                llblLaunchAdmin.Enabled = true;
                llblLaunchHD.Enabled = true;
            }

            programInfo = GetProductInfo(GinaClientName);
            if (!programInfo.isInstalled)
            {
                btnGinaUninst.Enabled = false;
                btnGinaRepair.Enabled = false;
                btnLaunchGina.Enabled = false;
            }
            else
            {
                btnGinaInst.Enabled = false;
                btnGinaUninst.Enabled = true;
                btnLaunchGina.Enabled = true;
            }

            bgwUpdateChecker.RunWorkerAsync();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Hands loading to bgwLoad so the Load event returns without waiting.
            bgwLoad.RunWorkerAsync();
        }

        private void bgwAdminDownload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                WebClient webClient = new WebClient();
                // Saves the file under its own name inside the argument folder; for example,
                // C:\Temp yields C:\Temp plus AdminConsoleSetUp.
                webClient.DownloadFile("http://adselfservice.com/appdl/" + AdminConsoleSetUp,
                    Path.Combine(e.Argument.ToString(), AdminConsoleSetUp));
                // The folder becomes the result only after a successful download; on an exception
                // Result stays null.
                e.Result = e.Argument;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Download Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bgwAdminDownload_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Closed whether or not the download worked.
            formProgress.Close();
            if (e.Result != null && !string.IsNullOrEmpty(e.Result.ToString()))
            {
                // Opens the download folder itself, not the installer.
                Process.Start(e.Result.ToString());
            }
        }

        private void bgwHelpdeskDownload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                WebClient webClient = new WebClient();
                // Same flow as the admin download, using HelpDeskSetUp.
                webClient.DownloadFile("http://adselfservice.com/appdl/" + HelpDeskSetUp,
                    Path.Combine(e.Argument.ToString(), HelpDeskSetUp));
                e.Result = e.Argument;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Download Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void bgwHelpdeskDownload_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();

            if (e.Result != null && !string.IsNullOrEmpty(e.Result.ToString()))
            {
                Process.Start(e.Result.ToString());
            }
        }

        private void bgwService_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Its completion handler only closes the progress window and does not refresh the
            // buttons.
            UninstallService();
        }

        private void bgwService_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }

        private void bgwWebUninst_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            UninstallWeb();
        }

        private void bgwWebUninst_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }

        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A location of D:\App opens D:\App\PasswordReset\admin\CompanyLogo.html with its
            // default handler.
            Process.Start(System.IO.Path.Combine(PGSupporter.GetAdSelfServiceInstallLocation(),
                @"PasswordReset\admin", "CompanyLogo.html"));
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
