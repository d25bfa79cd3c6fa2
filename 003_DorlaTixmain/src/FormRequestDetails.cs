// Details of one self-service request (missing in the first commit; opened from the request list, column 7 of
// UcNewRequests, and from the report, UcHDReports). Reads the token from the service (GetTokenObjectByToken).
using System;
using System.Drawing;
using System.Windows.Forms;
using SydaVan;
using ValriRix;

namespace HelpDeskClient
{
    public class FormRequestDetails : FormBase
    {
        private DataGridView dgvDetails;
        private Button btnClose;

        public FormRequestDetails(string token) : this(int.Parse(token))
        {
        }

        public FormRequestDetails(int token)
        {
            InitializeComponent();

            TokenManagement request = FormHDClient.hdClient.GetTokenObjectByToken(token);
            dgvDetails.Rows.Add("Token", token);
            dgvDetails.Rows.Add("User", request.UserName);
            dgvDetails.Rows.Add("Domain", request.DomainName);
            dgvDetails.Rows.Add("Action", request.Action);
            dgvDetails.Rows.Add("Status", request.Status);
            dgvDetails.Rows.Add("Requested at", request.Time);
            dgvDetails.Rows.Add("Computer", request.ComputerName);
            dgvDetails.Rows.Add("Interface", request.Interface);
            dgvDetails.Rows.Add("Handled by", request.ApprovalBy);
            dgvDetails.Rows.Add("Handled at", request.ApprovalTime);
            dgvDetails.Rows.Add("Handled from", request.ApprovalComputer);
            dgvDetails.Rows.Add("Message", request.Message);
            Text = "Request Details - " + token;
        }

        private void InitializeComponent()
        {
            this.dgvDetails = new DataGridView();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetails)).BeginInit();
            this.SuspendLayout();
            this.dgvDetails.AllowUserToAddRows = false;
            this.dgvDetails.AllowUserToDeleteRows = false;
            this.dgvDetails.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDetails.ColumnCount = 2;
            this.dgvDetails.Columns[0].HeaderText = "Property";
            this.dgvDetails.Columns[1].HeaderText = "Value";
            this.dgvDetails.Location = new Point(12, 12);
            this.dgvDetails.Name = "dgvDetails";
            this.dgvDetails.ReadOnly = true;
            this.dgvDetails.RowHeadersVisible = false;
            this.dgvDetails.Size = new Size(480, 320);
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(392, 340);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(100, 30);
            this.btnClose.Text = "Close";
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(504, 382);
            this.Controls.Add(this.dgvDetails);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRequestDetails";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dgvDetails)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
