/*
 * Runs the main window of a service controller. The user picks a default or typed install port,
 * checks whether a typed port is free, starts the installed service and sees its state. Loading
 * and install/restart work go through BackgroundWorkers whose DoWork handlers pass the real work
 * back to the UI thread with Invoke, while a FormProgress dialog is on screen. The matching
 * RunWorkerCompleted handler closes that dialog, so formProgress must be assigned before a worker
 * starts. After an install or restart, missedconfig decides whether the user is sent on to the
 * scope tab.
 */
namespace ServiceController
{
    using System;
    using System.ComponentModel;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using ValriRix;
    using GeneralLib.FormUtil;
    using GeneralLib.Install;
    using SelfServiceComman;
    using ServiceController.Properties;

    public partial class Form1 : FormBase
    {
        private bool installed = false;
        private FormProgress formProgress = null;
        private HLTabControl tabControl = null;
        /// <summary>
        /// Read only by bgwRestart_RunWorkerCompleted, where just the Scope value changes what
        /// happens next.
        /// </summary>
        private MissingConfiguration missedconfig;
        private bool changesOccur = false;
        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private Panel pnlContainer;
        private Panel pnlInstall;
        private RadioButton rbDefualt;
        private TextBox tbServiceport;
        private Label lblIntallPortInfo;
        private RadioButton rbManul;
        private Button btnCancel;
        private Button btnReStart;
        private Label label5;
        private Label label3;
        private Label lblServiceName;
        private Label label1;
        private Button btnPortavailability;
        private Panel pnlAfterInstall;
        private Label lblInstalledPortInfo;
        private TextBox tbPort;
        private Label label6;
        private Panel pnlFooter;
        private Button btnInstalledPortAvailability;
        private Label lblStatus;
        private Label lblDisplayName;
        private BackgroundWorker bgwLoad;
        private BackgroundWorker bgwRestart;
        private BackgroundWorker bgwPortAvailability;
        private TextBox tbStatus;
        private TextBox tbDisplayName;
        private TextBox tbServiceName;
        private Label lblSliter;
        private ASNTabControl tcContainer;
        private TabPage tpServiceControl;
        private TabPage tbDBConfig;
        private UCDBConfiguration ucdbConfiguration1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel pnlLastFooter;
        private Button btMainCancel;
        private Button btnNext;
        private Button btnStop;
        private Button btnStart;
        private Panel pnlHeader;
        private RadioButton rbScope;
        private RadioButton rbDatabase;
        private RadioButton rbService;
        private Label lblMainInfo;
        private BackgroundWorker bgwDbInst;
        private TabPage tpScopeConfig;
        private FormNewScopeManagement formNewScopeManagement1;
        private BackgroundWorker bgwScope;
        private BackgroundWorker bgwUpdateChecker;
        private Label lblInfo;
        private Label lblServiceInfo;
        private static EventHandler defaultHandler;

        public Form1()
        {
            this.InitializeComponent();
            // These boxes only display service name, display name and status, which the code fills
            // in; btnStart_Click, for one, writes the status text.
            this.tbServiceName.ReadOnly = this.tbDisplayName.ReadOnly = this.tbStatus.ReadOnly = true;
            // All three section radio buttons share one checked back colour taken from the theme
            // manager, so whichever section is selected shows the same highlight.
            this.rbService.FlatAppearance.CheckedBackColor = GetMainHeaderStartBackColor(FormBase.themeManager);
            this.rbScope.FlatAppearance.CheckedBackColor = GetMainHeaderStartBackColor(FormBase.themeManager);
            this.rbDatabase.FlatAppearance.CheckedBackColor = GetMainHeaderStartBackColor(FormBase.themeManager);
        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            UtilityConfig.DrawWaterMarkerImage(sender, e);
        }

        private void rbDefualt_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so the state is tested and
            // only the newly checked button acts; the matching handler below re-enables the port
            // controls.
            if (this.rbDefualt.Checked)
            {
                this.tbServiceport.Enabled = this.btnPortavailability.Enabled = false;
            }
        }

