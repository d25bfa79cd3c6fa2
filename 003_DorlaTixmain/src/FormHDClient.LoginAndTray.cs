/*
 * Builds the help desk client's main window: its tray icon with a Launch/Exit menu, activation
 * when another instance signals, and switching between task panels in the content area. The
 * constructor wires the tray events and reads the current Active Directory domain into scope
 * values shared through FormBase and GlobalVariables. After sign-in, LoginCompleted stores the
 * user, swaps the startup panel for the main layout, opens the requests view, starts the notify
 * timer and asks the service which task buttons to show. Each task handler hides every child of
 * the content panel, then creates its user control on first use and reuses it on later clicks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.DirectoryServices.ActiveDirectory;
using SydaVan;

namespace HelpDeskClient
{
    /// <summary>
    /// Helpdesk client main form and its methods
    /// </summary>
    public partial class FormHDClient : ValriRix.FormBase
    {
        #region private members
        /// <summary>
        /// Static read-only view of helpDeskName, which LoginCompleted sets to the signed-in user
        /// name.
        /// </summary>
        public static string LoggedInHelpDesk
        {
            get { return helpDeskName; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public FormHDClient()
        {
            ApplicationName = "Generic AD " + SelfServiceComman.SSCommanVariables.ApplicationName;

            InitializeComponent();

            this.trayMenu = new ContextMenuStrip();

            this.trayMenu.ItemClicked += new ToolStripItemClickedEventHandler(trayMenu_ItemClicked);
            this.trayMenu.Renderer = new ValriRix.ASNRenderer();

            this.trayMenu.Items.Add("Launch");
            this.trayMenu.Items.Add("Exit");

            this.trayIcon = new NotifyIcon();
            this.trayIcon.Text = ValriRix.FormBase.ApplicationName;
            // Read after InitializeComponent, so the tray shows the icon the designer assigned to
            // the form.
            this.trayIcon.Icon = this.Icon;
            this.trayIcon.MouseClick += new MouseEventHandler(trayIcon_Click);
            this.trayIcon.BalloonTipClicked += Baloon_Click;
            this.trayIcon.ContextMenuStrip = this.trayMenu;

            // The icon appears as soon as the form is constructed, before the window itself is
            // shown.
            this.trayIcon.Visible = true;

            this.Text = "Generic AD " + SelfServiceComman.SSCommanVariables.ApplicationName;

            this.lblNotify.ForeColor = Color.White;

            // Any failure in the domain lookup is swallowed. The form still builds, but the scope
            // values keep whatever they held before.
            try
            {
                // get the current domain
                Domain domain = Domain.GetCurrentDomain();
                ValriRix.FormBase.CurrentDomainName = domain.Name;

                // Takes the first defaultNamingContext value of the domain's directory entry. The
                // chained assignment stores the same DN in both GlobalVariables.ConnectedScope and
                // FormBase.CurrentDomainScope, and LoginCompleted later passes CurrentDomainScope
                // to SetFrontControlVisibility.
                SelfServiceComman.GlobalVariables.ConnectedScope = ValriRix.FormBase.CurrentDomainScope = domain.GetDirectoryEntry().Properties["defaultNamingContext"][0].ToString();
                SelfServiceComman.GlobalVariables.ConnectedScopeName = domain.Name;
                // Reached only when both lookups above succeed.
                ValriRix.FormBase.CurrentScopeMgmt = null;
            }
            catch
            {
            }

            this.lblMessage.Visible = false;
        }
        #endregion

        #region win methods
        // SUpport for single instance winforms
        /// <summary>
        /// WndProc 
        /// </summary>
        /// <param name="message"></param>
        protected override void WndProc(ref Message message)
        {
            // The single-instance message brings this window up. The message is still passed to
            // the base class, so default processing continues.
            if (SingleInstance.WM_SHOWFIRSTINSTANCE == message.Msg)
            {
                ShowWindow();

            }
            base.WndProc(ref message);
        }

        #region methods

        /// <summary>
        /// Show window
        /// </summary>
        public void ShowWindow()
        {

            // When minimizedToTray is set, the form is shown, restored to Normal and the flag is
            // cleared. Otherwise the existing window is only brought to the front.
            if (minimizedToTray)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
                minimizedToTray = false;
            }
            else
            {
                WinApi.ShowToFront(this.Handle);
            }
        }

        /// <summary>
        /// Set header
        /// </summary>
        /// <param name="headertext"></param>
        public void SetHeader(string headertext)
        {
            lblPageTitle.Text = headertext;
        }

        /// <summary>
        /// Set message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="messageStatus"></param>
        /// <param name="isInfo"></param>
        public void SetMessage(string message, bool messageStatus, bool isInfo)
        {
            lblMessage.Text = message;
            lblMessage.Visible = true;

            // Info messages are always blue. Otherwise messageStatus true gives red and false
            // gives blue, so red appears only for isInfo false with messageStatus true.
            if (isInfo)
            {
                lblMessage.ForeColor = Color.Blue;
            }
            else
            {
                lblMessage.ForeColor = messageStatus ? Color.Red : Color.Blue;
            }
        }

        /// <summary>
        /// Hide all controls
        /// </summary>
        private void HideControls()
        {
            // Hides only direct children of pnlContent. The task handlers rely on this before
            // making a single panel visible.
            foreach (Control ctrl in this.pnlContent.Controls)
            {
                ctrl.Visible = false;
            }
        }
        #endregion

        #region events

        void ctrl_MouseLeave(object sender, EventArgs e)
        {
            (sender as Control).BackColor = Color.Transparent;
            // Closes the menu that ctrl_MouseEnter opened for this control.
            this.contextMenuStrip1.Hide();
        }

        /// <summary>
        /// tray mouse event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ctrl_MouseEnter(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            ctrl.BackColor = ValriRix.FormBase.themeManager.ActiveMarker;

            // Places the menu at the control's right edge, level with its top. For example,
            // Location.X 10 and Width 120 give x 130.
            this.contextMenuStrip1.Show(ctrl.Location.X + ctrl.Width, ctrl.Location.Y);
        }

        /// <summary>
        /// Handles system tray exit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnExit(object sender, System.EventArgs e)
        {
            if (DialogResult.OK != MessageBox.Show("Do you want to exit?", ValriRix.FormBase.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                // Cancel leaves the application running and the tray untouched.
                return;
            }

            this.trayMenu = null;

            this.trayIcon = null;

            Application.Exit();
        }

        /// <summary>
        /// handles launch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLaunch(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;

            // TopMost stays set after this, so the window keeps staying above others.
            this.TopMost = true;

            this.Show();
        }

        /// <summary>
        /// Tray icon click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trayIcon_Click(Object sender, MouseEventArgs e)
        {
            // Only left clicks toggle the window. A right click is left to the ContextMenuStrip
            // assigned to the icon.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Minimized goes to Maximized and is shown. Normal or Maximized goes to Minimized
            // without hiding the form.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Maximized;

                this.Show();

                return;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Minimized;
            }
            else if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Minimized;
            }
        }

        private void Baloon_Click(object sender, EventArgs e)
        {
            // Opens the window the same way as a left click on a minimized window.
            this.WindowState = FormWindowState.Maximized;

            this.Show();
        }
        /// <summary>
        /// form show
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Shown(object sender, EventArgs e)
        {
            // Keeps the form's font family but fixes the title at 14 points.
            lblPageTitle.Font = new System.Drawing.Font(this.Font.FontFamily, 14);
        }

        /// <summary>
        /// pbRequests click or left nav click 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbRequests_Click(object sender, EventArgs e)
        {
            ShowRequests();
        }

        /// <summary>
        /// reset action or LeftNav reset label 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbReset_Click(object sender, EventArgs e)
        {
            HideControls();
            lblPageTitle.Text = "Reset Password";

            // Created once with the login name current at that moment. Later clicks only re-show
            // it, so the name is not refreshed.
            if (ucReset == null)
            {
                ucReset = new UcResetPassword(lblLoginUser.Text);
                ucReset.Dock = DockStyle.Fill;
                pnlContent.Controls.Add(ucReset);
            }
            else
            {
                ucReset.Visible = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set front panel control visibility
        /// </summary>
        /// <param name="scopeDN"></param>
        private void SetFrontControlVisibility(string scopeDN)
        {
            string serviceUri = string.Empty;
            cmmnClient = client.GetCommonClient(out serviceUri);

            // When the service is running, the visibility flags for scopeDN decide which buttons
            // show. A height of 0 collapses left-nav rows 2 to 4 for hidden buttons, and 70
            // restores them.
            if (client.IsServiceRunning)
            {
                cmmnClient.HDControlVisibility(scopeDN, out reset, out unlock, out updateprofile, out other);

                rbResetPassword.Visible = reset;
                rbUnlock.Visible = unlock;
                radioButton4.Visible = updateprofile;

                this.tlpLeft.RowStyles[2].Height = reset ? 70 : 0;
                this.tlpLeft.RowStyles[3].Height = unlock ? 70 : 0;
                this.tlpLeft.RowStyles[4].Height = updateprofile ? 70 : 0;
            }
            else
            {
                // Connect to the service
                FormServiceConnector fsr = new FormServiceConnector();
                fsr.Message = "Please connect to the service.";
                fsr.ShowInTaskbar = false;

                // Any result other than OK exits the application. On OK the method returns without
                // querying the flags, so the buttons keep their current visibility.
                if (DialogResult.OK != ShowChildDialog(this, fsr))
                {
                    Application.Exit();
                }
            }
        }

        #endregion

        /// <summary>
        /// Called once sign-in succeeds. It switches the layout, starts the regular views and
        /// timer, then applies the service's button visibility.
        /// </summary>
        public void LoginCompleted(string userName)
        {
            helpDeskName = userName;
            // Gives height to row 2 and collapses row 3, which replaces the startup area with the
            // main content.
            tlpMain.RowStyles[2].Height = 100;
            tlpMain.RowStyles[3].Height = 0;
            pnlStartUPContainer.Visible = false;
            pnlTopRight.Visible = true;
            lblLoginUser.Text = userName;
            // Removes the startup controls from the panel, since the panel stays hidden from now
            // on.
            pnlStartUPContainer.Controls.Clear();
            asncmbTheme.Text = "Default";
            CheckLicense();
            // Passes rbRequests as sender so the requests view opens as if it had been clicked.
            pbRequests_Click(rbRequests, new EventArgs());
            // Set just before the timer starts, so notification timing counts from the moment of
            // login.
            lastNotified = DateTime.Now;
            tmrNotify.Start();
            // Uses the scope read in the constructor. If that lookup failed, whatever value
            // CurrentDomainScope already held is passed.
            SetFrontControlVisibility(ValriRix.FormBase.CurrentDomainScope);
        }

        private void pbUnlock_Click(object sender, EventArgs e)
        {
            HideControls();
            lblPageTitle.Text = "Unlock Account";
            // Same create-once pattern as pbReset_Click, but the control takes no user name.
            if (ucUnlock == null)
            {
                ucUnlock = new UcUnlock();
                ucUnlock.Dock = DockStyle.Fill;
                this.pnlContent.Controls.Add(ucUnlock);
            }
            else
            {
                ucUnlock.Visible = true;
            }

        }

        private void pbProfile_Click(object sender, EventArgs e)
        {
            HideControls();
            lblPageTitle.Text = "Update Profile";

            // Created on the first click and re-shown afterwards, so any state inside it persists
            // between visits.
            if (ucProfile == null)
            {
                ucProfile = new UcUpdateProfile();
                ucProfile.Dock = DockStyle.Fill;
                this.pnlContent.Controls.Add(ucProfile);
            }
            else
            {
                ucProfile.Visible = true;
            }
        }
    }
}
#endregion
