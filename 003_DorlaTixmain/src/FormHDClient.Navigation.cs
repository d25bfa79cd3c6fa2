/*
 * Drives the help-desk console's main window: theme switching, a polled notification check,
 * hide-to-tray on close, logout, and the radio buttons that swap views in the content panel. Each
 * view is built on first use, docked to fill pnlContent, and kept in a field. Later visits only
 * set it visible again after HideControls runs. tmrNotify starts bgwNotify, whose worker marshals
 * the server query onto the UI thread. A positive result starts tmrBlink, shows a tray balloon and
 * opens the requests view; clicking lblNotify stops the blinking.
 */
namespace HelpDeskClient
{
    using ValriRix;
    using GeneralLib;
    using GeneralLib.Export;
    using HelpDeskClient.Localization;
    using ISSManager;
    using SelfServiceComman;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class FormHDClient : FormBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void asncmbTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parsing ignores case, so the combo text must match an ASNThemes member name; any
            // other text makes Enum.Parse throw before the theme is replaced.
            ASNThemes Theme = (ASNThemes) Enum.Parse(typeof(ASNThemes), asncmbTheme.Text, true);
            // themeManager is static on FormBase, so the new theme applies to every form built on
            // that base, not only this one.
            FormBase.themeManager = new ASNThemeManager(Theme);
            // Passing true also invalidates child controls, so embedded views repaint with the new
            // theme and not just this form's own surface.
            this.Invalidate(true);
            this.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bgwNotify_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string message = string.Empty;
                // on the UI thread like the console's other calls: the one session channel takes no second call at once
                // (Mono's net.tcp client takes the next reply on the channel, not its own); request times are kept to the second
                this.Invoke((EventHandler)delegate
                {
                    // checkFrom is read before lastNotified is moved, so this query covers the
                    // span since the previous check.
                    DateTime checkFrom = lastNotified;
                    // The next window starts one second before now. A report stamped in the
                    // current second is then seen again on the next poll rather than falling
                    // between two windows.
                    lastNotified = DateTime.Now.AddSeconds(-1);
                    // Only the presence of rows matters. The flag is true when at least one notify
                    // report exists since checkFrom.
                    e.Result = hdClient.GetHelpDeskNotifyReports(LoggedInHelpDesk, FormBase.CurrentDomainScope, checkFrom, out message).Rows.Count > 0;
                });
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bgwNotify_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The result is a boxed bool, so ToString gives "True" or "False" for Convert to read
            // back; null skips the alert.
            if (e.Result != null && Convert.ToBoolean(e.Result.ToString()))
            {
                this.tmrBlink.Start();
                this.trayIcon.BalloonTipTitle = ResourcesMessage.NotifictaionTitle;
                this.trayIcon.BalloonTipText = ResourcesMessage.NotificationMessage;
                // The timeout argument is in milliseconds, so this asks for a 30-second balloon.
                this.trayIcon.ShowBalloonTip(0x7530);
                this.ShowRequests();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FormHDClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close the user starts is turned into hiding. Closes for other reasons, such
            // as shutdown or an application exit call, proceed normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.minimizedToTray = true;
                this.ShowInTaskbar = true;
                base.Hide();
                this.trayIcon.BalloonTipTitle = ResourcesMessage.ApplicationMinimized;
                this.trayIcon.BalloonTipText = ResourcesMessage.RetriveRequestStatus;
                this.trayIcon.ShowBalloonTip(0x7530);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Form1_Load(object sender, EventArgs e)
        {
            this.FirstLoad();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lblNotify_Click(object sender, EventArgs e)
        {
            // tmrBlink toggles the label each tick, so stopping it may leave the label visible; it
            // is hidden explicitly below.
            this.tmrBlink.Stop();
            if (this.ucRequests != null)
            {
                this.ucRequests.EnableTimer();
            }
            this.lblNotify.Visible = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pbHistory_Click(object sender, EventArgs e)
        {
            this.HideControls();
            this.lblPageTitle.Text = ResourcesTitle.HelpDakClientRequestReportTitle;
            // This button and radioButton5 share the one ucReports instance, so both show the same
            // report control and only the page title differs.
            if (this.ucReports != null)
            {
                this.ucReports.Visible = true;
            }
            else
            {
                this.ucReports = new UcHDReports(LoggedInHelpDesk);
                this.ucReports.Dock = DockStyle.Fill;
                this.pnlContent.Controls.Add(this.ucReports);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton4.Checked)
            {
                this.HideControls();
                // With processuser empty the plain profile title is used; otherwise the title is
                // formatted with that user's name, e.g. OtherUserProfileTitle filled with
                // processuser.
                this.lblPageTitle.Text = string.IsNullOrEmpty(processuser) ? ResourcesTitle.MyProfileTitle : string.Format(ResourcesTitle.OtherUserProfileTitle, processuser);
                if (this.ucProfile != null)
                {
                    this.ucProfile.Visible = true;
                }
                else
                {
                    this.ucProfile = new UcUpdateProfile();
                    this.ucProfile.Dock = DockStyle.Fill;
                    this.pnlContent.Controls.Add(this.ucProfile);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton5.Checked)
            {
                this.HideControls();
                this.lblPageTitle.Text = ResourcesTitle.MyRequestTitle;
                if (this.ucReports != null)
                {
                    this.ucReports.Visible = true;
                }
                else
                {
                    this.ucReports = new UcHDReports(LoggedInHelpDesk);
                    this.ucReports.Dock = DockStyle.Fill;
                    this.pnlContent.Controls.Add(this.ucReports);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rbRequests_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRequests.Checked)
            {
                // Without a help-desk client connection the view is not opened, and the previous
                // view stays on screen.
                if (hdClient != null)
                {
                    this.HideControls();
                    this.lblPageTitle.Text = ResourcesTitle.RequestApproveTitle;
                    if (this.ucRequests != null)
                    {
                        this.ucRequests.Visible = true;
                    }
                    else
                    {
                        this.ucRequests = new UcNewRequests(this.lblLoginUser.Text);
                        this.ucRequests.Dock = DockStyle.Fill;
                        this.pnlContent.Controls.Add(this.ucRequests);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rbResetPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbResetPassword.Checked)
            {
                this.HideControls();
                this.lblPageTitle.Text = string.IsNullOrEmpty(processuser) ? ResourcesTitle.ResetPasswordTitle : string.Format(ResourcesTitle.OtherUserResetPasswordTitle, processuser);
                if (this.ucReset != null)
                {
                    this.ucReset.Visible = true;
                }
                else
                {
                    this.ucReset = new UcResetPassword(this.lblLoginUser.Text);
                    this.ucReset.Dock = DockStyle.Fill;
                    this.pnlContent.Controls.Add(this.ucReset);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rbUnlock_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbUnlock.Checked)
            {
                this.HideControls();
                this.lblPageTitle.Text = ResourcesTitle.UnlockTitle;
                if (this.ucUnlock != null)
                {
                    this.ucUnlock.Visible = true;
                }
                else
                {
                    this.ucUnlock = new UcUnlock();
                    this.ucUnlock.Dock = DockStyle.Fill;
                    this.pnlContent.Controls.Add(this.ucUnlock);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowRequests()
        {
            this.HideControls();
            // Setting Checked raises rbRequests_CheckedChanged when the button was not already
            // checked. That handler may create ucRequests first, and the branch below then only
            // makes it visible. When it was already checked, no event fires and this method does
            // the work itself.
            this.rbRequests.Checked = true;
            this.lblPageTitle.Text = ResourcesTitle.RequestApproveTitle;
            if (this.ucRequests != null)
            {
                this.ucRequests.Visible = true;
            }
            else
            {
                this.ucRequests = new UcNewRequests(this.lblLoginUser.Text);
                this.ucRequests.Dock = DockStyle.Fill;
                this.pnlContent.Controls.Add(this.ucRequests);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tmrBlink_Tick(object sender, EventArgs e)
        {
            this.lblNotify.Visible = !this.lblNotify.Visible;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tmrNotify_Tick(object sender, EventArgs e)
        {
            // RunWorkerAsync throws if the worker is still running, so a tick that arrives during
            // a slow query is skipped rather than queued.
            if (!this.bgwNotify.IsBusy)
            {
                this.bgwNotify.RunWorkerAsync();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UIRefresh()
        {
            // Dropping these references makes the next navigation build fresh views, which are
            // then constructed with the current login name.
            this.ucRequests = null;
            this.ucReset = null;
            this.ucReports = null;
            this.ucProfile = null;
            this.ucReports = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void llblLogout_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(ResourcesMessage.LogOff, SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                this.UIRefresh();
                // Collapsing row 2 and giving row 3 the full height swaps the layout back to the
                // startup area before FirstLoad runs again.
                this.tlpMain.RowStyles[2].Height = 0f;
                this.tlpMain.RowStyles[3].Height = 100f;
                this.pnlStartUPContainer.Visible = true;
                this.pnlTopRight.Visible = false;
                this.FirstLoad();
            }
        }
    }
}
