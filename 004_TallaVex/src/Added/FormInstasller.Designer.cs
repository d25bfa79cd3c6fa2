// FormInstasller's constructor and designer part (missing from the first commit: its three pieces hold the handlers and
// helpers but no constructor, InitializeComponent or field). Written from what the pieces use: one row of buttons per
// component (service, web portal, pre-logon client), the version labels LoadDetails fills, the portal links, the
// background workers; the handlers of the pieces are wired to the controls they update. Also the members the pieces
// call and nothing holds: the msiexec install/uninstall, the component's configurator start, stopping the service and
// its process, removing the install folder and its registry record, the service's install and the two uninstall starts.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeneralLib.Install;
using GeneralLib.RegUtil;
using SelfServiceComman;
using ValriRix;

namespace Setup
{
    public partial class FormInstasller
    {
        /// <summary>The pre-logon client package (read by the configuration screen's pre-logon page too).</summary>
        internal static readonly string GinaClientName;

        // product names (as the Uninstall registry lists them) and setup files of the AdSysNet components
        private readonly string ServiceComponentName = "ADSysNetPMService";
        private readonly string WebComponentName = "ADSysNetPMWeb";
        private readonly string ServiceComponentSetUp = "ADSysNetPMServiceSetup.msi";
        private readonly string UserComponentSetUp = "ADSysNetPMWebSetup.msi";
        private readonly string AdminConsoleSetUp = "ADSysNetPMAdminSetup.exe";
        private readonly string HelpDeskSetUp = "ADSysNetPMHelpDeskSetup.exe";
        // the service's configurator: the service manager, in the service's install folder
        private readonly string ServiceConfigurator = "ServiceController.exe";

        private FormProgress formProgress;
        private bool _deleteDatabase;

        private Label lblSvcInstalledVer, lblUserInstVer;
        private Button btnSvcInst, btnSvcRepair, btnSvcUninst, btnLaunchService;
        private Button btnWebInst, btnWebRepair, btnWebUninst, btnWebConfig;
        private Button btnGinaInst, btnGinaRepair, btnGinaUninst, btnLaunchGina;
        private LinkLabel llblOpenWeb, llblLaunchAdmin, llblLaunchHD, linkLabel1;
        private BackgroundWorker bgwLoad, bgwUpdateChecker, bgwService, bgwWebUninst, bgwAdminDownload, bgwHelpdeskDownload;

        public FormInstasller()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.SuspendLayout();
            AddTitle("Self Service service", 12);
            this.lblSvcInstalledVer = AddLabel("Not installed", 36);
            this.btnSvcInst = AddButton("Install", 0, 60, btnSvcInst_Click);
            this.btnSvcRepair = AddButton("Repair", 1, 60, btnSvcInst_Click);
            this.btnSvcUninst = AddButton("Uninstall", 2, 60, btnSvcUninst_Click);
            this.btnLaunchService = AddButton("Configure", 3, 60, UpdateServiceState);
            AddTitle("Web portals", 104);
            this.lblUserInstVer = AddLabel("Not installed", 128);
            this.btnWebInst = AddButton("Install", 0, 152, UpdateWebButtons);
            this.btnWebRepair = AddButton("Repair", 1, 152, ResetWebButtons);
            this.btnWebUninst = AddButton("Uninstall", 2, 152, btnWebUninst_Click);
            this.btnWebConfig = AddButton("Configure", 3, 152, null);
            this.llblOpenWeb = AddLink("User portal", 0, 188, null);
            this.llblLaunchAdmin = AddLink("Admin portal", 1, 188, null);
            this.llblLaunchHD = AddLink("Help desk portal", 2, 188, null);
            AddTitle("Pre-logon client", 224);
            this.btnGinaInst = AddButton("Install", 0, 248, UpdateGinaButtons);
            this.btnGinaRepair = AddButton("Repair", 1, 248, UpdateGinaRepairState);
            this.btnGinaUninst = AddButton("Uninstall", 2, 248, null);
            this.btnLaunchGina = AddButton("Configure", 3, 248, null);
            this.linkLabel1 = AddLink("Company logo", 0, 292, linkLabel1_LinkClicked_1);
            this.bgwLoad = AddWorker(bgwLoad_DoWork, null);
            this.bgwUpdateChecker = AddWorker(null, null);
            this.bgwService = AddWorker(bgwService_DoWork, bgwService_RunWorkerCompleted);
            this.bgwWebUninst = AddWorker(bgwWebUninst_DoWork, bgwWebUninst_RunWorkerCompleted);
            this.bgwAdminDownload = AddWorker(bgwAdminDownload_DoWork, bgwAdminDownload_RunWorkerCompleted);
            this.bgwHelpdeskDownload = AddWorker(bgwHelpdeskDownload_DoWork, bgwHelpdeskDownload_RunWorkerCompleted);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(460, 324);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormInstasller";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Self Service Component Installer";
            this.Load += Form1_Load;
            this.ResumeLayout(false);
        }

        private void AddTitle(string text, int y)
        {
            Label title = AddLabel(text, y);
            title.Font = new Font(Font, FontStyle.Bold);
        }

