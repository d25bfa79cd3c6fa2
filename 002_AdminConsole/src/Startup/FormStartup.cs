// FormStartup: missing from the first commit (FormMain.FirstLoad.cs:47,87,120; FormMain.cs:29). FirstLoad embeds it in
// pnlStartup; its `startup` state (MissingConfiguration) decides what it shows:
//   None  - no ServiceSetting.xml: the service connection (FormServiceConnector, embedded), then FirstLoad again;
//   Host  - the service has no domain yet: configure the first domain (GetLocalDomainSetting, CheckScopeStatusBeforeConfigure,
//           SaveDomainSettings), then log in with that account;
//   Login - log in (FormLogin, embedded).
using System;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    public class FormStartup : FormBase
    {
        public MissingConfiguration startup;
        private bool built;

        private FormServiceConnector formService;
        private FormLogin formLogin;
        private TableLayoutPanel tlpDomain;
        private TextBox tbDomain;
        private TextBox tbDC;
        private TextBox tbUser;
        private TextBox tbPassword;
        private Label lblMessage;
        private Button btnConfigure;

        public FormStartup()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackColor = Color.White;
            this.Name = "FormStartup";
            this.Text = "FormStartup";
        }

        private FormMain MainForm
        {
            get { return this.ParentForm as FormMain; }
        }

        internal FormLogin LoginForm
        {
            get { return formLogin; }
        }

        /// <summary>
        /// FirstLoad sets `startup` and then puts the page into pnlStartup: the page is built then (a page that is not top-level
        /// gets its Load only once FormMain is shown).
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent == null || built)
            {
                return;
            }
            built = true;
            if (startup == MissingConfiguration.None)
            {
                ShowServiceConnection();
            }
            else if (startup == MissingConfiguration.Host)
            {
                ShowDomainConfiguration();
            }
            else
            {
                ShowLogin();
            }
        }

        private void Embed(Form form)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            Controls.Add(form);
            form.Show();
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (Control c in Controls)
            {
                c.Location = new Point(Math.Max(0, (ClientSize.Width - c.Width) / 2), Math.Max(0, (ClientSize.Height - c.Height) / 3));
            }
        }

        private void ShowServiceConnection()
        {
            formService = new FormServiceConnector();
            formService.PropertyLoad(true);
            formService.Saved += new EventHandler(formService_Saved);
            Embed(formService);
        }

        private void formService_Saved(object sender, EventArgs e)
        {
            // after the Connect click has returned: take this page away and start again with the saved settings
            BeginInvoke(new MethodInvoker(delegate
            {
                FormMain main = MainForm;
                Control parent = Parent;
                if (parent != null)
                {
                    parent.Controls.Remove(this);
                }
                if (main != null)
                {
                    main.FirstLoad();
                }
                Dispose();
            }));
        }

        private void ShowLogin()
        {
            formLogin = new FormLogin();
            formLogin.formMain = MainForm;
            formLogin.CheckConnectivity = true;
            formLogin.LoadScopes();
            Embed(formLogin);
        }

        private void ShowDomainConfiguration()
        {
            tlpDomain = new TableLayoutPanel();
            tlpDomain.Name = "tlpDomain";
            tlpDomain.ColumnCount = 2;
            tlpDomain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140F));
            tlpDomain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDomain.Size = new Size(460, 290);
            tlpDomain.Padding = new Padding(10);

            Label lblHeader = new Label();
            lblHeader.Text = "Configure the first domain";
            lblHeader.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            lblHeader.Dock = DockStyle.Fill;
            tlpDomain.Controls.Add(lblHeader, 0, 0);
            tlpDomain.SetColumnSpan(lblHeader, 2);
            tbDomain = AddRow("Domain name:", 1, "tbDomain");
            tbDC = AddRow("Domain controller:", 2, "tbDC");
            tbUser = AddRow("Administrator:", 3, "tbAdminUser");
            tbPassword = AddRow("Password:", 4, "tbAdminPassword");
            tbPassword.UseSystemPasswordChar = true;
            lblMessage = new Label();
            lblMessage.Name = "lblDomainMessage";
            lblMessage.ForeColor = Color.Firebrick;
            lblMessage.Dock = DockStyle.Fill;
            tlpDomain.Controls.Add(lblMessage, 0, 5);
            tlpDomain.SetColumnSpan(lblMessage, 2);
            btnConfigure = new Button();
            btnConfigure.Name = "btnConfigure";
            btnConfigure.Text = "Configure";
            btnConfigure.Anchor = AnchorStyles.Right;
            btnConfigure.Click += new EventHandler(btnConfigure_Click);
            tlpDomain.Controls.Add(btnConfigure, 1, 6);
            for (int i = 0; i < 5; i++)
            {
                tlpDomain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            }
            tlpDomain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDomain.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            Controls.Add(tlpDomain);
            AcceptButton = btnConfigure;

            try
            {
                string local = FormMain.commonClient.GetLocalDomainSetting();
                if (!string.IsNullOrEmpty(local))
                {
                    ScopeManagement localScope = ScopeManagement.GetInstanceFromXmlStr(local);
                    tbDomain.Text = localScope.DomainName;
                    tbDC.Text = string.Join(",", localScope.DomainControllers.ToArray()).Trim(',');
                    tbUser.Text = localScope.Username;
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
        }

        private TextBox AddRow(string caption, int row, string name)
        {
            Label label = new Label();
            label.Text = caption;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.Dock = DockStyle.Fill;
            tlpDomain.Controls.Add(label, 0, row);
            tlpDomain.Controls.Add(textBox, 1, row);
            return textBox;
        }

        /// <summary>
        /// The domain the fields describe, as the service reads it (GeneralLib.ScopeManagement).
        /// </summary>
        internal ScopeManagement GetScopeFromUI()
        {
            ScopeManagement scope = new ScopeManagement();
            string message;
            scope.DomainName = tbDomain.Text.Trim();
            scope.Scope = ADLibrary.ADCommonMethods.GetScopeDnFromDomain(scope.DomainName, out message);
            scope.ScopeName = scope.DomainName;
            scope.Username = tbUser.Text.Trim();
            scope.Password = tbPassword.Text;
            scope.DomainControllers.Clear();
            foreach (string dc in tbDC.Text.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                scope.DomainControllers.Add(dc.Trim());
            }
            return scope;
        }

        /// <summary>
        /// Checks the domain through the service, saves it as the first scope and logs in with its administrator.
        /// </summary>
        internal bool ConfigureDomain()
        {
            lblMessage.Text = string.Empty;
            ScopeManagement scope = GetScopeFromUI();
            if (string.IsNullOrEmpty(scope.Scope) || scope.DomainControllers.Count == 0 || string.IsNullOrEmpty(scope.Username))
            {
                lblMessage.Text = "Enter the DNS name of the domain (e.g. example.com), a domain controller and an administrator.";
                return false;
            }
            string xml = scope.ConvertInstanceToString();
            string message;
            if (!FormMain.commonClient.CheckScopeStatusBeforeConfigure(xml, out message))
            {
                lblMessage.Text = string.IsNullOrEmpty(message) ? "The domain cannot be reached." : message;
                return false;
            }
            if (!FormMain.commonClient.SaveDomainSettings(xml, out message))
            {
                lblMessage.Text = string.IsNullOrEmpty(message) ? "The service could not save the domain." : message;
                return false;
            }

            formLogin = new FormLogin();
            formLogin.formMain = MainForm;
            formLogin.LoadScopes();
            formLogin.SetValue = scope.Scope;
            formLogin.UserName = scope.Username;
            formLogin.Password = scope.Password;
            if (!formLogin.Login())
            {
                lblMessage.Text = formLogin.Message;
                Controls.Remove(tlpDomain);
                Embed(formLogin);
                return false;
            }
            return true;
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            bool ok = false;
            try
            {
                ok = ConfigureDomain();
            }
            catch (Exception ex)
            {
                // the service did not answer (CommunicationException, TimeoutException)
                lblMessage.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            if (ok && MainForm != null)
            {
                MainForm.AfterConfigured();
            }
        }
    }
}
