// The start page embedded in FormHDClient's pnlStartUPContainer (missing in the first commit; FirstLoad creates it).
// startup = AuthenticationServiceConfiguration: no ServiceSetting.xml yet; the page asks for the service address
// (FormServiceConnector) and starts FirstLoad again. Otherwise it is the help-desk login: the help desk picks a
// configured domain, the service checks the credentials (LoginHelpDesk), hands out the help-desk endpoint
// (ServiceClient.GetHDClient) and confirms the help-desk membership (IsValidHelpDesk); then FormHDClient.hdClient
// is set and FormHDClient.LoginCompleted runs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ISSManager;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public class FormStartup : FormBase
    {
        public MissingConfiguration startup;

        private ComboBox cmbDomain;
        private TextBox tbUser;
        private TextBox tbPassword;
        private Button btnLogin;
        private Button btnConnect;
        private Label lblMessage;
        private Panel pnlLogin;

        public FormStartup()
        {
            InitializeComponent();
        }

        /// <summary>A configured domain (scope DN and name, as LoadConfiguredDomainsXml gives them); the list shows the name.</summary>
        private class Domain
        {
            public string Scope;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        private FormHDClient MainForm
        {
            get { return Parent == null ? null : Parent.FindForm() as FormHDClient; }
        }

        private void InitializeComponent()
        {
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            this.pnlLogin = new Panel();
            this.cmbDomain = new ComboBox();
            this.tbUser = new TextBox();
            this.tbPassword = new TextBox();
            this.btnLogin = new Button();
            this.btnConnect = new Button();
            this.lblMessage = new Label();
            this.pnlLogin.SuspendLayout();
            this.SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(10, 13);
            label1.Text = "Domain";
            this.cmbDomain.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDomain.Location = new Point(120, 10);
            this.cmbDomain.Name = "cmbDomain";
            this.cmbDomain.Size = new Size(260, 25);
            label2.AutoSize = true;
            label2.Location = new Point(10, 48);
            label2.Text = "User Name";
            this.tbUser.Location = new Point(120, 45);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new Size(260, 25);
            label3.AutoSize = true;
            label3.Location = new Point(10, 83);
            label3.Text = "Password";
            this.tbPassword.Location = new Point(120, 80);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new Size(260, 25);
            this.btnLogin.Location = new Point(280, 118);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(100, 30);
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.pnlLogin.Controls.Add(label1);
            this.pnlLogin.Controls.Add(this.cmbDomain);
            this.pnlLogin.Controls.Add(label2);
            this.pnlLogin.Controls.Add(this.tbUser);
            this.pnlLogin.Controls.Add(label3);
            this.pnlLogin.Controls.Add(this.tbPassword);
            this.pnlLogin.Controls.Add(this.btnLogin);
            this.pnlLogin.Location = new Point(40, 40);
            this.pnlLogin.Name = "pnlLogin";
            this.pnlLogin.Size = new Size(400, 160);
            this.btnConnect.Location = new Point(40, 40);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new Size(200, 30);
            this.btnConnect.Text = "Connect to the service...";
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            this.lblMessage.ForeColor = Color.Red;
            this.lblMessage.Location = new Point(40, 210);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(500, 40);
            this.AcceptButton = this.btnLogin;
            this.ClientSize = new Size(600, 300);
            this.Controls.Add(this.pnlLogin);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormStartup";
            this.Text = "Login";
            this.Load += new EventHandler(this.FormStartup_Load);
            this.pnlLogin.ResumeLayout(false);
            this.pnlLogin.PerformLayout();
            this.ResumeLayout(false);
        }

        private void FormStartup_Load(object sender, EventArgs e)
        {
            bool login = startup != MissingConfiguration.AuthenticationServiceConfiguration;
            pnlLogin.Visible = login;
            btnConnect.Visible = !login;

            if (login)
            {
                foreach (KeyValuePair<string, string> domain in FormHDClient.cmmnClient.LoadConfiguredDomainsXml())
                {
                    cmbDomain.Items.Add(new Domain { Scope = domain.Key, Name = domain.Value });
                }
                if (cmbDomain.Items.Count > 0)
                {
                    cmbDomain.SelectedIndex = 0;
                }
                tbUser.Select();
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            FormHDClient main = MainForm;
            FormServiceConnector connector = new FormServiceConnector();
            connector.ShowInTaskbar = false;
            if (DialogResult.OK == connector.ShowDialog(this))
            {
                Parent.Controls.Remove(this);
                main.FirstLoad();
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string message;
            LicStatus licStatus;
            Domain domain;
            IHDClient hdClient;

            if (cmbDomain.SelectedItem == null || string.IsNullOrWhiteSpace(tbUser.Text))
            {
                lblMessage.Text = "Please select a domain and enter the user name and password.";
                return;
            }
            domain = (Domain)cmbDomain.SelectedItem;

            if (!FormHDClient.cmmnClient.LoginHelpDesk(tbUser.Text, tbPassword.Text, domain.Scope, out message))
            {
                lblMessage.Text = string.IsNullOrEmpty(message) ? "Invalid user name or password." : message;
                return;
            }

            hdClient = FormHDClient.client.GetHDClient(tbUser.Text, tbPassword.Text, domain.Scope, out message);
            if (hdClient == null || !hdClient.IsValidHelpDesk(tbUser.Text, tbPassword.Text, domain.Scope, ClientInterface.HelpDesk,
                Environment.MachineName, out message, out licStatus))
            {
                lblMessage.Text = string.IsNullOrEmpty(message) ? "You are not a member of the help desk." : message;
                return;
            }

            FormHDClient.hdClient = hdClient;
            FormBase.CurrentDomainScope = GlobalVariables.ConnectedScope = domain.Scope;
            FormBase.CurrentDomainName = GlobalVariables.ConnectedScopeName = domain.Name;
            lblMessage.Text = string.Empty;
            MainForm.LoginCompleted(tbUser.Text);
        }
    }
}
