/*
 * Removes an installed product from a Windows machine. Clicking Continue starts a BackgroundWorker
 * whose DoWork kills related processes, looks up the install path and product code through
 * ProgramInfo, then removes the IIS site and pool, the Windows service and its database, and the
 * pre-logon MSI package. It then deletes known subfolders, runs msiexec on the main product and
 * deletes the install folder. Each progress message reaches the shared FormProgress through Invoke
 * because the work runs off the UI thread. Completion closes that dialog and exits the
 * application, and most steps swallow exceptions so later steps still run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ValriRix;
using GeneralLib;
using GeneralLib.Install;
using GeneralLib.WebServerUtil;
using StorageUtil;
using SelfServiceComman;

namespace MainUinstall
{
    public partial class Form1 : FormBase
    {
        #region Fields

        /// <summary>
        /// Assigned in BtnContinue_Click and read from both the worker thread and the completion
        /// handler; it stays null until Continue is clicked.
        /// </summary>
        private FormProgress formProgress;

        /// <summary>
        /// Process name for the client that DoWork kills; it has no extension, so
        /// GetFileNameWithoutExtension returns it unchanged.
        /// </summary>
        private readonly string GinaClientName = "GinaClientInstaller";

        /// <summary>
        /// Key passed to ProgramInfo.GetProductInfo to get the main product's installation path and
        /// product ID.
        /// </summary>
        private readonly string MainInstaller = "GinaSetup.sin";
        #endregion

        #region Constructor

        public Form1()
        {
            InitializeComponent();
            this.Text = string.Format("Uninstall - Version {0}", (Assembly.GetExecutingAssembly()).GetName().Version.ToString());
        }

        #endregion

        #region Events

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // Must be assigned before RunWorkerAsync, because the worker's Invoke calls
            // dereference formProgress as soon as DoWork starts.
            formProgress = new FormProgress("Uninstalling....", false);
            bgwUninstall.RunWorkerAsync();
            // Called after the worker has started, so the uninstall is already running when the
            // progress dialog appears.
            FormBase.ShowChildDialog(this, formProgress);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Only a Yes answer exits the application; No leaves the form open with nothing
            // changed.
            if (DialogResult.Yes == MessageBox.Show("Are you sure you want to cancel this Installation", "Cancel Installation", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                Application.Exit();           
        }

        #endregion

        #region BackGroung Worker

        /// <summary>
        /// Runs on a thread-pool thread, so every progress update goes through this.Invoke, which
        /// blocks until the UI thread has set the text.
        /// </summary>
        private void bgwUninstall_DoWork(object sender, DoWorkEventArgs e)
        {
            ProgramInfo pinfo;
            string installLocation;

            try
            {
                // Only processes[0] of each name is killed. All four lookups share one try, so an
                // exception from one Kill skips the names after it.
                var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GinaClientName));
                if (processes.Length > 0) processes[0].Kill();
                var processes1 = Process.GetProcessesByName(Path.GetFileNameWithoutExtension("GinaAdminClient"));
                if (processes1.Length > 0) processes1[0].Kill();
                var processes2 = Process.GetProcessesByName(Path.GetFileNameWithoutExtension("MessageAlert"));
                if (processes2.Length > 0) processes2[0].Kill();
                var processes3 = Process.GetProcessesByName(Path.GetFileNameWithoutExtension("StartGina"));
                if (processes3.Length > 0) processes3[0].Kill();
            }
            catch { }

            // This lookup is outside any try. An exception here ends DoWork, BackgroundWorker
            // hands it to RunWorkerCompleted as e.Error, that handler does not read it, and the
            // application exits.
            pinfo = ProgramInfo.GetProductInfo(MainInstaller);

            installLocation = pinfo.installationPath;

            this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Closing all server connections..."));
            // Web is handled first and the service second; UninstallService reads its database
            // settings from the Service folder before deleting that folder.
            UninstallWeb(installLocation);

            this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Uninstalling SolaceREST..."));
            UninstallService(installLocation);

            this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Closing Gina Client..."));
            UninstallPreLogon();

            this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Closing Gina Admin Client..."));

            try
            {
                // The six folder deletions share one try, so a failure such as a locked file skips
                // the remaining ones. Web and Service may already be gone after the earlier steps,
                // in which case their Exists checks skip them.
                var clientDir = Path.Combine(installLocation, "GinaClient");
                if (Directory.Exists(clientDir))
                {
                    this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Closing Gina Agent..."));
                    Directory.Delete(clientDir, true);
                }

                this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Uninstalling Gina Web..."));
                var adminClientDir = Path.Combine(installLocation, "GinaAdminClient");
                if (Directory.Exists(adminClientDir))
                {
                    this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Uninstalling Service components..."));
                    Directory.Delete(adminClientDir, true);
                }

                this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Checking services..."));
                var agentDir = Path.Combine(installLocation, "MessageAlert");
                if (Directory.Exists(agentDir))
                {
                    this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Uninstalling Gina components..."));
                    Directory.Delete(agentDir, true);
                }

                this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Removing agent files..."));
                var serviceDir = Path.Combine(installLocation, "Service");
                if (Directory.Exists(serviceDir))
                {
                    this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Removing service files..."));
                    Directory.Delete(serviceDir, true);
                }

                this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Checking web files..."));
                var webDir = Path.Combine(installLocation, "Web");
                if (Directory.Exists(webDir))
                {
                    this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Removing web files..."));
                    Directory.Delete(webDir, true);
                }

                this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Checking configuration files..."));
                var xmlDir = Path.Combine(installLocation, "xml");
                if (Directory.Exists(xmlDir))
                {
                    this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Removing configuration files..."));
                    Directory.Delete(xmlDir, true);
                }
            }
            catch { }

            // This is the only step whose error is shown to the user; every earlier failure is
            // silent.
            try
            {
                this.Invoke(new EventHandler((o, args) => formProgress.SetProgressText = "Removing installation..."));
                Process process = new Process();
                process.StartInfo.FileName = "msiexec.exe";
                // The product info is fetched again here for its product code. msiexec "/x <code>
                // /passive" uninstalls that product, showing only a progress bar.
                var productInfo = ProgramInfo.GetProductInfo(MainInstaller);
                var arguments = "/x " + productInfo.productID + " /passive";
                process.StartInfo.Arguments = arguments;
                process.Start();
                process.WaitForInputIdle();

                // Blocks the worker until msiexec finishes, so the install folder is deleted only
                // after the MSI removal has ended.
                process.WaitForExit();
                process.Close();

                // Recursively deletes whatever is left under the installation path, including
                // folders the earlier try did not reach.
                if (Directory.Exists(installLocation))
                    Directory.Delete(installLocation, true);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, "Component Uninstaller", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }     

        /// <summary>
        /// Runs on the UI thread after DoWork returns or throws. It closes the progress dialog and
        /// exits, whatever the outcome.
        /// </summary>
        private void bgwUninstall_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
            Application.Exit();
        }

        #endregion

        #region Functions
        /// <summary>
        /// Reads the site and pool names from Web\WebServiceSettings.xml. If that load fails, the
        /// outer catch swallows the error and neither the IIS items nor the Web folder are removed
        /// here. The one-second pauses add about 3 s in total.
        /// </summary>
        public void UninstallWeb(string filePath)
        {
            try
            {
                WebServiceSettings webServiceSettings = WebServiceSettings.Load(Path.Combine(filePath, "Web", "WebServiceSettings.xml"));

                this.Invoke(new EventHandler((send, e1) => formProgress.SetProgressText = "Removing web site..."));
                string message;
                // The site is removed before its application pool. The message out values are
                // never read.
                IISUtil.RemoveWebsite(webServiceSettings.WebsiteName, out message);
                System.Threading.Thread.Sleep(1000);

                this.Invoke(new EventHandler((send, e1) => formProgress.SetProgressText = "Removing web application pool..."));
                IISUtil.RemoveApplicationPool(webServiceSettings.ApplicationPool, out message);
                System.Threading.Thread.Sleep(1000);

                this.Invoke(new EventHandler((send, e1) => formProgress.SetProgressText = "Uninstalling web components..."));
                if (Directory.Exists(Path.Combine(filePath, "Web")) == true)
                {
                    try { Directory.Delete(Path.Combine(filePath, "Web"), true); }
                    catch (Exception) { }
                }
                System.Threading.Thread.Sleep(1000);                
            }
            catch { }
        }

        /// <summary>
        /// Waits 3 s, captures the database settings, and stops and uninstalls the service or kills
        /// its process. It then deletes the database unless it is a file-system edition. Any
        /// exception ends the method silently.
        /// </summary>
        private void UninstallService(string filePath)
        {
            try
            {
                System.Threading.Thread.Sleep(3000);

                ServiceState mStatus = WinServiceInstallUtil.GetServiceStatus(SSCommanVariables.ServiceName);

                string dbSettingPath = Path.Combine(filePath, "Service", GeneralVariables.ConfigDirName, DBVariables.DataBaseSettingFile);
                string dbSettingsXml = null;
                try
                {
                    // The settings are kept as an XML string because the Service folder, which
                    // holds this file, may be deleted below before the database step needs them.
                    if (File.Exists(dbSettingPath))
                        dbSettingsXml = XElement.Load(dbSettingPath).ToString();
                }
                catch { }

                // In Running, Paused or Unknown state the service is stopped, uninstalled and its
                // folder deleted. Any other state only kills the first process named after
                // ServiceExe and leaves the Service folder for DoWork's later delete.
                if (mStatus == ServiceState.Running || mStatus == ServiceState.Paused || mStatus == ServiceState.Unknown)
                {
                    this.Invoke(new EventHandler((sender, e) => formProgress.SetProgressText = "Stopping service SolaceJmsService..."));
                    WinServiceInstallUtil.StopService(SSCommanVariables.ServiceName);
                    WinServiceInstallUtil.Uninstall(SSCommanVariables.ServiceName);

                    System.Threading.Thread.Sleep(2000);

                    this.Invoke(new EventHandler((sender, e) => formProgress.SetProgressText = "Uninstalling service SolaceJmsService..."));
                    ServiceSetting serviceSetting = ServiceSetting.Load(Path.Combine(filePath, "Service", "ServiceSetting.xml"));
                    
                    try
                    {
                        if (Directory.Exists(Path.Combine(filePath, "Service")))
                            Directory.Delete(Path.Combine(filePath, "Service"), true);
                    }
                    catch { }

                    System.Threading.Thread.Sleep(2000);
                }
                else
                {
                    Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GeneralVariables.ServiceExe));
                    
                    if (processes.Length > 0)
                        processes[0].Kill();
                }

                // Stays null if the settings file was missing or unreadable, and then the database
                // step is skipped in both branches.
                if(dbSettingsXml != null)
                {
                    var xcDb = DBManagement.GetInstanceFromXmlString(dbSettingsXml);
                    // the file edition's tables were in Service/Config, removed with the folder
                    if (!xcDb.Edition.IsFileSystem)
                    {
                        DbUtil.DatabaseInstance = xcDb;

                        this.Invoke(new EventHandler((sender, e) => formProgress.SetProgressText = "Uninstalling local database..."));
                        DbUtil.DeleteDataBase();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the same msiexec pattern as the final DoWork step, for the product keyed
        /// "GinaPreLogon.sin". It waits for msiexec to exit before DoWork continues, and any
        /// failure, including the lookup, is swallowed.
        /// </summary>
        private void UninstallPreLogon()
        {
            try
            {
                this.Invoke(new EventHandler((sender, e) => formProgress.SetProgressText = "Clearing pre-logon services..."));
                Process process = new Process();
                process.StartInfo.FileName = "msiexec.exe";
                var pinfo = ProgramInfo.GetProductInfo("GinaPreLogon.sin");
                var arguments = "/x " + pinfo.productID + " /passive";
                process.StartInfo.Arguments = arguments;
                process.Start();
                process.WaitForInputIdle();
                process.WaitForExit();
                process.Close();
            }
            catch { }
        }
        #endregion
    }
}
