// FormHDClient's designer part (missing in the first commit): creates the controls that
// FormHDClient.Actions.cs declares (:20-57) and wires the handlers of the kept design
// (FormHDClient.cs, 2014-.../FormHDClient.cs, COL/.../FormHDClient.cs). Layout: tlpMain row 0 header, row 1
// message line, row 2 the menu and the pages (0% until LoginCompleted), row 3 the embedded FormStartup (100%);
// tlpLeft rows 2-4 hold reset, unlock and profile (SetFrontControlVisibility).
using System.Drawing;
using System.Windows.Forms;

namespace HelpDeskClient
{
    public partial class FormHDClient
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlpMain = new TableLayoutPanel();
            this.pnlHead = new Panel();
            this.tlpHead = new TableLayoutPanel();
            this.pbLogo = new PictureBox();
            this.pnlHeadTitle = new Panel();
            this.lblHeader = new Label();
            this.lblDomain = new Label();
            this.pnlTopRight = new Panel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.lblLoginUser = new Label();
            this.label2 = new Label();
            this.asncmbTheme = new ValriRix.BELLARIAComboBox();
            this.llblLogout = new LinkLabel();
            this.lblNotify = new LinkLabel();
            this.lblGlobalMessage = new Label();
            this.lblSpliter = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.pnlLeft = new Panel();
            this.tlpLeft = new TableLayoutPanel();
            this.label1 = new Label();
            this.rbRequests = new RadioButton();
            this.rbResetPassword = new RadioButton();
            this.rbUnlock = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.tlpContent = new TableLayoutPanel();
            this.lblPageTitle = new Label();
            this.lblMessage = new Label();
            this.panel1 = new Panel();
            this.pnlContent = new Panel();
            this.pnlStartUPContainer = new Panel();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.miHelp = new ToolStripMenuItem();
            this.tmrNotify = new Timer(this.components);
            this.tmrBlink = new Timer(this.components);
            this.bgwNotify = new System.ComponentModel.BackgroundWorker();
            this.bgwUpdateChecker = new System.ComponentModel.BackgroundWorker();
            this.tlpMain.SuspendLayout();
            this.pnlHead.SuspendLayout();
            this.tlpHead.SuspendLayout();
            this.pnlTopRight.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.tlpContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlHead, 0, 0);
            this.tlpMain.Controls.Add(this.lblGlobalMessage, 0, 1);
            this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tlpMain.Controls.Add(this.pnlStartUPContainer, 0, 3);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Margin = new Padding(0);
            this.tlpMain.Name = "tlpMain";
            // 
            // pnlHead
            // 
            this.pnlHead.Controls.Add(this.tlpHead);
            this.pnlHead.Dock = DockStyle.Fill;
            this.pnlHead.Margin = new Padding(0);
            this.pnlHead.Name = "pnlHead";
            // 
            // tlpHead
            // 
            this.tlpHead.ColumnCount = 3;
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpHead.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 420F));
            this.tlpHead.RowCount = 1;
            this.tlpHead.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpHead.Controls.Add(this.pbLogo, 0, 0);
            this.tlpHead.Controls.Add(this.pnlHeadTitle, 1, 0);
            this.tlpHead.Controls.Add(this.pnlTopRight, 2, 0);
            this.tlpHead.Dock = DockStyle.Fill;
            this.tlpHead.Margin = new Padding(0);
            this.tlpHead.Name = "tlpHead";
            // 
            // pbLogo
            // 
            this.pbLogo.Dock = DockStyle.Fill;
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbLogo.TabStop = false;
            // 
            // pnlHeadTitle
            // 
            this.pnlHeadTitle.Controls.Add(this.lblDomain);
            this.pnlHeadTitle.Controls.Add(this.lblHeader);
            this.pnlHeadTitle.Dock = DockStyle.Fill;
            this.pnlHeadTitle.Name = "pnlHeadTitle";
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = DockStyle.Top;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.lblHeader.Height = 40;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Text = "Help Desk";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDomain
            // 
            this.lblDomain.Dock = DockStyle.Top;
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlTopRight
            // 
            this.pnlTopRight.Controls.Add(this.tableLayoutPanel2);
            this.pnlTopRight.Dock = DockStyle.Fill;
            this.pnlTopRight.Name = "pnlTopRight";
            this.pnlTopRight.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.lblLoginUser, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.llblLogout, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblNotify, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.asncmbTheme, 2, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // lblLoginUser
            // 
            this.lblLoginUser.Dock = DockStyle.Fill;
            this.lblLoginUser.Name = "lblLoginUser";
            this.lblLoginUser.TextAlign = ContentAlignment.MiddleRight;
            // 
            // llblLogout
            // 
            this.llblLogout.Anchor = AnchorStyles.Right;
            this.llblLogout.AutoSize = true;
            this.llblLogout.Name = "llblLogout";
            this.llblLogout.TabStop = true;
            this.llblLogout.Text = "Logout";
            this.llblLogout.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblLogout_LinkClicked);
            // 
            // lblNotify
            // 
            this.lblNotify.Dock = DockStyle.Fill;
            this.lblNotify.Name = "lblNotify";
            this.lblNotify.Text = "New request(s)";
            this.lblNotify.TextAlign = ContentAlignment.MiddleRight;
            this.lblNotify.Visible = false;
            this.lblNotify.Click += new System.EventHandler(this.lblNotify_Click);
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Fill;
            this.label2.Name = "label2";
            this.label2.Text = "Theme";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // asncmbTheme
            // 
            this.asncmbTheme.Dock = DockStyle.Fill;
            this.asncmbTheme.DropDownStyle = ComboBoxStyle.DropDownList;
            this.asncmbTheme.Items.AddRange(new object[] { "Gray", "Red", "Blue", "Green" });
            this.asncmbTheme.Name = "asncmbTheme";
            this.asncmbTheme.SelectedIndexChanged += new System.EventHandler(this.asncmbTheme_SelectedIndexChanged);
            // 
            // lblGlobalMessage
            // 
            this.lblGlobalMessage.Dock = DockStyle.Fill;
            this.lblGlobalMessage.Name = "lblGlobalMessage";
            this.lblGlobalMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 2F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlLeft, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSpliter, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpContent, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.tlpLeft);
            this.pnlLeft.Dock = DockStyle.Fill;
            this.pnlLeft.Margin = new Padding(0);
            this.pnlLeft.Name = "pnlLeft";
            // 
            // tlpLeft
            // 
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpLeft.RowCount = 7;
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.label1, 0, 0);
            this.tlpLeft.Controls.Add(this.rbRequests, 0, 1);
            this.tlpLeft.Controls.Add(this.rbResetPassword, 0, 2);
            this.tlpLeft.Controls.Add(this.rbUnlock, 0, 3);
            this.tlpLeft.Controls.Add(this.radioButton4, 0, 4);
            this.tlpLeft.Controls.Add(this.radioButton5, 0, 5);
            this.tlpLeft.Dock = DockStyle.Fill;
            this.tlpLeft.Name = "tlpLeft";
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Fill;
            this.label1.Name = "label1";
            this.label1.Text = "Menu";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // rbRequests
            // 
            this.rbRequests.Appearance = Appearance.Button;
            this.rbRequests.Dock = DockStyle.Fill;
            this.rbRequests.Name = "rbRequests";
            this.rbRequests.Text = "Requests";
            this.rbRequests.CheckedChanged += new System.EventHandler(this.rbRequests_CheckedChanged);
            // 
            // rbResetPassword
            // 
            this.rbResetPassword.Appearance = Appearance.Button;
            this.rbResetPassword.Dock = DockStyle.Fill;
            this.rbResetPassword.Name = "rbResetPassword";
            this.rbResetPassword.Text = "Reset Password";
            this.rbResetPassword.CheckedChanged += new System.EventHandler(this.rbResetPassword_CheckedChanged);
            // 
            // rbUnlock
            // 
            this.rbUnlock.Appearance = Appearance.Button;
            this.rbUnlock.Dock = DockStyle.Fill;
            this.rbUnlock.Name = "rbUnlock";
            this.rbUnlock.Text = "Unlock Account";
            this.rbUnlock.CheckedChanged += new System.EventHandler(this.rbUnlock_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.Appearance = Appearance.Button;
            this.radioButton4.Dock = DockStyle.Fill;
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Text = "Update Profile";
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.Appearance = Appearance.Button;
            this.radioButton5.Dock = DockStyle.Fill;
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Text = "History";
            this.radioButton5.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);
            // 
            // lblSpliter
            // 
            this.lblSpliter.BackColor = SystemColors.ControlDark;
            this.lblSpliter.Dock = DockStyle.Fill;
            this.lblSpliter.Margin = new Padding(0);
            this.lblSpliter.Name = "lblSpliter";
            // 
            // tlpContent
            // 
            this.tlpContent.ColumnCount = 1;
            this.tlpContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpContent.RowCount = 3;
            this.tlpContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpContent.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpContent.Controls.Add(this.lblPageTitle, 0, 0);
            this.tlpContent.Controls.Add(this.panel1, 0, 1);
            this.tlpContent.Controls.Add(this.pnlContent, 0, 2);
            this.tlpContent.Dock = DockStyle.Fill;
            this.tlpContent.Name = "tlpContent";
            // 
            // lblPageTitle
            // 
            this.lblPageTitle.Dock = DockStyle.Fill;
            this.lblPageTitle.Name = "lblPageTitle";
            this.lblPageTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblMessage);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlContent
            // 
            this.pnlContent.Dock = DockStyle.Fill;
            this.pnlContent.Margin = new Padding(0);
            this.pnlContent.Name = "pnlContent";
            // 
            // pnlStartUPContainer
            // 
            this.pnlStartUPContainer.Dock = DockStyle.Fill;
            this.pnlStartUPContainer.Margin = new Padding(0);
            this.pnlStartUPContainer.Name = "pnlStartUPContainer";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.miHelp });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // miHelp
            // 
            this.miHelp.Name = "miHelp";
            this.miHelp.Text = "Help";
            // 
            // tmrNotify
            // 
            this.tmrNotify.Interval = 30000;
            this.tmrNotify.Tick += new System.EventHandler(this.tmrNotify_Tick);
            // 
            // tmrBlink
            // 
            this.tmrBlink.Interval = 500;
            this.tmrBlink.Tick += new System.EventHandler(this.tmrBlink_Tick);
            // 
            // bgwNotify
            // 
            this.bgwNotify.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwNotify_DoWork);
            this.bgwNotify.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwNotify_RunWorkerCompleted);
            // 
            // bgwUpdateChecker
            // 
            this.bgwUpdateChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdateChecker_DoWork);
            // 
            // FormHDClient
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 650);
            this.Controls.Add(this.tlpMain);
            this.Name = "FormHDClient";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Help Desk";
            this.Load += new System.EventHandler(this.FormHDClient_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.FormClosing += new FormClosingEventHandler(this.FormHDClient_FormClosing);
            this.tlpMain.ResumeLayout(false);
            this.pnlHead.ResumeLayout(false);
            this.tlpHead.ResumeLayout(false);
            this.pnlTopRight.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
