using ValriRix;
using GeneralLib;
using HelpDeskClient.Properties;
using ISSManager;
#if OTHER_VERSION
using ISSManager.Datacontracts;
#endif
using SelfServiceComman;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace HelpDeskClient
{
    public partial class FormHDClient : FormBase
    {
        #region Designer Controls

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlHead;
        private System.Windows.Forms.TableLayoutPanel tlpHead;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Panel pnlHeadTitle;
        private System.Windows.Forms.Label lblGlobalMessage;
        private System.Windows.Forms.Panel pnlTopRight;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.TableLayoutPanel tlpContent;
        private System.Windows.Forms.Label lblPageTitle;
        private System.Windows.Forms.Panel pnlContent;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miHelp;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.LinkLabel lblNotify;
        private System.Windows.Forms.Timer tmrNotify;
        private System.ComponentModel.BackgroundWorker bgwNotify;
        private System.Windows.Forms.Timer tmrBlink;
        private System.Windows.Forms.Label lblSpliter;
        private System.Windows.Forms.RadioButton rbRequests;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton rbUnlock;
        private System.Windows.Forms.RadioButton rbResetPassword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlStartUPContainer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblLoginUser;
        private ValriRix.BELLARIAComboBox asncmbTheme;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel llblLogout;
        private System.ComponentModel.BackgroundWorker bgwUpdateChecker;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeader;

        #endregion

        public static ServiceClient client;
        public static IHDClient hdClient;
        public static ICommonClient cmmnClient;
        FormStartup formStartup;

        //System tray
        private NotifyIcon trayIcon;
        private ContextMenuStrip trayMenu;
        private bool minimizedToTray;

        public static bool reset = false;
        public static bool unlock = false;
        public static bool updateprofile = false;
        public static bool other = false;

        static DateTime lastNotified = new DateTime();
        #region Controls

#if OTHER_VERSION
        private UcLogin ucLogin;
#endif
        private UcResetPassword ucReset;
        private UcUnlock ucUnlock;
        private UcUpdateProfile ucProfile;
        private UcNewRequests ucRequests;
        private UcHDReports ucReports;


        #endregion

        public static string processuser;
        private static string helpDeskName;

        #region Constructor

        bool _isFirstLoad;
#if OTHER_VERSION
        public FormHDClient()
        {
            _isFirstLoad = true;
            InitializeComponent();

            #region
            formStartup = new FormStartup();
            formStartup.Show();
            Application.DoEvents();
            
            #endregion
            

            tlpContent.Visible = false;
        }
#endif

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#if OTHER_VERSION
        private void InitFormClient()
        {
            try
            {
                this.Text = Settings.Default.HELP_DESK_NAME.ToUpper();

                client = new ServiceClient();
                hdClient = new IHDClient();
                cmmnClient = new ICommonClient();

                ucLogin = new UcLogin();
                ucLogin.AppMessageNotification += ucLogin_AppMessageNotification;

                if (string.IsNullOrEmpty(Settings.Default.COMPANYNAME.ToUpper()))
                    lblHeader.Text = COMPANYNAME.ToUpper();
                else
                    lblHeader.Text = Settings.Default.COMPANYNAME.ToUpper();

                Control[] retVal = pnlStartUPContainer.Controls.Find(Settings.Default.HELP_DESK_NAME.ToUpper(), true);

                if (retVal.Length > 0)
                    helpDeskName = retVal[0].Text;

                int addLoginRegions = Settings.Default.ADD_LOGIN_REGIONS;
                Int32 height = 0;
                switch (addLoginRegions)
                {
                    case 1:
                        height = 139;
                        break;
                    case 2:
                        height = 210;
                        break;
                    case 3:
                        height = 281;
                        break;
                    case 4:
                        height = 354;
                        break;
                    case 5:
                        height = 426;
                        break;
                    default:
                        break;

                };
                this.Height += height;
                this.Size = new System.Drawing.Size(1199, 747 + height);
                this.ClientSize = new System.Drawing.Size(1181, 687 + height);
                ucLogin.AddRegions = addLoginRegions;
                ucLogin.LoginDomain = this.LoginDomain;
                ucLogin.GetLoginDetails();
                loadContent(ucLogin);

                LoginDomain = ucLogin.LoginDomain;
                LoginServer = ucLogin.LoginServer;
                LoginUser = ucLogin.LoginUserRegular;
                LoginUserFullName = ucLogin.LoginUser;
                Loginpassword = ucLogin.Loginpassword;
                Settings.Default.HELP_DESK_NAME = helpDeskName;
                ResetFormClient();
                ucLogin.FocusLoginId();
                this.lblDomain.Text = "Domain Name - " + LoginDomain.ToUpper();
                bgwUpdateChecker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Message.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
        }

        private void ucLogin_AppMessageNotification(UcBase sender, string message)
        {
            this.lblMessage.Text = message;
        }

        #region Protected Functions

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            showNotification(new DateTime(), LastNotification);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ucLogin.FocusLoginId();
        }

        #endregion

        #region Private Functions

        private void setControlWidth(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                control.Width = parent.Width;
            }
        }

        private void setControlHeight(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                control.Height = parent.Height;
            }
        }

        private void ResetFormClient()
        {
            lblPageTitle.Text = "Helpdesk Clients";

            hideMenuItems();
            hideControls();
            setPageTitle("HELPDESK CLIENTS");
            hideContent();
        }

        public void SetIdleTime()
        {
            bgwIdleTime.RunWorkerAsync();
        }

        public void SetReset()
        {
            reset = false;
            this.ucLogin.Visible = false;
            loadContent(ucReset);
        }

        public void SetUnlock()
        {
            unlock = false;
            this.ucLogin.Visible = false;
            loadContent(ucUnlock);
        }

        public void ProfileUpdation()
        {
            updateprofile = false;
            this.ucLogin.Visible = false;
            loadContent(ucProfile);
        }

        private void biNewRequests_BaseClick(UcBase sender)
        {
            hideControls();
            loadContent(ucRequests);
        }
        private void biProfile_BaseClick(UcBase sender)
        {
            hideControls();
            loadContent(ucProfile);
        }
        private void biReport_BaseClick(UcBase sender)
        {
            hideControls();
            loadContent(ucReports);
        }

        #endregion

        private void FormHDClient_Load(object sender, EventArgs e)
        {
            updateprofileToolStripMenuItem.Visible = false;
            this.ucReset = new UcResetPassword();
            this.ucUnlock = new UcUnlock();
            this.ucProfile = new UcUpdateProfile();
            this.ucRequests = new UcNewRequests();
            this.ucReports = new UcHDReports();
            pnlStartUpVisible(true);
        }


        private void rbLogin_CheckedChanged(object sender, EventArgs e)
        {
            ucLogin.LoginDomain = this.LoginDomain;
            ucLogin.GetLoginDetails();
            loadContent(ucLogin);
            if (rbAppLogin.Checked)
            {
                ucLogin.FocusLoginId();
                this.ShowPageItems();
            }
        }
        private void rbResetPassword_CheckedChanged(object sender, EventArgs e)
        {
            ucReset.ResetForm();
            loadContent(ucReset);
        }

        private void rbUnlockAD_CheckedChanged(object sender, EventArgs e)
        {
            ucUnlock.ResetForm();
            loadContent(ucUnlock);
        }

        private void rbUpdateProfile_CheckedChanged(object sender, EventArgs e)
        {
            ucProfile.ResetFormClient();
            loadContent(ucProfile);
        }

        private void rbRequests_CheckedChanged(object sender, EventArgs e)
        {
            loadContent(ucRequests);
        }

        private void rbReports_CheckedChanged(object sender, EventArgs e)
        {
            loadContent(ucReports);
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Loginpassword))
                {
                    if (FormHDClient.client.ExpireSession(LoginServer, LoginUser, Loginpassword))
                    {
                        MessageBox.Show("User Session Expired Successfully..!", Message.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                        MessageBox.Show("User Session Not Expired", Message.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                if (ex is EndpointNotFoundException
                    || ex is ServerTooBusyException)
                    MessageBox.Show("Sorry. You are unable to communicate with server. Please check the network." + ex.Message, Message.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {
                    MessageBox.Show(ex.Message, Message.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            showNotification(new DateTime(), LastNotification);
        }

        private void debugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            tmrNotify.Stop();
        }

        private void FormHDClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!minimizedToTray && !e.Cancel)
            {
                try
                {
                    FormHDClient.client.ExpireSession(FormHDClient.client.GetReadableServerName(ucLogin.LoginServer), ucLogin.LoginUser, ucLogin.Loginpassword);
                }
                catch (CommunicationException)
                {
                }
                catch (TimeoutException)
                {
                }
            }
        }

        private void bgwUpdateChecker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            UpdateChecker updater = new UpdateChecker(CurrentPrgVersion, "GardaLinSelfService", Settings.Default.UPDATES_PATH);
            updater.CheckForUpdate();
            if (updater.HasUpdate)
            {
                if ((DialogResult)this.Invoke(new Func<DialogResult>(() => MessageBox.Show("Software Updates are available. \n\nClick OK to start updating now.", "ASPIRE", MessageBoxButtons.OKCancel, MessageBoxIcon.Information))) == System.Windows.Forms.DialogResult.OK)
                {
                    this.Invoke((MethodInvoker)delegate { this.Cursor = System.Windows.Forms.Cursors.WaitCursor; });
                    UpdateFiles files = client.GetUpdateFiles(updater.CurrentVersion);

                    updater.Update(files);
                    this.Invoke((MethodInvoker)delegate { this.Cursor = System.Windows.Forms.Cursors.Default; });
                    string updater_location = System.Reflection.Assembly.GetAssembly(typeof(FormHDClient)).CodeBase.ToString();
                    updater_location = updater_location.Substring(0, updater_location.LastIndexOf('/') + 1) + "Updater.exe";
                    if (updater_location.ToLower().StartsWith("file:///"))
                        updater_location = updater_location.Remove(0, 8);

                    updater_location = updater_location.Replace("\\\\", "");
                    updater_location = updater_location.Replace("/", "\\");
                    if (new FileInfo(updater_location).Exists)
                    {
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                        psi.FileName = updater_location;
                        psi.Verb = "runas";
                        System.Diagnostics.Process.Start(psi);
                    }
                    Environment.Exit(0);
                }
            }
        }
#endif
    }

}
