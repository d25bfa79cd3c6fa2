// Unlock page of the help-desk console (missing in the first commit; created by pbUnlock_Click and
// rbUnlock_CheckedChanged). The help desk names a user and the service unlocks the account (IHDClient.HDProcessUnlock).
using System;
using System.Drawing;
using System.Windows.Forms;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public class UcUnlock : UcHelpDeskBase
    {
        private Label label1;
        private TextBox tbUser;
        private Button btnUnlock;
        private Label lblMessage;

        public UcUnlock()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbUser = new TextBox();
            this.btnUnlock = new Button();
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(40, 43);
            this.label1.Name = "label1";
            this.label1.Text = "User Name";
            this.tbUser.Location = new Point(150, 40);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new Size(284, 25);
            this.btnUnlock.Location = new Point(324, 80);
            this.btnUnlock.Name = "btnUnlock";
            this.btnUnlock.Size = new Size(110, 30);
            this.btnUnlock.Text = "Unlock";
            this.btnUnlock.Click += new EventHandler(this.btnUnlock_Click);
            this.lblMessage.Location = new Point(40, 125);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(600, 40);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.btnUnlock);
            this.Controls.Add(this.lblMessage);
            this.Name = "UcUnlock";
            this.Size = new Size(700, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnUnlock_Click(object sender, EventArgs e)
        {
            string message;

            if (string.IsNullOrWhiteSpace(tbUser.Text))
            {
                lblMessage.Text = "Please specify a user.";
                return;
            }

            if (FormHDClient.hdClient.HDProcessUnlock(FormHDClient.LoggedInHelpDesk, Environment.MachineName, tbUser.Text,
                FormBase.CurrentDomainScope, ClientInterface.HelpDesk, out message))
            {
                lblMessage.ForeColor = Color.Blue;
                lblMessage.Text = string.IsNullOrEmpty(message) ? "The account of " + tbUser.Text + " is unlocked." : message;
                tbUser.Text = "";
            }
            else
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = ServiceText(message);
            }
        }
    }
}
