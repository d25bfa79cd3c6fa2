using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using GeneralLib;
using ISSManager;
using ValriRix;
using SelfServiceComman;
using System.ServiceModel;
namespace AdminConsole
{
    public partial class FormMain : FormBase
    {
        #region Variables

        public static FormAccountManagement formAccountManagement;
        private UCMainConfig ucMainConfig;
        private UCScopeManagement ucScopeManagement;
        private UCSelfServiceReport ucReports;
        private FormLogin formLogin;
        private FormRegisteredLicenses formLics;
        private FormProgress formProgress;
        private UCGINAMgmt ucginaMgmt;
        private UCHome ucHome;
        private UCAllLanguageSetting ucAllLanguageSetings;
        private GeneralLib.ScopeManagement _scopeManagement;
        private FormStartup formStartup;
        private System.Windows.Forms.Label lblinfo;
        public static ISSManager.ServiceClient serviceClient;
        public static ISSManager.IAdminClient adminClient;
        public static ISSManager.ICommonClient commonClient;
        public SelfServiceComman.LicStatus licStatus;
        public string licMessage;
        private bool _fromuser;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.RadioButton rbHome;
        private System.Windows.Forms.RadioButton rbRegistration;
        private System.Windows.Forms.RadioButton rbConfiguration;
        private System.Windows.Forms.RadioButton rbAccountManagement;
        private System.ComponentModel.BackgroundWorker bgwLoad;
        private System.ComponentModel.BackgroundWorker bgwScopeConnection;
        private System.Windows.Forms.RadioButton rbGINAMgmt;
        private System.Windows.Forms.RadioButton rbReports;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Label lblSeperator;
        private System.Windows.Forms.RadioButton rbAdmin;
        private System.ComponentModel.BackgroundWorker bgwLoadScope;
        private System.Windows.Forms.Label lblVertSplit;
        private System.Windows.Forms.Panel pnlHead;
        private System.ComponentModel.BackgroundWorker bgwUpdateChecker;
        private System.Windows.Forms.Panel pnlMenuContainer;
        private System.Windows.Forms.Label lblLicStatus;
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.LinkLabel llblLogout;
        private ValriRix.ASNComboBox asnCmbScope;
        private ValriRix.ASNComboBox asncmbTheme;
        private System.Windows.Forms.Label lblLoginUser;
        private System.Windows.Forms.Label lblScopeText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tlpStartup;
        private System.Windows.Forms.Panel pnlStartup;
        private System.Windows.Forms.Label lblGlobalInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        #endregion Variables
        #region Constructor

