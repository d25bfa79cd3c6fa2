namespace Setup
{
    public partial class SetupWizard : ValriRix.FormBase
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupWizard));
            this.tlpSetup = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbkDownload32 = new System.Windows.Forms.LinkLabel();
            this.lbkDownload64 = new System.Windows.Forms.LinkLabel();
            this.llblLaunchGina = new System.Windows.Forms.LinkLabel();
            this.llblGinaUninst = new System.Windows.Forms.LinkLabel();
            this.llblGinaRepair = new System.Windows.Forms.LinkLabel();
            this.llblGinaInst = new System.Windows.Forms.LinkLabel();
            this.lblGinaRecentVer = new System.Windows.Forms.Label();
            this.lblGinaInstVer = new System.Windows.Forms.Label();
            this.lblGinaStatus = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.llblOpenWeb = new System.Windows.Forms.LinkLabel();
            this.lblUserInstVer = new System.Windows.Forms.Label();
            this.llblUserwindow = new System.Windows.Forms.LinkLabel();
            this.llblUserUninst = new System.Windows.Forms.LinkLabel();
            this.llblUserRepair = new System.Windows.Forms.LinkLabel();
            this.llblUserInst = new System.Windows.Forms.LinkLabel();
            this.lblUserRecentVer = new System.Windows.Forms.Label();
            this.lblUserStatus = new System.Windows.Forms.Label();
            this.lblService = new System.Windows.Forms.Label();
            this.pnlService = new System.Windows.Forms.Panel();
            this.llblLaunchService = new System.Windows.Forms.LinkLabel();
            this.llbleSvcInst = new System.Windows.Forms.LinkLabel();
            this.llblSvcRepair = new System.Windows.Forms.LinkLabel();
            this.llblSvcUninst = new System.Windows.Forms.LinkLabel();
            this.lblSvcRecentVer = new System.Windows.Forms.Label();
            this.lblSvcInstalledVer = new System.Windows.Forms.Label();
            this.lblSvcCompStatus = new System.Windows.Forms.Label();
            this.pnlAdminConsole = new System.Windows.Forms.Panel();
            this.llblLaunchAdmin = new System.Windows.Forms.LinkLabel();
            this.llblAdminUninst = new System.Windows.Forms.LinkLabel();
            this.llblAdminRepair = new System.Windows.Forms.LinkLabel();
            this.llblAdminInst = new System.Windows.Forms.LinkLabel();
            this.lblAdminRecentVer = new System.Windows.Forms.Label();
            this.lblAdminInstVer = new System.Windows.Forms.Label();
            this.lblAdminStatus = new System.Windows.Forms.Label();
            this.lblAdminConsole = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.llblLaunchHD = new System.Windows.Forms.LinkLabel();
            this.llblHDUninst = new System.Windows.Forms.LinkLabel();
            this.llblHDRepair = new System.Windows.Forms.LinkLabel();
            this.llblHDInst = new System.Windows.Forms.LinkLabel();
            this.lblHDRecentVer = new System.Windows.Forms.Label();
            this.lblHDInstVer = new System.Windows.Forms.Label();
            this.lblHDStatus = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.llblVideoLink = new System.Windows.Forms.LinkLabel();
            this.llblLiveDemo = new System.Windows.Forms.LinkLabel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.bgwUpdateChecker = new System.ComponentModel.BackgroundWorker();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.tlpSetup.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlService.SuspendLayout();
            this.pnlAdminConsole.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpSetup
            // 
            this.tlpSetup.AutoScroll = true;
            this.tlpSetup.ColumnCount = 1;
            this.tlpSetup.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSetup.Controls.Add(this.panel4, 0, 20);
            this.tlpSetup.Controls.Add(this.panel3, 0, 16);
            this.tlpSetup.Controls.Add(this.lblService, 0, 2);
            this.tlpSetup.Controls.Add(this.pnlService, 0, 4);
            this.tlpSetup.Controls.Add(this.pnlAdminConsole, 0, 8);
            this.tlpSetup.Controls.Add(this.lblAdminConsole, 0, 6);
            this.tlpSetup.Controls.Add(this.label4, 0, 10);
            this.tlpSetup.Controls.Add(this.panel2, 0, 12);
            this.tlpSetup.Controls.Add(this.label8, 0, 14);
            this.tlpSetup.Controls.Add(this.label12, 0, 18);
            this.tlpSetup.Controls.Add(this.panel1, 0, 0);
            this.tlpSetup.Controls.Add(this.label2, 0, 3);
            this.tlpSetup.Controls.Add(this.label3, 0, 7);
            this.tlpSetup.Controls.Add(this.label5, 0, 11);
            this.tlpSetup.Controls.Add(this.label6, 0, 15);
            this.tlpSetup.Controls.Add(this.label7, 0, 19);
            this.tlpSetup.Controls.Add(this.label9, 0, 1);
            this.tlpSetup.Controls.Add(this.label10, 0, 5);
            this.tlpSetup.Controls.Add(this.label11, 0, 9);
            this.tlpSetup.Controls.Add(this.label13, 0, 13);
            this.tlpSetup.Controls.Add(this.label14, 0, 17);
            this.tlpSetup.Controls.Add(this.label15, 0, 21);
            this.tlpSetup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpSetup.Location = new System.Drawing.Point(0, 0);
            this.tlpSetup.Name = "tlpSetup";
            this.tlpSetup.RowCount = 22;
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSetup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tlpSetup.Size = new System.Drawing.Size(1240, 397);
            this.tlpSetup.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lbkDownload32);
            this.panel4.Controls.Add(this.lbkDownload64);
            this.panel4.Controls.Add(this.llblLaunchGina);
            this.panel4.Controls.Add(this.llblGinaUninst);
            this.panel4.Controls.Add(this.llblGinaRepair);
            this.panel4.Controls.Add(this.llblGinaInst);
            this.panel4.Controls.Add(this.lblGinaRecentVer);
            this.panel4.Controls.Add(this.lblGinaInstVer);
            this.panel4.Controls.Add(this.lblGinaStatus);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 587);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1240, 50);
            this.panel4.TabIndex = 10;
            this.panel4.Tag = "";
            // 
            // lbkDownload32
            // 
            this.lbkDownload32.AutoSize = true;
            this.lbkDownload32.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.lbkDownload32.Location = new System.Drawing.Point(440, 26);
            this.lbkDownload32.Name = "lbkDownload32";
            this.lbkDownload32.Size = new System.Drawing.Size(131, 15);
            this.lbkDownload32.TabIndex = 18;
            this.lbkDownload32.TabStop = true;
            this.lbkDownload32.Text = "Download x32";
            this.lbkDownload32.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbkDownload32_LinkClicked);
            // 
            // lbkDownload64
            // 
            this.lbkDownload64.AutoSize = true;
            this.lbkDownload64.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.lbkDownload64.Location = new System.Drawing.Point(588, 26);
            this.lbkDownload64.Name = "lbkDownload64";
            this.lbkDownload64.Size = new System.Drawing.Size(129, 15);
            this.lbkDownload64.TabIndex = 17;
            this.lbkDownload64.TabStop = true;
            this.lbkDownload64.Text = "Download x64";
            this.lbkDownload64.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbkDownload64_LinkClicked);
            // 
            // llblLaunchGina
            // 
            this.llblLaunchGina.AutoSize = true;
            this.llblLaunchGina.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblLaunchGina.Location = new System.Drawing.Point(288, 26);
            this.llblLaunchGina.Name = "llblLaunchGina";
            this.llblLaunchGina.Size = new System.Drawing.Size(130, 15);
            this.llblLaunchGina.TabIndex = 16;
            this.llblLaunchGina.TabStop = true;
            this.llblLaunchGina.Text = "Launch GINA Client";
            this.llblLaunchGina.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblGina_LinkClicked);
            // 
            // llblGinaUninst
            // 
            this.llblGinaUninst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llblGinaUninst.AutoSize = true;
            this.llblGinaUninst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblGinaUninst.Location = new System.Drawing.Point(201, 26);
            this.llblGinaUninst.Name = "llblGinaUninst";
            this.llblGinaUninst.Size = new System.Drawing.Size(57, 15);
            this.llblGinaUninst.TabIndex = 11;
            this.llblGinaUninst.TabStop = true;
            this.llblGinaUninst.Text = "Uninstall";
            this.llblGinaUninst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblGinaUninst_LinkClicked);
            // 
            // llblGinaRepair
            // 
            this.llblGinaRepair.AutoSize = true;
            this.llblGinaRepair.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblGinaRepair.Location = new System.Drawing.Point(67, 26);
            this.llblGinaRepair.Name = "llblGinaRepair";
            this.llblGinaRepair.Size = new System.Drawing.Size(97, 15);
            this.llblGinaRepair.TabIndex = 10;
            this.llblGinaRepair.TabStop = true;
            this.llblGinaRepair.Text = "Repair";
            this.llblGinaRepair.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblGinaRepair_LinkClicked);
            // 
            // llblGinaInst
            // 
            this.llblGinaInst.AutoSize = true;
            this.llblGinaInst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblGinaInst.Location = new System.Drawing.Point(4, 26);
            this.llblGinaInst.Name = "llblGinaInst";
            this.llblGinaInst.Size = new System.Drawing.Size(44, 15);
            this.llblGinaInst.TabIndex = 9;
            this.llblGinaInst.TabStop = true;
            this.llblGinaInst.Text = "Install";
            this.llblGinaInst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblGinaInst_LinkClicked);
            // 
            // lblGinaRecentVer
            // 
            this.lblGinaRecentVer.AutoSize = true;
            this.lblGinaRecentVer.Location = new System.Drawing.Point(481, 5);
            this.lblGinaRecentVer.Name = "lblGinaRecentVer";
            this.lblGinaRecentVer.Size = new System.Drawing.Size(89, 13);
            this.lblGinaRecentVer.TabIndex = 8;
            this.lblGinaRecentVer.Text = "Service 00.00.0000";
            // 
            // lblGinaInstVer
            // 
            this.lblGinaInstVer.AutoSize = true;
            this.lblGinaInstVer.Location = new System.Drawing.Point(252, 5);
            this.lblGinaInstVer.Name = "lblGinaInstVer";
            this.lblGinaInstVer.Size = new System.Drawing.Size(93, 13);
            this.lblGinaInstVer.TabIndex = 7;
            this.lblGinaInstVer.Text = "Service 00.00.0000";
            // 
            // lblGinaStatus
            // 
            this.lblGinaStatus.AutoSize = true;
            this.lblGinaStatus.Location = new System.Drawing.Point(11, 5);
            this.lblGinaStatus.Name = "lblGinaStatus";
            this.lblGinaStatus.Size = new System.Drawing.Size(168, 13);
            this.lblGinaStatus.TabIndex = 6;
            this.lblGinaStatus.Text = "Service Component Status";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.llblOpenWeb);
            this.panel3.Controls.Add(this.lblUserInstVer);
            this.panel3.Controls.Add(this.llblUserwindow);
            this.panel3.Controls.Add(this.llblUserUninst);
            this.panel3.Controls.Add(this.llblUserRepair);
            this.panel3.Controls.Add(this.llblUserInst);
            this.panel3.Controls.Add(this.lblUserRecentVer);
            this.panel3.Controls.Add(this.lblUserStatus);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 470);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1240, 50);
            this.panel3.TabIndex = 8;
            this.panel3.Tag = "";
            // 
            // llblOpenWeb
            // 
            this.llblOpenWeb.AutoSize = true;
            this.llblOpenWeb.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblOpenWeb.Location = new System.Drawing.Point(440, 28);
            this.llblOpenWeb.Name = "llblOpenWeb";
            this.llblOpenWeb.Size = new System.Drawing.Size(114, 15);
            this.llblOpenWeb.TabIndex = 17;
            this.llblOpenWeb.TabStop = true;
            this.llblOpenWeb.Text = "User Web  Viewer";
            this.llblOpenWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblOpenWeb_LinkClicked);
            // 
            // lblUserInstVer
            // 
            this.lblUserInstVer.AutoSize = true;
            this.lblUserInstVer.Location = new System.Drawing.Point(252, 5);
            this.lblUserInstVer.Name = "lblUserInstVer";
            this.lblUserInstVer.Size = new System.Drawing.Size(93, 13);
            this.lblUserInstVer.TabIndex = 16;
            this.lblUserInstVer.Text = "Service 00.00.0000";
            // 
            // llblUserwindow
            // 
            this.llblUserwindow.AutoSize = true;
            this.llblUserwindow.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblUserwindow.Location = new System.Drawing.Point(288, 28);
            this.llblUserwindow.Name = "llblUserwindow";
            this.llblUserwindow.Size = new System.Drawing.Size(128, 15);
            this.llblUserwindow.TabIndex = 15;
            this.llblUserwindow.TabStop = true;
            this.llblUserwindow.Text = "Launch User Window";
            this.llblUserwindow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblUserwindow_LinkClicked);
            // 
            // llblUserUninst
            // 
            this.llblUserUninst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llblUserUninst.AutoSize = true;
            this.llblUserUninst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblUserUninst.Location = new System.Drawing.Point(201, 28);
            this.llblUserUninst.Name = "llblUserUninst";
            this.llblUserUninst.Size = new System.Drawing.Size(57, 15);
            this.llblUserUninst.TabIndex = 11;
            this.llblUserUninst.TabStop = true;
            this.llblUserUninst.Text = "Uninstall";
            this.llblUserUninst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblUserUninst_LinkClicked);
            // 
            // llblUserRepair
            // 
            this.llblUserRepair.AutoSize = true;
            this.llblUserRepair.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblUserRepair.Location = new System.Drawing.Point(67, 28);
            this.llblUserRepair.Name = "llblUserRepair";
            this.llblUserRepair.Size = new System.Drawing.Size(97, 15);
            this.llblUserRepair.TabIndex = 10;
            this.llblUserRepair.TabStop = true;
            this.llblUserRepair.Text = "Repair";
            this.llblUserRepair.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblUserRepair_LinkClicked);
            // 
            // llblUserInst
            // 
            this.llblUserInst.AutoSize = true;
            this.llblUserInst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblUserInst.Location = new System.Drawing.Point(4, 28);
            this.llblUserInst.Name = "llblUserInst";
            this.llblUserInst.Size = new System.Drawing.Size(44, 15);
            this.llblUserInst.TabIndex = 9;
            this.llblUserInst.TabStop = true;
            this.llblUserInst.Text = "Install";
            this.llblUserInst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblUserInst_LinkClicked);
            // 
            // lblUserRecentVer
            // 
            this.lblUserRecentVer.AutoSize = true;
            this.lblUserRecentVer.Location = new System.Drawing.Point(480, 5);
            this.lblUserRecentVer.Name = "lblUserRecentVer";
            this.lblUserRecentVer.Size = new System.Drawing.Size(89, 13);
            this.lblUserRecentVer.TabIndex = 8;
            this.lblUserRecentVer.Text = "Service 00.00.0000";
            // 
            // lblUserStatus
            // 
            this.lblUserStatus.AutoSize = true;
            this.lblUserStatus.Location = new System.Drawing.Point(10, 5);
            this.lblUserStatus.Name = "lblUserStatus";
            this.lblUserStatus.Size = new System.Drawing.Size(168, 13);
            this.lblUserStatus.TabIndex = 6;
            this.lblUserStatus.Text = "User Component Status";
            // 
            // lblService
            // 
            this.lblService.AutoSize = true;
            this.lblService.BackColor = System.Drawing.Color.Transparent;
            this.lblService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblService.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Bold);
            this.lblService.Location = new System.Drawing.Point(0, 54);
            this.lblService.Margin = new System.Windows.Forms.Padding(0);
            this.lblService.Name = "lblService";
            this.lblService.Size = new System.Drawing.Size(1240, 20);
            this.lblService.TabIndex = 2;
            this.lblService.Tag = "";
            this.lblService.Text = "Service";
            this.lblService.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlService
            // 
            this.pnlService.Controls.Add(this.llblLaunchService);
            this.pnlService.Controls.Add(this.llbleSvcInst);
            this.pnlService.Controls.Add(this.llblSvcRepair);
            this.pnlService.Controls.Add(this.llblSvcUninst);
            this.pnlService.Controls.Add(this.lblSvcRecentVer);
            this.pnlService.Controls.Add(this.lblSvcInstalledVer);
            this.pnlService.Controls.Add(this.lblSvcCompStatus);
            this.pnlService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlService.Location = new System.Drawing.Point(0, 119);
            this.pnlService.Margin = new System.Windows.Forms.Padding(0);
            this.pnlService.Name = "pnlService";
            this.pnlService.Size = new System.Drawing.Size(1240, 50);
            this.pnlService.TabIndex = 1;
            this.pnlService.Tag = "";
            // 
            // llblLaunchService
            // 
            this.llblLaunchService.AutoSize = true;
            this.llblLaunchService.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblLaunchService.Location = new System.Drawing.Point(288, 27);
            this.llblLaunchService.Name = "llblLaunchService";
            this.llblLaunchService.Size = new System.Drawing.Size(116, 15);
            this.llblLaunchService.TabIndex = 10;
            this.llblLaunchService.TabStop = true;
            this.llblLaunchService.Text = "Launch Service";
            this.llblLaunchService.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLaunchService_LinkClicked);
            // 
            // llbleSvcInst
            // 
            this.llbleSvcInst.AutoSize = true;
            this.llbleSvcInst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llbleSvcInst.Location = new System.Drawing.Point(6, 27);
            this.llbleSvcInst.Name = "llbleSvcInst";
            this.llbleSvcInst.Size = new System.Drawing.Size(44, 15);
            this.llbleSvcInst.TabIndex = 7;
            this.llbleSvcInst.TabStop = true;
            this.llbleSvcInst.Text = "Install";
            this.llbleSvcInst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbleSvcInst_LinkClicked);
            // 
            // llblSvcRepair
            // 
            this.llblSvcRepair.AutoSize = true;
            this.llblSvcRepair.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblSvcRepair.Location = new System.Drawing.Point(67, 27);
            this.llblSvcRepair.Name = "llblSvcRepair";
            this.llblSvcRepair.Size = new System.Drawing.Size(97, 15);
            this.llblSvcRepair.TabIndex = 8;
            this.llblSvcRepair.TabStop = true;
            this.llblSvcRepair.Text = "Repair";
            this.llblSvcRepair.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblSvcRepair_LinkClicked);
            // 
            // llblSvcUninst
            // 
            this.llblSvcUninst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llblSvcUninst.AutoSize = true;
            this.llblSvcUninst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblSvcUninst.Location = new System.Drawing.Point(201, 27);
            this.llblSvcUninst.Name = "llblSvcUninst";
            this.llblSvcUninst.Size = new System.Drawing.Size(57, 15);
            this.llblSvcUninst.TabIndex = 9;
            this.llblSvcUninst.TabStop = true;
            this.llblSvcUninst.Text = "Uninstall";
            this.llblSvcUninst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblSvcUninst_LinkClicked);
            // 
            // lblSvcRecentVer
            // 
            this.lblSvcRecentVer.AutoSize = true;
            this.lblSvcRecentVer.Location = new System.Drawing.Point(480, 4);
            this.lblSvcRecentVer.Name = "lblSvcRecentVer";
            this.lblSvcRecentVer.Size = new System.Drawing.Size(89, 13);
            this.lblSvcRecentVer.TabIndex = 2;
            this.lblSvcRecentVer.Text = "Service 00.00.0000";
            // 
            // lblSvcInstalledVer
            // 
            this.lblSvcInstalledVer.AutoSize = true;
            this.lblSvcInstalledVer.Location = new System.Drawing.Point(251, 4);
            this.lblSvcInstalledVer.Name = "lblSvcInstalledVer";
            this.lblSvcInstalledVer.Size = new System.Drawing.Size(93, 13);
            this.lblSvcInstalledVer.TabIndex = 1;
            this.lblSvcInstalledVer.Text = "Service 00.00.0000";
            // 
            // lblSvcCompStatus
            // 
            this.lblSvcCompStatus.AutoSize = true;
            this.lblSvcCompStatus.Location = new System.Drawing.Point(10, 4);
            this.lblSvcCompStatus.Name = "lblSvcCompStatus";
            this.lblSvcCompStatus.Size = new System.Drawing.Size(168, 13);
            this.lblSvcCompStatus.TabIndex = 0;
            this.lblSvcCompStatus.Text = "Service Component Status";
            // 
            // pnlAdminConsole
            // 
            this.pnlAdminConsole.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlAdminConsole.Controls.Add(this.llblLaunchAdmin);
            this.pnlAdminConsole.Controls.Add(this.llblAdminUninst);
            this.pnlAdminConsole.Controls.Add(this.llblAdminRepair);
            this.pnlAdminConsole.Controls.Add(this.llblAdminInst);
            this.pnlAdminConsole.Controls.Add(this.lblAdminRecentVer);
            this.pnlAdminConsole.Controls.Add(this.lblAdminInstVer);
            this.pnlAdminConsole.Controls.Add(this.lblAdminStatus);
            this.pnlAdminConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAdminConsole.Location = new System.Drawing.Point(0, 236);
            this.pnlAdminConsole.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAdminConsole.Name = "pnlAdminConsole";
            this.pnlAdminConsole.Size = new System.Drawing.Size(1240, 50);
            this.pnlAdminConsole.TabIndex = 3;
            // 
            // llblLaunchAdmin
            // 
            this.llblLaunchAdmin.AutoSize = true;
            this.llblLaunchAdmin.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblLaunchAdmin.Location = new System.Drawing.Point(288, 27);
            this.llblLaunchAdmin.Name = "llblLaunchAdmin";
            this.llblLaunchAdmin.Size = new System.Drawing.Size(129, 15);
            this.llblLaunchAdmin.TabIndex = 13;
            this.llblLaunchAdmin.TabStop = true;
            this.llblLaunchAdmin.Text = "Launch Admin";
            this.llblLaunchAdmin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLaunchAdmin_LinkClicked);
            // 
            // llblAdminUninst
            // 
            this.llblAdminUninst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llblAdminUninst.AutoSize = true;
            this.llblAdminUninst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblAdminUninst.Location = new System.Drawing.Point(201, 27);
            this.llblAdminUninst.Name = "llblAdminUninst";
            this.llblAdminUninst.Size = new System.Drawing.Size(57, 15);
            this.llblAdminUninst.TabIndex = 12;
            this.llblAdminUninst.TabStop = true;
            this.llblAdminUninst.Text = "Uninstall";
            this.llblAdminUninst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblUninst_LinkClicked);
            // 
            // llblAdminRepair
            // 
            this.llblAdminRepair.AutoSize = true;
            this.llblAdminRepair.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblAdminRepair.Location = new System.Drawing.Point(67, 27);
            this.llblAdminRepair.Name = "llblAdminRepair";
            this.llblAdminRepair.Size = new System.Drawing.Size(97, 15);
            this.llblAdminRepair.TabIndex = 11;
            this.llblAdminRepair.TabStop = true;
            this.llblAdminRepair.Text = "Repair";
            this.llblAdminRepair.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblAdminRepair_LinkClicked);
            // 
            // llblAdminInst
            // 
            this.llblAdminInst.AutoSize = true;
            this.llblAdminInst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblAdminInst.Location = new System.Drawing.Point(4, 27);
            this.llblAdminInst.Name = "llblAdminInst";
            this.llblAdminInst.Size = new System.Drawing.Size(44, 15);
            this.llblAdminInst.TabIndex = 10;
            this.llblAdminInst.TabStop = true;
            this.llblAdminInst.Text = "Install";
            this.llblAdminInst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblAdminInst_LinkClicked);
            // 
            // lblAdminRecentVer
            // 
            this.lblAdminRecentVer.AutoSize = true;
            this.lblAdminRecentVer.Location = new System.Drawing.Point(480, 7);
            this.lblAdminRecentVer.Name = "lblAdminRecentVer";
            this.lblAdminRecentVer.Size = new System.Drawing.Size(89, 13);
            this.lblAdminRecentVer.TabIndex = 9;
            this.lblAdminRecentVer.Text = "Admin 00.00.0000";
            // 
            // lblAdminInstVer
            // 
            this.lblAdminInstVer.AutoSize = true;
            this.lblAdminInstVer.Location = new System.Drawing.Point(252, 7);
            this.lblAdminInstVer.Name = "lblAdminInstVer";
            this.lblAdminInstVer.Size = new System.Drawing.Size(93, 13);
            this.lblAdminInstVer.TabIndex = 8;
            this.lblAdminInstVer.Text = "Admin 00.00.0000";
            // 
            // lblAdminStatus
            // 
            this.lblAdminStatus.AutoSize = true;
            this.lblAdminStatus.Location = new System.Drawing.Point(10, 7);
            this.lblAdminStatus.Name = "lblAdminStatus";
            this.lblAdminStatus.Size = new System.Drawing.Size(168, 13);
            this.lblAdminStatus.TabIndex = 7;
            this.lblAdminStatus.Text = "Admin Component Status";
            // 
            // lblAdminConsole
            // 
            this.lblAdminConsole.AutoSize = true;
            this.lblAdminConsole.BackColor = System.Drawing.Color.Transparent;
            this.lblAdminConsole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAdminConsole.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Bold);
            this.lblAdminConsole.Location = new System.Drawing.Point(0, 171);
            this.lblAdminConsole.Margin = new System.Windows.Forms.Padding(0);
            this.lblAdminConsole.Name = "lblAdminConsole";
            this.lblAdminConsole.Size = new System.Drawing.Size(1240, 20);
            this.lblAdminConsole.TabIndex = 4;
            this.lblAdminConsole.Tag = "";
            this.lblAdminConsole.Text = "Admin";
            this.lblAdminConsole.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(0, 288);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1240, 20);
            this.label4.TabIndex = 5;
            this.label4.Tag = "";
            this.label4.Text = "Home Desktop";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.llblLaunchHD);
            this.panel2.Controls.Add(this.llblHDUninst);
            this.panel2.Controls.Add(this.llblHDRepair);
            this.panel2.Controls.Add(this.llblHDInst);
            this.panel2.Controls.Add(this.lblHDRecentVer);
            this.panel2.Controls.Add(this.lblHDInstVer);
            this.panel2.Controls.Add(this.lblHDStatus);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 353);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1240, 50);
            this.panel2.TabIndex = 6;
            this.panel2.Tag = "";
            // 
            // llblLaunchHD
            // 
            this.llblLaunchHD.AutoSize = true;
            this.llblLaunchHD.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblLaunchHD.Location = new System.Drawing.Point(288, 28);
            this.llblLaunchHD.Name = "llblLaunchHD";
            this.llblLaunchHD.Size = new System.Drawing.Size(100, 15);
            this.llblLaunchHD.TabIndex = 14;
            this.llblLaunchHD.TabStop = true;
            this.llblLaunchHD.Text = "Launch User";
            this.llblLaunchHD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLaunchHD_LinkClicked);
            // 
            // llblHDUninst
            // 
            this.llblHDUninst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.llblHDUninst.AutoSize = true;
            this.llblHDUninst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblHDUninst.Location = new System.Drawing.Point(201, 28);
            this.llblHDUninst.Name = "llblHDUninst";
            this.llblHDUninst.Size = new System.Drawing.Size(57, 15);
            this.llblHDUninst.TabIndex = 11;
            this.llblHDUninst.TabStop = true;
            this.llblHDUninst.Text = "Uninstall";
            this.llblHDUninst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblHDUninst_LinkClicked);
            // 
            // llblHDRepair
            // 
            this.llblHDRepair.AutoSize = true;
            this.llblHDRepair.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblHDRepair.Location = new System.Drawing.Point(67, 28);
            this.llblHDRepair.Name = "llblHDRepair";
            this.llblHDRepair.Size = new System.Drawing.Size(97, 15);
            this.llblHDRepair.TabIndex = 10;
            this.llblHDRepair.TabStop = true;
            this.llblHDRepair.Text = "Repair";
            this.llblHDRepair.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblHDRepair_LinkClicked);
            // 
            // llblHDInst
            // 
            this.llblHDInst.AutoSize = true;
            this.llblHDInst.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F);
            this.llblHDInst.Location = new System.Drawing.Point(4, 28);
            this.llblHDInst.Name = "llblHDInst";
            this.llblHDInst.Size = new System.Drawing.Size(44, 15);
            this.llblHDInst.TabIndex = 9;
            this.llblHDInst.TabStop = true;
            this.llblHDInst.Text = "Install";
            this.llblHDInst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblHDInst_LinkClicked);
            // 
            // lblHDRecentVer
            // 
            this.lblHDRecentVer.AutoSize = true;
            this.lblHDRecentVer.Location = new System.Drawing.Point(481, 5);
            this.lblHDRecentVer.Name = "lblHDRecentVer";
            this.lblHDRecentVer.Size = new System.Drawing.Size(89, 13);
            this.lblHDRecentVer.TabIndex = 8;
            this.lblHDRecentVer.Text = "Admin 00.00.0000";
            // 
            // lblHDInstVer
            // 
            this.lblHDInstVer.AutoSize = true;
            this.lblHDInstVer.Location = new System.Drawing.Point(252, 5);
            this.lblHDInstVer.Name = "lblHDInstVer";
            this.lblHDInstVer.Size = new System.Drawing.Size(93, 13);
            this.lblHDInstVer.TabIndex = 7;
            this.lblHDInstVer.Text = "Admin 00.00.0000";
            // 
            // lblHDStatus
            // 
            this.lblHDStatus.AutoSize = true;
            this.lblHDStatus.Location = new System.Drawing.Point(10, 5);
            this.lblHDStatus.Name = "lblHDStatus";
            this.lblHDStatus.Size = new System.Drawing.Size(168, 13);
            this.lblHDStatus.TabIndex = 6;
            this.lblHDStatus.Text = "Admin Component Status";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(0, 405);
            this.label8.Margin = new System.Windows.Forms.Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(1240, 20);
            this.label8.TabIndex = 7;
            this.label8.Tag = "";
            this.label8.Text = "Help";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(0, 522);
            this.label12.Margin = new System.Windows.Forms.Padding(0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(1240, 20);
            this.label12.TabIndex = 9;
            this.label12.Tag = "";
            this.label12.Text = "Help";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.llblVideoLink);
            this.panel1.Controls.Add(this.llblLiveDemo);
            this.panel1.Controls.Add(this.pbLogo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1240, 50);
            this.panel1.TabIndex = 11;
            // 
            // llblVideoLink
            // 
            this.llblVideoLink.AutoSize = true;
            this.llblVideoLink.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llblVideoLink.Location = new System.Drawing.Point(816, 16);
            this.llblVideoLink.Name = "llblVideoLink";
            this.llblVideoLink.Size = new System.Drawing.Size(201, 17);
            this.llblVideoLink.TabIndex = 3;
            this.llblVideoLink.TabStop = true;
            this.llblVideoLink.Text = "Video Guides";
            this.llblVideoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblVideoLink_LinkClicked);
            // 
            // llblLiveDemo
            // 
            this.llblLiveDemo.AutoSize = true;
            this.llblLiveDemo.Font = new System.Drawing.Font("Arial Rounded MT Bold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llblLiveDemo.Location = new System.Drawing.Point(1063, 16);
            this.llblLiveDemo.Name = "llblLiveDemo";
            this.llblLiveDemo.Size = new System.Drawing.Size(134, 17);
            this.llblLiveDemo.TabIndex = 2;
            this.llblLiveDemo.TabStop = true;
            this.llblLiveDemo.Text = "Live Demo";
            this.llblLiveDemo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLiveDemo_LinkClicked);
            // 
            // pbLogo
            // 
            this.pbLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbLogo.Image")));
            this.pbLogo.Location = new System.Drawing.Point(0, 0);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(50, 50);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLogo.TabIndex = 1;
            this.pbLogo.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial Rounded MT Bold", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(70, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.label1.Size = new System.Drawing.Size(372, 50);
            this.label1.TabIndex = 0;
            this.label1.Text = "    GardaLin Installs";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 74);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1240, 45);
            this.label2.TabIndex = 12;
            this.label2.Text = resources.GetString("label2.Text");
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 191);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(1234, 45);
            this.label3.TabIndex = 13;
            this.label3.Text = resources.GetString("label3.Text");
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(3, 308);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(1234, 45);
            this.label5.TabIndex = 14;
            this.label5.Text = resources.GetString("label5.Text");
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(3, 425);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1234, 45);
            this.label6.TabIndex = 15;
            this.label6.Text = resources.GetString("label6.Text");
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(3, 542);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(1234, 45);
            this.label7.TabIndex = 16;
            this.label7.Text = resources.GetString("label7.Text");
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(0, 50);
            this.label9.Margin = new System.Windows.Forms.Padding(0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(1240, 4);
            this.label9.TabIndex = 17;
            this.label9.Tag = "";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(0, 169);
            this.label10.Margin = new System.Windows.Forms.Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(1240, 2);
            this.label10.TabIndex = 18;
            this.label10.Tag = "";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(0, 286);
            this.label11.Margin = new System.Windows.Forms.Padding(0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(1240, 2);
            this.label11.TabIndex = 19;
            this.label11.Tag = "";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(0, 403);
            this.label13.Margin = new System.Windows.Forms.Padding(0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(1240, 2);
            this.label13.TabIndex = 20;
            this.label13.Tag = "";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Location = new System.Drawing.Point(0, 520);
            this.label14.Margin = new System.Windows.Forms.Padding(0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(1240, 2);
            this.label14.TabIndex = 21;
            this.label14.Tag = "";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Location = new System.Drawing.Point(0, 637);
            this.label15.Margin = new System.Windows.Forms.Padding(0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(1240, 2);
            this.label15.TabIndex = 22;
            this.label15.Tag = "";
            // 
            // bgwUpdateChecker
            // 
            this.bgwUpdateChecker.WorkerReportsProgress = true;
            this.bgwUpdateChecker.WorkerSupportsCancellation = true;
            this.bgwUpdateChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdateChecker_DoWork);
            // 
            // bgwLoad
            // 
            this.bgwLoad.WorkerReportsProgress = true;
            this.bgwLoad.WorkerSupportsCancellation = true;
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoad_RunWorkerCompleted);
            // 
            // SetupWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1240, 397);
            this.Controls.Add(this.tlpSetup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetupWizard";
            this.Text = "GardaLin PM Installer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SetupWizard_Load);
            this.tlpSetup.ResumeLayout(false);
            this.tlpSetup.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.pnlService.ResumeLayout(false);
            this.pnlService.PerformLayout();
            this.pnlAdminConsole.ResumeLayout(false);
            this.pnlAdminConsole.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
