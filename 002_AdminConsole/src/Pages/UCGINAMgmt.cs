// Logon client (GINA / credential provider) page of the main form (FormMain.cs:24,204-219), missing from the first commit.
// Written for the build from the operations the service offers for it (IAdminClient.GetAllComputers, GetGinaReports,
// CheckGinaStatus, GinaInstallation); the remote install itself is the service's (SydaVan.ClientInstUtil: WMI, remote
// registry, admin share, msiexec on the target computer).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SelfServiceComman;

namespace AdminConsole
{
    /// <summary>
    /// The computers of the connected domain (GetAllComputers), each with its logon-client record (GetGinaReports: action,
    /// status, version, time, message). Check Status asks the service to look at the computer (CheckGinaStatus); Install /
    /// Uninstall has the service install the client with the portal link and link text (GinaInstallation).
    /// </summary>
    public class UCGINAMgmt : UserControl
    {
        private TextBox tbLink;
        private TextBox tbLinkText;
        private DataGridView dgvComputers;
        private Label lblMessage;

        public UCGINAMgmt()
        {
            dgvComputers = new DataGridView();
            dgvComputers.Name = "dgvComputers";
            dgvComputers.Dock = DockStyle.Fill;
            dgvComputers.AllowUserToAddRows = false;
            dgvComputers.AllowUserToDeleteRows = false;
            dgvComputers.ReadOnly = true;
            dgvComputers.RowHeadersVisible = false;
            dgvComputers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvComputers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string column in new string[] { DBVariables.ComputerName, "OperatingSystem", DBVariables.Action, DBVariables.Status,
                DBVariables.Version, DBVariables.Time, DBVariables.InstalledBy, DBVariables.Message })
            {
                dgvComputers.Columns.Add(column, column);
            }
            Controls.Add(dgvComputers);
            PlainPage.AddButtons(this,
                PlainPage.NewButton("btnUninstall", "Uninstall", btnUninstall_Click),
                PlainPage.NewButton("btnInstall", "Install", btnInstall_Click),
                PlainPage.NewButton("btnCheckStatus", "Check Status", btnCheckStatus_Click),
                PlainPage.NewButton("btnRefresh", "Refresh", btnRefresh_Click));
            lblMessage = PlainPage.AddMessage(this);
            TableLayoutPanel grid = PlainPage.AddFieldGrid(this);
            tbLink = PlainPage.AddField(grid, "Self-service portal link:", new TextBox());
            tbLinkText = PlainPage.AddField(grid, "Link text on the logon screen:", new TextBox());
            tbLinkText.Text = "Forgot your password?";
            PlainPage.AddHeader(this, "Logon Client (GINA) Management");
            LoadComputers();
        }

        public string Message
        {
            get { return lblMessage.Text; }
        }

        /// <summary>Lists the domain's computers with their logon-client records.</summary>
        public bool LoadComputers()
        {
            dgvComputers.Rows.Clear();
            lblMessage.ForeColor = Color.Firebrick;
            lblMessage.Text = string.Empty;
            if (FormMain.adminClient == null || string.IsNullOrEmpty(GlobalVariables.ConnectedScope))
            {
                return false;
            }
            try
            {
                DataTable computers = FormMain.adminClient.GetAllComputers(GlobalVariables.ConnectedScope, GlobalVariables.ConnectedScope);
                Dictionary<string, DataRow> installs = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
                DataTable reports = FormMain.adminClient.GetGinaReports(GlobalVariables.ConnectedScope);
                if (reports != null && reports.Columns.Contains(DBVariables.ComputerName))
                {
                    foreach (DataRow report in reports.Rows)
                    {
                        installs[report[DBVariables.ComputerName].ToString()] = report;
                    }
                }
                foreach (DataRow computer in computers.Rows)
                {
                    string name = computer["name"].ToString();
                    int index = dgvComputers.Rows.Add(name, computer["operatingsystem"]);
                    DataRow report;
                    if (installs.TryGetValue(name, out report))
                    {
                        ShowInstall(dgvComputers.Rows[index], report);
                    }
                }
                if (computers.Rows.Count == 0)
                {
                    lblMessage.Text = "No computer found in the domain.";
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
            }
            return dgvComputers.Rows.Count > 0;
        }

        private static void ShowInstall(DataGridViewRow row, DataRow report)
        {
            foreach (string column in new string[] { DBVariables.Action, DBVariables.Status, DBVariables.Version, DBVariables.Time, DBVariables.InstalledBy, DBVariables.Message })
            {
                if (report.Table.Columns.Contains(column))
                {
                    row.Cells[column].Value = report[column];
                }
            }
        }

        /// <summary>The service looks at the computer (client file on its admin share) and records what it found.</summary>
        public GinaManagement CheckStatus(string computerName)
        {
            string message;
            GinaManagement gina;
            try
            {
                gina = FormMain.adminClient.CheckGinaStatus(computerName, GlobalVariables.ConnectedScope, out message);
            }
            catch (Exception ex)
            {
                gina = null;
                message = ex.Message;
            }
            LoadComputers();
            lblMessage.Text = string.Format("{0}: {1} {2}", computerName, gina == null ? string.Empty : gina.Action, message).Trim();
            return gina;
        }

        /// <summary>The service installs (or uninstalls) the logon client on the computer; the result is recorded and listed.</summary>
        public bool InstallClient(string computerName, bool isInstallation)
        {
            if (!CheckLink(isInstallation))
            {
                return false;
            }
            string message;
            bool done;
            try
            {
                done = FormMain.adminClient.GinaInstallation(computerName, tbLink.Text.Trim(), tbLinkText.Text, GlobalVariables.ConnectedScope,
                    GlobalVariables.UserName, Environment.MachineName, isInstallation, out message);
            }
            catch (Exception ex)
            {
                done = false;
                message = ex.Message;
            }
            LoadComputers();
            lblMessage.ForeColor = done ? Color.Green : Color.Firebrick;
            lblMessage.Text = string.Format("{0}: {1}", computerName, message);
            return done;
        }

        /// <summary>An install needs the portal link the logon screen opens (as the installer's GINA tab asks for it).</summary>
        private bool CheckLink(bool isInstallation)
        {
            if (isInstallation && string.IsNullOrEmpty(tbLink.Text.Trim()))
            {
                lblMessage.ForeColor = Color.Firebrick;
                lblMessage.Text = "Enter the link of the self-service portal.";
                return false;
            }
            return true;
        }

        private List<string> SelectedComputers()
        {
            List<string> names = new List<string>();
            foreach (DataGridViewRow row in dgvComputers.SelectedRows)
            {
                names.Add(row.Cells[DBVariables.ComputerName].Value.ToString());
            }
            if (names.Count == 0)
            {
                lblMessage.Text = "Select a computer.";
            }
            return names;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadComputers();
        }

        private void btnCheckStatus_Click(object sender, EventArgs e)
        {
            foreach (string name in SelectedComputers())
            {
                CheckStatus(name);
            }
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            Install(true);
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
            Install(false);
        }

        private void Install(bool isInstallation)
        {
            List<string> names = SelectedComputers();
            if (names.Count == 0 || !CheckLink(isInstallation))
            {
                return;
            }
            if (DialogResult.Yes != MessageBox.Show(string.Format("{0} the logon client on {1}?", isInstallation ? "Install" : "Uninstall", string.Join(", ", names.ToArray())),
                SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (string name in names)
                {
                    InstallClient(name, isInstallation);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
