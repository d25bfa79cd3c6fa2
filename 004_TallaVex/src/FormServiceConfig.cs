/*
 * Part of a setup form that works out which pieces of a self-service portal install still need
 * configuring and lets the user set them up. The web service step is always counted. The scope and
 * database steps are counted only when their settings files are missing or incomplete. Each
 * counted step raises totalsteps and records its kind in the next slot of currentConfig. A step
 * that is already configured has its header column, radio button and tab hidden instead. Button
 * and link handlers run background workers behind a progress dialog, open portal URLs, limit port
 * input to digits and report whether a port is free.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ValriRix;
using GeneralLib;
using SelfServiceComman;

namespace Setup
{
    public partial class FormServiceConfig : FormBase
    {

        private void btnCreate_Click(object sender, EventArgs e)
        {
            SetInfo(InfoAction.Information, Properties.Resources.IANProcessing);
            formprogress = new FormProgress("Creating or Updating Self Service Web Portal. Please wait for sometime...", false);

            // The worker is started before the progress dialog is opened, so the create or update
            // work runs while the dialog is shown.
            bgwWebServiceConfig.RunWorkerAsync();
            OpenChildDialog(this, formprogress);
        }

        private void LoadWebServiceDetails()
        {
            // Counted whether or not IIS exists. totalsteps - 1 is the slot just claimed: the
            // first step raises totalsteps to 1 and writes currentConfig[0].
            totalsteps++;
            currentConfig[totalsteps - 1] = MissingConfiguration.WebService;

            string iisError = string.Empty;
            iisversion = GeneralLib.WebServerUtil.IISUtil.GetVersionOfIIS(out iisError);

            // A version of 0 is taken to mean IIS is absent. The install link is shown and the
            // settings panel and both buttons are disabled until IIS is installed.
            if (iisversion == 0)
            {
                llblIISInst.Visible = true;
                panel2.Enabled = false;
                btnNext.Enabled = btnCreate.Enabled = false;
                panel1.Visible = true;
                lblIISstatus.Text = "";
                return;
            }

            llblIISInst.Visible = false;
            panel2.Enabled = true;
            btnNext.Enabled = btnCreate.Enabled = true;

            WebServiceSettings wss = (WebServiceSettings)Xml.ReadXml(Path.Combine(FormDemo.webPagePath, "wssettings.xml"));
            int portToUse;
            // With no saved settings, 8884 is offered as the default. isPortUnavailable returns
            // that same port when it is free and a different port otherwise, as the availability
            // handlers below rely on.
            if (wss == null)
                portToUse = Utilities.isPortUnavailable(8884);
            else
                portToUse = wss.WebServicePort;

            try
            {
                if (wss == null)
                {
                    ddbWeb.Visible = false;
                    lblPortAvailability.Text = SelfServiceComman.AppMessages.PortStatusNotUseMsg + portToUse;
                    tbWebPort.Text = portToUse.ToString();
                }
                else
                {
                    // When saved settings exist, the form is filled from them and the Create
                    // button is hidden.
                    ddbWeb.Visible = true;
                    tbWebPort.Text = wss.WebServicePort.ToString();
                    tbWebsitename.Text = wss.WebsiteName;
                    tbApplicationPool.Text = wss.ApplicationPool;
                    btnCreate.Visible = false;
                }
            }
            catch { }
        }
        private void LoadScopeDetails()
        {
            XElement xe;
            DomainSettings ds;
            // A missing domain settings file counts the scope step as unconfigured.
            if (!File.Exists(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, SelfServiceComman.SSCommanVariables.DomainSettingsFileName)))
            {
                totalsteps++;
                currentConfig[totalsteps - 1] = MissingConfiguration.Scope;
                return;
            }

            xe = (XElement)Xml.ReadXml(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, SelfServiceComman.SSCommanVariables.DomainSettingsFileName));
            ds = (DomainSettings)Xml.Deseralize(xe.ToString());
            // A scope list of one entry or none also counts as unconfigured. Only two or more
            // scopes let the scope step be skipped.
            if (ds.Scopes.Count <= 1)
            {
                totalsteps++;
                currentConfig[totalsteps - 1] = MissingConfiguration.Scope;
                return;
            }

            // Setting the column width to zero collapses the header slot for the skipped scope
            // step. Its radio button and tab are removed with it.
            tlpHeader.ColumnStyles[1].Width = 0f;
            rbtnScopeConfig.Visible = false;
            headerTabControl.TabPages.Remove(tpScope);
        }

        private void LoadDatabaseDetails()
        {
            // Both the service executable's config file and the database settings file must exist.
            // If either is missing, the database step is counted.
            if (!File.Exists(Path.Combine(FormDemo.serviceExePath, SelfServiceComman.SSCommanVariables.FileName + ".exe.config"))
                || !File.Exists(Path.Combine(FormDemo.serviceExePath, GeneralVariables.ConfigDirName, SelfServiceComman.SSCommanVariables.DBSettings)))
            {
                totalsteps++;
                currentConfig[totalsteps - 1] = MissingConfiguration.Database;
                return;
            }
            XElement xe = (XElement)Xml.ReadXml(Path.Combine(FormDemo.serviceExePath, GeneralVariables.ConfigDirName, SelfServiceComman.SSCommanVariables.DBSettings));

            DBManagement dbm = (DBManagement)Xml.Deseralize(xe.ToString());
            // A settings file with an empty database name still counts the database step as
            // unconfigured.
            if (string.IsNullOrEmpty(dbm.DatabaseName))
            {
                totalsteps++;
                currentConfig[totalsteps - 1] = MissingConfiguration.Database;
                return;
            }

            tlpHeader.ColumnStyles[2].Width = 0f;
            rbtnDatabase.Visible = false;
            headerTabControl.TabPages.Remove(tpDatabase);
        }

        private void llblIISInst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The install runs only if the user answers OK. Cancel leaves the form unchanged.
            if (System.Windows.Forms.DialogResult.OK == MessageBox.Show(SelfServiceComman.AppMessages.InstallIISMessage, SSCommanVariables.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                formprogress = new FormProgress("Please wait for sometime while installing IIS...", false);
                bgwIISInst.RunWorkerAsync();
                OpenChildDialog(this, formprogress);
            }
        }
        private void lbtnuser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string name, url, errorString;

            url = GetPortal(out name);
            // GetPortal returns the base address and gives the site name through its out
            // parameter. Both are placed into the user portal URL format, and the resulting string
            // is opened with Process.Start.
            errorString = string.Format(Cls.Constants.UserPortalUrlFormat, url, name);
            Process.Start(errorString);
        }
        private void lbtnHelpdesk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string name, url, errorString;


            url = GetPortal(out name);
            errorString = string.Format(Cls.Constants.HelpDeskPortalUrlFormat, url, name);
            Process.Start(errorString);
        }
        private void llblWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string name, url, errorString;
            url = GetPortal(out name);
            errorString = string.Format(Cls.Constants.AdminPortalUrlFormat, url, name);
            Process.Start(errorString);
        }

        /// <summary>
        /// Only digits and backspace (character code 8) reach the port text box. Every other key is
        /// replaced with the null character.
        /// </summary>
        private void tbPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            string numbers = "0123456789";
            if (numbers.Contains(e.KeyChar))
                return;
            if (8 == e.KeyChar)
                return;

            e.KeyChar = '\0';

        }

        private void btnAvailability_Click(object sender, EventArgs e)
        {
            int port;
            int serverport;
            lblPortAvailability.Text = string.Empty;
            if (string.IsNullOrEmpty(tbWebPort.Text))
                return;
            port = Convert.ToInt32(tbWebPort.Text);
            serverport = Utilities.isPortUnavailable(port);

            // An equal result means the port is free and is shown in green. For example, entering
            // 8884 when it is taken and getting 8885 back shows a red message suggesting 8885.
            if (port == serverport)
            {
                lblPortAvailability.ForeColor = Color.Green;
                lblPortAvailability.Text = SelfServiceComman.AppMessages.PortStatusNotUseMsg + serverport;
                return;
            }
            lblPortAvailability.ForeColor = Color.Red;
            lblPortAvailability.Text = string.Format(AppMessages.PortStatusSuggestionMsg, port, serverport);

        }

        private void btnPortavailability_Click(object sender, EventArgs e)
        {
            int port;
            int serverport;


            // An empty service port returns before any conversion, so Convert.ToInt32 never sees
            // an empty string.
            if (string.IsNullOrEmpty(tbServiceport.Text))
            {
                lblMaiInfo.Text = string.Empty;
                return;
            }
            port = Convert.ToInt32(tbServiceport.Text);
            serverport = Utilities.isPortUnavailable(port);

            // Same check as btnAvailability_Click, but for the service port and reported in
            // lblIntallPortInfo.
            if (port == serverport)
            {
                lblIntallPortInfo.ForeColor = Color.Green;
                lblIntallPortInfo.Text = SelfServiceComman.AppMessages.PortStatusNotUseMsg + port;
                return;
            }
            lblIntallPortInfo.ForeColor = Color.Red;
            lblIntallPortInfo.Text = string.Format(AppMessages.PortStatusSuggestionMsg, port, serverport);

        }
    }
}
