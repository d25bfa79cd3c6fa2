// FormDemo's missing parts: the install folders (declared nowhere; assigned in
// Form_Demo_Program.cs), the xmlUtils helper the installer pieces use, the control fields and a designer for the
// status form (its eleven handlers are in FormDemo.cs), LoadDetails (FormInitialize.cs:129) and the
// small helpers the handlers call.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using ADLibrary;
using GeneralLib;
using GeneralLib.WebServerUtil;
using SelfServiceComman;
using ValriRix;

namespace Setup
{
    public partial class FormDemo : FormBase
    {
        /// <summary>Install folders, filled from the payload (FormInitialize): Web, Bin (consoles), Service.</summary>
        public static string webPagePath, helpdeskExePath, userExePath, adminExePath, serviceExePath;

        /// <summary>Reads and writes the settings files of the installer.</summary>
        public static readonly XmlUtils xmlUtils = new XmlUtils();

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tlpMain;
        private Label lblServiceStatus, lblScope, lblScopeStatus, lblDomainController, lblRemoteScopoeError;
        private Label label1, label2, label3, label4;
        private LinkLabel llblStart, llblRestart, llblScopeStatus, llblManageScope, llblAdmin, llblHelpdeskClient, llblUserClient, llblRefresh, llblDeployment, lnkDownloadPkgs;

        public FormDemo()
        {
            InitializeComponent();
        }

        /// <summary>Fills the status (service, scope, domain controller) at start, as the Refresh link does.</summary>
        public void LoadDetails()
        {
            llblRefresh_LinkClicked(llblRefresh, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpMain = new TableLayoutPanel();
            this.SuspendLayout();
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.label1 = AddLabel("label1", "Service", 0, 0);
            this.lblServiceStatus = AddLabel("lblServiceStatus", "", 1, 0);
            this.llblStart = AddLink("llblStart", "Enable", 2, 0, this.llblStart_LinkClicked);
            this.llblRestart = AddLink("llblRestart", "Restart", 2, 1, this.llblRestart_LinkClicked);
            this.label2 = AddLabel("label2", "Scope", 0, 2);
            this.lblScope = AddLabel("lblScope", "", 1, 2);
            this.llblManageScope = AddLink("llblManageScope", "Create the local scope", 2, 2, this.llblManageScope_LinkClicked);
            this.label3 = AddLabel("label3", "Scope status", 0, 3);
            this.lblScopeStatus = AddLabel("lblScopeStatus", "", 1, 3);
            this.llblScopeStatus = AddLink("llblScopeStatus", "Test", 2, 3, this.llblScopeStatus_LinkClicked);
            this.label4 = AddLabel("label4", "Domain controller", 0, 4);
            this.lblDomainController = AddLabel("lblDomainController", "", 1, 4);
            this.lblRemoteScopoeError = AddLabel("lblRemoteScopoeError", "This computer is not in a domain: configure the scope in the admin console.", 1, 5);
            this.lblRemoteScopoeError.ForeColor = Color.Red;
            this.lblRemoteScopoeError.Visible = false;
            this.llblAdmin = AddLink("llblAdmin", "Admin console", 0, 6, this.llblAdmin_LinkClicked);
            this.llblHelpdeskClient = AddLink("llblHelpdeskClient", "Help desk console", 1, 6, this.llblHelpdeskClient_LinkClicked);
            this.llblUserClient = AddLink("llblUserClient", "User console", 2, 6, this.llblUserClient_LinkClicked);
            this.llblRefresh = AddLink("llblRefresh", "Refresh", 0, 7, this.llblRefresh_LinkClicked);
            this.llblDeployment = AddLink("llblDeployment", "Deploy again", 1, 7, this.llblDeployment_LinkClicked);
            this.lnkDownloadPkgs = AddLink("lnkDownloadPkgs", "Client packages", 2, 7, this.lnkDownloadPkgs_LinkClicked);
            this.tlpMain.RowCount = 8;
            for (int i = 0; i < 8; i++)
            {
                this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            }
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 250);
            this.Controls.Add(this.tlpMain);
            this.Name = "FormDemo";
            this.Text = SSCommanVariables.ApplicationName;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.FormDemo_FormClosing);
            this.ResumeLayout(false);
        }

        private Label AddLabel(string name, string text, int column, int row)
        {
            Label label = new Label();
            label.Name = name;
            label.Text = text;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            this.tlpMain.Controls.Add(label, column, row);
            return label;
        }

        private LinkLabel AddLink(string name, string text, int column, int row, LinkLabelLinkClickedEventHandler handler)
        {
            LinkLabel link = new LinkLabel();
            link.Name = name;
            link.Text = text;
            link.Dock = DockStyle.Fill;
            link.TextAlign = ContentAlignment.MiddleLeft;
            link.LinkClicked += handler;
            this.tlpMain.Controls.Add(link, column, row);
            return link;
        }

        /// <summary>Finds a free port for the service and writes it to the service settings.</summary>
        private void SaveUnUsedPort(out string error)
        {
            error = string.Empty;
            try
            {
                string file = serviceExePath + SSCommanVariables.ServiceSettingsName;
                ServiceSetting setting = ServiceSetting.Load(file) ?? new ServiceSetting();
                if (!File.Exists(file) || Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GeneralVariables.ServiceExe)).Length == 0)
                {
                    setting.TcpPort = IISUtil.GetUnusedSitePort(setting.TcpPort);
                    setting.Save(file);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
        }

        private static ScopeManagement GetLocalScope()
        {
            return ADCommonMethods.GetLocalScopeManagement();
        }

        private static bool IsCurrentDomain()
        {
            return ADCommonMethods.CheckIsCurrentDomain();
        }

        private static string GetExecutableDirectory()
        {
            return SSCommanVariables.GetExeDirectory;
        }

        private static object DeserializeDomainSettings(string xml)
        {
            return DomainSettings.ConvertStringToInstance(xml);
        }

        private static string SerializeDomainSettings(DomainSettings settings)
        {
            return settings.ConvertInstanceToString();
        }

        private static class MiscUtil
        {
            public static string GetError(Exception ex)
            {
                return ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message;
            }
        }

        /// <summary>The installer mode the next start of the installer reads (InstallMode.xml beside the exe).</summary>
        private static class ScopeDataProvider
        {
            public static InstallerMode InstallerMode
            {
                set { value.Save(); }
            }
        }
    }

    /// <summary>Reads and writes the installer's settings files, each through its own class's format.</summary>
    public class XmlUtils
    {
        public object XMLDeserialize(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            XElement root = XElement.Load(path);
            if (root.Name.LocalName == "DomainSettings")
            {
                return DomainSettings.ConvertStringToInstance(root.ToString());
            }
            return ServiceSetting.Load(path);
        }

        public void XMLSerialize(object instance, string path)
        {
            if (instance is ServiceSetting)
            {
                ((ServiceSetting)instance).Save(path);
            }
            else if (instance is InstallerMode)
            {
                new XElement(InstallerMode.attrParentElt, new XElement(InstallerMode.attrMode, ((InstallerMode)instance).Mode)).Save(path);
            }
            else
            {
                ((XElement)SerializeWithDC(instance)).Save(path);
            }
        }

        public object SerializeWithDC(object instance)
        {
            return XElement.Parse(((DomainSettings)instance).ConvertInstanceToString());
        }
    }

    internal static class ControlTextExtensions
    {
        public static void SetText(this Control control, string text)
        {
            control.Text = text;
        }

        public static string GetText(this Control control)
        {
            return control.Text;
        }
    }
}
