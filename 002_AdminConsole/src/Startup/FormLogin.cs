// FormLogin: missing from the first commit (FormMain.cs:22; ScopeChanges, FormMain.AfterLogin.cs:76-81).
// An administrator logs in to one scope: ICommonClient.LoginAdmin checks the user in the service, then
// ServiceClient.GetAdminClient builds the admin proxy (FormMain.adminClient) and FormMain.SetGlobalVariables stores the session.
// As a dialog (scope switch) it closes with OK; embedded in FormStartup it hands over to FormMain.AfterConfigured.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib;
using GeneralLib.FormUtil;
using ISSManager;
using ValriRix;

namespace AdminConsole
{
    public class FormLogin : FormBase
    {
        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private Label lblScope;
        private ComboBox cmbScope;
        private Label lblUser;
        private TextBox tbUser;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblMessage;
        private FlowLayoutPanel flpButtons;
        private Button btnLogin;
        private Button btnCancel;
        private string scopeToSelect;

        /// <summary>The main form that takes over after a login from the start-up screen.</summary>
        internal FormMain formMain;

        public FormLogin()
        {
            InitializeComponent();
        }

        /// <summary>The scope (DN) the login is for.</summary>
        public string SetValue
        {
            set
            {
                scopeToSelect = value;
                SelectScope();
            }
        }

        /// <summary>true: check that the service answers before logging in.</summary>
        public bool CheckConnectivity { get; set; }

        public string UserName
        {
            get { return tbUser.Text.Trim(); }
            set { tbUser.Text = value; }
        }

        public string Password
        {
            get { return tbPassword.Text; }
            set { tbPassword.Text = value; }
        }

        public string Message
        {
            get { return lblMessage.Text; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (cmbScope.Items.Count == 0)
            {
                LoadScopes();
            }
        }

        public void LoadScopes()
        {
            cmbScope.Items.Clear();
            if (FormMain.commonClient == null)
            {
                return;
            }
            foreach (KeyValuePair<string, string> d in FormMain.commonClient.LoadConfiguredDomainsXml())
            {
                cmbScope.Items.Add(new ListItemExtender(d.Value, d.Key));
            }
            SelectScope();
            if (cmbScope.SelectedIndex < 0 && cmbScope.Items.Count > 0)
            {
                cmbScope.SelectedIndex = 0;
            }
        }

        private void SelectScope()
        {
            foreach (ListItemExtender li in cmbScope.Items)
            {
                if (string.Equals(li.Value.ToString(), scopeToSelect, StringComparison.InvariantCultureIgnoreCase))
                {
                    cmbScope.SelectedItem = li;
                    break;
                }
            }
        }

        /// <summary>
        /// Logs in to the selected scope. Returns true when FormMain.adminClient is set.
        /// </summary>
        public bool Login()
        {
            lblMessage.Text = string.Empty;
            ListItemExtender scope = cmbScope.SelectedItem as ListItemExtender;
            if (scope == null || string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
            {
                ShowError("Select the domain and enter the user name and the password.");
                return false;
            }
            if (FormMain.serviceClient == null || FormMain.commonClient == null
                || (CheckConnectivity && !FormMain.serviceClient.IsServiceRunning))
            {
                ShowError("The console is not connected to the service. " + (FormMain.serviceClient == null ? string.Empty : FormMain.serviceClient.ServiceErrorMessage));
                return false;
            }

            string scopeDn = scope.Value.ToString();
            string scopeXml;
            string message;
            if (!FormMain.commonClient.LoginAdmin(UserName, Password, scopeDn, out scopeXml, out message))
            {
                ShowError(string.IsNullOrEmpty(message) ? "The login failed." : message);
                return false;
            }

            IAdminClient admin = FormMain.serviceClient.GetAdminClient(UserName, Password, scopeDn, out message);
            if (admin == null)
            {
                ShowError(string.IsNullOrEmpty(message) ? "The service refused the admin connection." : message);
                return false;
            }

            FormMain.adminClient = admin;
            ScopeManagement scopeManagement = ScopeManagement.GetInstanceFromXmlStr(scopeXml);
            if (string.IsNullOrEmpty(scopeManagement.Scope))
            {
                scopeManagement.Scope = scopeDn;
            }
            scopeManagement.Username = UserName;
            scopeManagement.Password = Password;
            FormMain.SetGlobalVariables(scopeManagement);
            return true;
        }

        private void ShowError(string message)
        {
            lblMessage.Text = message;
            if (formMain != null)
            {
                formMain.SetLoginError = message;
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            bool ok = false;
            try
            {
                ok = Login();
            }
            catch (Exception ex)
            {
                // the service did not answer (CommunicationException, TimeoutException)
                ShowError(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            if (!ok)
            {
                return;
            }
            if (TopLevel)
            {
                DialogResult = DialogResult.OK;
            }
            else if (formMain != null)
            {
                formMain.AfterConfigured();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (TopLevel)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                tbPassword.Text = string.Empty;
            }
        }

        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.lblHeader = new Label();
            this.lblScope = new Label();
            this.cmbScope = new ComboBox();
            this.lblUser = new Label();
            this.tbUser = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.lblMessage = new Label();
            this.flpButtons = new FlowLayoutPanel();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();

            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.RowCount = 6;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Padding = new Padding(10);
            this.tlpMain.Controls.Add(this.lblHeader, 0, 0);
            this.tlpMain.SetColumnSpan(this.lblHeader, 2);
            this.tlpMain.Controls.Add(this.lblScope, 0, 1);
            this.tlpMain.Controls.Add(this.cmbScope, 1, 1);
            this.tlpMain.Controls.Add(this.lblUser, 0, 2);
            this.tlpMain.Controls.Add(this.tbUser, 1, 2);
            this.tlpMain.Controls.Add(this.lblPassword, 0, 3);
            this.tlpMain.Controls.Add(this.tbPassword, 1, 3);
            this.tlpMain.Controls.Add(this.lblMessage, 0, 4);
            this.tlpMain.SetColumnSpan(this.lblMessage, 2);
            this.tlpMain.Controls.Add(this.flpButtons, 0, 5);
            this.tlpMain.SetColumnSpan(this.flpButtons, 2);

            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.lblHeader.Text = "Administrator login";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;

            this.lblScope.Dock = DockStyle.Fill;
            this.lblScope.Text = "Domain:";
            this.lblScope.TextAlign = ContentAlignment.MiddleLeft;
            this.cmbScope.Dock = DockStyle.Fill;
            this.cmbScope.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbScope.Name = "cmbScope";

            this.lblUser.Dock = DockStyle.Fill;
            this.lblUser.Text = "User name:";
            this.lblUser.TextAlign = ContentAlignment.MiddleLeft;
            this.tbUser.Dock = DockStyle.Fill;
            this.tbUser.Name = "tbUser";

            this.lblPassword.Dock = DockStyle.Fill;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = ContentAlignment.MiddleLeft;
            this.tbPassword.Dock = DockStyle.Fill;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.UseSystemPasswordChar = true;

            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.ForeColor = Color.Firebrick;
            this.lblMessage.Name = "lblMessage";

            this.flpButtons.Dock = DockStyle.Fill;
            this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnLogin);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnLogin;
            this.ClientSize = new Size(420, 250);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login";
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
