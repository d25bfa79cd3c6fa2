/*
 * Refreshes the setup wizard's component panel for five components. It shows the running setup
 * assembly's version as the newest available version for each one. It then asks GetProgramInfo
 * about each component in turn and sets that component's installed-version label, status text and
 * the Enabled state of its install, repair, uninstall and launch links. The five blocks share one
 * ProgramInfo variable and follow one pattern, differing only in which extra links they touch.
 * Controls that a branch does not set keep whatever state they had before the call.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;
using GeneralLib;
using Setup.Properties;
using System.Resources;
using System.Management;
using ValriRix;
using GeneralLib.Install;

namespace Setup
{
    public partial class SetupWizard : FormBase
    {
        private void UpdateComponentStates(object sender, EventArgs e)
        {
            String ver;
            ProgramInfo programInfo;

            // The string-table entry is used as a format pattern with the assembly version as its
            // only argument, so every RecentVer label holds this formatted text rather than the
            // bare version number.
            ver = String.Format(StringTable.StringTable.GetString(45944), Assembly.GetExecutingAssembly().GetName().Version.ToString());
            lblSvcRecentVer.Text = ver;
            lblAdminRecentVer.Text = ver;
            lblHDRecentVer.Text = ver;
            lblUserRecentVer.Text = ver;
            lblGinaRecentVer.Text = ver;

            programInfo = GetProgramInfo(ServiceComponentName);
            if (programInfo.isInstalled)
            {
                // A null or empty version leaves the installed-version label with its previous
                // text, while the component is still shown as installed.
                if (!String.IsNullOrEmpty(programInfo.version))
                {
                    lblSvcInstalledVer.Text = StringTable.StringTable.GetString(45988) + programInfo.version;
                }
                // Repair is enabled only when the label text equals the reported version string
                // exactly. Otherwise llblSvcRepair is not touched and keeps its earlier Enabled
                // value.
                if (lblSvcRecentVer.Text == programInfo.version)
                {
                    llblSvcRepair.Enabled = true;
                }
                llbleSvcInst.Enabled = false;
                lblSvcCompStatus.Text = StringTable.StringTable.GetString(46032);
                llblSvcUninst.Enabled = true;
            }
            else
            {
                // When the component is absent, only the uninstall, repair and launch links are
                // turned off. The install link's state is not set here.
                llblSvcUninst.Enabled = false;
                llblSvcRepair.Enabled = false;
                llblLaunchService.Enabled = false;
            }

            // Same pattern as the service block, reusing programInfo for the admin console.
            programInfo = GetProgramInfo(AdminConsoleName);
            if (programInfo.isInstalled)
            {
                if (!String.IsNullOrEmpty(programInfo.version))
                {
                    lblAdminInstVer.Text = StringTable.StringTable.GetString(46072) + programInfo.version;
                }
                if (lblAdminRecentVer.Text == programInfo.version)
                {
                    llblAdminRepair.Enabled = true;
                }
                llblAdminInst.Enabled = false;
                lblAdminStatus.Text = StringTable.StringTable.GetString(46116);
                llblAdminUninst.Enabled = true;
            }
            else
            {
                llblAdminUninst.Enabled = false;
                llblAdminRepair.Enabled = false;
                llblLaunchAdmin.Enabled = false;
            }

            programInfo = GetProgramInfo(HelpDeskName);
            if (programInfo.isInstalled)
            {
                if (!String.IsNullOrEmpty(programInfo.version))
                {
                    lblHDInstVer.Text = StringTable.StringTable.GetString(46156) + programInfo.version;
                }
                if (lblHDRecentVer.Text == programInfo.version)
                {
                    llblHDRepair.Enabled = true;
                }
                llblHDInst.Enabled = false;
                llblHDUninst.Enabled = true;
                lblHDStatus.Text = StringTable.StringTable.GetString(46200);
            }
            else
            {
                llblHDUninst.Enabled = false;
                llblHDRepair.Enabled = false;
                llblLaunchHD.Enabled = false;
            }

            programInfo = GetProgramInfo(UserComponentName);
            if (programInfo.isInstalled)
            {
                if (!String.IsNullOrEmpty(programInfo.version))
                {
                    lblUserInstVer.Text = StringTable.StringTable.GetString(46240) + programInfo.version;
                }
                if (lblUserRecentVer.Text == programInfo.version)
                {
                    llblUserRepair.Enabled = true;
                }
                llblUserInst.Enabled = false;
                llblUserUninst.Enabled = true;
                // The user component also enables the web link when installed. Its else branch
                // disables llblUserwindow, which the installed branch never sets.
                llblOpenWeb.Enabled = true;
                lblUserStatus.Text = StringTable.StringTable.GetString(46284);
            }
            else
            {
                llblUserUninst.Enabled = false;
                llblUserRepair.Enabled = false;
                llblUserwindow.Enabled = false;
                llblOpenWeb.Enabled = false;
            }

            programInfo = GetProgramInfo(GinaClientName);
            if (programInfo.isInstalled)
            {
                if (!String.IsNullOrEmpty(programInfo.version))
                {
                    lblGinaInstVer.Text = StringTable.StringTable.GetString(46324) + programInfo.version;
                }
                if (lblGinaRecentVer.Text == programInfo.version)
                {
                    llblGinaRepair.Enabled = true;
                }
                llblGinaInst.Enabled = false;
                llblGinaUninst.Enabled = true;
                lblGinaStatus.Text = StringTable.StringTable.GetString(46368);
                // Only the GINA block turns its launch link on when the component is installed;
                // the other blocks only ever disable theirs.
                llblLaunchGina.Enabled = true;
            }
            else
            {
                llblGinaUninst.Enabled = false;
                llblGinaRepair.Enabled = false;
                llblLaunchGina.Enabled = false;
            }
        }
    }
}
