// FormMain's designer part. The first commit has no FormMain.Designer.cs: this InitializeComponent creates the controls
// that the six pieces of FormMain declare (src/FormMain.cs:37-73) and wires the handlers they define.
namespace AdminConsole
{
    partial class FormMain
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlHead = new System.Windows.Forms.Panel();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lblAppName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblLoginUser = new System.Windows.Forms.Label();
            this.lblScopeText = new System.Windows.Forms.Label();
            this.asnCmbScope = new ValriRix.ASNComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.asncmbTheme = new ValriRix.ASNComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblLicStatus = new System.Windows.Forms.Label();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.llblLogout = new System.Windows.Forms.LinkLabel();
            this.lblGlobalInfo = new System.Windows.Forms.Label();
            this.lblSeperator = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.lblVertSplit = new System.Windows.Forms.Label();
            this.pnlMenuContainer = new System.Windows.Forms.Panel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.rbHome = new System.Windows.Forms.RadioButton();
            this.rbAccountManagement = new System.Windows.Forms.RadioButton();
            this.rbConfiguration = new System.Windows.Forms.RadioButton();
            this.rbReports = new System.Windows.Forms.RadioButton();
            this.rbGINAMgmt = new System.Windows.Forms.RadioButton();
            this.rbRegistration = new System.Windows.Forms.RadioButton();
            this.rbAdmin = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.tlpStartup = new System.Windows.Forms.TableLayoutPanel();
            this.pnlStartup = new System.Windows.Forms.Panel();
            this.lblinfo = new System.Windows.Forms.Label();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwScopeConnection = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadScope = new System.ComponentModel.BackgroundWorker();
            this.bgwUpdateChecker = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain.SuspendLayout();
            this.pnlHead.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlMenuContainer.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpStartup.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain: 0 header, 1 separator, 2 menu and pages, 3 footer, 4 start-up screens (AfterConfigured and
            // llblLogout_LinkClicked switch rows 2-4).
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlHead, 0, 0);
            this.tlpMain.Controls.Add(this.lblSeperator, 0, 1);
            this.tlpMain.Controls.Add(this.panel1, 0, 2);
            this.tlpMain.Controls.Add(this.label1, 0, 3);
            this.tlpMain.Controls.Add(this.tlpStartup, 0, 4);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(1000, 680);
            this.tlpMain.TabIndex = 0;
            // 
            // pnlHead
            // 
            this.pnlHead.Controls.Add(this.tlpHeader);
            this.pnlHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHead.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.TabIndex = 0;
            // 
            // tlpHeader
            // 
            this.tlpHeader.ColumnCount = 6;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpHeader.Controls.Add(this.pbLogo, 0, 0);
            this.tlpHeader.Controls.Add(this.lblAppName, 1, 0);
            this.tlpHeader.Controls.Add(this.lblGlobalInfo, 1, 1);
            this.tlpHeader.Controls.Add(this.label3, 2, 0);
            this.tlpHeader.Controls.Add(this.lblLoginUser, 3, 0);
            this.tlpHeader.Controls.Add(this.picInfo, 4, 0);
            this.tlpHeader.Controls.Add(this.llblLogout, 5, 0);
            this.tlpHeader.Controls.Add(this.lblScopeText, 2, 1);
            this.tlpHeader.Controls.Add(this.asnCmbScope, 3, 1);
            this.tlpHeader.Controls.Add(this.label4, 2, 2);
            this.tlpHeader.Controls.Add(this.asncmbTheme, 3, 2);
            this.tlpHeader.Controls.Add(this.label5, 2, 3);
            this.tlpHeader.Controls.Add(this.lblLicStatus, 3, 3);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHeader.Margin = new System.Windows.Forms.Padding(0);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 4;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpHeader.TabIndex = 0;
            // 
            // pbLogo
            // 
            this.pbLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbLogo.Name = "pbLogo";
            this.tlpHeader.SetRowSpan(this.pbLogo, 4);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLogo.TabStop = false;
            // 
            // lblAppName
            // 
            this.lblAppName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Text = "Self Service Admin Console";
            this.lblAppName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGlobalInfo
            // 
            this.lblGlobalInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGlobalInfo.ForeColor = System.Drawing.Color.Firebrick;
            this.lblGlobalInfo.Name = "lblGlobalInfo";
            this.lblGlobalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGlobalInfo.Visible = false;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Name = "label3";
            this.label3.Text = "User:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLoginUser
            // 
            this.lblLoginUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLoginUser.Name = "lblLoginUser";
            this.lblLoginUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picInfo
            // 
            this.picInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picInfo.Image = global::AdminConsole.Properties.Resources.help;
            this.picInfo.Name = "picInfo";
            this.picInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picInfo.TabStop = false;
            this.toolTip1.SetToolTip(this.picInfo, "About");
            this.picInfo.Click += new System.EventHandler(this.picInfo_Click);
            // 
            // llblLogout
            // 
            this.llblLogout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.llblLogout.AutoSize = true;
            this.llblLogout.Name = "llblLogout";
            this.llblLogout.TabStop = true;
            this.llblLogout.Text = "Logout";
            this.llblLogout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLogout_LinkClicked);
            // 
            // lblScopeText
            // 
            this.lblScopeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblScopeText.Name = "lblScopeText";
            this.lblScopeText.Text = "Domain:";
            this.lblScopeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // asnCmbScope
            // 
            this.asnCmbScope.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asnCmbScope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.asnCmbScope.FormattingEnabled = true;
            this.asnCmbScope.Name = "asnCmbScope";
            this.asnCmbScope.TabIndex = 1;
            this.asnCmbScope.SelectedIndexChanged += new System.EventHandler(this.asnCmbScope_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Name = "label4";
            this.label4.Text = "Theme:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // asncmbTheme
            // 
            this.asncmbTheme.Dock = System.Windows.Forms.DockStyle.Fill;
            this.asncmbTheme.FormattingEnabled = true;
            this.asncmbTheme.Items.AddRange(new object[] { "Gray", "Red", "Blue", "Green" });
            this.asncmbTheme.Name = "asncmbTheme";
            this.asncmbTheme.TabIndex = 2;
            this.asncmbTheme.SelectedIndexChanged += new System.EventHandler(this.asncmbTheme_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Name = "label5";
            this.label5.Text = "License:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLicStatus
            // 
            this.lblLicStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLicStatus.Name = "lblLicStatus";
            this.lblLicStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSeperator
            // 
            this.lblSeperator.BackColor = System.Drawing.Color.SteelBlue;
            this.lblSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSeperator.Margin = new System.Windows.Forms.Padding(0);
            this.lblSeperator.Name = "lblSeperator";
            // 
            // panel1: left menu, split line, pages
            // 
            this.panel1.Controls.Add(this.pnlContainer);
            this.panel1.Controls.Add(this.lblVertSplit);
            this.panel1.Controls.Add(this.pnlMenuContainer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            // 
            // pnlContainer
            // 
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Name = "pnlContainer";
            // 
            // lblVertSplit
            // 
            this.lblVertSplit.BackColor = System.Drawing.Color.SteelBlue;
            this.lblVertSplit.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblVertSplit.Name = "lblVertSplit";
            this.lblVertSplit.Width = 1;
            // 
            // pnlMenuContainer
            // 
            this.pnlMenuContainer.Controls.Add(this.tlpLeft);
            this.pnlMenuContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMenuContainer.Name = "pnlMenuContainer";
            this.pnlMenuContainer.Visible = false;
            this.pnlMenuContainer.Width = 190;
            // 
            // tlpLeft
            // 
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.rbHome, 0, 0);
            this.tlpLeft.Controls.Add(this.rbAccountManagement, 0, 1);
            this.tlpLeft.Controls.Add(this.rbConfiguration, 0, 2);
            this.tlpLeft.Controls.Add(this.rbReports, 0, 3);
            this.tlpLeft.Controls.Add(this.rbGINAMgmt, 0, 4);
            this.tlpLeft.Controls.Add(this.rbRegistration, 0, 5);
            this.tlpLeft.Controls.Add(this.rbAdmin, 0, 6);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 8;
            for (int i = 0; i < 7; i++)
            {
                this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            }
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InitMenuButton(this.rbHome, "rbHome", "Home", 0);
            this.InitMenuButton(this.rbAccountManagement, "rbAccountManagement", "Account Management", 1);
            this.InitMenuButton(this.rbConfiguration, "rbConfiguration", "Configuration", 2);
            this.InitMenuButton(this.rbReports, "rbReports", "Reports", 3);
            this.InitMenuButton(this.rbGINAMgmt, "rbGINAMgmt", "Logon Client (GINA)", 4);
            this.InitMenuButton(this.rbRegistration, "rbRegistration", "Registration", 5);
            this.InitMenuButton(this.rbAdmin, "rbAdmin", "Admin", 6);
            this.rbHome.CheckedChanged += new System.EventHandler(this.rbHome_CheckedChanged);
            this.rbAccountManagement.CheckedChanged += new System.EventHandler(this.rbAccountManagement_CheckedChanged);
            this.rbAccountManagement.Click += new System.EventHandler(this.rbAccountManagement_Click);
            this.rbConfiguration.CheckedChanged += new System.EventHandler(this.rbConfiguration_CheckedChanged);
            this.rbReports.CheckedChanged += new System.EventHandler(this.rbReports_CheckedChanged);
            this.rbGINAMgmt.CheckedChanged += new System.EventHandler(this.rbGINAMgmt_CheckedChanged);
            this.rbRegistration.CheckedChanged += new System.EventHandler(this.rbRegistration_CheckedChanged);
            this.rbAdmin.CheckedChanged += new System.EventHandler(this.rbAdmin_CheckedChanged);
            // 
            // label1: footer
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Name = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tlpStartup
            // 
            this.tlpStartup.ColumnCount = 1;
            this.tlpStartup.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStartup.Controls.Add(this.pnlStartup, 0, 0);
            this.tlpStartup.Controls.Add(this.lblinfo, 0, 1);
            this.tlpStartup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStartup.Margin = new System.Windows.Forms.Padding(0);
            this.tlpStartup.Name = "tlpStartup";
            this.tlpStartup.RowCount = 2;
            this.tlpStartup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStartup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            // 
            // pnlStartup
            // 
            this.pnlStartup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStartup.Name = "pnlStartup";
            // 
            // lblinfo: login errors (SetLoginError)
            // 
            this.lblinfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblinfo.ForeColor = System.Drawing.Color.Firebrick;
            this.lblinfo.Name = "lblinfo";
            this.lblinfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bgwScopeConnection: the scope switch of this version (FormMain.FormLoadWorker.cs:18 -> ScopeChanges)
            // 
            this.bgwScopeConnection.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFormLoad_DoWork);
            this.bgwScopeConnection.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwScopeConnection_RunWorkerCompleted);
            // 
            // bgwUpdateChecker
            // 
            this.bgwUpdateChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdateChecker_DoWork);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.tlpMain);
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Self Service Admin Console";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.tlpMain.ResumeLayout(false);
            this.pnlHead.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlMenuContainer.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpStartup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void InitMenuButton(System.Windows.Forms.RadioButton rb, string name, string text, int tabIndex)
        {
            rb.Appearance = System.Windows.Forms.Appearance.Button;
            rb.Dock = System.Windows.Forms.DockStyle.Fill;
            rb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            rb.Name = name;
            rb.TabIndex = tabIndex;
            rb.Text = text;
            rb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            rb.UseVisualStyleBackColor = true;
        }

        #endregion
    }
}