        private void rbManul_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbManul.Checked)
            {
                this.tbServiceport.Enabled = this.btnPortavailability.Enabled = true;
            }
        }

        private void btnPortavailability_Click(object sender, EventArgs e)
        {
            int num;
            // Text that is not a whole number, such as "80a", only puts a message in lblInfo and
            // leaves the port result label as it was.
            if (string.IsNullOrEmpty(this.tbServiceport.Text) || !int.TryParse(this.tbServiceport.Text, out num))
            {
                this.lblInfo.Text = MessageStore.RetrieveMessage(MsgIndex.EMPTY_PORT_MESS);
                return;
            }

            // A returned port that differs from the requested one is treated as the requested port
            // being in use. For example, asking for 8080 and getting 8081 formats both numbers
            // into the "used" message in the error colour.
            int num2 = GetUnusedPort(num);
            if (num != num2)
            {
                this.lblIntallPortInfo.ForeColor = GetErrorColor();
                this.lblIntallPortInfo.Text = string.Format(MessageStore.RetrieveMessage(MsgIndex.PORT_USED_MESG), num, num2);
            }
            else
            {
                this.lblIntallPortInfo.ForeColor = GetSuccessColor();
                this.lblIntallPortInfo.Text = string.Format(MessageStore.RetrieveMessage(MsgIndex.AVIALBLE_PORT_MEASSG), num);
            }
        }

        /// <summary>
        /// Same check as btnPortavailability_Click, but it reads tbPort and writes
        /// lblInstalledPortInfo for the panel of an already installed service.
        /// </summary>
        private void btnInstalledPortAvailability_Click(object sender, EventArgs e)
        {
            int num;
            if (string.IsNullOrEmpty(this.tbPort.Text) || !int.TryParse(this.tbPort.Text, out num))
            {
                this.lblInfo.Text = MessageStore.RetrieveMessage(MsgIndex.EMPTY_PORT_MESS);
                return;
            }

            int num2 = GetUnusedPort(num);
            if (num != num2)
            {
                this.lblInstalledPortInfo.ForeColor = GetErrorColor();
                this.lblInstalledPortInfo.Text = string.Format(MessageStore.RetrieveMessage(MsgIndex.PORT_USED_MESG), num, num2);
            }
            else
            {
                this.lblInstalledPortInfo.ForeColor = GetSuccessColor();
                this.lblInstalledPortInfo.Text = string.Format(MessageStore.RetrieveMessage(MsgIndex.AVIALBLE_PORT_MEASSG), num);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            WinServiceInstallUtil.StartService(SSCommanVariables.ServiceName);
            // The fixed two-second pause gives the service time to change state before it is
            // queried; the state is then read twice, once for the two status texts and once for
            // the decision below.
            Thread.Sleep(2000);
            this.tbStatus.Text = this.lblStatus.Text = GetInstalledServiceState(SSCommanVariables.ServiceName).ToString();
            ServiceState countState = GetInstalledServiceState(SSCommanVariables.ServiceName);
            // Any other state returns early, leaving the button states and the status colour
            // unchanged.
            if ((countState != ServiceState.PENDING_START) && (countState != ServiceState.RUNNING))
            {
                return;
            }
            this.lblStatus.ForeColor = GetSuccessColor();
            this.btnStop.Enabled = true;
            this.btnStart.Enabled = false;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The update check starts on Load on its own worker, apart from the detail loading
            // that waits for Shown.
            this.bgwUpdateChecker.RunWorkerAsync();
        }

        // The details load once the window is shown: Mono raises Load while it is still creating the form's handle,
        // before the form knows its thread, so bgwLoad's Invoke would build the controls on the worker thread.
        private void Form1_Shown(object sender, EventArgs e)
        {
            this.formProgress = new FormProgress("Loading the service details . . .", false);
            this.bgwLoad.RunWorkerAsync();
            // The worker is started first so loading runs while the progress dialog is displayed;
            // bgwLoad_RunWorkerCompleted closes it afterwards.
            ShowChildFormDialog(this, this.formProgress);
        }

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // Invoke blocks this worker thread until OnServiceDetailsRequested has finished on the
            // UI thread, so RunWorkerCompleted only fires once the details are loaded.
            this.Invoke(new EventHandler(this.OnServiceDetailsRequested));
        }

        private void bgwLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.formProgress.Close();
        }

        private void bgwRestart_DoWork(object sender, DoWorkEventArgs e)
        {
            // As with loading, the install or restart itself runs on the UI thread; the worker
            // just waits for it, which lets the progress dialog be closed afterwards.
            this.Invoke(new EventHandler(this.OnInstallOrRestartService));
        }

        private void bgwRestart_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.formProgress.Close();
            // Only a missing scope configuration moves on: the second tab is selected, the scope
            // button is checked and the Next button is relabelled with the finish message.
            if (this.missedconfig != MissingConfiguration.Scope)
            {
                return;
            }
            this.tabControl.SelectedIndex = 1;
            this.rbScope.Checked = true;
            this.btnNext.Text = MessageStore.RetrieveMessage(MsgIndex.FINISH_MESS);
        }

        private void bgwPortAvailability_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void bgwPortAvailability_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
    }
}
