// Processes one pending self-service request (missing in the first commit; opened by UcNewRequests for the
// "Process" column after the request is claimed). It shows the request and asks the service to carry it out:
// reset (HDProcessResetRequest), unlock (HDProcessUnlockRequest) or profile update (HDProcessUpdateRequest).
// Status is the token's status afterwards, as the service recorded it; Cancel leaves the request unprocessed.
using System;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib.ADUtil;
using SelfServiceComman;
using SydaVan;
using ValriRix;

namespace HelpDeskClient
{
    public class FormResetRequest : FormBase
    {
        private int token;
        private TokenManagement request;

        private Label lblRequest;
        private Panel pnlPassword;
        private TextBox tbPwd;
        private TextBox tbVerify;
        private CheckBox cbChangePwdNxtLogon;
        private CheckBox cbUnlockUser;
        private CheckBox cbEnableUser;
        private Label lblMessage;
        private Button btnProcess;
        private Button btnCancel;

        public SSStatus Status { get; private set; }

        public FormResetRequest(int token)
        {
            this.token = token;
            InitializeComponent();

            request = FormHDClient.hdClient.GetTokenObjectByToken(token);
            Status = request.Status;
            lblRequest.Text = string.Format("Request {0}: {1} for {2}, made {3} from {4}", token, request.Action,
                request.UserName, request.Time, request.ComputerName);
            pnlPassword.Visible = request.Action == SSActions.Reset;
        }

        private void InitializeComponent()
        {
            this.lblRequest = new Label();
            this.pnlPassword = new Panel();
            this.tbPwd = new TextBox();
            this.tbVerify = new TextBox();
            this.cbChangePwdNxtLogon = new CheckBox();
            this.cbUnlockUser = new CheckBox();
            this.cbEnableUser = new CheckBox();
            this.lblMessage = new Label();
            this.btnProcess = new Button();
            this.btnCancel = new Button();
            Label label3 = new Label();
            Label label4 = new Label();
            this.pnlPassword.SuspendLayout();
            this.SuspendLayout();
            this.lblRequest.Location = new Point(12, 12);
            this.lblRequest.Name = "lblRequest";
            this.lblRequest.Size = new Size(560, 40);
            label4.AutoSize = true;
            label4.Location = new Point(0, 6);
            label4.Text = "New Password";
            this.tbPwd.Location = new Point(160, 3);
            this.tbPwd.Name = "tbPwd";
            this.tbPwd.PasswordChar = '*';
            this.tbPwd.Size = new Size(260, 25);
            label3.AutoSize = true;
            label3.Location = new Point(0, 38);
            label3.Text = "Verify Password";
            this.tbVerify.Location = new Point(160, 35);
            this.tbVerify.Name = "tbVerify";
            this.tbVerify.PasswordChar = '*';
            this.tbVerify.Size = new Size(260, 25);
            this.cbChangePwdNxtLogon.Location = new Point(0, 68);
            this.cbChangePwdNxtLogon.Name = "cbChangePwdNxtLogon";
            this.cbChangePwdNxtLogon.Size = new Size(420, 24);
            this.cbChangePwdNxtLogon.Text = "User must change password at next logon";
            this.cbUnlockUser.Location = new Point(0, 94);
            this.cbUnlockUser.Name = "cbUnlockUser";
            this.cbUnlockUser.Size = new Size(420, 24);
            this.cbUnlockUser.Text = "Unlock user";
            this.cbEnableUser.Location = new Point(0, 120);
            this.cbEnableUser.Name = "cbEnableUser";
            this.cbEnableUser.Size = new Size(420, 24);
            this.cbEnableUser.Text = "Enable user";
            this.pnlPassword.Controls.Add(label4);
            this.pnlPassword.Controls.Add(this.tbPwd);
            this.pnlPassword.Controls.Add(label3);
            this.pnlPassword.Controls.Add(this.tbVerify);
            this.pnlPassword.Controls.Add(this.cbChangePwdNxtLogon);
            this.pnlPassword.Controls.Add(this.cbUnlockUser);
            this.pnlPassword.Controls.Add(this.cbEnableUser);
            this.pnlPassword.Location = new Point(12, 60);
            this.pnlPassword.Name = "pnlPassword";
            this.pnlPassword.Size = new Size(560, 150);
            this.lblMessage.ForeColor = Color.Red;
            this.lblMessage.Location = new Point(12, 215);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(560, 40);
            this.btnProcess.Location = new Point(370, 260);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new Size(100, 30);
            this.btnProcess.Text = "Process";
            this.btnProcess.Click += new EventHandler(this.btnProcess_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(476, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(96, 30);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnProcess;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(584, 302);
            this.Controls.Add(this.lblRequest);
            this.Controls.Add(this.pnlPassword);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormResetRequest";
            this.ShowInTaskbar = false;
            this.Text = "Process Request";
            this.pnlPassword.ResumeLayout(false);
            this.pnlPassword.PerformLayout();
            this.ResumeLayout(false);
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            string message = string.Empty;
            bool done;

            switch (request.Action)
            {
                case SSActions.Reset:
                    if (string.IsNullOrEmpty(tbPwd.Text) || !string.Equals(tbPwd.Text, tbVerify.Text))
                    {
                        lblMessage.Text = string.IsNullOrEmpty(tbPwd.Text) ? "Please enter the new password." : "The passwords do not match.";
                        return;
                    }
                    done = FormHDClient.hdClient.HDProcessResetRequest(request, cbChangePwdNxtLogon.Checked, cbUnlockUser.Checked,
                        cbEnableUser.Checked, tbPwd.Text, out message);
                    break;
                case SSActions.Unlock:
                    done = FormHDClient.hdClient.HDProcessUnlockRequest(request, out message);
                    break;
                case SSActions.UpdateProfile:
                    done = !string.IsNullOrEmpty(FormHDClient.hdClient.HDProcessUpdateRequest(AttributeUpdationMode.ContinueOnFailure, request, out message));
                    break;
                default:
                    lblMessage.Text = "This request cannot be processed from the help desk console.";
                    return;
            }

            Status = FormHDClient.hdClient.GetTokenObjectByToken(token).Status;
            if (!done)
            {
                lblMessage.Text = string.IsNullOrEmpty(message) ? "The request could not be processed." : message;
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
