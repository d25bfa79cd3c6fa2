/*
 * The form configures and installs a Windows service, and it works in one of two modes depending
 * on the service's current state. FirstLoad reads the saved service settings, queries the service
 * and then builds one of two layouts. If the service is found, it shows a management layout with a
 * scopes control wired to this form's handlers. Otherwise it shows a first-run wizard, moving the
 * tab pages into a new header tab control. Fields such as install, runFirst, currentConfig,
 * totalsteps and changesOccur carry the chosen mode and edit state to the form's other handlers.
 */
using ValriRix;
using GeneralLib;
using GeneralLib.FormUtil;
using GeneralLib.Install;
using Microsoft.Web.Administration;
using SelfServiceComman;
using ServiceController;
using Setup.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Setup
{
    public partial class FormServiceConfig : FormBase
    {
        public FormServiceConfig()
        {
            // currentConfig is created first, so the dictionary exists before any later setup code
            // or handler writes to it.
            currentConfig = new Dictionary<int, MissingConfiguration>();
            InitializeFormBase(this);
            InitializeComponent();
            // The style calls come after InitializeComponent because the controls they style,
            // including the embedded database and scope controls, are only created there.
            ApplyDefaultControlStyles(this);
            ApplyControlStyles(this, ucdbConfiguration1);
            ApplyControlStyles(this, formNewScopeManagement1);
            this.Text = Langauage.GetMessageFromResource(LangMsg.MSG37, SSCommanVariables.ApplicationName, Assembly.GetExecutingAssembly().GetName().Version.ToString(), SSCommanVariables.CompanyName);
            rbtnServiceConfig.FlatAppearance.CheckedBackColor = FormBase.themeManager.MainHeaderStartBackColor;
            rbtnScopeConfig.FlatAppearance.CheckedBackColor = FormBase.themeManager.MainHeaderStartBackColor;
            rbtnWebConfig.FlatAppearance.CheckedBackColor = FormBase.themeManager.MainHeaderStartBackColor;
            rbtnDatabase.FlatAppearance.CheckedBackColor = FormBase.themeManager.MainHeaderStartBackColor;
        }

        private void tlpHeader_Paint(object sender, PaintEventArgs e)
        {

        }

        public void FirstLoad()
        {
            // The settings file is read outside the try block, so a failure here is not caught by
            // the handler below.
            ServiceSetting serviceSettings = (ServiceSetting)deserializeObjectFromFile(System.IO.Path.Combine(FormDemo.serviceExePath, GlobalDefinations.servicesettingsfile));

            // The same port value is reused later for both layouts' port labels and for the
            // install port textbox.
            int originalPort = FindUnusedSitePort(8884);

            try
            {
                ServiceState serviceState = QueryServiceState(GlobalDefinations.service);

                // Only these three states count as installed. For example, RUNNING enables Stop
                // and disables Start, and STOPED does the reverse.
                if (serviceState == ServiceState.START_PENDING || serviceState == ServiceState.RUNNING || serviceState == ServiceState.STOPED)
                {
                    install = true;

                    btnStart.Enabled = serviceState == ServiceState.STOPED;

                    btnStop.Enabled = serviceState == ServiceState.START_PENDING || serviceState == ServiceState.RUNNING;

                    System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(GlobalDefinations.service);

                    tbServiceName.Text = lblServiceName.Text = serviceController.ServiceName;
                    tbDisplayName.Text = lblDisplayName.Text = serviceController.DisplayName;
                    lblStatus.ForeColor = Color.Green;
                    tbStatus.Text = lblStatus.Text = serviceController.Status.ToString();
                    tbPort.Text = serviceSettings.TcpPort.ToString();
                    pnlAfterInstall.Visible = true;
                    pnlInstall.Visible = false;

                    // Tab page 1 is cleared so the scopes control built here replaces whatever the
                    // designer put on that page.
                    tcServiceConfig.TabPages[1].Controls.Clear();

                    // The delegates connect the scopes control to this form's EditScope,
                    // ScopeStatus, PopulateGrid and SaveScope, so its actions run this form's
                    // logic.
                    UCScopes ucScopes = new UCScopes();
                    ucScopes.editscope = new SSCommanVariables.EditScope(EditScope);
                    ucScopes.scopeStatus = new SSCommanVariables.ScopeStatus(ScopeStatus);
                    ucScopes.populateScopes = new SSCommanVariables.PopulateScopes(PopulateGrid);
                    ucScopes.saveScope = new SSCommanVariables.SaveScope(SaveScope);
                    ucScopes.Dock = DockStyle.Fill;
                    tcServiceConfig.TabPages[1].Controls.Add(ucScopes);
                    ucScopes.Show();
                    ApplyControlStyles(this, ucScopes);

                    lblInstalledPortInfo.Text = String.Format("Service installed in port {0}", originalPort);
                    btnCancel.Visible = true;
                    lblServiceInfo.Visible = false;

                    // Rows 0–4 and 7 are collapsed to zero height, leaving rows 5 and 6 as the
                    // visible management area.
                    tlpMain.RowStyles[0].Height = 0f;
                    tlpMain.RowStyles[1].Height = 0f;
                    tlpMain.RowStyles[2].Height = 0f;
                    tlpMain.RowStyles[3].Height = 0f;
                    tlpMain.RowStyles[4].Height = 0f;
                    tlpMain.RowStyles[7].Height = 0f;

                    btnCancel.Text = "Close";
                    btnNext.Visible = rbtnWebConfig.Visible = false;
                    rbtnScopeConfig.Visible = false;
                    rbtnDatabase.Visible = false;
                    rbtnServiceConfig.Visible = false;
                    btnCreate.Visible = true;
                    LoadGINADetails();
                }
                else
                {
                    // This is the first-run path. Entry 0 of currentConfig is marked with
                    // MissingConfiguration.Instance, and totalsteps is incremented further down.
                    runFirst = true;
                    btnServiceCancel.Visible = false;
                    install = false;
                    currentConfig[0] = MissingConfiguration.Instance;

                    // Rows 5 and 6 are collapsed here, the opposite of the installed layout.
                    tlpMain.RowStyles[6].Height = 0f;
                    tlpMain.RowStyles[5].Height = 0f;

                    lblServiceInfo.Visible = true;
                    btnStart.Visible = false;
                    rbtnServiceConfig.Checked = true;
                    btnStop.Visible = false;
                    lblMaiInfo.Visible = true;

                    // Row 4 is switched to 100 percent height, so the header tab control that
                    // HideHeader places in row 4 fills the form.
                    tlpMain.RowStyles[4].SizeType = SizeType.Percent;
                    tlpMain.RowStyles[4].Height = 100f;

                    formNewScopeManagement1.saveScope = new SSCommanVariables.SaveScope(SaveScope);
                    formNewScopeManagement1.HideFooter = true;
                    formNewScopeManagement1.ShowFooterText = false;
                    TriggerShowOnStartup(ucdbConfiguration1);

                    HideHeader();
                    ApplyDefaultControlStyles(this);

                    btnReStart.Visible = false;
                    tbServiceName.Text = lblServiceName.Text = GlobalDefinations.service;
                    tbDisplayName.Text = lblDisplayName.Text = GlobalDefinations.serviceDisplupName;
                    lblStatus.ForeColor = Color.Red;
                    tbStatus.Text = lblStatus.Text = "-";
                    tbServiceport.Text = originalPort.ToString();
                    pnlAfterInstall.Visible = false;
                    pnlInstall.Visible = true;
                    btnReStart.Text = "Install";
                    lblIntallPortInfo.Text = String.Format("Service installed in port {0}", originalPort);
                    btnCreate.Visible = false;

                    totalsteps++;
                    LoadScopeDetails();
                    LoadDatabaseDetails();
                }

                // These database delegates are wired in both modes, after the branch-specific
                // setup.
                ucdbConfiguration1.createDatabase = new SSCommanVariables.CreateDatabase(CreateDataBase);
                ucdbConfiguration1.getDBManagement = new SSCommanVariables.GetDBManagement(GetDBManagement);
                LoadWebServiceDetails();
            }
            catch { }

        }

        /// <summary>
        /// Nothing happens unless changesOccur is set and the user answers Yes. In that case tbPort
        /// is reloaded from TcpPort in the settings file and the change flag is cleared.
        /// </summary>
        private void btnServiceCancel_Click(object sender, EventArgs e)
        {
            if (!this.changesOccur)
            {
                return;
            }
            if (MessageBox.Show("Do you want to skip the changes and revert back", SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
            {
                return;
            }
            ServiceSetting serviceSettings = (ServiceSetting)deserializeObjectFromFile(System.IO.Path.Combine(FormDemo.serviceExePath, GlobalDefinations.servicesettingsfile));
            tbPort.Text = serviceSettings.TcpPort.ToString();
            this.changesOccur = false;
        }

        /// <summary>
        /// Moves every tab page except tpPreLogon from tcServiceConfig into a new HLTabControl,
        /// then hides the original control.
        /// </summary>
        private void HideHeader()
        {
            // The pages are first copied into a list because adding a TabPage to another
            // TabControl removes it from its current collection. Moving them inside the foreach
            // would change the collection while it is being enumerated.
            List<TabPage> list = new List<TabPage>();
            foreach (TabPage item in tcServiceConfig.TabPages)
            {
                list.Add(item);
            }
            headerTabControl = new HLTabControl();
            foreach (TabPage item in list)
            {
                // tpPreLogon is skipped, so it stays in the hidden tcServiceConfig and does not
                // appear in the wizard.
                if (item == tpPreLogon)
                {
                    continue;
                }
                headerTabControl.TabPages.Add(item);
            }
            foreach (TabPage item in headerTabControl.TabPages)
            {
                item.BackColor = Color.White;
            }
            tcServiceConfig.Visible = false;
            headerTabControl.Dock = DockStyle.Fill;
            // The new control goes into column 0, row 4, which FirstLoad has already resized to
            // fill the form.
            tlpMain.Controls.Add(headerTabControl, 0, 4);
            headerTabControl.Show();
        }
    }
}
