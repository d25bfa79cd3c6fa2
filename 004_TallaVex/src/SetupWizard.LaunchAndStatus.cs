/*
 * Code-behind for the setup wizard's status page, where each link label installs, repairs,
 * uninstalls, launches or downloads one component. Handlers look up the component through
 * ControlsExtraInfo.GetProduct, act on it, then re-query it so the links and labels match what is
 * actually installed. Launches go through LaunchApplication, which turns a product name into an
 * executable path. The load worker marshals UpdateComponentStates onto the UI thread, and the
 * update checker starts only after that worker completes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using GeneralLib.Install;
using SydaVan;
using ValriRix;
using ISSManager;
using GeneralLib;

namespace Setup
{
    using StringTable = global::StringTable.StringTable;

    public partial class SetupWizard : FormBase
    {
        #region Ginaclient

        private void llblGinaUninst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The uninstall runs only if the user answers OK; Cancel leaves everything unchanged.
            if (DialogResult.OK != MessageBox.Show(StringTable.GetString(42662), StringTable.GetString(42820), MessageBoxButtons.OKCancel))
                return;
            InstallorUninstall(false, string.Empty, GinaClientName);
            ProgramInfo pi;
            // The product is queried again after the uninstall, so the controls are reset only
            // once removal is confirmed.
            pi = ControlsExtraInfo.GetProduct( GinaClientName);
            // If the product still reports as installed, the uninstall did not take effect, so the
            // current link states are kept.
            if (pi.isInstalled)
                return;
            // Only install stays enabled, because repair, uninstall and launch need an installed
            // product.
            llblGinaInst.Enabled = true;
            lblGinaStatus.Text = StringTable.GetString(42852);
            lblGinaInstVer.Text = StringTable.GetString(42928);
            llblGinaRepair.Enabled = false;
            llblGinaUninst.Enabled = false;
            llblLaunchGina.Enabled = false;
        }

        #endregion Gina Client

        #region Help Desk

        private void llblHDInst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Invoke called from the UI thread runs the handler synchronously before the click
            // handler returns.
            this.Invoke(new EventHandler(RefreshHelpDeskLinks));
        }

        private void llblHDRepair_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Invoke(new EventHandler(RefreshHelpDeskStatus));
        }

        private void llblHDUninst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same confirm, uninstall, re-check and reset sequence as the pre-logon client
            // uninstall, applied to the help desk controls.
            if (DialogResult.OK != MessageBox.Show(StringTable.GetString(42972), StringTable.GetString(43130), MessageBoxButtons.OKCancel))
                return;
            ProgramInfo pi;
            InstallorUninstall(false, string.Empty, HelpDeskName);
            pi = ControlsExtraInfo.GetProduct( HelpDeskName);
            if (pi.isInstalled)
                return;
            llblHDInst.Enabled = true;
            lblHDStatus.Text = StringTable.GetString(43162);
            lblHDInstVer.Text = StringTable.GetString(43238);
            llblHDRepair.Enabled = false;
            llblHDUninst.Enabled = false;
            llblLaunchHD.Enabled = false;
        }

        private void llblLaunchHD_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProgramInfo pi = ControlsExtraInfo.GetProduct( HelpDeskName);
            // With no recorded installation path there is nothing to start, so the click is
            // ignored.
            if (string.IsNullOrEmpty(pi.installationPath))
                return;
            LaunchApplication(HelpDeskName, pi.installationPath);
        }

        #endregion

        #region Self-Service Service

        private void llblLaunchService_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The setup table is disabled while the refresh runs, so no second link can be clicked
            // until it has finished.
            tlpSetup.Enabled = false;
            this.Invoke(new EventHandler(RefreshServiceLinks));
            tlpSetup.Enabled = true;
        }

        private void RefreshServiceStatus(object sender, EventArgs e)
        {
            // Runs an uninstall of the service component, then resets the service links only if
            // the product no longer reports as installed.
            InstallorUninstall(false, string.Empty, ServiceComponentName);
            ProgramInfo pi;
            pi = ControlsExtraInfo.GetProduct( ServiceComponentName);
            if (pi.isInstalled)
                return;
            llbleSvcInst.Enabled = true;
            lblSvcCompStatus.Text = StringTable.GetString(44836);
            lblSvcInstalledVer.Text = StringTable.GetString(44912);
            llblSvcRepair.Enabled = false;
            llblSvcUninst.Enabled = false;
            llblLaunchService.Enabled = false;
        }

        #endregion

        #region UserWindow

        private void llblUserwindow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tlpSetup.Enabled = false;
            ProgramInfo pi;
            pi = ControlsExtraInfo.GetProduct( UserComponentName);
            // The table is re-enabled even when the component has no installation path and nothing
            // is launched.
            if (!string.IsNullOrEmpty(pi.installationPath))
                LaunchApplication(UserComponentName, pi.installationPath);
            tlpSetup.Enabled = true;
        }

        #endregion

        #region Admin Console

        private void llblLaunchAdmin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProgramInfo pi = ControlsExtraInfo.GetProduct( AdminConsoleName);
            if (string.IsNullOrEmpty(pi.installationPath))
                return;
            LaunchApplication(AdminConsoleName, pi.installationPath);
        }

        #endregion

        /// <summary>
        /// Builds the executable path by appending a name-specific relative path to the given path.
        /// An unmatched or null name gets an empty suffix, so the path is used as given. Every
        /// exception, including a failed start, is swallowed.
        /// </summary>
        private static void LaunchApplication(object productname, object path)
        {
            try
            {
                bool skipIdleWait = false;
                string relativePath = string.Empty;
                // A non-string productname makes this cast throw; the catch below absorbs it.
                string name = (string)productname;
                if (name != null)
                {
                    if (name == StringTable.GetString(43282))
                    {
                        relativePath = StringTable.GetString(43710);
                    }
                    else if (name == StringTable.GetString(43372))
                    {
                        // These two products skip the idle wait below; WaitForInputIdle throws for
                        // a process without a graphical message loop.
                        skipIdleWait = true;
                        relativePath = StringTable.GetString(43770);
                    }
                    else if (name == StringTable.GetString(43460))
                    {
                        skipIdleWait = true;
                        relativePath = StringTable.GetString(43820);
                    }
                    else if (name == StringTable.GetString(43542))
                    {
                        relativePath = StringTable.GetString(43876);
                    }
                    else if (name == StringTable.GetString(43622))
                    {
                        relativePath = StringTable.GetString(43928);
                    }
                }

                Process p = new Process();
                // string.Concat turns a null path into an empty string, so an empty path, as
                // passed for the pre-logon client, leaves just the relative path.
                p.StartInfo.FileName = string.Concat(path, relativePath);
                p.Start();
                if (!skipIdleWait)
                    p.WaitForInputIdle();
                // Close frees this Process object's handle only; the started program keeps
                // running.
                p.Close();
            }
            catch
            {

            }
        }

        #region Extra Links

        private void llblOpenWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                ProgramInfo pi = ControlsExtraInfo.GetProduct( UserComponentName);
                if (string.IsNullOrEmpty(pi.installationPath))
                    return;
                // The configuration file is read from the user component's installation folder; a
                // missing or malformed file ends in the empty catch.
                XElement ele = XElement.Load(pi.installationPath + StringTable.GetString(44468));
                XElement portSetting = ele.Element(StringTable.GetString(44516));
                if (portSetting == null)
                    portSetting = new XElement(StringTable.GetString(44528), 8880);
                // The explicit string conversion returns the element's text value.
                string port = (string)portSetting;
                // The port is appended to a string-table prefix and handed to the shell, which
                // opens it with the default handler.
                Process.Start(StringTable.GetString(44540) + port);
            }
            catch { }
        }

        #endregion

        #region install or uninstall

        private void llblGina_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProgramInfo pi;
            pi = ControlsExtraInfo.GetProduct( GinaClientName);
            // The pre-logon client is started with an empty base path, so only its relative path
            // reaches the process start.
            if (pi.isInstalled)
                LaunchApplication(GinaClientName, string.Empty);
        }

        private void llblLiveDemo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(StringTable.GetString(44604));
        }

        private void llblVideoLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(StringTable.GetString(44718));
        }

        #endregion


        #region Downloads and Versions

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a worker thread, so the component-state update is marshalled to the
            // UI thread; Invoke blocks the worker until it returns.
            this.Invoke(new EventHandler(UpdateComponentStates));
        }

        private void bgwLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The update check is chained here, so it starts only after the component states have
            // been loaded.
            bgwUpdateChecker.RunWorkerAsync();
        }

        private void lbkDownload32_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
            SaveFileDialog1.Filter = StringTable.GetString(44002);
            SaveFileDialog1.DefaultExt = StringTable.GetString(44048);
            SaveFileDialog1.Title = StringTable.GetString(44058);
            // The suggested name is the installer's own file name without its directory.
            SaveFileDialog1.FileName = Path.GetFileName(PreLogonClient32Setup);
            if (DialogResult.OK == SaveFileDialog1.ShowDialog())
            {
                SaveFileDialog1.AddExtension = true;
                try
                {
                    // The installer is copied from the folder of the running assembly, overwriting
                    // any existing file at the chosen destination.
                    File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), PreLogonClient32Setup), SaveFileDialog1.FileName, true);
                }
                catch (Exception ex) { MessageBox.Show(ex.Message, StringTable.GetString(44180), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
        }

        private void lbkDownload64_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
            SaveFileDialog1.Title = StringTable.GetString(44258);
            SaveFileDialog1.FileName = Path.GetFileName(PreLogonClient64Setup);
            SaveFileDialog1.DefaultExt = StringTable.GetString(44380);
            if (DialogResult.OK == SaveFileDialog1.ShowDialog())
            {
                SaveFileDialog1.AddExtension = true;
                try
                {
                    // Same copy as the 32-bit download, using the 64-bit installer file.
                    File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), PreLogonClient64Setup), SaveFileDialog1.FileName, true);
                }
                catch (Exception ex) { MessageBox.Show(ex.Message, StringTable.GetString(44390), MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
        }
        #endregion Downloads and Versions
    }
}
