// FormServiceConnector: missing from the first commit (called at FormMain.FirstLoad.cs:63-66,110-113). It edits the host and
// the port of the Self Service service in <console folder>/ServiceSetting.xml (the file FirstLoad reads), checks that the
// service answers there, saves, and closes with OK.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ValriRix;
using SelfServiceComman;

namespace AdminConsole
{
    public class FormServiceConnector : FormBase
    {
        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private Label lblHost;
        private TextBox tbHost;
        private Label lblPort;
        private NumericUpDown nudPort;
        private Label lblMessage;
        private FlowLayoutPanel flpButtons;
        private Button btnOK;
        private Button btnCancel;
        private bool embedded;

        /// <summary>Raised after the settings were checked and saved.</summary>
        public event EventHandler Saved;

        public FormServiceConnector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the fields from ServiceSetting.xml. embedded: the form is shown inside another page (no Cancel button).
        /// </summary>
        public void PropertyLoad(bool embedded)
        {
            this.embedded = embedded;
            btnCancel.Visible = !embedded;
            ServiceSetting setting = ServiceSetting.Load(SettingFilePath);
            if (setting == null)
            {
                setting = new ServiceSetting();
                setting.Host = "localhost";
            }
            tbHost.Text = setting.Host;
            nudPort.Value = Math.Max(nudPort.Minimum, Math.Min(nudPort.Maximum, setting.TcpPort));
            lblMessage.Text = string.Empty;
        }

        public static string SettingFilePath
        {
            get { return Path.Combine(Application.StartupPath, "ServiceSetting.xml"); }
        }

        public string Host
        {
            get { return tbHost.Text.Trim(); }
            set { tbHost.Text = value; }
        }

        public int Port
        {
            get { return (int)nudPort.Value; }
            set { nudPort.Value = value; }
        }

        /// <summary>
        /// Checks that the service answers on the entered host and port, then saves ServiceSetting.xml.
        /// </summary>
        public bool SaveSettings()
        {
            if (string.IsNullOrEmpty(Host))
            {
                lblMessage.Text = "Enter the name or address of the service host.";
                return false;
            }

            ISSManager.ServiceClient client = new ISSManager.ServiceClient(Host, Port.ToString());
            string message;
            client.GetCommonClient(out message);
            if (!client.IsServiceRunning)
            {
                lblMessage.Text = string.Format("The service does not answer on {0}:{1}. {2}", Host, Port, client.ServiceErrorMessage);
                return false;
            }

            ServiceSetting setting = ServiceSetting.Load(SettingFilePath) ?? new ServiceSetting();
            setting.Host = Host;
            setting.TcpPort = Port;
            setting.Save(SettingFilePath);
            lblMessage.Text = string.Empty;
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                if (!SaveSettings())
                {
                    return;
                }
                if (Saved != null)
                {
                    Saved(this, EventArgs.Empty);
                }
                if (!embedded)
                {
                    DialogResult = DialogResult.OK;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.lblHeader = new Label();
            this.lblHost = new Label();
            this.tbHost = new TextBox();
            this.lblPort = new Label();
            this.nudPort = new NumericUpDown();
            this.lblMessage = new Label();
            this.flpButtons = new FlowLayoutPanel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();

            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Padding = new Padding(10);
            this.tlpMain.Controls.Add(this.lblHeader, 0, 0);
            this.tlpMain.SetColumnSpan(this.lblHeader, 2);
            this.tlpMain.Controls.Add(this.lblHost, 0, 1);
            this.tlpMain.Controls.Add(this.tbHost, 1, 1);
            this.tlpMain.Controls.Add(this.lblPort, 0, 2);
            this.tlpMain.Controls.Add(this.nudPort, 1, 2);
            this.tlpMain.Controls.Add(this.lblMessage, 0, 3);
            this.tlpMain.SetColumnSpan(this.lblMessage, 2);
            this.tlpMain.Controls.Add(this.flpButtons, 0, 4);
            this.tlpMain.SetColumnSpan(this.flpButtons, 2);

            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.lblHeader.Text = "Connect to the Self Service service";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;

            this.lblHost.Dock = DockStyle.Fill;
            this.lblHost.Text = "Service host:";
            this.lblHost.TextAlign = ContentAlignment.MiddleLeft;
            this.tbHost.Dock = DockStyle.Fill;
            this.tbHost.Name = "tbHost";

            this.lblPort.Dock = DockStyle.Fill;
            this.lblPort.Text = "Port:";
            this.lblPort.TextAlign = ContentAlignment.MiddleLeft;
            this.nudPort.Maximum = 65535;
            this.nudPort.Minimum = 1;
            this.nudPort.Value = 8880;
            this.nudPort.Name = "nudPort";

            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.ForeColor = Color.Firebrick;
            this.lblMessage.Name = "lblMessage";

            this.flpButtons.Dock = DockStyle.Fill;
            this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnOK);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "Connect";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(420, 220);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormServiceConnector";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Service Connector";
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
