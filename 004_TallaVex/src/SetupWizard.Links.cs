/*
 * Event handlers that re-read each component's install state and bring the wizard's labels and
 * link labels in line with it. All but the service handler first call InstallorUninstall with true
 * and the component's setup and name. They then cast GetContent(name) to ProgramInfo and read
 * isInstalled and version. Most components have a pair of handlers: one shows the installed view
 * (version, "Installed", uninstall, repair and launch links shown, install link hidden) and does
 * nothing when the component is absent. The other shows the "N/A"/"Not Installed" view and does
 * nothing when the component is present. The GINA and service handlers also write back through
 * SetContent, so they share that keyed store with the rest of the class.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Windows.Forms;

using ADLibrary;
using Microsoft.Win32;
using GeneralLib.Install;
using ValriRix;
using System.Net.NetworkInformation;
using Microsoft.Web.Administration;
using System.Management;
namespace Setup
{
    public partial class SetupWizard : FormBase
    {
        /// <summary>
        /// Only the not-installed case is handled here; when the admin console is still installed,
        /// its row is left exactly as it was.
        /// </summary>
        private void RefreshAdminConsoleLinks(object sender, EventArgs e)
        {
            InstallorUninstall(true, AdminConsoleSetUp, AdminConsoleName);
            // The cast throws InvalidCastException if the stored value is not a ProgramInfo, and a
            // null entry fails on the isInstalled read below.
            ProgramInfo progressInfoAdminConsole = (ProgramInfo)GetContent(AdminConsoleName);
            if (!progressInfoAdminConsole.isInstalled)
            {
                llblAdminInst.Visible = true;
                lblAdminInstVer.Text = "N/A";
                lblAdminStatus.Text = "Not Installed";
                llblAdminRepair.Visible = false;
                llblAdminUninst.Visible = false;
            }
        }

        private void RefreshUserComponentLinks(object sender, EventArgs e)
        {
            InstallorUninstall(true, UserComponentSetUp, UserComponentName);
            ProgramInfo sSUserComponentInfo = (ProgramInfo)GetContent(UserComponentName);
            if (sSUserComponentInfo.isInstalled)
            {
                // Formatting through "{0}" turns a null version into an empty string instead of
                // throwing.
                lblUserInstVer.Text = string.Format("{0}", sSUserComponentInfo.version);
                llblUserInst.Visible = false;
                lblUserStatus.Text = "Installed";
                llblUserUninst.Visible = true;
                llblUserRepair.Visible = true;
                llblUserwindow.Visible = true;
                llblOpenWeb.Visible = true;
            }
        }

        /// <summary>
        /// Uses the same setup and name as RefreshUserComponentLinks but handles the opposite case,
        /// hiding all four user links together.
        /// </summary>
        private void RefreshUserInstallLinks(object sender, EventArgs e)
        {
            InstallorUninstall(true, UserComponentSetUp, UserComponentName);
            ProgramInfo progressInfoUserComp = (ProgramInfo)GetContent(UserComponentName);
            if (!progressInfoUserComp.isInstalled)
            {
                llblUserInst.Visible = true;
                lblUserInstVer.Text = "N/A";
                lblUserStatus.Text = "Not Installed";
                llblUserRepair.Visible = false;
                llblUserwindow.Visible = false;
                llblUserUninst.Visible = false;
                llblOpenWeb.Visible = false;
            }
        }

        private void RefreshGinaLinks(object sender, EventArgs e)
        {
            // The setup name gets an OS suffix: with GinaClientName "X" it is "X_2008" when
            // IsWinSrv2008() is true and "X_2003" otherwise. The lookup key stays the unsuffixed
            // name.
            InstallorUninstall(true, IsWinSrv2008() ? this.GinaClientName + "_2008" : this.GinaClientName + "_2003", GinaClientName);
            ProgramInfo progressInfoGINA = (ProgramInfo)GetContent(GinaClientName);
            if (progressInfoGINA.isInstalled)
            {
                // The stored GINA entry is replaced with an empty string. The version shown below
                // still comes from progressInfoGINA, which was fetched before this call.
                SetContent(GinaClientName, string.Empty);
                lblGinaInstVer.Text = string.Format("{0}", progressInfoGINA.version);
                llblGinaInst.Visible = false;
                lblGinaStatus.Text = "Installed";
                llblGinaUninst.Visible = true;
                llblGinaRepair.Visible = true;
                llblLaunchGina.Visible = true;
            }
        }

        private void RefreshGinaUninstallLinks(object sender, EventArgs e)
        {
            // Picks the setup name with the same OS test as RefreshGinaLinks so both handlers
            // refer to the same package.
            InstallorUninstall(true, IsWinSrv2008() ? this.GinaClientName + "_2008" : this.GinaClientName + "_2003", GinaClientName);
            ProgramInfo progressInfCommon = (ProgramInfo)GetContent(this.GinaClientName);
            if (progressInfCommon.isInstalled == false)
            {
                llblGinaInst.Visible = true;
                lblGinaInstVer.Text = "N/A";
                lblGinaStatus.Text = "Not Installed";
                llblGinaRepair.Visible = false;
                llblGinaUninst.Visible = false;
                llblLaunchGina.Visible = false;
            }
        }

        private void RefreshHelpDeskLinks(object sender, EventArgs e)
        {
            InstallorUninstall(true, HelpDeskSetUp, HelpDeskName);
            ProgramInfo progressInfHelpDesk = (ProgramInfo)GetContent(HelpDeskName);
            if (progressInfHelpDesk.isInstalled)
            {
                lblHDInstVer.Text = string.Format("{0}", progressInfHelpDesk.version);
                llblHDInst.Visible = false;
                lblHDStatus.Text = "Installed";
                llblHDUninst.Visible = true;
                llblHDRepair.Visible = true;
                llblLaunchHD.Visible = true;
            }
        }

        /// <summary>
        /// Counterpart of RefreshHelpDeskLinks, covering only the case where the help desk is not
        /// installed.
        /// </summary>
        private void RefreshHelpDeskStatus(object sender, EventArgs e)
        {
            InstallorUninstall(true, HelpDeskSetUp, HelpDeskName);
            ProgramInfo progressInfHD = (ProgramInfo)GetContent(HelpDeskName);
            if (progressInfHD.isInstalled == false)
            {
                llblHDInst.Visible = true;
                lblHDInstVer.Text = "N/A";
                lblHDStatus.Text = "Not Installed";
                llblHDRepair.Visible = false;
                llblLaunchHD.Visible = false;
                llblHDUninst.Visible = false;
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one does not call InstallorUninstall; it works only from
        /// what is already stored under ServiceComponentName.
        /// </summary>
        private void RefreshServiceLinks(object sender, EventArgs e)
        {
            ProgramInfo ServiceInfo = (ProgramInfo)GetContent(ServiceComponentName);
            if (llblUpgradeService != null)
            {
                llblUpgradeService.Visible = false;
            }
            // A null or empty path leaves the stored entry untouched; otherwise the same path is
            // written back under the same key.
            if (!string.IsNullOrEmpty(ServiceInfo.installationPath))
            {
                SetContent(ServiceComponentName, ServiceInfo.installationPath);
            }
            // The link hidden above is shown again here, so when the control exists it always ends
            // up visible.
            if (llblUpgradeService != null)
            {
                llblUpgradeService.Visible = true;
            }
        }
    }
}
