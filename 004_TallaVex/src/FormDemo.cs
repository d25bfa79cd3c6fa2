/*
 * Event handlers for a setup dashboard form that controls a service process, shows the state of a
 * configured directory scope and launches companion executables. Service control works by process
 * name: the handlers look up processes named after GeneralVariables.ServiceExe, kill the first one
 * found, and start the executable from serviceExePath with an argument string. The scope handlers
 * load the domain settings XML file under the service's config directory, deserialize it, choose a
 * scope, and fill the scope, domain controller and status labels from ADCommonMethods results. The
 * refresh and manage-scope handlers choose a scope by the same rule. The manage-scope handler
 * writes a new settings file when the file is missing or holds no scopes and the machine is in the
 * current domain.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml.Linq;
using ADLibrary;
using System.IO;
using System.Runtime.CompilerServices;
using GeneralLib;
using ValriRix;
using ISSManager;
using Microsoft.Win32;
using SelfServiceComman;

namespace Setup
{
    public partial class FormDemo : FormBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblStart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process[] processes;
            try
            {
                // The link's own text stands for the service state: "Disable" means a running
                // process is expected, and any other text starts the executable.
                if (((sender as LinkLabel).Text == "Disable"))
                {
                    processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GeneralVariables.ServiceExe));
                    // When no matching process runs, nothing is killed and no label changes.
                    if (processes.Length > 0)
                    {
                        processes[0].Kill();
                        lblServiceStatus.SetText("Service Disabled");
                        llblStart.SetText("Enable");
                        // This overwrites the text set two lines above, so the label ends up
                        // showing "Disabled Service".
                        lblServiceStatus.SetText("Disabled Service");
                    }
                }
                else
                {
                    // The executable is launched directly as a process with the argument string
                    // passed unchanged, so any failure here comes from Process.Start.
                    Process.Start(Path.Combine(serviceExePath, GeneralVariables.ServiceExe), "SERVICE_START_ARGUMENTS");
                    lblServiceStatus.SetText("Started Service");
                    llblStart.SetText("Disable");
                    lblServiceStatus.SetText("Service Enabled Successfully");
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example a missing executable, is shown in the status label
                // instead of leaving the handler.
                lblServiceStatus.SetText(MiscUtil.GetError(ex));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblRestart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Only the first matching instance is killed; with none running this handler acts
                // as a plain start.
                Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GeneralVariables.ServiceExe));
                if (processes.Length > 0)
                {
                    processes[0].Kill();
                }
                Process.Start(Path.Combine(serviceExePath, GeneralVariables.ServiceExe), "SERVICE_RESTART_ARGUMENTS");
                lblServiceStatus.SetText("Started Service");
                llblStart.SetText("Disable");
                lblServiceStatus.SetText("Service Enabled Successfully");
            }
            catch (Exception ex)
            {
                lblServiceStatus.SetText(MiscUtil.GetError(ex));
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblScopeStatus_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Returns silently if the settings file is missing or no scope is shown yet, which is
            // the case until a refresh or manage-scope click has filled the label.
            if (!File.Exists(Path.Combine(serviceExePath, GeneralVariables.ConfigDirName, SSCommanVariables.DomainSettingsFileName)))
                return;
            if (string.IsNullOrEmpty(lblScope.GetText()))
                return;

            string error = string.Empty;
            string strTemp = Path.Combine(serviceExePath, GeneralVariables.ConfigDirName, SSCommanVariables.DomainSettingsFileName);
            string pass = XDocument.Load(strTemp).ToString();
            // Errors from loading or deserializing the file are not caught in this handler.
            DomainSettings domainSettings = (DomainSettings)DeserializeDomainSettings(pass);

            // Matches the shown scope name against the stored scopes, ignoring case under the
            // invariant culture; with no match the status label is left unchanged.
            ScopeManagement scopeMgmt = domainSettings.Scopes.Find(o => string.Equals(o.Scope, lblScope.GetText(),
                StringComparison.InvariantCultureIgnoreCase));
            if (scopeMgmt == null)
                return;
            // On failure the status label turns red and shows the error text returned by the
            // check.
            if (!ADCommonMethods.CheckScopeStatus(scopeMgmt, null, out error))
            {
                lblScopeStatus.ForeColor = Color.Red;
                lblScopeStatus.SetText(error);
                return;
            }
            lblScopeStatus.ForeColor = Color.Green;
            lblScopeStatus.SetText("Connected");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblAdmin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // No try block here, so a failing Process.Start propagates out of the click handler,
            // as in the two launchers below.
            Process.Start(Path.Combine(adminExePath, Cls.Constants.AdminExeName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblHelpdeskClient_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(Path.Combine(helpdeskExePath, Cls.Constants.HelpDeskExeName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblUserClient_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(Path.Combine(userExePath, Cls.Constants.UserExeName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string error = string.Empty;
            // The error reported by SaveUnUsedPort is not checked.
            SaveUnUsedPort(out error);

            Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GeneralVariables.ServiceExe));
            // The service state shown is derived only from whether any process with the service's
            // name is running.
            if (processes.Length == 0)
            {
                lblServiceStatus.SetText("Service Disabled");
                llblStart.SetText("Enable");
            }
            else
            {
                lblServiceStatus.SetText("Started Service");
                llblStart.SetText("Disable");
            }

            // Without a settings file only the service labels are updated.
            if (!File.Exists(Path.Combine(serviceExePath, GeneralVariables.ConfigDirName, SSCommanVariables.DomainSettingsFileName)))
                return;

            ScopeManagement localscopeMgmt = GetLocalScope();
            string strTemp = Path.Combine(serviceExePath, GeneralVariables.ConfigDirName, SSCommanVariables.DomainSettingsFileName);
            string pass = XDocument.Load(strTemp).ToString();
            // An empty document text shows the manage-scope link and the remote-scope error label
            // instead of scope details.
            if (string.IsNullOrEmpty(pass))
            {
                llblManageScope.Visible = true;
                lblRemoteScopoeError.Visible = true;
                return;
            }

            DomainSettings domainSettings = (DomainSettings)DeserializeDomainSettings(pass);
            if (domainSettings.Scopes.Count == 0)
            {
                llblManageScope.Visible = true;
                lblRemoteScopoeError.Visible = true;
                return;
            }

            // Several scopes: pick the one of the local domain, otherwise the first one
            ScopeManagement scopeMgmt;
            // Example: with one scope, or when IsCurrentDomain is false, scope [0] is used; with
            // scopes A and B, the local scope B and the current domain, B is chosen; if the local
            // scope matches neither, it falls back to A.
            if (domainSettings.Scopes.Count <= 1 || !IsCurrentDomain())
                scopeMgmt = domainSettings.Scopes[0];
            else
                scopeMgmt = domainSettings.Scopes.Find(o => string.Equals(o.Scope, localscopeMgmt.Scope, StringComparison.InvariantCultureIgnoreCase)) ?? domainSettings.Scopes[0];
            lblScope.SetText(scopeMgmt.Scope);

            // The error from GetConnectedDC is overwritten by the status check below, so only the
            // check's error is shown.
            lblDomainController.SetText(ADCommonMethods.GetConnectedDC(scopeMgmt, out error));

            if (!ADCommonMethods.CheckScopeStatus(scopeMgmt, null, out error))
            {
                lblScopeStatus.ForeColor = Color.Red;
                lblScopeStatus.SetText(error);
            }
            else
            {
                lblScopeStatus.ForeColor = Color.Green;
                lblScopeStatus.SetText("Connected");
            }

            // Only a fully loaded scope hides both the manage link and the remote-scope error.
            llblManageScope.Visible = false;
            lblRemoteScopoeError.Visible = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblDeployment_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hides this form, stores the Home mode in ScopeDataProvider.InstallerMode, starts
            // TallaVex.exe from the executable directory, then exits this application.
            this.Hide();
            InstallerMode installerMode = new InstallerMode();
            installerMode.Mode = SelfServiceComman.ConstantParameters.Home;
            ScopeDataProvider.InstallerMode = installerMode;
            Process.Start(Path.Combine(GetExecutableDirectory(), "TallaVex.exe"));
            Application.Exit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblManageScope_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string error = string.Empty;

            string strTemp = Path.Combine(serviceExePath, GeneralVariables.ConfigDirName, SSCommanVariables.DomainSettingsFileName);
            // A missing file gives null, which joins the no-scopes path below.
            DomainSettings domainSettings = File.Exists(strTemp) ? (DomainSettings)DeserializeDomainSettings(XDocument.Load(strTemp).ToString()) : null;
            // Existing scopes use the same selection rule as refresh; unlike refresh, this path
            // leaves lblRemoteScopoeError's visibility as it is.
            if (domainSettings != null && domainSettings.Scopes.Count > 0)
            {
                ScopeManagement localscopeMgmt = GetLocalScope();

                ScopeManagement scopeMgmt;
                if (domainSettings.Scopes.Count <= 1 || !IsCurrentDomain())
                    scopeMgmt = domainSettings.Scopes[0];
                else
                    scopeMgmt = domainSettings.Scopes.Find(o => string.Equals(o.Scope, localscopeMgmt.Scope,
                           StringComparison.InvariantCultureIgnoreCase)) ?? domainSettings.Scopes[0];
                lblScope.SetText(scopeMgmt.Scope);

                lblDomainController.SetText(ADCommonMethods.GetConnectedDC(scopeMgmt, out error));

                if (!ADCommonMethods.CheckScopeStatus(scopeMgmt, null, out error))
                {
                    lblScopeStatus.ForeColor = Color.Red;
                    lblScopeStatus.SetText(error);
                }
                else
                {
                    lblScopeStatus.ForeColor = Color.Green;
                    lblScopeStatus.SetText("Connected");
                }
                llblManageScope.Visible = false;
                return;
            }

            // Outside the current domain no file is written: the remote-scope error is shown, the
            // user and helpdesk client links are disabled and the scope labels are cleared.
            if (!IsCurrentDomain())
            {
                lblRemoteScopoeError.Visible = true;
                llblUserClient.Enabled = false;
                llblHelpdeskClient.Enabled = false;
                lblDomainController.SetText("");
                lblScope.SetText("");
                lblScopeStatus.SetText("");
                return;
            }

            ScopeManagement localScope = GetLocalScope();
            // The saved document is a freshly constructed DomainSettings; localScope is not added
            // to it here. Saving replaces any existing file at that path.
            DomainSettings newSettings = new DomainSettings();
            XElement settingsElement = XElement.Parse(SerializeDomainSettings(newSettings));
            settingsElement.Save(Path.Combine(serviceExePath, GeneralVariables.ConfigDirName, SSCommanVariables.DomainSettingsFileName));

            // The labels show the local scope even though it is not stored in the file just
            // written.
            lblScope.SetText(localScope.Scope);
            lblDomainController.SetText(ADCommonMethods.GetConnectedDC(localScope, out error));

            if (!ADCommonMethods.CheckScopeStatus(localScope, null, out error))
            {
                lblScopeStatus.ForeColor = Color.Red;
                lblScopeStatus.SetText(error);
            }
            else
            {
                lblScopeStatus.ForeColor = Color.Green;
                lblScopeStatus.SetText("Connected");
            }

            // Copies default settings into the folder of the local scope; the error output is not
            // checked.
            FormServiceConfig.DoCopyDefaultSettingsToDomainFolder(localScope.Scope, out error);
            llblManageScope.Visible = false;
        }

        #region LinkClick

        /// <summary>
        /// The closing handler has no body, so closing goes ahead with no extra steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormDemo_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// The download-packages link has an empty handler, so clicking it has no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkDownloadPkgs_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        #endregion

    }
}