        public FormMain()
        {
            try
            {

                _fromuser = true;
                CheckForIllegalCrossThreadCalls = false;
                fontMode = ValriRix.FontMode.Small;
                InitializeComponent();
#if OTHER_VERSION
                this.Text = LanguageParser.GetString("frmMain", "title") + String.Format(" - {0}", SelfServiceComman.SSCommanVariables.ApplicationName);
#endif
            }

            catch (Exception ex)
            {
#if OTHER_VERSION
                CommanVariables.WriteErrorLog(ex);
#endif
            }
        }
        #endregion Constructor
        #region Form Events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        private void OnLaunch(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
            this.ShowInTaskbar = true;
            this.Activate();
        }
        private void trayIcon_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                    this.Activate();
                }
                else if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
                    this.WindowState = FormWindowState.Minimized;
            }
        }
        #endregion Form Events
        #region rbControl CheckedChange
        private void rbAccountManagement_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAccountManagement.Checked)
            {
                ClearPanels();
                if (formAccountManagement == null)
                {
                    formAccountManagement = new FormAccountManagement();
                    formAccountManagement.TopLevel = false;
                    formAccountManagement.Dock = DockStyle.Fill;
                    pnlContainer.Controls.Add(formAccountManagement);
                    formAccountManagement.Show();
                    formAccountManagement.Visible = true;
                }
                else
                {
                    formAccountManagement.Visible = true;
                }
            }
        }
        private void rbHome_CheckedChanged(object sender, EventArgs e)
        {
            if (rbHome.Checked)
            {
                ClearPanels();
                if (ucHome == null)
                {
                    ucHome = new UCHome();
                    ShowControls(ucHome);
                }
                else
                {
                    ucHome.Visible = true;
                }
            }
        }
        private void rbConfiguration_CheckedChanged(object sender, EventArgs e)
        {
            if (rbConfiguration.Checked)
            {
                ClearPanels();
                if (ucMainConfig == null)
                {
                    ucMainConfig = new UCMainConfig();
                    ShowControls(ucMainConfig);
                }
                else
                {
                    ucMainConfig.Visible = true;
                }
            }
        }
        private void rbRegistration_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRegistration.Checked)
            {
                ClearPanels();
                if (formLics == null)
                {
                    formLics = new FormRegisteredLicenses();
                    formLics.TopLevel = false;
                    formLics.FormBorderStyle = FormBorderStyle.None;
                    ShowControls(formLics);
                }
                else
                {
                    formLics.Visible = true;
                }
            }
        }
        private void rbAccountManagement_Click(object sender, EventArgs e)
        {
            SelfServiceComman.GlobalVariables.ManagementIndex = 0;
        }
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = DialogResult.No == MessageBox.Show("Are you sure you want to exit?", SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }
        private void rbGINAMgmt_CheckedChanged(object sender, EventArgs e)
        {
            if (rbGINAMgmt.Checked)
            {
                ClearPanels();
                if (ucginaMgmt == null)
                {
                    ucginaMgmt = new UCGINAMgmt();
                    ucginaMgmt.Dock = DockStyle.Fill;
                    ShowControls(ucginaMgmt);
                }
                else
                {
                    ucginaMgmt.Visible = true;
                }
            }
        }
        private void rbManageDomain_CheckedChanged(object sender, EventArgs e)
        {
            ClearPanels();
            if (ucScopeManagement != null)
            {
                ucScopeManagement.Visible = true;
            }
            else
            {
                ucScopeManagement = new UCScopeManagement();
                ucScopeManagement.FormBorderStyle = FormBorderStyle.None;
                ucScopeManagement.TopLevel = false;
                ucScopeManagement.Dock = DockStyle.Fill;
                ShowControls(ucScopeManagement);
            }
        }
#if OTHER_VERSION
        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke(new EventHandler(delegate
            {
                try
                {
                    adminClient = ServiceClient.GetAdminClient();
                    commonClient = ServiceClient.GetCommonClient();

                }
                catch (FaultException<ISSFault> fex)
                {
                    CommanVariables.WriteErrorLog(fex);
                }
                catch (FaultException fex)
                {
                    CommanVariables.WriteErrorLog(fex);
                }
                catch (CommunicationException cex)
                {
                    CommanVariables.WriteErrorLog(cex);
                }
                catch (TimeoutException tex)
                {
                    CommanVariables.WriteErrorLog(tex);
                }
                catch (Exception ex)
                {
                    CommanVariables.WriteErrorLog(ex);
                }
            }));
        }
#endif
        private void bgwLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }
