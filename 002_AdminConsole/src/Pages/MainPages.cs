// Pages and dialogs of the main form that the first commit calls but does not have (FormMain.cs:18-29, FormMain.FirstLoad.cs:219,
// FormMain.LoadAndShown.cs:29,38). Written for the build as plain screens with the members their callers use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GeneralLib;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    /// <summary>
    /// Home (dashboard) page (FormMain.cs:143-157): the service's home statistics (ICommonClient.GetHomeStatistics of the connected
    /// scope, StatisticsData XML), one box per statistic; an action count links to its report (FormMain.ShowChartReport).
    /// </summary>
    public class UCHome : UserControl
    {
        private Label lblHeader;
        private Label lblMessage;
        private FlowLayoutPanel pnlStatistics;
        public List<StatisticsData> Statistics = new List<StatisticsData>();

        public UCHome()
        {
            pnlStatistics = new FlowLayoutPanel();
            pnlStatistics.Dock = DockStyle.Fill;
            pnlStatistics.AutoScroll = true;
            Controls.Add(pnlStatistics);
            lblMessage = new Label();
            lblMessage.Dock = DockStyle.Top;
            lblMessage.ForeColor = Color.Firebrick;
            Controls.Add(lblMessage);
            lblHeader = PlainPage.AddHeader(this, "Home");
            UpdateUI();
        }

        /// <summary>Reloads the statistics and refreshes the page (after login and after a theme change, FormMain.FirstLoad.cs:201).</summary>
        public void UpdateUI()
        {
            lblHeader.Text = string.Format("Home - {0}", GlobalVariables.ConnectedScopeName);
            LoadStatistics();
        }

        public bool LoadStatistics()
        {
            string message = string.Empty;
            pnlStatistics.Controls.Clear();
            Statistics = new List<StatisticsData>();
            try
            {
                if (FormMain.commonClient == null || string.IsNullOrEmpty(GlobalVariables.ConnectedScope))
                {
                    return false;
                }
                string xml = FormMain.commonClient.GetHomeStatistics(GlobalVariables.ConnectedScope, out message);
                if (!string.IsNullOrEmpty(xml))
                {
                    Statistics = StatisticsData.GetListStatistics(xml);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            lblMessage.Text = message;
            List<string> names = SSCommonClasses.HomeStatisticsHeadings.Keys.ToList();
            foreach (StatisticsData data in Statistics)
            {
                GroupBox box = new GroupBox();
                box.Text = data.Title;
                box.Width = 300;
                FlowLayoutPanel lines = new FlowLayoutPanel();
                lines.Dock = DockStyle.Fill;
                lines.FlowDirection = FlowDirection.TopDown;
                box.Controls.Add(lines);
                int index = names.IndexOf(data.Name);
                foreach (KeyValuePair<string, int> item in data.Values)
                {
                    LinkLabel link = new LinkLabel();
                    link.AutoSize = true;
                    link.Text = string.Format("{0}: {1}", item.Key, item.Value);
                    SSActions action;
                    string actionName = item.Key == "SelfServiceLogin" ? SSActions.Login.ToString() : item.Key;
                    if ((index == 1 || index == 3) && Enum.TryParse(actionName, out action))
                    {
                        Features feature = index == 3 ? Features.SelfService : Features.Helpdesk;
                        link.Tag = new KeyValuePair<Features, SSActions>(feature, action);
                        link.LinkClicked += lnkStatistic_LinkClicked;
                    }
                    else
                    {
                        link.LinkBehavior = LinkBehavior.NeverUnderline;
                    }
                    lines.Controls.Add(link);
                }
                box.Height = 30 + 22 * Math.Max(1, data.Values.Count);
                pnlStatistics.Controls.Add(box);
            }
            return Statistics.Count > 0;
        }

        private void lnkStatistic_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            KeyValuePair<Features, SSActions> report = (KeyValuePair<Features, SSActions>)((LinkLabel)sender).Tag;
            FormMain main = FindForm() as FormMain;
            if (main != null)
            {
                main.ShowChartReport(report.Key, report.Value);
            }
        }
    }

    // UCGINAMgmt (FormMain.cs:204-219): its own file, UCGINAMgmt.cs.

    // FormAccountManagement (FormMain.cs:123-142): its own file, AccountManagementPages.cs.

    /// <summary>
    /// Manage domains (UCAllLanguageSetting.cs:293; FormMain.cs:221): the configured scopes of the service's Domains.xml
    /// (IAdminClient.LoadSettings), one UCScopes row each (check status, edit, delete, administrators from LoadRoleSettings).
    /// UCScopes reloads it after an edit or a delete (UCScopes.cs:335,384).
    /// </summary>
    public class UCScopeManagement : FormBase
    {
        private Panel pnlScopes;
        public List<UCScopes> ScopeRows = new List<UCScopes>();

        public UCScopeManagement()
        {
            pnlScopes = new Panel();
            pnlScopes.Dock = DockStyle.Fill;
            pnlScopes.AutoScroll = true;
            Controls.Add(pnlScopes);
            PlainPage.AddHeader(this, "Manage Domains");
            LoadScopes();
        }

        public void LoadScopes()
        {
            foreach (UCScopes old in ScopeRows)
            {
                pnlScopes.Controls.Remove(old);
                old.Dispose();
            }
            ScopeRows.Clear();
            if (FormMain.adminClient == null)
            {
                return;
            }
            DomainSettings domainSettings = DomainSettings.ConvertStringToInstance(FormMain.adminClient.LoadSettings(SSCommanVariables.DomainSettingsFileName));
            foreach (GeneralLib.ScopeManagement scope in domainSettings.Scopes)
            {
                ScopeInfo info = new ScopeInfo();
                info.DomainName = scope.DomainName;
                info.ScopeName = scope.ScopeName;
                info.ManagedScope = scope.Scope;
                info.UserName = scope.Username;
                info.DomainController = scope.DomainControllers == null ? string.Empty : string.Join(", ", scope.DomainControllers.ToArray());
                info.Admins = UCRolemanagement.LoadAdmins(scope.Scope);
                UCScopes row = new UCScopes();
                row.TopLevel = false;
                row.FormBorderStyle = FormBorderStyle.None;
                row.Dock = DockStyle.Top;
                row.SetToUI(info);
                pnlScopes.Controls.Add(row);
                row.BringToFront();
                row.Show();
                ScopeRows.Add(row);
            }
        }
    }

    /// <summary>About box (FormMain.FirstLoad.cs:217-221; FormMain.cs:327-331).</summary>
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
    /// Trial / licence notice (FormMain.LoadAndShown.cs:29): Yes = buy, No = request a licence on the web, Cancel = go on.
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

    /// <summary>Online licence request (FormMain.LoadAndShown.cs:38).</summary>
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