        private Label AddLabel(string text, int y)
        {
            Label label = new Label { AutoSize = true, Location = new Point(12, y), Text = text };
            this.Controls.Add(label);
            return label;
        }

        private Button AddButton(string text, int column, int y, EventHandler click)
        {
            Button button = new Button { Location = new Point(12 + column * 110, y), Size = new Size(100, 26), Text = text };
            if (click != null)
            {
                button.Click += click;
            }
            this.Controls.Add(button);
            return button;
        }

        private LinkLabel AddLink(string text, int column, int y, LinkLabelLinkClickedEventHandler clicked)
        {
            LinkLabel link = new LinkLabel { AutoSize = true, Location = new Point(12 + column * 110, y), Text = text };
            if (clicked != null)
            {
                link.LinkClicked += clicked;
            }
            this.Controls.Add(link);
            return link;
        }

        private BackgroundWorker AddWorker(DoWorkEventHandler work, RunWorkerCompletedEventHandler completed)
        {
            BackgroundWorker worker = new BackgroundWorker();
            if (work != null)
            {
                worker.DoWork += work;
            }
            if (completed != null)
            {
                worker.RunWorkerCompleted += completed;
            }
            return worker;
        }

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke(new MethodInvoker(LoadDetails));
        }

        /// <summary>Install and Repair of the service: msiexec installs its package, then the buttons show the installed state.</summary>
        private void btnSvcInst_Click(object sender, EventArgs e)
        {
            InstallorUninstall(true, ServiceComponentSetUp, ServiceComponentName);
            LoadDetails();
        }

        private void btnSvcUninst_Click(object sender, EventArgs e)
        {
            DialogResult answer = MessageBox.Show("The service will be removed. Delete its database as well?", "Uninstall", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel)
            {
                return;
            }
            _deleteDatabase = answer == DialogResult.Yes;
            RunWithProgress(bgwService, "Uninstalling the service . . .");
        }

        private void btnWebUninst_Click(object sender, EventArgs e)
        {
            RunWithProgress(bgwWebUninst, "Uninstalling the web portals . . .");
        }

        private void RunWithProgress(BackgroundWorker worker, string text)
        {
            formProgress = new FormProgress(text, false);
            worker.RunWorkerAsync();
            FormBase.ShowChildDialog(this, formProgress);
        }

        // the uninstall steps run on the screen's thread (they update formProgress), as the worker hands them over
        private void UninstallService()
        {
            Invoke(new EventHandler(UninstallUserComponents));
        }

        private void UninstallWeb()
        {
            Invoke(new EventHandler(UninstallWebComponent));
        }

        /// <summary>Runs msiexec: installs the package at path, or removes the installed product by its product code.</summary>
        private void InstallorUninstall(bool isInst, string path, string productName)
        {
            try
            {
                Enabled = false;
                using (Process proc = new Process())
                {
                    proc.StartInfo.FileName = "msiexec.exe";
                    proc.StartInfo.Arguments = isInst ? " /qr /i \"" + path + "\"" : " /qr /x " + GetProductInfo(productName).productID;
                    proc.Start();
                    proc.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Enabled = true;
            }
        }

        private void Uninstall(string productName)
        {
            InstallorUninstall(false, string.Empty, productName);
        }

        /// <summary>Starts the component's configuration program in its install folder: the service manager for the service, else the program named after the component.</summary>
        private void ConfigureComponent(string componentName, string installationPath)
        {
            try
            {
                using (Process process = Process.Start(Path.Combine(installationPath, componentName == ServiceComponentName ? ServiceConfigurator : componentName + ".exe")))
                {
                    process.WaitForInputIdle();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Stops the Windows service when it runs (there is no Service Control Manager on Linux: KillProcess follows).</summary>
        private static void StopService(string serviceName)
        {
            try
            {
                if (WinServiceInstallUtil.GetServiceStatus(serviceName) == ServiceState.Run)
                {
                    WinServiceInstallUtil.StopService(serviceName);
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
            }
        }

        private static void KillProcess(string processName)
        {
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                process.Kill();
            }
        }

        private static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>Removes the folder when nothing is left in it; true when it is gone.</summary>
        private static bool DeleteEmptyDir(string directory)
        {
            if (Directory.Exists(directory) && !Directory.EnumerateFileSystemEntries(directory).Any())
            {
                Directory.Delete(directory);
            }
            return !Directory.Exists(directory);
        }

        /// <summary>Forgets the install location the uninstall read (the PathName record of the product).</summary>
        private static void RemoveInstallLocationRegistry(string installLocation, bool deleteRecord)
        {
            if (deleteRecord)
            {
                RegUtils.DeleteRegisteredDetails(SSCommanVariables.ApplicationName, "PathName");
            }
        }

        private static class PGSupporter
        {
            /// <summary>The product's install folder, as the setup recorded it (PathName record).</summary>
            public static string GetAdSelfServiceInstallLocation()
            {
                string location;
                return RegUtils.GetRegisteredDetails(SSCommanVariables.ApplicationName, "PathName").TryGetValue("PathName", out location) ? location : string.Empty;
            }
        }
    }
}
