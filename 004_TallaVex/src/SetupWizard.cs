/*
 * Runs installs and uninstalls of several components through msiexec and keeps each component's
 * link labels and status labels in step with what is actually installed. The constructor fills in
 * the component names and setup file names that the click handlers pass to InstallorUninstall and
 * Install.RetrieveSoftwareInfo. After each msiexec run, a handler queries the installed state
 * again and changes its labels only if that query confirms the expected result. A background
 * update check downloads a policy XML keyed by the running assembly version, then compares
 * versions on the UI thread to reveal uninstall links. Loading the form starts the bgwLoad worker,
 * and several handlers delegate to Refresh methods through Invoke.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using ValriRix;
using SydaVan;
using GeneralLib.Install;

namespace Setup
{
    using System.Runtime.CompilerServices;

    public partial class SetupWizard : FormBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetupWizard()
        {
            // InitializeComponent has to run before anything touches the designer controls. The
            // names below are looked up by Install.RetrieveSoftwareInfo, and the .msi names are
            // handed to msiexec as paths. Because those paths are relative, msiexec resolves them
            // against the directory it is started in.
            InitializeComponent();
            GinaClientName = "PasswordGinaManager";
            ServiceComponentName = "GardaLinPMService";
            UserComponentName = "GardaLinPMSS";
            HelpDeskName = "IIS site and GardaLinPMAdminPortal application";
            ServiceComponentSetUp = "GardaLinPMServiceSetup.msi";
            UserComponentSetUp = "GardaLinPMSSSetup.msi";
            HelpDeskSetUp = "SetupPasswordManager3HelpDesk.exe";
            PreLogonClient32Setup = "PasswordPrelogon32Manager.msi";
            PreLogonClient64Setup = "PasswordPrelogon64Manager.msi";
            AdminConsoleSetUp = "GardaLinPMAdminSetup.msi";
            AdminConsoleName = "GardaLinPMSSAdmin";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bgwUpdateChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            // When the policy turns update checks off, the worker returns at once and no link
            // visibility changes.
            if (ApplicationPolicy.CheckForUpdates)
            {
                try
                {
                    HttpWebRequest request;
                    var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    var url = string.Format(@"http://projects.gardalin.com/password-manager-xml/{0}/Policies.xml", version);
                    request = (HttpWebRequest)WebRequest.Create(url);
                    StreamReader sr = null;
                    var strResponse = string.Empty;
                    EventHandler resultHandler = null;

                    // The lambda captures strResponse by reference. When Invoke runs it, it reads
                    // the text downloaded further down, not the empty string it had when the
                    // lambda was created.
                    resultHandler = (o, eargs) =>
                                        {
                                            // This parse sits outside the inner try, so malformed
                                            // XML throws out of Invoke and is swallowed by the
                                            // outer catch.
                                            var ex = XDocument.Load(new StringReader(strResponse));
                                            try
                                            {
                                                if (ex.Root != null)
                                                {
                                                    // If the NPM element is missing, npm is null. The
                                                    // first attribute access then throws into the empty
                                                    // catch, and any link made visible before that point
                                                    // stays visible.
                                                    var npm = ex.Root.Element("NPM");
                                                    // With no admin service host configured, only
                                                    // versions are compared. Otherwise each entry must
                                                    // also fail the local file hash check before its
                                                    // link is shown.
                                                    if (string.IsNullOrEmpty(SelfServicePolicy.AdminServiceHost))
                                                    {
                                                        if (new Version(npm.Element("GardaLinPMService").Attribute("Version").Value) > ServiceComponent.ProgramVersionInfo.VersionNumber)
                                                            llblSvcUninst.Visible = true;
                                                        if (new Version(npm.Element("GardaLinPMWin2K").Attribute("Version").Value) > UserComponent.UserComponentProcessInfo.VersionNumber)
                                                            llblUserUninst.Visible = true;
                                                        // The help-desk and NetFx entries also set the
                                                        // user-component link. That link appears when any of
                                                        // those three policy versions is newer, and nothing
                                                        // in this handler ever hides a link again.
                                                        if (new Version(npm.Element("GardaLinPMHDPortalEx").Attribute("Version").Value) > HelpDesk.HelpDeskProcessInfo.VersionNumber)
                                                            llblUserUninst.Visible = true;
                                                        if (new Version(npm.Element("GardaLinPMWin2KAdmin").Attribute("Version").Value) >
                                                            ReferenceData.HelpDeskInfo.VersionNumber)
                                                            llblAdminUninst.Visible = true;
                                                        if (new Version(npm.Element("NetFxInstall").Attribute("Version").Value) > NetFxInstall.ProgramVersionInfo.VersionNumber)
                                                            llblUserUninst.Visible = true;
                                                    }
                                                    else
                                                    {
                                                        var es = npm.Element("GardaLinPMService");
                                                        var fileUrl = new Uri(es.Attribute("Url").Value);
                                                        // The local file name is the URL's last segment with
                                                        // "%20" turned back into spaces. For example,
                                                        // ".../My%20Setup.msi" becomes "My Setup.msi", which
                                                        // is looked for in the application's startup folder.
                                                        var fileName = fileUrl.Segments[fileUrl.Segments.Length - 1].Replace("%20", " ");
                                                        // The hash attribute is a comma-separated list with
                                                        // empty entries dropped. Because && short-circuits,
                                                        // the version is compared only when
                                                        // Policies.CheckFileHash returns false for the local
                                                        // file.
                                                        if (!Policies.CheckFileHash(es.Attribute("Sha512Hash").Value.Split(new[] { ',' },
                                                                                                                           StringSplitOptions.RemoveEmptyEntries),
                                                                                    Path.Combine(System.Windows.Forms.Application.StartupPath, fileName))
                                                             && new Version(es.Attribute("Version").Value) > ServiceComponent.ProgramVersionInfo.VersionNumber)
                                                            llblSvcUninst.Visible = true;
                                                        es = npm.Element("GardaLinPMSSPrelogon");
                                                        fileUrl = new Uri(es.Attribute("Url").Value);
                                                        fileName = fileUrl.Segments[fileUrl.Segments.Length - 1].Replace("%20", " ");
                                                        if (!Policies.CheckFileHash(es.Attribute("Sha512Hash").Value.Split(new[] { ',' },
                                                                                                                           StringSplitOptions.RemoveEmptyEntries),
                                                                                    Path.Combine(System.Windows.Forms.Application.StartupPath, fileName))
                                                             && new Version(es.Attribute("Version").Value) > GinaSystemUtil.PreLogonVersion)
                                                            llblUserUninst.Visible = true;

                                                        es = npm.Element("GardaLinPMWin2KAdmin");
                                                        fileUrl = new Uri(es.Attribute("Url").Value);
                                                        fileName = fileUrl.Segments[fileUrl.Segments.Length - 1].Replace("%20", " ");
                                                        if (!Policies.CheckFileHash(es.Attribute("Sha512Hash").Value.Split(new[] { ',' },
                                                                                                                           StringSplitOptions.RemoveEmptyEntries),
                                                                                    Path.Combine(System.Windows.Forms.Application.StartupPath, fileName))
                                                            && new Version(es.Attribute("Version").Value) >
                                                            ReferenceData.HelpDeskInfo.VersionNumber)
                                                            llblAdminUninst.Visible = true;
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        };

                    // GetResponse blocks the worker thread, not the UI. Any network or HTTP
                    // failure lands in the outer empty catch.
                    sr = new StreamReader(request.GetResponse().GetResponseStream());
                    strResponse = sr.ReadToEnd();
                    sr.Close();

                    // A response of "error", in any letter case, skips the comparison. Otherwise
                    // Invoke marshals the handler onto the UI thread, because the worker thread
                    // may not touch controls, and the worker blocks until the handler finishes.
                    if (!string.Equals(strResponse, "error", StringComparison.InvariantCultureIgnoreCase))
                        Invoke(resultHandler);
                }
                catch
                { }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstallorUninstall(bool isInst, string path, string productName)
        {
            try
            {
                // Disabling the layout panel stops a second click from launching another msiexec
                // while this one runs. The finally block re-enables it even when msiexec fails to
                // start.
                tlpSetup.Enabled = false;
                var proc = new Process();
                var productInfo = new ProgramInfo();
                var productid = string.Empty;
                // Both branches query the product. On install, productid just mirrors the path and
                // fills a slot the install format never reads. On uninstall, the path is ignored
                // and the product code comes from the installed-product query.
                if (isInst.Equals(true))
                {
                    productInfo = Install.RetrieveSoftwareInfo(productName);
                    productid = path;
                }
                else
                {
                    productInfo = Install.RetrieveSoftwareInfo(productName);
                    productid = productInfo.productID;
                }

                proc.StartInfo.FileName = "msiexec.exe";
                // /qr runs msiexec with reduced UI. The install path is quoted so names with
                // spaces survive; a path of Setup.msi gives ` /qr /i "Setup.msi"`, while /x takes
                // the product code unquoted.
                var cmdLinParams = isInst ? @" /qr /i ""{0}""" : @" /qr /x {1}";
                proc.StartInfo.Arguments = string.Format(cmdLinParams, path, productid);
                proc.Start();
                // WaitForExit blocks the UI thread until msiexec exits. The exit code is never
                // read, so callers judge the outcome by querying the installed state again.
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                // Failures such as msiexec not starting or the product query throwing surface only
                // as this message box; the caller still goes on to its own re-query.
                UltraMessageBoxManager.MessageBox(ex.Message, "Error....!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                tlpSetup.Enabled = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llbleSvcInst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The labels switch to the installed state only when the fresh query says the service
            // is installed. A cancelled or failed install therefore leaves every link as it was.
            // The version text gets a "v" prefix.
            InstallorUninstall(true, ServiceComponentSetUp, ServiceComponentName);
            var proinfo = Install.RetrieveSoftwareInfo(ServiceComponentName);
            if (proinfo.isInstalled.Equals(true))
            {
                llbleSvcInst.Enabled = false;
                llblLaunchService.Enabled = true;
                llblSvcUninst.Enabled = true;
                llblSvcRepair.Enabled = true;
                lblSvcCompStatus.Text = "Installed";
                lblSvcInstalledVer.Text = "v" + proinfo.version;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblSvcRepair_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Runs the same install command against the same .msi as the install link. The links
            // fall back to the not-installed state only if the query afterwards reports the
            // service absent.
            InstallorUninstall(true, ServiceComponentSetUp, ServiceComponentName);
            var proinfo = Install.RetrieveSoftwareInfo(ServiceComponentName);
            if (proinfo.isInstalled == false)
            {
                llbleSvcInst.Enabled = true;
                lblSvcCompStatus.Text = "Uninstalled";
                lblSvcInstalledVer.Text = string.Empty;
                llblSvcRepair.Enabled = false;
                llblSvcUninst.Enabled = false;
                llblLaunchService.Enabled = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblSvcUninst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Cancelling the warning does nothing. On OK, RefreshServiceStatus runs through
            // Invoke, which executes synchronously here because click handlers already run on the
            // UI thread.
            if (DialogResult.OK == UltraMessageBoxManager.MessageBox("This action will delete GardaLinPM service folder as well. Do you want continue?",
                                                                     "Warning....!", MessageBoxButtons.OKCancel))
            {
                EventHandler resultHandler = RefreshServiceStatus;
                Invoke(resultHandler);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblAdminInst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same pattern as the service install: run the package, re-query, and enable the
            // uninstall, repair and launch links only when the query confirms the install.
            InstallorUninstall(true, AdminConsoleSetUp, AdminConsoleName);
            var proinfo = Install.RetrieveSoftwareInfo(AdminConsoleName);
            if (proinfo.isInstalled == true)
            {
                llblAdminInst.Enabled = false;

                llblAdminUninst.Enabled = true;
                llblAdminRepair.Enabled = true;
                lblAdminStatus.Text = "Installed";
                lblAdminInstVer.Text = "v" + proinfo.version;
                llblLaunchAdmin.Enabled = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblUninst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (DialogResult.OK == UltraMessageBoxManager.MessageBox("This action will delete GardaLinPM admin console folder as well. Do you want continue?",
                                                                     "Warning....!", MessageBoxButtons.OKCancel))
            {
                // The path is empty because an uninstall passes msiexec the product code from the
                // installed-product query, not a package file.
                InstallorUninstall(false, string.Empty, AdminConsoleName);
                var proinfo = Install.RetrieveSoftwareInfo(AdminConsoleName);
                // The admin links reset to their not-installed state only when the query confirms
                // removal, so a cancelled uninstall leaves the console shown as installed.
                if (proinfo.isInstalled == false)
                {
                    llblAdminInst.Enabled = true;
                    lblAdminStatus.Text = "Uninstalled";
                    lblAdminInstVer.Text = string.Empty;
                    llblAdminRepair.Enabled = false;
                    llblAdminUninst.Enabled = false;
                    llblLaunchAdmin.Enabled = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblAdminRepair_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Repair is handled entirely by RefreshAdminConsoleLinks, invoked on the UI thread.
            Invoke(new EventHandler(RefreshAdminConsoleLinks));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupWizard_Load(object sender, EventArgs e)
        {
            // Starting bgwLoad keeps the load work off the UI thread, so the form can appear
            // before that work finishes.
            bgwLoad.RunWorkerAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblUserInst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The user-component install is handled by RefreshUserComponentLinks.
            Invoke(new EventHandler(RefreshUserComponentLinks));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblUserRepair_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The user-component repair is handled by RefreshUserInstallLinks.
            Invoke(new EventHandler(RefreshUserInstallLinks));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblUserUninst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (DialogResult.OK == UltraMessageBoxManager.MessageBox("This action will delete GardaLinPM user component folder as well as GardaLinPM helpdesk component folder. Do you want continue?",
                                                                     "Warning....!", MessageBoxButtons.OKCancel))
            {
                // Uninstalls by product code. On confirmed removal, the window and web links are
                // disabled too, since both depend on the user component being installed.
                InstallorUninstall(false, string.Empty, UserComponentName);
                var proinfo = Install.RetrieveSoftwareInfo(UserComponentName);
                if (proinfo.isInstalled == false)
                {
                    llblUserInst.Enabled = true;
                    lblUserStatus.Text = "Uninstalled";
                    lblUserInstVer.Text = string.Empty;
                    llblUserRepair.Enabled = false;
                    llblUserUninst.Enabled = false;
                    llblUserwindow.Enabled = false;
                    llblOpenWeb.Enabled = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblGinaInst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The GINA install is handled by RefreshGinaLinks.
            Invoke(new EventHandler(RefreshGinaLinks));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblGinaRepair_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The GINA repair link runs RefreshGinaUninstallLinks.
            Invoke(new EventHandler(RefreshGinaUninstallLinks));
        }
    }
}
