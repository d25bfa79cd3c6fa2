/*
 * Starts the help desk console by finding service settings, connecting to the service and showing
 * a startup panel, then checks in the background for a newer console version and applies display
 * settings to the form's header and logo. FirstLoad takes the settings file from the startup
 * folder, or else from a preferred server folder stored in the registry, and builds the client and
 * cmmnClient that the rest of the form relies on. FormHDClient_Load returns early while cmmnClient
 * is null, so the header and logo only appear once FirstLoad has connected. The update check runs
 * on a BackgroundWorker and returns to the UI thread through Invoke to show its prompt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Net;
using System.IO;
using ISSManager;
using SelfServiceComman;
using Microsoft.Win32;
using System.Drawing;
using System.ComponentModel;
using ValriRix;
using GeneralLib;
using System.Diagnostics;
using System.Reflection;
using WelleTor;

namespace HelpDeskClient
{
    public partial class FormHDClient : FormBase
    {
        /// <summary>
        /// Chooses one of three outcomes: a startup panel for missing authentication settings, an
        /// exit when the service is unreachable or not configured, or a startup panel for a fully
        /// configured service.
        /// </summary>
        public void FirstLoad()
        {
            ServiceSetting setting = null;
            FormServiceConnector connector = null;
            MissingConfiguration mConfig;
            string version = string.Empty;
            ICommonClient commonClient = null;
            FormServiceConnector service_connector = null;
            string resp;

            HideControls();
            setting = ServiceSetting.Load(Path.Combine(Application.StartupPath, "ServiceSetting.xml"));
            resp = string.Empty;

            // Falls back to the registry "Preferences" entries, which are read only when at least
            // one entry exists. A missing PreferedServer key, a missing file or a failed copy
            // lands in the empty catch and leaves setting null.
            if (setting == null)
            {
                try
                {
                    string prefered_server = string.Empty;
                    Dictionary<string, string> dic = GeneralLib.RegUtil.RegUtils.GetRegisteredDetails(SelfServiceComman.SSCommanVariables.ApplicationName, "Preferences");

                    if (dic.Count > 0)
                    {
                        prefered_server = dic["PreferedServer"];
                        if (File.Exists(Path.Combine(prefered_server, "ServiceSetting.xml")))
                        {
                            setting = ServiceSetting.Load(Path.Combine(prefered_server, "ServiceSetting.xml"));
                            // Copies the file into the startup folder so that the first Load call
                            // finds it locally on the next run.
                            File.Copy(Path.Combine(prefered_server, "ServiceSetting.xml"), Path.Combine(Application.StartupPath, "ServiceSetting.xml"));
                        }
                    }
                }
                catch
                {
                }
            }

            if (setting == null)
            {
                formStartup = new FormStartup();
                formStartup.startup = MissingConfiguration.AuthenticationServiceConfiguration;
                // A Form must have TopLevel set to false before it can be added as a child control
                // of the panel.
                formStartup.TopLevel = false;
                formStartup.Dock = DockStyle.Fill;
                pnlStartUPContainer.Controls.Add(formStartup);
                formStartup.Show();
            }
            else
            {
                client = new ServiceClient(setting.Host, setting.TcpPort.ToString());
                cmmnClient = client.GetCommonClient(out resp);

                // When the service is down, the connector dialog gets one chance to fix it.
                // Cancelling exits the application, and OK rereads the settings file and
                // reconnects.
                if (!client.IsServiceRunning)
                {
                    connector = new FormServiceConnector();
                    connector.Text = "Service Configuration";
                    connector.ShowInTaskbar = false;
                    if (System.Windows.Forms.DialogResult.OK != connector.ShowDialog(this))
                    {
                        Application.Exit();
                        return;
                    }
                    setting = ServiceSetting.Load(Path.Combine(Application.StartupPath, "ServiceSetting.xml"));
                    client = new ServiceClient(setting.Host, setting.TcpPort.ToString());
                    cmmnClient = client.GetCommonClient(out resp);
                }

                // This value is replaced by the out argument of AllSettingsConfigured below.
                mConfig = MissingConfiguration.AuthorizationServiceConfiguration;
                version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // A version mismatch only warns the user, and start-up continues.
                if (cmmnClient.ServiceVersion() != version)
                {
                    MessageBox.Show("The server version does not match the console version.", SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }

                // A missing license configuration gets its own message, and any other missing item
                // gets the generic message. Application.Exit does not leave this method, so the
                // steps below still run.
                if (!cmmnClient.AllSettingsConfigured(out mConfig))
                {
                    if (mConfig == MissingConfiguration.LicenseServiceConfiguration)
                    {
                        MessageBox.Show("Example ICAP cannot be started. In the present state Example ICAP may work abnormally. Check the log for more info.", SelfServiceComman.SSCommanVariables.ApplicationName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Services configuration required to work with Example ICAP. Please proceed with installation.", SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    }
                    Application.Exit();
                }
            }

            // client is null only when no settings were found and the authentication startup panel
            // was shown.
            if (client != null)
            {
                commonClient = client.GetCommonClient(out resp);

                if (client.IsServiceRunning)
                {
                    // The configured startup panel is shown only when at least one domain is
                    // configured. With zero domains, nothing is added to the panel here.
                    if (commonClient.LoadConfiguredDomainsXml().Count > 0)
                    {
                        formStartup = new FormStartup();
                        formStartup.startup = MissingConfiguration.AllServicesConfigured;
                        formStartup.TopLevel = false;
                        formStartup.Dock = DockStyle.Fill;
                        pnlStartUPContainer.Controls.Add(formStartup);
                        formStartup.Show();
                    }
                }
                else
                {
                    service_connector = new FormServiceConnector();
                    service_connector.Text = "Unable to connect to HelpDesk Server.";
                    service_connector.ShowInTaskbar = false;
                    // Unlike the earlier dialog, OK here does not reconnect. It only avoids the
                    // exit.
                    if (System.Windows.Forms.DialogResult.OK != service_connector.ShowDialog(this))
                    {
                        Application.Exit();
                    }
                }
            }

            // RunWorkerAsync throws if the worker is already running, so the call is skipped while
            // a check is in progress.
            if (!bgwUpdateChecker.IsBusy)
                bgwUpdateChecker.RunWorkerAsync();
        }

        /// <summary>
        /// Does nothing until hdClient is set, then refreshes the static license flags on FormBase
        /// from the status for the current domain scope.
        /// </summary>
        public void CheckLicense()
        {
            if (hdClient != null)
            {
                string sresponse = string.Empty;
                LicStatus ls = hdClient.IsValidTrialorLicensedVersion(FormBase.CurrentDomainScope, out sresponse);
                FormBase.IsTrialVersion = (LicStatus.LicenseActive == ls);
                // IsLicensed is true for either an active license or an active trial.
                FormBase.IsLicensed = (LicStatus.LicenseActive == ls || LicStatus.TrialActive == ls);
            }
        }

        private void trayMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only the item whose text is exactly "Launch" restores the window. Any other item
            // falls through to the exit confirmation.
            if (string.Equals(e.ClickedItem.Text, "Launch"))
            {
                this.WindowState = FormWindowState.Maximized;
                this.ShowInTaskbar = true;
                this.Show();
                this.Activate();
                return;
            }

            if (System.Windows.Forms.DialogResult.OK == MessageBox.Show("Do you want to exit the help desk console?", ValriRix.FormBase.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
            {
                // The tray fields are cleared before exiting. Cancelling the confirmation leaves
                // everything as it was.
                trayMenu = null;
                trayIcon = null;
                Application.Exit();
            }
        }

        public void ClearUsers()
        {
            processuser = "";
        }

        /// <summary>
        /// Runs on the worker thread. Any network or read failure ends the check silently through
        /// the empty catch.
        /// </summary>
        private void bgwUpdateChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _isFirstLoad = false;
                // The running assembly version is sent as a query parameter with the request.
                string versionUrl = "https://updates.example/LicenseFiles/ICAP/WebICAPServiceVersion.txt?version=" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(versionUrl);
                req.Method = "GET";
                req.ContentType = "text/plain";
                StreamReader str = new StreamReader(req.GetResponse().GetResponseStream());
                string strResponse = str.ReadToEnd();
                str.Close();
                // Any response other than the fixed version string triggers the prompt, compared
                // case-insensitively. This includes empty text and text with trailing whitespace.
                if (strResponse.Equals("3.0.0.0", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    // Invoke moves the message box and the process launch onto the UI thread that
                    // owns the form.
                    this.Invoke(new EventHandler(delegate
                    {
                        // The installer address is built from the SERVERNAME environment variable
                        // and the configured web port. If the variable is unset, the host part is
                        // empty.
                        string url = "http://" + Environment.GetEnvironmentVariable("SERVERNAME") + ":" + ValriRix.FormBase.WebPortNumber;
                        int mResult = (int)MessageBox.Show("A New Version of Actual ICAP is available on the server, Please click Ok to update the latest version ?",
                            "New Version Notification", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                        if (mResult == (int)DialogResult.OK)
                        {
                            Process.Start(url + "/Installs/UpdateWebService/setup.exe");
                        }
                        // lastNotified is set whether the user chose OK or Cancel.
                        lastNotified = DateTime.Now;
                    }));
                }
            }
            catch
            {
            }
        }

        private void FormHDClient_Load(object sender, EventArgs e)
        {
            string output = string.Empty;
            // Without a connected cmmnClient, or with empty settings text, the form keeps its
            // default header and logo.
            string settings = cmmnClient == null ? null : cmmnClient.GetDisplaySettings(out output);
            if (string.IsNullOrEmpty(settings))
                return;

            string image = "";
            SelfServiceComman.DisplaySettings ds = SelfServiceComman.DisplaySettings.GetSettingsFromXMLString(settings);
            // UseOneToAll selects the MIMEHandling image and title, and otherwise the Group
            // entries are used.
            if (ds.UseOneToAll)
            {
                image = ds.images[AuthorizationType.MIMEHandling];
                lblHeader.Text = ds.titles[AuthorizationType.MIMEHandling];
            }
            else
            {
                image = ds.images[AuthorizationType.Group];
                lblHeader.Text = ds.titles[AuthorizationType.Group];
            }

            // Only image decoding is inside the try below. A failure there leaves the previous
            // logo in place.
            byte[] bimage = Convert.FromBase64String(image);
            using (MemoryStream ms = new MemoryStream(bimage))
            {
                try
                {
                    // Image.FromStream needs its stream open for the image's lifetime, so the
                    // image is copied into a new Bitmap. This lets both the stream and the
                    // temporary image be disposed.
                    using (System.Drawing.Image tmp = System.Drawing.Image.FromStream(ms))
                        pbLogo.Image = new System.Drawing.Bitmap(tmp);
                }
                catch
                {
                }
            }
        }
    }
}
