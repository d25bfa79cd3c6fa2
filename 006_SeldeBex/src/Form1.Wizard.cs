/*
 * Event handlers for a Windows Forms wizard that configures, starts and stops a Windows service.
 * The Next button checks missedconfig and starts one of three background workers, then shows a
 * progress form stored in formProgress, which the workers' completion handlers close. Each DoWork
 * handler uses Invoke to run its real work back on the UI thread. Port entry is checked against
 * GetUnusedPort before installing or restarting. Cancel and close actions ask the user to confirm
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;

namespace ServiceController
{
    using GeneralLib.FormUtil;
    using System.ServiceProcess;
    using ISSManager;
    using SelfServiceComman;
    using GeneralLib.Install;
    using StorageUtil;
    using System.Threading;
    using ValriRix;

    public partial class Form1 : ValriRix.FormBase
    {
        /// <summary>
        /// Checks tbServiceport before installation and tbPort after it. The check fails, with a
        /// message in lblInfo, if the text is empty, is not an integer, or GetUnusedPort returns a
        /// different number. For example, typing 8080 when GetUnusedPort(8080) returns 8081 shows
        /// both numbers and returns false.
        /// </summary>
        private bool Validation()
        {
            bool result = false;
            int port;
            int sPort;

            if (!installed)
            {
                if (string.IsNullOrEmpty(tbServiceport.Text) || !int.TryParse(tbServiceport.Text, out port))
                {
                    lblInfo.Text = Strings.WarningPortEmpty;
                    return false;
                }
                sPort = GetUnusedPort(port);
                if (port != sPort)
                {
                    lblInfo.Text = string.Format(Strings.WarningPortNotEqual, port, sPort);
                    return false;
                }
                result = true;
            }
            else
            {
                if (string.IsNullOrEmpty(tbPort.Text) || !int.TryParse(tbPort.Text, out port))
                {
                    lblInfo.Text = Strings.WarningPortEmpty;
                    return false;
                }
                sPort = GetUnusedPort(port);
                if (port != sPort)
                {
                    lblInfo.Text = string.Format(Strings.WarningPortNotEqual, port, sPort);
                    return false;
                }
                result = true;
            }
            return result;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Puts the stored TcpPort back into tbPort. That assignment fires tbPort_TextChanged,
            // which sets changesOccur to true, so it must be cleared after the assignment, not
            // before.
            if (changesOccur && DialogResult.Yes == MessageBox.Show(Strings.ConfirmCancel, SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                var ss = SettingProvider.DefaultSetting as ServiceSetting;
                tbPort.Text = ss.TcpPort.ToString();
                changesOccur = false;
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btMainCancel_Click has already asked for confirmation before calling
            // Application.Exit, so this skips a second prompt. Any other close reason is cancelled
            // unless the user answers Yes.
            if (e.CloseReason == CloseReason.ApplicationExitCall)
            {
                return;
            }
            e.Cancel = DialogResult.Yes != MessageBox.Show(Strings.ConfirmExit, SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The three branches do not overlap. Only the service-configuration step validates the
            // port. formProgress is assigned before the worker starts because that worker's
            // completion handler closes it.
            if (missedconfig == SelfServiceComman.MissingConfiguration.ServiceConfiguration)
            {
                if (!Validation())
                {
                    return;
                }
                formProgress = new FormProgress(installed ? Strings.UpgradeSystemInformation : Strings.InstallSystemInformation, false);
                bgwRestart.RunWorkerAsync();
                ShowChildFormDialog(this, formProgress);
                return;
            }
            if (missedconfig == SelfServiceComman.MissingConfiguration.Scope)
            {
                formProgress = new FormProgress(Strings.ASNScope, false);
                bgwScope.RunWorkerAsync();
                ShowChildFormDialog(this, formProgress);
                return;
            }
            if (missedconfig == SelfServiceComman.MissingConfiguration.Database)
            {
                formProgress = new FormProgress(Strings.DatabaseConfiguration, false);
                bgwDbInst.RunWorkerAsync();
                ShowChildFormDialog(this, formProgress);
            }
        }

        private void btMainCancel_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(Strings.ConfirmExit, SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                Application.Exit();
            }
        }

        private void HideHeader()
        {
            // Pages are copied to a list first, because adding a page to the new control takes it
            // out of tcContainer.TabPages, which would change the collection while the loop is
            // going through it.
            List<TabPage> tabs = new List<TabPage>();
            foreach (TabPage tp in tcContainer.TabPages)
            {
                tabs.Add(tp);
            }

            tabControl = new HLTabControl();
            tabControl.CreateControl(); // Mono moves a page's window only into a tab control that has one
            foreach (TabPage tp in tabs)
            {
                tabControl.TabPages.Add(tp);
            }

            tcContainer.Visible = false;
            tabControl.Dock = DockStyle.Fill;
            // The new tab control takes row 4 of the layout, and the original container stays
            // hidden.
            tableLayoutPanel1.Controls.Add(tabControl, 0, 4);
            tabControl.Show();
        }

        private void btnReStart_Click(object sender, EventArgs e)
        {
            if (
                    Validation()
               )
            {
                formProgress = new FormProgress(installed ? Strings.RestartingSelfServiceInstall : Strings.RestartingSelfServiceUpgrade, false);
                bgwRestart.RunWorkerAsync();
                ShowChildFormDialog(this, formProgress);
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            WinServiceInstallUtil.StopService(ConfigVariables.SelfServiceService);
            // Waits two seconds so the service can finish changing state before it is queried.
            // This blocks the UI thread for that time.
            Thread.Sleep(2000);

            System.Windows.Forms.TextBox textbox1 = tbStatus;
            string status;
            lblStatus.Text = status = GetInstalledServiceState(ConfigVariables.SelfServiceService).ToString();
            textbox1.Text = status;

            // If the service has not reached Stopped, the buttons are left as they were, so the
            // user can try again.
            if (ServiceState.Stopped != GetInstalledServiceState(ConfigVariables.SelfServiceService))
            {
                return;
            }

            tbStatus.ForeColor = GetErrorColor();
            btnStop.Enabled = false;
            btnStart.Enabled = true;
        }

        private void tbPort_TextChanged(object sender, EventArgs e)
        {
            changesOccur = true;
        }

        private void bgwDbInst_DoWork(object sender, DoWorkEventArgs e)
        {
            // Invoke runs the database setup on the UI thread and blocks the worker until it
            // returns. RunWorkerCompleted therefore fires only after the setup has finished.
            Invoke(new EventHandler(OnDatabaseSetupRequested));
        }

        private void bgwScope_DoWork(object sender, DoWorkEventArgs e)
        {
            Invoke(new EventHandler(OnSaveScopeRequested));
        }

        private void bgwScope_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Moves on to the database page (index 2) only if missedconfig is now Database. Next
            // is shown only when an SQL instance is configured. The progress form is closed in
            // every case.
            if (missedconfig == SelfServiceComman.MissingConfiguration.Database)
            {
                lblMainInfo.ForeColor = GetSuccessColor();
                tabControl.SelectedIndex = 2;
                rbDatabase.Checked = true;
                btnNext.Text = StringTable.StrNext;
                rbScope.BackColor = GetButtonBackColor(ValriRix.FormBase.themeManager);
                btnNext.Visible = HasSqlInstanceConfigured(ucdbConfiguration1);
            }
            formProgress.Close();
        }

        private void SetProgress(string text)
        {
            // Can be called from a worker thread. Each call adds one line to tbStatus through the
            // UI thread.
            Invoke(new EventHandler(delegate { tbStatus.Text += text + Environment.NewLine; }));
        }

        private void bgwUpdateChecker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The delegate is created the first time and reused on later runs.
            if (defaultHandler == null)
            {
                defaultHandler = new EventHandler(CheckForLatestVersion);
            }
            Invoke(defaultHandler);
        }

        private void bgwDbInst_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created resources and is released only when disposing is
            // true, before the base form releases its own.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