#if OTHER_VERSION
        private void bgwScopeConnection_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke(new EventHandler(delegate
            {
                try
                {
                    adminClient.OpenScopeConnection(e.Argument.ToString(), CommanVariables.CurrentCredentials.Username, CommanVariables.CurrentCredentials.Password, CommanVariables.CurrentCredentials.AuthType, CommanVariables.CurrentCredentials.ServerIP, CommanVariables.CurrentCredentials.PortNo);

                    if (CommanVariables.AmIPrimary)
                        adminClient.UpdateAllMonitorServers(e.Argument.ToString());
                }
                catch (FaultException<ISSFault> fex)
                {
                    CommanVariables.WriteErrorLog(fex);
                    if (fex.Detail.ErrorID == (int)ErrorEnum.InvalidScopeID)
                    {
                        int tmp = ScopeManagement.InvalidScopeID;
                        if (CommanVariables.AmIPrimary)
                        {
                            CommanVariables.AmIPrimary = false;
                            tmp = (CommanVariables.SelectedScopeID == CommanVariables.ScopeID) ? ScopeManagement.InvalidScopeID : CommanVariables.ScopeID;
                        }
                        ChangeScope(tmp);
                        e.Result = ConnectionEnum.InvalidScopeID.ToString();
                    }
                    else
                        e.Result = ConnectionEnum.Error.ToString();
                }
                catch (FaultException fex)
                {
                    CommanVariables.WriteErrorLog(fex);
                    e.Result = ConnectionEnum.Error.ToString();
                }
                catch (CommunicationException cex)
                {
                    CommanVariables.WriteErrorLog(cex);
                    e.Result = ConnectionEnum.Error.ToString();
                }
                catch (TimeoutException tex)
                {
                    CommanVariables.WriteErrorLog(tex);
                    e.Result = ConnectionEnum.Error.ToString();
                }
                catch (Exception ex)
                {
                    CommanVariables.WriteErrorLog(ex);
                    e.Result = ConnectionEnum.Error.ToString();
                }
            }));
        }
#endif
        private void bgwScopeConnection_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }
        private void tsbtnHelp_Click(object sender, EventArgs e)
        {
            AboutBox1 _info = new AboutBox1();
            _info.ShowDialog();
        }

        #endregion rbControl CheckedChange
        private void rbReports_CheckedChanged(object sender, EventArgs e)
        {
            if (rbReports.Checked)
            {
                ClearPanels();
                if (ucReports == null)
                {
                    ucReports = new UCSelfServiceReport();
                    ucReports.Dock = DockStyle.Fill;
                    ShowControls(ucReports);
                }
                else
                {
                    ucReports.Visible = true;
                }
            }
        }

        private void rbAdmin_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAdmin.Checked)
            {
                ClearPanels();
                if (ucAllLanguageSetings == null)
                {
                    ucAllLanguageSetings = new UCAllLanguageSetting();
                    ucAllLanguageSetings.Dock = DockStyle.Fill;
                    ShowControls(ucAllLanguageSetings);
                }
                else
                {
                    ucAllLanguageSetings.Visible = true;
                }
            }
        }

#if OTHER_VERSION
        private void bgwLoadScope_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                _scopeManagement = (ScopeManagement)adminClient.GetScopeRecordsByAdmin();
                if (_scopeManagement.IsLicenseReconfigurationSuccessful == false)
                {
                    if (!string.IsNullOrEmpty(_scopeManagement.LicenseUserInfo))
                        CommanVariables.WriteInEventLog(_scopeManagement.LicenseUserInfo, EventLogEntryType.Warning);
                    LicenseMessage(_scopeManagement.LicenseMessageInfo);

                }
                if (CommanVariables.SelectedScopeID == 3126602)
                {
                    _scopeManagement.Username = LoginUser;
                }
            }
            catch (FaultException<ISSFault> fex)
            {
                CommanVariables.WriteErrorLog(fex);
                MessageBoxForm.Show(fex.Detail.Details, Messages.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _scopeManagement = (ScopeManagement)ScopeManagement.InvalidScopeID;
            }
            catch (FaultException fex)
            {
                CommanVariables.WriteErrorLog(fex);
                _scopeManagement = (ScopeManagement)ScopeManagement.InvalidScopeID;
            }
            catch (CommunicationException cex)
            {
                CommanVariables.WriteErrorLog(cex);
                _scopeManagement = (ScopeManagement)ScopeManagement.InvalidScopeID;
            }
            catch (Exception ex)
            {
                CommanVariables.WriteErrorLog(ex);
                _scopeManagement = (ScopeManagement)ScopeManagement.InvalidScopeID;
            }
        }

#endif
        private void bgwLoadScope_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }
    }
}
