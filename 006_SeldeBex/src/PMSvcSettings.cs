/*
 * Manages a Windows service from a settings form. It reads the service's saved TCP port from a
 * settings file in the executable directory, checks the installed service state, and switches the
 * form between an installed layout and an install-wizard layout. InstallService saves the port
 * typed in tbServiceport, installs and starts the service, then checks its state and registers the
 * application. RestartService saves the port from tbPort, then stops and starts the service. All
 * three share the settings file and the installed, missedconfig and changesOccur fields, and the
 * key handler limits a port box to digits.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Security.Principal;
using System.Linq;
using ValriRix;
using SelfServiceComman;
using GeneralLib.Install;
using GeneralLib;
using GeneralLib.RegUtil;
using System.Security.AccessControl;
using StorageUtil;

namespace ServiceController
{
    public partial class Form1 : ValriRix.FormBase
    {
        /// <summary>
        /// Picks the port first: the saved TcpPort when the file loads as a ServiceSetting,
        /// otherwise GetUnusedPort(8884). Because of the cast with as, a loaded object of another
        /// type also falls back to the 8884 lookup. Any exception while building either layout is
        /// swallowed, which can leave the form partly updated.
        /// </summary>
        public void LoadServiceDetails()
        {
            ServiceSetting s = LoadServiceSettings(CombinePaths(GetExecutableDirectory(), SettingProvider.ServiceSettingFileName)) as ServiceSetting;
            int port;
            if (null != s)
                port = s.TcpPort;
            else
                port = GetUnusedPort(8884);
            try
            {
                ServiceState state = GetInstalledServiceState(SSCommanVariables.ServiceName);

                // Running, Paused and Stopped all count as installed, and every other state shows
                // the install layout. For example, Stopped enables only btnStart, while Running or
                // Paused enables only btnStop.
                if (ServiceState.Running == state || ServiceState.Paused == state || ServiceState.Stopped == state)
                {
                    btnStart.Enabled = ServiceState.Stopped == state;
                    btnStop.Enabled = ServiceState.Running == state || ServiceState.Paused == state;
                    lblServiceName.Text = SSCommanVariables.ServiceName;
                    tbServiceName.Text = SSCommanVariables.ServiceName;
                    lblDisplayName.Text = SSCommanVariables.DisplayName;
                    tbDisplayName.Text = SSCommanVariables.DisplayName;
                    lblStatus.ForeColor = GetSuccessColor();
                    lblStatus.Text = state.ToString();
                    tbStatus.Text = lblStatus.Text;
                    tbPort.Text = port.ToString();
                    pnlAfterInstall.Visible = true;
                    pnlInstall.Visible = false;
                    tlpMain.RowStyles[1].Height = 270;
                    // The tab page is cleared before a new UCScopes is added, so calling this
                    // method again replaces the scopes control instead of stacking a second one.
                    tcContainer.TabPages[1].Controls.Clear();
                    UCScopes scopes = new UCScopes();
                    scopes.Dock = DockStyle.Fill;
                    tcContainer.TabPages[1].Controls.Add(scopes);
                    scopes.Show();
                    ApplyControlStyles(this, scopes);
                    Height = 500;
                    lblInstalledPortInfo.Text = "Ports: " + port;
                    installed = true;
                    // missedconfig records the next step to complete: DatabaseConfiguration once
                    // installed, ServiceConfiguration when the service is not installed yet.
                    missedconfig = MissingConfiguration.DatabaseConfiguration;
                    btMainCancel.Visible = true;
                    lblServiceInfo.Visible = false;
                }
                else
                {
                    lblServiceInfo.Visible = true;
                    btnStart.Visible = false;
                    pnlHeader.Visible = true;
                    rbService.Checked = true;
                    Height = 550;
                    btnStop.Visible = false;
                    lblMainInfo.Visible = true;
                    // Rows 0 to 2 get fixed heights and row 3 collapses to zero, so row 4, set to
                    // 100 percent, takes all the remaining height.
                    tableLayoutPanel1.RowStyles[0].Height = 20;
                    tableLayoutPanel1.RowStyles[1].Height = 30;
                    tableLayoutPanel1.RowStyles[2].Height = 50;
                    tableLayoutPanel1.RowStyles[3].Height = 0;
                    tableLayoutPanel1.RowStyles[4].SizeType = SizeType.Percent;
                    tableLayoutPanel1.RowStyles[4].Height = 100;
                    tlpMain.RowStyles[2].Height = 0;
                    tlpMain.RowStyles[3].Height = 0;
                    ShowOnStartup(ucdbConfiguration1);
                    pnlFooter.Visible = false;
                    lblSliter.Visible = false;
                    btnNext.Visible = true;
                    btMainCancel.Visible = false;
                    SetHideFooter(formNewScopeManagement1, true);
                    HideHeader();
                    btnCancel.Visible = false;
                    btnReStart.Visible = false;
                    lblServiceName.Text = SSCommanVariables.ServiceName;
                    tbServiceName.Text = SSCommanVariables.ServiceName;
                    lblDisplayName.Text = SSCommanVariables.DisplayName;
                    tbDisplayName.Text = SSCommanVariables.DisplayName;
                    lblStatus.ForeColor = GetErrorColor();
                    lblStatus.Text = "Service not installed";
                    tbStatus.Text = "Service not installed";
                    // InstallService later parses this box, so it starts out holding the same port
                    // that was chosen above.
                    tbServiceport.Text = port.ToString();
                    pnlAfterInstall.Visible = false;
                    pnlInstall.Visible = true;
                    btnReStart.Text = "Install";
                    lblIntallPortInfo.Text = "IIS Port:" + port;
                    installed = false;
                    missedconfig = MissingConfiguration.ServiceConfiguration;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true only when the service reports Running or Paused after installation. Any
        /// exception from saving, installing or querying is shown in lblInfo and lblMainInfo, and
        /// the method returns false.
        /// </summary>
        bool InstallService()
        {
            bool state = false;
            ServiceSetting s = LoadServiceSettings(CombinePaths(GetExecutableDirectory(), SettingProvider.ServiceSettingFileName)) as ServiceSetting;
            int iip = int.Parse(tbServiceport.Text);

            try
            {
                try
                {
                    // Existing settings are kept and only TcpPort and Host are overwritten. A new
                    // ServiceSetting is created when the file did not load.
                    if (null == s)
                        s = new ServiceSetting();
                    s.TcpPort = iip;
                    s.Host = "localhost";
                    SaveServiceSettings(s, CombinePaths(GetExecutableDirectory(), SettingProvider.ServiceSettingFileName));
                }
                catch { throw; }

                // Three fixed two-second waits surround the install and the state check, so this
                // method blocks the calling thread for about six seconds.
                System.Threading.Thread.Sleep(2000);
                InstallAndStartService(SSCommanVariables.ServiceName, SSCommanVariables.DisplayName, CombinePaths(GetExecutableDirectory(), GeneralVariables.ServiceExe),
                    null, null);
                System.Threading.Thread.Sleep(2000);


                ServiceState st = GetInstalledServiceState(SSCommanVariables.ServiceName);
                System.Threading.Thread.Sleep(2000);

                // Unlike LoadServiceDetails, a Stopped service here counts as a failed install.
                bool isinst = ServiceState.Running == st || ServiceState.Paused == st;
                if (isinst)
                {
                    lblServiceInfo.Visible = false;
                    state = true;
                }
                // A registration failure is only reported in lblInfo. It does not change the
                // return value or stop the success updates below.
                try
                {
                    if (state)
                    {
                        Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                        // InvariantCulture makes the stored date text independent of the machine's
                        // locale.
                        keyValuePairs["InstallDate"] = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        keyValuePairs["DbVersion"] = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                        keyValuePairs["ConfigPath"] = (string)GetExecutableDirectory();
                        RegUtils.RegisterApplication(SSCommanVariables.ApplicationName, InstallMode.Service.ToString(), keyValuePairs);
                    }
                }
                catch (Exception ex)
                {
                    lblInfo.SetText(ex.FullInformation());
                }
                if (state)
                {
                    missedconfig = MissingConfiguration.Scope;
                    lblStatus.ForeColor = GetSuccessColor();
                    lblStatus.SetText(st.ToString());

                    pnlAfterInstall.Visible = true;
                    pnlInstall.Visible = false;
                    // tbPort is filled from GetUnusedPort seeded with the installed port, not with
                    // the installed port itself.
                    tbPort.SetText(GetUnusedPort(iip).ToString());

                    lblMainInfo.ForeColor = GetSuccessColor();
                    lblMainInfo.SetText("Configuration Changes will be applied after Service is Started");
                    rbService.BackColor = GetButtonBackColor(FormBase.themeManager);
                    rbDatabase.Checked = true;
                    // On a modally shown form, setting DialogResult closes the form.
                    DialogResult = DialogResult.OK;
                    changesOccur = false;
                }
            }
            catch (Exception ex)
            {
                lblMainInfo.ForeColor = GetErrorColor();
                lblInfo.SetText(ex.FullInformation());
                lblMainInfo.SetText(ex.FullInformation());
            }
            return state;
        }

        /// <summary>
        /// Writes the port from tbPort to the settings file before the stop and start, so the file
        /// already holds the new port when the service comes back up. It returns true once
        /// StartService and the wait finish, whatever state the service then reports; that state
        /// only appears in tbStatus. An exception from parsing, saving, stopping or starting goes
        /// to lblInfo and returns false.
        /// </summary>
        bool RestartService()
        {
            try
            {
                ServiceSetting s = LoadServiceSettings(CombinePaths(GetExecutableDirectory(), SettingProvider.ServiceSettingFileName)) as ServiceSetting;
                try
                {
                    if (null == s)
                        s = new ServiceSetting();
                    s.TcpPort = int.Parse(tbPort.Text);
                    SaveServiceSettings(s, CombinePaths(GetExecutableDirectory(), SettingProvider.ServiceSettingFileName));
                    // changesOccur is cleared as soon as the file is saved, even if the restart
                    // that follows fails.
                    changesOccur = false;
                    lblInstalledPortInfo.Text = "Ports: " + s.TcpPort;
                }
                catch { throw; }

                WinServiceInstallUtil.StopService(SSCommanVariables.ServiceName);
                System.Threading.Thread.Sleep(2000);


                WinServiceInstallUtil.StartService(SSCommanVariables.ServiceName);
                System.Threading.Thread.Sleep(2000);


                tbStatus.SetText(GetInstalledServiceState(SSCommanVariables.ServiceName).ToString());
                MessageBox.Show("Service restarted successfully", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                return true;
            }
            catch(Exception ex)
            {
                lblInfo.SetText( ex.FullInformation());
                return false;
            }

        }

        /// <summary>
        /// Lets only the digits 0 to 9 and Backspace through. Any other key is replaced with the
        /// null character, so the text box does not insert it. For example, '7' is kept and 'a' is
        /// dropped.
        /// </summary>
        private void tbPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            const string numbers = "0123456789";
            if (!numbers.Contains(e.KeyChar) && e.KeyChar != (Char)Keys.Back) 
                e.KeyChar = '\0';
        }
    }
}
