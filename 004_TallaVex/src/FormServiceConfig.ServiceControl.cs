/*
 * Installs, restarts, starts and stops a Windows service from a setup form, and moves the setup
 * wizard on by one step. InstallService writes the TCP port from the form into the service
 * settings XML, copies that file into four other application folders, registers the service
 * executable and then asks InstallationCheck for the state. It records the install in the registry
 * and switches the form to its after-install panel. RestartService saves the port from tbPort,
 * then stops the service and starts it again. btnNext_Click picks its work from
 * currentConfig[currentStep] and calls SetNextStep once a step succeeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

using SelfServiceComman;

using GeneralLib;
using GeneralLib.Install;
using GeneralLib.RegUtil;

using ValriRix;

namespace Setup
{
    /// <summary>
    /// Allgemeine Formular-Klasse.
    /// </summary>
    public partial class FormServiceConfig :FormBase
    {
        /// <summary>
        /// Returns true only when the state check after registration reports Installierbereit or
        /// InstallationAbgebrochen; every other state leaves the form unchanged and returns false.
        /// </summary>
        private bool InstallService()
        {
            bool installed = false;
            // Reads the current settings from the service folder, so values other than port and
            // host are kept; a null result is replaced with a new ServiceSetting further down.
            ServiceSetting serviceSetting = (ServiceSetting)FormDemo.xmlUtils.XMLDeserialize(FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName);
            int portnr = 0;
            // A port that is not a number returns false at once, before any file or registry entry
            // is written.
            if (!int.TryParse(tbServiceport.Text, out portnr))
                return installed;
            try
            {
                try
                {
                    // Any exception in this block, such as a missing target folder for one of the
                    // copies, is swallowed by the empty catch; the service is still registered.
                    serviceSetting = (serviceSetting == null) ? new ServiceSetting() : serviceSetting;
                    serviceSetting.TcpPort = portnr;
                    serviceSetting.Host = "localhost";
                    FormDemo.xmlUtils.XMLSerialize(serviceSetting, FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName);
                    // The copy overwrites the file in each folder, so the user, helpdesk, admin
                    // and web folders all get the same port and host as the service folder.
                    File.Copy(FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName, FormDemo.userExePath + SSCommanVariables.ServiceSettingsName, true);
                    File.Copy(FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName, FormDemo.helpdeskExePath + SSCommanVariables.ServiceSettingsName, true);
                    File.Copy(FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName, FormDemo.adminExePath + SSCommanVariables.ServiceSettingsName, true);
                    File.Copy(FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName, FormDemo.webPagePath + SSCommanVariables.ServiceSettingsName, true);
                }
                catch { }
                //Wait
                Thread.Sleep(2000);
                //installService
                FormInstallerApplication.Regutils.RegisterArmApplication("Alleza PermissionManagement Service", "", Path.Combine(FormDemo.serviceExePath, GeneralVariables.ServiceExe), null, null);
                // The pauses after registration and after the state check give the service time to
                // settle before its state is read and acted on.
                Thread.Sleep(2000);
                // Installstatus
                ServiceState serviceState = FormInstallerApplication.Regutils.InstallationCheck(GlobalDefinations.service);
                Thread.Sleep(2000);
                // These two states count as a successful install here; any other state leaves
                // installed false, so the registry entry and the UI changes below are skipped.
                if (serviceState == ServiceState.Installierbereit || serviceState == ServiceState.InstallationAbgebrochen)
                {
                    install = true;
                    Process[] prc = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GeneralVariables.ServiceExe));
                    if (prc.Length > 0)
                    {
                        foreach (Process item in prc)
                        {
                            // The process owner is compared to Environment.UserName without regard
                            // to case, so a running copy of the service executable is killed only
                            // if the current user owns it.
                            if (string.Equals(GetProcessOwner(item.Id), Environment.UserName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                item.Kill();
                                // Nur einmal kill aber nicht mehrmals
                                break;
                            }

                        }

                    }

                    // Writes the installation mode file next to the service executable with Mode
                    // set to "Helpdesk".
                    FormDemo.xmlUtils.XMLSerialize(new InstallerMode() { Mode = "Helpdesk" }, FormDemo.serviceExePath + SSCommanVariables.InstallationModeXMLName);
                    
                    lblServiceInfo.Visible = false;
                    installed = true;
                }

                try
                {
                    if (installed)
                    {
                        Dictionary<string, string> dicData = new Dictionary<string, string>();
                        // The invariant culture keeps the stored date in one format whatever the
                        // machine's locale.
                        dicData.Add(GeneralLib.RegUtil.RegUtils._Date, DateTime.Now.ToString(CultureInfo.InvariantCulture));
                        dicData.Add(GeneralLib.RegUtil.RegUtils._Version, Assembly.GetExecutingAssembly().GetName().Version.ToString());

                        dicData.Add(GeneralLib.RegUtil.RegUtils._dir, FormDemo.serviceExePath);

                        // The registry entry holds the install time, this assembly's version and
                        // the service folder, filed under InstallMode.Standard.
                        GeneralLib.RegUtil.RegUtils.RegisterApplication(SSCommanVariables.ApplicationName, InstallMode.Standard.ToString(), dicData);
                    }
                }
                catch (Exception exp)
                {
                    // A registry failure is only shown in lblMaiInfo; installed stays true, so the
                    // UI still moves to the after-install panel.
                    lblMaiInfo.Text = exp.Message;
                }

                if (installed)
                {
                    lblStatus.ForeColor = Color.Green;
                    lblStatus.Text = serviceState.ToString();
                    pnlAfterInstall.Visible = true;
                    pnlInstall.Visible = false;
                    // The service port is passed to FindUnusedSitePort, and the port it returns
                    // fills tbPort.
                    tbPort.Text = FindUnusedSitePort(portnr).ToString();
                    SetInfo(InfoAction.OK, SelfServiceComman.SSCommanVariables.ConfirmInstallationService);
                    rbtnServiceConfig.BackColor = themeManager.ButtonBackColor;
                    this.DialogResult = DialogResult.OK;
                    // Clearing changesOccur marks the form as saved, since the settings were just
                    // written.
                    this.changesOccur = false;
                }
            }
            catch (Exception exp)
            {

                lblMaiInfo.Text = exp.Message;
                SetInfo(InfoAction.Err, exp.Message);

            }

            return installed;
        }

        /// <summary>
        /// Returns true once Stop, the wait for Stopped and Start have all run without an
        /// exception.
        /// </summary>
        private bool RestartService()
        {
            bool restart = false;
            try
            {

                // Serverangaben holen
                ServiceSetting serviceSetting = (ServiceSetting)FormDemo.xmlUtils.XMLDeserialize(FormDemo.serviceExePath + SelfServiceComman.SSCommanVariables.ServiceSettingsName);
                System.ServiceProcess.ServiceController sController = new System.ServiceProcess.ServiceController(GlobalDefinations.service);
                try
                {
                    serviceSetting = (serviceSetting == null) ? new ServiceSetting() : serviceSetting;
                    // A non-numeric tbPort makes int.Parse throw; the empty catch then skips
                    // saving and the port label, but the service is still restarted with its old
                    // settings.
                    serviceSetting.TcpPort = int.Parse(tbPort.Text);
                    FormDemo.xmlUtils.XMLSerialize(serviceSetting, FormDemo.serviceExePath + SSCommanVariables.ServiceSettingsName);
                    changesOccur = false;

                    lblInstalledPortInfo.Text = string.Format(SelfServiceComman.SSCommanVariables.ServicePortInfo0, serviceSetting.TcpPort);
                }
                catch { }
                // stoppen
                sController.Stop();
                // If the service is not Stopped within 30 seconds, WaitForStatus throws; the outer
                // catch shows the message, Start is never called and false is returned.
                sController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                // starten
                sController.Start();
                Thread.Sleep(2000);
                restart = true;
                tbStatus.Text = sController.Status.ToString();
                // The confirmation box shows only after Start returned without an exception.
                System.Windows.Forms.MessageBox.Show(SelfServiceComman.SSCommanVariables.ConfigurationChange, SelfServiceComman.SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                lblMaiInfo.Text = exp.Message;
                restart = false;
            }
            return restart;
        }

        /// <summary>
        /// The bool result of RestartService is not used here; errors show only in lblMaiInfo.
        /// </summary>
        private void btnReStart_Click(object sender, EventArgs e)
        {
            RestartService();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // A new ServiceController is made on each click, so no controller is kept between
            // clicks.
            System.ServiceProcess.ServiceController sController = new System.ServiceProcess.ServiceController(GlobalDefinations.service);
            sController.Start();
            Thread.Sleep(2000);
            lblStatus.Text = tbStatus.Text = sController.Status.ToString();

            ServiceState serviceState = FormInstallerApplication.Regutils.InstallationCheck(GlobalDefinations.service);
            // The Stop button is enabled and Start disabled only when InstallationCheck reports
            // one of these two states after the start; otherwise the buttons stay as they were.
            if (ServiceState.Installierbereit == serviceState || ServiceState.InstallationAbgebrochen == serviceState)
            {
                lblStatus.ForeColor = Color.Green;
                btnStop.Enabled = true;
                btnStart.Enabled = false;
            }
        }
        private void btnStop_Click(object sender, EventArgs e)
        {
            System.ServiceProcess.ServiceController sController = new System.ServiceProcess.ServiceController(GlobalDefinations.service);
            sController.Stop();
            Thread.Sleep(2000);
            lblStatus.Text = tbStatus.Text = sController.Status.ToString();
            ServiceState serviceState = FormInstallerApplication.Regutils.InstallationCheck(GlobalDefinations.service);
            // The buttons are swapped only when the check still reports InstalliertUndLaeuft after
            // the stop; tbStatus, not lblStatus, turns red.
            if (ServiceState.InstalliertUndLaeuft == serviceState)
            {
                tbStatus.ForeColor = Color.Red;
                btnStop.Enabled = false;
                btnStart.Enabled = true;
            }
        }
        /// <summary>
        /// Schritt weiter
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            string strErrMsg = string.Empty;

            // currentStep indexes the list of steps for this run; each case that succeeds
            // increments it and passes the next entry to SetNextStep.
            MissingConfiguration missingConfiguration = currentConfig[currentStep];
            switch (missingConfiguration)
            {
                // Version and DomainName do nothing here, so Next stays on the same step.
                case MissingConfiguration.Version:
                    break;
                case MissingConfiguration.Instance:
                    SetInfo(InfoAction.Info, "Prüfung des Computers (Hier wird Vollausbau gewählt) abgeschlossen. \r- Ausgabe aktueller Schritt -");
                    // A failed install returns at once, so currentStep does not move and the user
                    // can press Next again.
                    if (InstallService() == false)
                        return;

                    // 8884 is the port FindUnusedSitePort starts from for the web site.
                    int port = FindUnusedSitePort(8884);
                    tbWebPort.Text = port.ToString();

                    if (File.Exists(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, SSCommanVariables.DomainSettingsFileName)))
                    {
                        DomainSettings domainSettings = (DomainSettings)FormDemo.xmlUtils.XMLDeserialize(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, SelfServiceComman.SSCommanVariables.DomainSettingsFileName));

                        if (domainSettings.Scopes.Count > 0)
                            domainSettings.Scopes.Remove(domainSettings.Scopes.Find(IsPasswordEmpty));

                        XElement settings = (XElement)FormDemo.xmlUtils.SerializeWithDC(domainSettings);
                        settings.Save(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, SSCommanVariables.DomainSettingsFileName));
                    }

                    currentStep++;
                    SetNextStep(currentConfig[currentStep]);
                    return;
                case MissingConfiguration.DataBase:
                    SetInfo(InfoAction.Info, "Prüfung der Datenbank abgeschlossen. \r- Ausgabe aktueller Schritt -");
                    // CreateDataBase fills strErrMsg by ref, and its text is shown as the OK
                    // message on success or the error on failure.
                    if (ucdbConfiguration1.CreateDataBase(ref strErrMsg))
                    {
                        rbtnWebConfig.Checked = true;
                        SetInfo(InfoAction.OK, strErrMsg);
                        rbtnDatabase.BackColor = themeManager.ButtonBackColor;
                        currentStep++;
                        SetNextStep(currentConfig[currentStep]);
                    }
                    else
                    {
                        SetInfo(InfoAction.Err, strErrMsg);
                    }
                    return;
                case MissingConfiguration.DomainName:
                    break;
                case MissingConfiguration.Scope:
                    // Input checks, the connection test and SaveScope each return early on
                    // failure, leaving the step unchanged.
                    if (!formNewScopeManagement1.ValidateInputs())
                        return;

                    if (!formNewScopeManagement1.IsConnected())
                        return;

                    SetInfo(InfoAction.Info, "Prüfung der Konfiguration der Firma abgeschlossen. \r- Ausgabe aktueller Schritt -");
                    if (!SaveScope(formNewScopeManagement1.Scopemanagement))
                        return;

                    SetInfo(InfoAction.OK, SelfServiceComman.SSCommanVariables.PewConfigurationCompleted);
                    currentStep++;
                    SetNextStep(currentConfig[currentStep]);
                    rbtnDatabase.Checked = true;
                    rbtnScopeConfig.BackColor = themeManager.ButtonBackColor;
                    return;
                case MissingConfiguration.WebService:
                    SetInfo(InfoAction.Info, "Prüfung der Exchange Dienste abgeschlossen. \r- Ausgabe aktueller Schritt -");
                    //Extended problem info
                    formprogress = new FormProgress(SelfServiceComman.SSCommanVariables.ProblemDBText, false);
                    // This case does not increment currentStep; the configuration runs on
                    // bgwWebServiceConfig while the progress dialog is open.
                    bgwWebServiceConfig.RunWorkerAsync();
                    OpenChildDialog(this, formprogress);
                    break;
                default:
                    break;
            }
        }
        
    }
}
