// Pages and dialogs of the main form that the first commit calls but does not have (FormMain.cs:18-29, AdminConsole/FormMain.cs:219,
// AdminConsole/FormMain.2.cs:29,38). Written for the build as plain screens with the members their callers use; the pages'
// own content comes with issues 10-12.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    /// <summary>Home (dashboard) page (FormMain.cs:143-157).</summary>
    public class UCHome : UserControl
    {
        private Label lblHeader;

        public UCHome()
        {
            lblHeader = PlainPage.AddHeader(this, "Home");
            UpdateUI();
        }

        /// <summary>Refreshes the page after a theme change (AdminConsole/FormMain.cs:201).</summary>
        public void UpdateUI()
        {
            lblHeader.Text = string.Format("Home - {0}", GlobalVariables.ConnectedScopeName);
        }
    }

    /// <summary>Logon client (GINA / credential provider) deployment page (FormMain.cs:204-219).</summary>
    public class UCGINAMgmt : UserControl
    {
        public UCGINAMgmt()
        {
            PlainPage.AddHeader(this, "Logon Client (GINA) Management");
        }
    }

    /// <summary>Account-management settings host (FormMain.cs:123-142; UCResetAndUnlock.cs:324).</summary>
    public class FormAccountManagement : FormBase
    {
        public FormAccountManagement()
        {
            FormBorderStyle = FormBorderStyle.None;
            PlainPage.AddHeader(this, "Account Management");
        }

        /// <summary>Called after the mail server was configured from a settings page.</summary>
        public void SetMailConfigVisible()
        {
        }
    }

    /// <summary>Scope (domain) list hosting UCScopes rows (FormMain.cs:221-236; UCScopes.cs:335,384; UCAllLanguageSetting.cs:302).</summary>
    public class UCScopeManagement : FormBase
    {
        public UCScopeManagement()
        {
            PlainPage.AddHeader(this, "Manage Domains");
        }

        public void LoadScopes()
        {
        }
    }

    /// <summary>About box (AdminConsole/FormMain.cs:217-221; FormMain.cs:327-331).</summary>
    public class AboutBox1 : FormBase
    {
        public AboutBox1()
        {
            Text = "About";
            ClientSize = new Size(380, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.Padding = new Padding(12);
            info.Text = string.Format("{0}\r\nAdmin Console\r\nVersion {1}", SSCommanVariables.ApplicationName, Assembly.GetExecutingAssembly().GetName().Version);
            Controls.Add(info);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    /// <summary>
    /// Trial / licence notice (AdminConsole/FormMain.2.cs:29): Yes = buy, No = request a licence on the web, Cancel = go on.
    /// </summary>
    public class FormTrialInfo : FormBase
    {
        public FormTrialInfo(LicStatus status, string message)
        {
            Name = "FormTrialInfo";
            Text = SSCommanVariables.ApplicationName;
            ClientSize = new Size(440, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.Padding = new Padding(12);
            info.Name = "lblTrialInfo";
            info.Text = string.Format("Licence state: {0}\r\n{1}", status, message);
            Controls.Add(info);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Controls.Add(NewButton("Continue", DialogResult.Cancel));
            buttons.Controls.Add(NewButton("Register", DialogResult.No));
            buttons.Controls.Add(NewButton("Buy", DialogResult.Yes));
            Controls.Add(buttons);
        }

        private Button NewButton(string text, DialogResult result)
        {
            Button button = new Button();
            button.Name = "btn" + text;
            button.AutoSize = true;
            button.Text = text;
            button.DialogResult = result;
            if (result == DialogResult.Cancel)
            {
                CancelButton = button;
            }
            return button;
        }
    }

    /// <summary>Online licence request (AdminConsole/FormMain.2.cs:38).</summary>
    public class UcWebService : FormBase
    {
        public UcWebService(int page)
        {
            Text = "Licence request";
            ClientSize = new Size(420, 160);
            PlainPage.AddHeader(this, "Request a licence online");
            PlainPage.AddOkCancel(this);
        }
    }
}
