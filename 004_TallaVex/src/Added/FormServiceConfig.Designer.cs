// FormServiceConfig's designer part (missing from the first commit: the field block is in
// FormServiceConfig.Components.cs, but no InitializeComponent). Written from the controls and handlers the eleven pieces use:
// tlpMain rows 0-4 and 7 are the wizard (header radio buttons, info lines, the page host that
// HideHeader fills, the message line), rows 5-6 the installed mode (launch toolbar, tabs); the tab order is
// Service, Scope, Database, Web (SetNextStep), then PreLogon. The footer (Next/Cancel) is docked below.
// Also the small helpers the pieces call under names that exist nowhere else.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using GeneralLib;
using GeneralLib.WebServerUtil;
using SelfServiceComman;
using ValriRix;

namespace Setup
{
    public partial class FormServiceConfig : FormBase
    {
        private const string SELFSERVICE_LANCEPM_NOTCFG = "The database of the service is not configured yet: choose where the service keeps its data.";

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpMain = new TableLayoutPanel();
            this.tlpHeader = new TableLayoutPanel();
            this.rbtnServiceConfig = new RadioButton();
            this.rbtnScopeConfig = new RadioButton();
            this.rbtnDatabase = new RadioButton();
            this.rbtnWebConfig = new RadioButton();
            this.lblInfo = new Label();
            this.lblServiceInfo = new Label();
            this.lblMaiInfo = new Label();
            this.tcServiceConfig = new GeneralLib.FormUtil.ASNTabControl();
            this.tpServiceConfig = new TabPage();
            this.tpScope = new TabPage();
            this.tpDatabase = new TabPage();
            this.tpWeb = new TabPage();
            this.tpPreLogon = new TabPage();
            this.pnlFooter = new Panel();
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.pnlInstall = new Panel();
            this.btnPortavailability = new Button();
            this.rbDefualt = new RadioButton();
            this.tbServiceport = new TextBox();
            this.lblIntallPortInfo = new Label();
            this.rbManul = new RadioButton();
            this.btnStop = new Button();
            this.btnStart = new Button();
            this.tbStatus = new TextBox();
            this.tbDisplayName = new TextBox();
            this.tbServiceName = new TextBox();
            this.lblStatus = new Label();
            this.lblDisplayName = new Label();
            this.lblServiceName = new Label();
            this.pnlAfterInstall = new Panel();
            this.btnInstalledPortAvailability = new Button();
            this.lblInstalledPortInfo = new Label();
            this.tbPort = new TextBox();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.btnServiceCancel = new Button();
            this.btnReStart = new Button();
            this.formNewScopeManagement1 = new ServiceController.FormNewScopeManagement();
            this.ucdbConfiguration1 = new ServiceController.UCDBConfiguration();
            this.tlpWebServiceContainer = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.lblPortAvailability = new Label();
            this.btnAvailability = new Button();
            this.tbApplicationPool = new TextBox();
            this.tbWebPort = new TextBox();
            this.tbWebsitename = new TextBox();
            this.label2 = new Label();
            this.label4 = new Label();
            this.label7 = new Label();
            this.btnCreate = new Button();
            this.lbtnuser = new LinkLabel();
            this.lbtnHelpdesk = new LinkLabel();
            this.llblWeb = new LinkLabel();
            this.panel1 = new Panel();
            this.lblIISstatus = new Label();
            this.llblIISInst = new LinkLabel();
            this.bgwWebServiceConfig = new System.ComponentModel.BackgroundWorker();
            this.bgwIISInst = new System.ComponentModel.BackgroundWorker();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.label8 = new Label();
            this.tbLink = new TextBox();
            this.label9 = new Label();
            this.tbLinkText = new TextBox();
            this.label10 = new Label();
            this.tbGinaStatus = new TextBox();
            this.label11 = new Label();
            this.label12 = new Label();
            this.btnInstall = new Button();
            this.btnUninstall = new Button();
            this.lblError = new Label();
            this.bindingNavigator1 = new BindingNavigator(false);
            this.ddbDesktop = new ToolStripDropDownButton();
            this.openAdminConsoleToolStripMenuItem = new ToolStripMenuItem();
            this.openHelpdeskConsolesToolStripMenuItem = new ToolStripMenuItem();
            this.openUserConsoleToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.ddbWeb = new ToolStripDropDownButton();
            this.openAdminConsoleToolStripMenuItem1 = new ToolStripMenuItem();
            this.openHelpdeskConsoleToolStripMenuItem = new ToolStripMenuItem();
            this.openUserConsoleToolStripMenuItem1 = new ToolStripMenuItem();
            this.SuspendLayout();
            //
            // tlpHeader: one header button per wizard page (columns: service, scope, database, web)
            //
            this.tlpHeader.ColumnCount = 4;
            for (int i = 0; i < 4; i++)
            {
                this.tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            }
            this.tlpHeader.RowCount = 1;
            this.tlpHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpHeader.Dock = DockStyle.Fill;
            this.tlpHeader.Name = "tlpHeader";
            SetHeaderButton(this.rbtnServiceConfig, "rbtnServiceConfig", "1. Service", 0);
            SetHeaderButton(this.rbtnScopeConfig, "rbtnScopeConfig", "2. Scope", 1);
            SetHeaderButton(this.rbtnDatabase, "rbtnDatabase", "3. Database", 2);
            SetHeaderButton(this.rbtnWebConfig, "rbtnWebConfig", "4. Web portal", 3);
            this.tlpHeader.Paint += new PaintEventHandler(this.tlpHeader_Paint);
            //
            // info lines
            //
            SetLabel(this.lblInfo, "lblInfo", "", DockStyle.Fill);
            SetLabel(this.lblServiceInfo, "lblServiceInfo", "The service is not installed yet. Choose its port and press Next.", DockStyle.Fill);
            SetLabel(this.lblMaiInfo, "lblMaiInfo", "", DockStyle.Fill);
            //
            // tpServiceConfig
            //
            this.tpServiceConfig.Name = "tpServiceConfig";
            this.tpServiceConfig.Text = "Service";
            SetLabel(this.label1, "label1", "Service name", 12, 15);
            SetTextBox(this.tbServiceName, "tbServiceName", 130, 12, 250, true);
            SetLabel(this.label3, "label3", "Display name", 12, 43);
            SetTextBox(this.tbDisplayName, "tbDisplayName", 130, 40, 250, true);
            SetLabel(this.label5, "label5", "Status", 12, 71);
            SetTextBox(this.tbStatus, "tbStatus", 130, 68, 120, true);
            SetButton(this.btnStart, "btnStart", "Start", 260, 66, 60);
            SetButton(this.btnStop, "btnStop", "Stop", 325, 66, 60);
            SetLabel(this.lblServiceName, "lblServiceName", "", 400, 15);
            SetLabel(this.lblDisplayName, "lblDisplayName", "", 400, 43);
            SetLabel(this.lblStatus, "lblStatus", "", 400, 71);
            this.lblServiceName.Visible = this.lblDisplayName.Visible = this.lblStatus.Visible = false;
            // pnlInstall: the port of a new service
            this.pnlInstall.Name = "pnlInstall";
            this.pnlInstall.Location = new Point(0, 100);
            this.pnlInstall.Size = new Size(560, 110);
            this.rbDefualt.Name = "rbDefualt";
            this.rbDefualt.Text = "Use the suggested port";
            this.rbDefualt.Location = new Point(12, 5);
            this.rbDefualt.AutoSize = true;
            this.rbDefualt.Checked = true;
            this.rbManul.Name = "rbManul";
            this.rbManul.Text = "Use another port:";
            this.rbManul.Location = new Point(12, 30);
            this.rbManul.AutoSize = true;
            SetTextBox(this.tbServiceport, "tbServiceport", 130, 29, 80, false);
            this.tbServiceport.KeyPress += new KeyPressEventHandler(this.tbPort_KeyPress);
            SetButton(this.btnPortavailability, "btnPortavailability", "Check availability", 220, 27, 130);
            this.btnPortavailability.Click += new EventHandler(this.btnPortavailability_Click);
            SetLabel(this.lblIntallPortInfo, "lblIntallPortInfo", "", 12, 60);
            this.pnlInstall.Controls.AddRange(new Control[] { this.rbDefualt, this.rbManul, this.tbServiceport, this.btnPortavailability, this.lblIntallPortInfo });
            // pnlAfterInstall: the port of the installed service
            this.pnlAfterInstall.Name = "pnlAfterInstall";
            this.pnlAfterInstall.Location = new Point(0, 100);
            this.pnlAfterInstall.Size = new Size(560, 110);
            SetLabel(this.label6, "label6", "Port", 12, 8);
            SetTextBox(this.tbPort, "tbPort", 130, 5, 80, false);
            this.tbPort.KeyPress += new KeyPressEventHandler(this.tbPort_KeyPress);
            SetButton(this.btnInstalledPortAvailability, "btnInstalledPortAvailability", "Check availability", 220, 3, 130);
            SetLabel(this.lblInstalledPortInfo, "lblInstalledPortInfo", "", 12, 35);
            SetButton(this.btnReStart, "btnReStart", "Restart", 130, 60, 80);
            this.btnReStart.Click += new EventHandler(this.btnReStart_Click);
            SetButton(this.btnServiceCancel, "btnServiceCancel", "Cancel", 220, 60, 80);
            this.btnServiceCancel.Click += new EventHandler(this.btnServiceCancel_Click);
            this.pnlAfterInstall.Controls.AddRange(new Control[] { this.label6, this.tbPort, this.btnInstalledPortAvailability, this.lblInstalledPortInfo, this.btnReStart, this.btnServiceCancel });
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.tpServiceConfig.Controls.AddRange(new Control[] { this.label1, this.tbServiceName, this.label3, this.tbDisplayName, this.label5, this.tbStatus, this.btnStart, this.btnStop, this.lblServiceName, this.lblDisplayName, this.lblStatus, this.pnlInstall, this.pnlAfterInstall });
            //
            // tpScope, tpDatabase: the service manager's controls
            //
            this.tpScope.Name = "tpScope";
            this.tpScope.Text = "Scope";
            this.formNewScopeManagement1.Name = "formNewScopeManagement1";
            this.formNewScopeManagement1.Dock = DockStyle.Fill;
            this.tpScope.Controls.Add(this.formNewScopeManagement1);
            this.tpDatabase.Name = "tpDatabase";
            this.tpDatabase.Text = "Database";
            this.ucdbConfiguration1.Name = "ucdbConfiguration1";
            this.ucdbConfiguration1.Dock = DockStyle.Fill;
            this.tpDatabase.Controls.Add(this.ucdbConfiguration1);
            //
            // tpWeb: the IIS web site of the portals
            //
            this.tpWeb.Name = "tpWeb";
            this.tpWeb.Text = "Web portal";
            this.tlpWebServiceContainer.Name = "tlpWebServiceContainer";
            this.tlpWebServiceContainer.Dock = DockStyle.Fill;
            this.tlpWebServiceContainer.ColumnCount = 1;
            this.tlpWebServiceContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpWebServiceContainer.RowCount = 2;
            this.tlpWebServiceContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpWebServiceContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.panel1.Name = "panel1";
            this.panel1.Dock = DockStyle.Fill;
            SetLabel(this.lblIISstatus, "lblIISstatus", "", 12, 12);
            this.llblIISInst.Name = "llblIISInst";
            this.llblIISInst.Text = "IIS is not installed: install it";
            this.llblIISInst.AutoSize = true;
            this.llblIISInst.Location = new Point(300, 12);
            this.llblIISInst.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblIISInst_LinkClicked);
            this.panel1.Controls.AddRange(new Control[] { this.lblIISstatus, this.llblIISInst });
            this.panel2.Name = "panel2";
            this.panel2.Dock = DockStyle.Fill;
            SetLabel(this.label2, "label2", "Web site name", 12, 15);
            SetTextBox(this.tbWebsitename, "tbWebsitename", 130, 12, 200, false);
            this.tbWebsitename.Text = "SelfService";
            SetLabel(this.label4, "label4", "Port", 12, 43);
            SetTextBox(this.tbWebPort, "tbWebPort", 130, 40, 80, false);
            this.tbWebPort.KeyPress += new KeyPressEventHandler(this.tbPort_KeyPress);
            SetButton(this.btnAvailability, "btnAvailability", "Check availability", 220, 38, 130);
            this.btnAvailability.Click += new EventHandler(this.btnAvailability_Click);
            SetLabel(this.label7, "label7", "Application pool", 12, 71);
            SetTextBox(this.tbApplicationPool, "tbApplicationPool", 130, 68, 200, false);
            this.tbApplicationPool.Text = "SelfServicePool";
            SetLabel(this.lblPortAvailability, "lblPortAvailability", "", 12, 100);
            SetButton(this.btnCreate, "btnCreate", "Create", 130, 125, 80);
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            SetLink(this.llblWeb, "llblWeb", "Web service interface", 12, 160, this.llblWeb_LinkClicked);
            SetLink(this.lbtnuser, "lbtnuser", "End user portal", 180, 160, this.lbtnuser_LinkClicked);
            SetLink(this.lbtnHelpdesk, "lbtnHelpdesk", "Help desk portal", 320, 160, this.lbtnHelpdesk_LinkClicked);
            this.llblWeb.Visible = this.lbtnuser.Visible = this.lbtnHelpdesk.Visible = false;
            this.panel2.Controls.AddRange(new Control[] { this.label2, this.tbWebsitename, this.label4, this.tbWebPort, this.btnAvailability, this.label7, this.tbApplicationPool, this.lblPortAvailability, this.btnCreate, this.llblWeb, this.lbtnuser, this.lbtnHelpdesk });
            this.tlpWebServiceContainer.Controls.Add(this.panel1, 0, 0);
            this.tlpWebServiceContainer.Controls.Add(this.panel2, 0, 1);
            this.tpWeb.Controls.Add(this.tlpWebServiceContainer);
            this.bgwWebServiceConfig.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwWebServiceConfig_DoWork);
            this.bgwWebServiceConfig.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwWebServiceConfig_RunWorkerCompleted);
            this.bgwIISInst.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwIISInst_DoWork);
            this.bgwIISInst.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwIISInst_RunWorkerCompleted);
            this.errorProvider1.ContainerControl = this;
            //
            // tpPreLogon: the link on the logon screen of the workstations
            //
            this.tpPreLogon.Name = "tpPreLogon";
            this.tpPreLogon.Text = "PreLogon";
            SetLabel(this.label8, "label8", "Link", 12, 15);
            SetTextBox(this.tbLink, "tbLink", 130, 12, 300, false);
            SetLabel(this.label9, "label9", "Link text", 12, 43);
            SetTextBox(this.tbLinkText, "tbLinkText", 130, 40, 300, false);
            this.tbLinkText.Text = "Forgot your password?";
            SetLabel(this.label10, "label10", "Status", 12, 71);
            SetTextBox(this.tbGinaStatus, "tbGinaStatus", 130, 68, 200, true);
            SetLabel(this.label11, "label11", "The link is shown on the logon screen of the computers with the logon client.", 12, 100);
            SetLabel(this.label12, "label12", "", 12, 120);
            SetButton(this.btnInstall, "btnInstall", "Start", 130, 145, 90);
            this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
            SetButton(this.btnUninstall, "btnUninstall", "Uninstall", 230, 145, 90);
            this.btnUninstall.Click += new EventHandler(this.btnUninstall_Click);
            SetLabel(this.lblError, "lblError", "", 12, 180);
            this.tpPreLogon.Controls.AddRange(new Control[] { this.label8, this.tbLink, this.label9, this.tbLinkText, this.label10, this.tbGinaStatus, this.label11, this.label12, this.btnInstall, this.btnUninstall, this.lblError });
            //
            // tcServiceConfig
            //
            this.tcServiceConfig.Name = "tcServiceConfig";
            this.tcServiceConfig.Dock = DockStyle.Fill;
            this.tcServiceConfig.TabPages.AddRange(new TabPage[] { this.tpServiceConfig, this.tpScope, this.tpDatabase, this.tpWeb, this.tpPreLogon });
            //
            // bindingNavigator1: launchers of the consoles and portals (installed mode)
            //
            this.bindingNavigator1.Name = "bindingNavigator1";
            this.bindingNavigator1.Dock = DockStyle.Fill;
            this.bindingNavigator1.GripStyle = ToolStripGripStyle.Hidden;
            SetMenuItem(this.openAdminConsoleToolStripMenuItem, "Admin console", Cls.Constants.NamingConventionAdmin);
            SetMenuItem(this.openHelpdeskConsolesToolStripMenuItem, "Help desk console", Cls.Constants.NamingConventionHelpDesk);
            SetMenuItem(this.openUserConsoleToolStripMenuItem, "User console", Cls.Constants.NamingConventionUser);
            this.ddbDesktop.Name = "ddbDesktop";
            this.ddbDesktop.Text = "Desktop consoles";
            this.ddbDesktop.DropDownItems.AddRange(new ToolStripItem[] { this.openAdminConsoleToolStripMenuItem, this.openHelpdeskConsolesToolStripMenuItem, this.openUserConsoleToolStripMenuItem });
            this.ddbDesktop.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.ddbDesktop_DropDownItemClicked);
            SetMenuItem(this.openAdminConsoleToolStripMenuItem1, "Admin portal", Cls.Constants.NamingConventionAdminWeb);
            SetMenuItem(this.openHelpdeskConsoleToolStripMenuItem, "Help desk portal", Cls.Constants.NamingConventionHelpDeskWeb);
            SetMenuItem(this.openUserConsoleToolStripMenuItem1, "End user portal", Cls.Constants.NamingConventionUserWeb);
            this.ddbWeb.Name = "ddbWeb";
            this.ddbWeb.Text = "Web portals";
            this.ddbWeb.DropDownItems.AddRange(new ToolStripItem[] { this.openAdminConsoleToolStripMenuItem1, this.openHelpdeskConsoleToolStripMenuItem, this.openUserConsoleToolStripMenuItem1 });
            this.ddbWeb.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.ddbWeb_DropDownItemClicked);
            this.bindingNavigator1.Items.AddRange(new ToolStripItem[] { this.ddbDesktop, this.toolStripSeparator1, this.ddbWeb });
            //
            // pnlFooter
            //
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Dock = DockStyle.Bottom;
            this.pnlFooter.Size = new Size(600, 40);
            SetButton(this.btnNext, "btnNext", "Next", 400, 8, 80);
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            SetButton(this.btnCancel, "btnCancel", "Cancel", 490, 8, 80);
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.pnlFooter.Controls.AddRange(new Control[] { this.btnNext, this.btnCancel });
            //
            // tlpMain
            //
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.RowCount = 8;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpMain.Controls.Add(this.tlpHeader, 0, 0);
            this.tlpMain.Controls.Add(this.lblInfo, 0, 1);
            this.tlpMain.Controls.Add(this.lblServiceInfo, 0, 2);
            this.tlpMain.Controls.Add(this.bindingNavigator1, 0, 5);
            this.tlpMain.Controls.Add(this.tcServiceConfig, 0, 6);
            this.tlpMain.Controls.Add(this.lblMaiInfo, 0, 7);
            //
            // FormServiceConfig
            //
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(600, 520);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.pnlFooter);
            this.Name = "FormServiceConfig";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.FormServiceConfig_FormClosing);
            this.ResumeLayout(false);
        }

        private void SetHeaderButton(RadioButton button, string name, string text, int column)
        {
            button.Name = name;
            button.Text = text;
            button.Appearance = Appearance.Button;
            button.FlatStyle = FlatStyle.Flat;
            button.AutoCheck = false;
            button.TextAlign = ContentAlignment.MiddleCenter;
            button.Dock = DockStyle.Fill;
            this.tlpHeader.Controls.Add(button, column, 0);
        }

        private static void SetLabel(Label label, string name, string text, DockStyle dock)
        {
            label.Name = name;
            label.Text = text;
            label.Dock = dock;
            label.TextAlign = ContentAlignment.MiddleLeft;
        }

        private static void SetLabel(Label label, string name, string text, int x, int y)
        {
            label.Name = name;
            label.Text = text;
            label.AutoSize = true;
            label.Location = new Point(x, y);
        }

        private static void SetTextBox(TextBox textBox, string name, int x, int y, int width, bool readOnly)
        {
            textBox.Name = name;
            textBox.Location = new Point(x, y);
            textBox.Width = width;
            textBox.ReadOnly = readOnly;
        }

        private static void SetButton(Button button, string name, string text, int x, int y, int width)
        {
            button.Name = name;
            button.Text = text;
            button.Location = new Point(x, y);
            button.Size = new Size(width, 24);
        }

        private static void SetLink(LinkLabel link, string name, string text, int x, int y, LinkLabelLinkClickedEventHandler handler)
        {
            link.Name = name;
            link.Text = text;
            link.AutoSize = true;
            link.Location = new Point(x, y);
            link.LinkClicked += handler;
        }

        private static void SetMenuItem(ToolStripMenuItem item, string text, string tag)
        {
            item.Name = tag;
            item.Text = text;
            item.Tag = tag;
        }

        // helpers the pieces call under names that exist nowhere else

        private static void InitializeFormBase(Form form)
        {
            if (FormBase.FormIco != null)
            {
                form.Icon = FormBase.FormIco;
            }
        }

        private static void SetControlText(Control control, string text)
        {
            control.Text = text;
        }

        /// <summary>Reads the service settings file (GardaLinPM.ServiceConfig piece).</summary>
        private static object deserializeObjectFromFile(string path)
        {
            return ServiceSetting.Load(path);
        }

        /// <summary>DomainSettings from its XML text (ASNTallaVex piece).</summary>
        private static object DoXMLDeserialize(string xml)
        {
            return DomainSettings.ConvertStringToInstance(xml);
        }

        private static class Utilities
        {
            /// <summary>The first port from the given one on that nothing listens.</summary>
            public static int isPortUnavailable(int port)
            {
                return IISUtil.GetUnusedSitePort(port);
            }
        }

        /// <summary>The settings files the TallaVex piece reads: by the root element of the file.</summary>
        private static class Xml
        {
            public static object ReadXml(string path)
            {
                if (!File.Exists(path))
                {
                    return null;
                }
                XElement root = XElement.Load(path);
                if (root.Name.LocalName == "webservicesettings")
                {
                    return WebServiceSettings.Load(path);
                }
                return root;
            }

            public static object Deseralize(string xml)
            {
                XElement root = XElement.Parse(xml);
                if (root.Name.LocalName == "DomainSettings")
                {
                    return DomainSettings.ConvertStringToInstance(xml);
                }
                return DBManagement.GetInstanceFromXmlString(xml);
            }
        }

        private static class Langauage
        {
            public static string GetMessageFromResource(string message, params object[] args)
            {
                return string.Format(message, args);
            }
        }

        private static class LangMsg
        {
            public const string MSG37 = "{0} {1} - Setup and configuration ({2})";
        }

        private static class ASMResources
        {
            public const string MSG_CHANGE_SCOPE = "Edit the scope {0}";
        }
    }
}
