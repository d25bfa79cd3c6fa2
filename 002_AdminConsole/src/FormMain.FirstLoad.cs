using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ValriRix;
using SelfServiceComman;
using GeneralLib;
using GeneralLib.FormUtil;
namespace AdminConsole
{
    public partial class FormMain : ValriRix.FormBase
    {
        public void FirstLoad()
        {
            lblGlobalInfo.Visible = false;
            #region |..Load Service Connector..|
            ServiceSetting ss = (ServiceSetting)ServiceSetting.Load(System.IO.Path.Combine(Application.StartupPath, "ServiceSetting.xml"));
            #endregion

            if (ss == null)
            {
                try
                {
                    string hosttobeshowed = string.Empty;
                    Dictionary<string, string> RegValues = GeneralLib.RegUtil.RegUtils.GetRegisteredDetails(SelfServiceComman.SSCommanVariables.ApplicationName, "REGDETAILS");
                    if (RegValues.Count > 0)
                    {
                        hosttobeshowed = RegValues["SSHOST"];
                        if (System.IO.File.Exists(System.IO.Path.Combine(hosttobeshowed, "ServiceSetting.xml")))
                        {
                            ss = (ServiceSetting)ServiceSetting.Load(System.IO.Path.Combine(hosttobeshowed, "ServiceSetting.xml"));
                            System.IO.File.Copy(System.IO.Path.Combine(hosttobeshowed, "ServiceSetting.xml"), System.IO.Path.Combine(Application.StartupPath, "ServiceSetting.xml"));
                        }
                    }
                }
                catch
                {
                }
            }

            string token = string.Empty;
            if (ss == null)
            {
                #region |..LOAD STARTUP..|
                formStartup = new FormStartup();
                formStartup.startup = MissingConfiguration.None;
                formStartup.TopLevel = false;
                formStartup.Dock = DockStyle.Fill;
                pnlStartup.Controls.Add(formStartup);
                formStartup.Show();
                #endregion
            }
            else
            {
                serviceClient = new ISSManager.ServiceClient(ss.Host, ss.TcpPort.ToString());
                #region |..COmmon Client INit..|
                commonClient = serviceClient.GetCommonClient(out token);
                #endregion
                if (!serviceClient.IsServiceRunning)
                {
                    FormServiceConnector formService = new FormServiceConnector();
                    formService.Text = "Service Connector";
                    formService.PropertyLoad(false);
                    if (DialogResult.OK != formService.ShowDialog())
                    {
                        Application.Exit();
                        return;
                    }
                    ss = (ServiceSetting)ServiceSetting.Load(System.IO.Path.Combine(Application.StartupPath, "ServiceSetting.xml"));
                    serviceClient = new ISSManager.ServiceClient(ss.Host, ss.TcpPort.ToString());
                    commonClient = serviceClient.GetCommonClient(out token);
                }

                #region |..Check For Chnages..|
                MissingConfiguration startup = MissingConfiguration.ConfigNotLoaded;
                string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (commonClient.ServiceVersion() != appVersion)
                {
                    MessageBox.Show(Properties.Resources.LoadConfigFailure, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                if (!commonClient.AllSettingsConfigured(out startup))
                {
                    if (startup == MissingConfiguration.Host)
                    {
                        formStartup = new FormStartup();
                        formStartup.startup = startup;
                        formStartup.TopLevel = false;
                        formStartup.Dock = DockStyle.Fill;
                        pnlStartup.Controls.Add(formStartup);
                        formStartup.Show();
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ServiceConnectivityError, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                #endregion
            }

            if (serviceClient == null)
            {
                bgwUpdateChecker.RunWorkerAsync();
                return;
            }

            if (!serviceClient.IsServiceRunning)
            {
                FormServiceConnector frmservices = new FormServiceConnector();
                frmservices.Text = "Service Connector";
                frmservices.PropertyLoad(false);
                if (DialogResult.OK != frmservices.ShowDialog())
                {
                    Application.Exit();
                }
            }
            else if (commonClient.LoadConfiguredDomainsXml().Count > 0)
            {
                formStartup = new FormStartup();
                formStartup.startup = MissingConfiguration.Login;
                formStartup.TopLevel = false;
                formStartup.Dock = DockStyle.Fill;
                pnlStartup.Controls.Add(formStartup);
                formStartup.Show();
            }
            bgwUpdateChecker.RunWorkerAsync();
        }


        private void bgwUpdateChecker_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        public void AfterConfigured()
        {
            LoadScopes();
            rbHome.Checked = false;
            pnlStartup.Controls.Clear();
            if (formStartup != null)
            {
                formStartup.Dispose();
                formStartup = null;
            }
            tlpMain.RowStyles[4].Height = 0;
            tlpMain.RowStyles[2].SizeType = SizeType.Percent;
            tlpMain.RowStyles[2].Height = 100;
            tlpMain.RowStyles[3].Height = 20;
            rbHome.Checked = true;

            foreach (object item in asnCmbScope.Items)
            {
                if (!string.Equals((item as ListItemExtender).Value.ToString(), SelfServiceComman.GlobalVariables.ConnectedScope, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                if (asnCmbScope.SelectedIndex != asnCmbScope.Items.IndexOf(item))
                {
                    _fromuser = false;
                }
                asnCmbScope.SelectedIndex = asnCmbScope.Items.IndexOf(item);
                break;
            }

            this.lblLoginUser.Text = SelfServiceComman.GlobalVariables.UserName;
            asncmbTheme.Text = "Select Theme";
            pnlMenuContainer.Visible = true;
            CheckLicense();
#if OTHER_VERSION
            if (!commonClient.IsSyncCompleted())
            {
                this.lblGlobalInfo.Visible = true;
                this.lblGlobalInfo.Text = "RESYNC IN PROGRESS . . .";
            }
#endif
        }

        private void asnCmbScope_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((asnCmbScope.SelectedItem as ListItemExtender).Value.ToString() != SelfServiceComman.GlobalVariables.ConnectedScope && this._fromuser)
            {
                formProgress = new FormProgress(string.Format("Connecting to {0} . . .", asnCmbScope.Text), false);
                bgwScopeConnection.RunWorkerAsync((asnCmbScope.SelectedItem as ListItemExtender).Value.ToString());
                formProgress.ShowDialog();
            }
            else
            {
                this._fromuser = true;
            }
        }

        private void asncmbTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            GeneralLib.Export.ASNThemes theme = (GeneralLib.Export.ASNThemes)Enum.Parse(typeof(GeneralLib.Export.ASNThemes), asncmbTheme.Text, true);
            ValriRix.FormBase.themeManager = new ValriRix.ASNThemeManager(theme);

            asncmbTheme.Text = string.Format("{0}", ValriRix.FormBase.themeManager.theme);

            DoubleBuffered = true;
            Refresh();
            pnlHead.Invalidate();

            if (ucHome != null) ucHome.UpdateUI();
        }

        private void llblLogout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(Properties.Resources.LogoutConnfirmation, SelfServiceComman.SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                UIRefresh();
                this.tlpMain.RowStyles[2].Height = 0;
                this.tlpMain.RowStyles[3].Height = 0;
                this.tlpMain.RowStyles[4].Height = 100;
                this.pnlMenuContainer.Visible = false;
                FirstLoad();
            }
        }

        private void picInfo_Click(object sender, EventArgs e)
        {
            AboutBox1 about = new AboutBox1();
            about.ShowDialog();
        }

        public void ShowChartReport(SelfServiceComman.Features feature, SelfServiceComman.SSActions action)
        {
            rbReports.Checked = true;
            ucReports.ShowChartReport(feature, action);
        }
    }
}
