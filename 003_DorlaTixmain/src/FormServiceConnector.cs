// Asks where the self-service service runs (missing in the first commit; FirstLoad and SetFrontControlVisibility
// show it when the service cannot be reached). It tries the address with ISSManager.ServiceClient and, when the
// service answers, writes <StartupPath>/ServiceSetting.xml, which FirstLoad reads again.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ISSManager;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public class FormServiceConnector : FormBase
    {
        private Label lblMessage;
        private TextBox tbHost;
        private TextBox tbPort;
        private Button btnOK;
        private Button btnCancel;

        public FormServiceConnector()
        {
            InitializeComponent();

            ServiceSetting setting = ServiceSetting.Load(SettingsFile);
            if (setting == null)
            {
                setting = new ServiceSetting();
            }
            tbHost.Text = string.IsNullOrEmpty(setting.Host) ? "localhost" : setting.Host;
            tbPort.Text = setting.TcpPort.ToString();
        }

        public static string SettingsFile
        {
            get { return Path.Combine(Application.StartupPath, "ServiceSetting.xml"); }
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        private void InitializeComponent()
        {
            Label label1 = new Label();
            Label label2 = new Label();
            this.lblMessage = new Label();
            this.tbHost = new TextBox();
            this.tbPort = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(400, 40);
            this.lblMessage.Text = "Enter the host and port of the self-service service.";
            label1.AutoSize = true;
            label1.Location = new Point(12, 60);
            label1.Text = "Host";
            this.tbHost.Location = new Point(100, 57);
            this.tbHost.Name = "tbHost";
            this.tbHost.Size = new Size(310, 25);
            label2.AutoSize = true;
            label2.Location = new Point(12, 95);
            label2.Text = "Port";
            this.tbPort.Location = new Point(100, 92);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new Size(100, 25);
            this.btnOK.Location = new Point(230, 135);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 30);
            this.btnOK.Text = "Connect";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(325, 135);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 30);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 180);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(label1);
            this.Controls.Add(this.tbHost);
            this.Controls.Add(label2);
            this.Controls.Add(this.tbPort);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormServiceConnector";
            this.Text = "Service Configuration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string message;
            int port;

            if (string.IsNullOrWhiteSpace(tbHost.Text) || !int.TryParse(tbPort.Text, out port))
            {
                Message = "Please enter a host name and a port number.";
                return;
            }

            ServiceClient client = new ServiceClient(tbHost.Text.Trim(), port.ToString());
            client.GetCommonClient(out message);
            if (!client.IsServiceRunning)
            {
                Message = "Unable to connect to the service. " + (string.IsNullOrEmpty(message) ? client.ServiceErrorMessage : message);
                return;
            }

            ServiceSetting setting = ServiceSetting.Load(SettingsFile) ?? new ServiceSetting();
            setting.Host = tbHost.Text.Trim();
            setting.TcpPort = port;
            setting.Save(SettingsFile);
            DialogResult = DialogResult.OK;
        }
    }
}
