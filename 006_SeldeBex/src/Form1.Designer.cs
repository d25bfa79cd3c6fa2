namespace ServiceController
{
    using System;
    using System.Timers;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows.Forms;
    partial class Form1
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwRestart = new System.ComponentModel.BackgroundWorker();
            this.bgwPortAvailability = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlLastFooter = new System.Windows.Forms.Panel();
            this.btMainCancel = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.rbScope = new System.Windows.Forms.RadioButton();
            this.rbDatabase = new System.Windows.Forms.RadioButton();
            this.rbService = new System.Windows.Forms.RadioButton();
            this.lblMainInfo = new System.Windows.Forms.Label();
            this.bgwDbInst = new System.ComponentModel.BackgroundWorker();
            this.bgwScope = new System.ComponentModel.BackgroundWorker();
            this.bgwUpdateChecker = new System.ComponentModel.BackgroundWorker();
            this.tcContainer = new GeneralLib.FormUtil.ASNTabControl();
            this.tpServiceControl = new System.Windows.Forms.TabPage();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlInstall = new System.Windows.Forms.Panel();
            this.btnPortavailability = new System.Windows.Forms.Button();
            this.rbDefualt = new System.Windows.Forms.RadioButton();
            this.tbServiceport = new System.Windows.Forms.TextBox();
            this.lblIntallPortInfo = new System.Windows.Forms.Label();
            this.rbManul = new System.Windows.Forms.RadioButton();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.tbStatus = new System.Windows.Forms.TextBox();
            this.tbDisplayName = new System.Windows.Forms.TextBox();
            this.tbServiceName = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDisplayName = new System.Windows.Forms.Label();
            this.pnlAfterInstall = new System.Windows.Forms.Panel();
            this.btnInstalledPortAvailability = new System.Windows.Forms.Button();
            this.lblInstalledPortInfo = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblServiceName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnReStart = new System.Windows.Forms.Button();
            this.lblSliter = new System.Windows.Forms.Label();
            this.lblServiceInfo = new System.Windows.Forms.Label();
            this.tpScopeConfig = new System.Windows.Forms.TabPage();
            this.formNewScopeManagement1 = new FormNewScopeManagement();
            this.tbDBConfig = new System.Windows.Forms.TabPage();
            this.ucdbConfiguration1 = new UCDBConfiguration();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlLastFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.tcContainer.SuspendLayout();
            this.tpServiceControl.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            this.pnlInstall.SuspendLayout();
            this.pnlAfterInstall.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.tpScopeConfig.SuspendLayout();
            this.tbDBConfig.SuspendLayout();
            this.SuspendLayout();

            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoad_RunWorkerCompleted);

            this.bgwRestart.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRestart_DoWork);
            this.bgwRestart.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRestart_RunWorkerCompleted);

            this.bgwPortAvailability.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwPortAvailability_DoWork);
            this.bgwPortAvailability.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwPortAvailability_RunWorkerCompleted);

            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Controls.Add(this.tcContainer, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlLastFooter, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.pnlHeader, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMainInfo, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = Resources2.StringTable.GetString(3428);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 30f));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(555, 555);
            this.tableLayoutPanel1.TabIndex = 2;

            this.pnlLastFooter.Controls.Add(this.btMainCancel);
            this.pnlLastFooter.Controls.Add(this.btnNext);
            this.pnlLastFooter.Dock = DockStyle.Right;
            this.pnlLastFooter.Location = new System.Drawing.Point(303, 528);
            this.pnlLastFooter.Name = Resources2.StringTable.GetString(3466);
            this.pnlLastFooter.Size = new System.Drawing.Size(249, 24);
            this.pnlLastFooter.TabIndex = 2;

            this.btMainCancel.Dock = DockStyle.Right;
            this.btMainCancel.Location = new System.Drawing.Point(99, 0);
            this.btMainCancel.Name = Resources2.StringTable.GetString(3496);
            this.btMainCancel.Size = new System.Drawing.Size(75, 24);
            this.btMainCancel.TabIndex = 1;
            this.btMainCancel.Text = Resources2.StringTable.GetString(3524);
            this.btMainCancel.UseVisualStyleBackColor = true;
            this.btMainCancel.Click += new System.EventHandler(this.btMainCancel_Click);

            this.btnNext.Dock = DockStyle.Right;
            this.btnNext.Location = new System.Drawing.Point(174, 0);
            this.btnNext.Name = Resources2.StringTable.GetString(3538);
            this.btnNext.Size = new System.Drawing.Size(75, 24);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = Resources2.StringTable.GetString(3556);
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Visible = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

            this.pnlHeader.Controls.Add(this.rbScope);
            this.pnlHeader.Controls.Add(this.rbDatabase);
            this.pnlHeader.Controls.Add(this.rbService);
            this.pnlHeader.Dock = DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = Resources2.StringTable.GetString(3568);
            this.pnlHeader.Size = new System.Drawing.Size(555, 1);
            this.pnlHeader.TabIndex = 3;
            this.pnlHeader.Visible = false;

            this.rbScope.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbScope.BackColor = GetHeaderButtonBackColor();
            this.rbScope.Enabled = false;
            this.rbScope.FlatStyle = FlatStyle.Flat;
            this.rbScope.Location = new System.Drawing.Point(130, 0);
            this.rbScope.Name = Resources2.StringTable.GetString(3590);
            this.rbScope.Size = new System.Drawing.Size(132, 30);
            this.rbScope.TabIndex = 2;
            this.rbScope.TabStop = true;
            this.rbScope.Text = Resources2.StringTable.GetString(3608);
            this.rbScope.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbScope.UseVisualStyleBackColor = false;

            this.rbDatabase.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbDatabase.BackColor = GetHeaderButtonBackColor();
            this.rbDatabase.Enabled = false;
            this.rbDatabase.FlatStyle = FlatStyle.Flat;
            this.rbDatabase.Location = new System.Drawing.Point(260, 0);
            this.rbDatabase.Name = Resources2.StringTable.GetString(3650);
            this.rbDatabase.Size = new System.Drawing.Size(185, 30);
            this.rbDatabase.TabIndex = 1;
            this.rbDatabase.TabStop = true;
            this.rbDatabase.Text = Resources2.StringTable.GetString(3674);
            this.rbDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbDatabase.UseVisualStyleBackColor = false;

            this.rbService.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbService.BackColor = GetHeaderButtonBackColor();
            this.rbService.Enabled = false;
            this.rbService.FlatStyle = FlatStyle.Flat;
            this.rbService.Location = new System.Drawing.Point(2, 0);
            this.rbService.Name = Resources2.StringTable.GetString(3722);
            this.rbService.Size = new System.Drawing.Size(132, 30);
            this.rbService.TabIndex = 0;
            this.rbService.TabStop = true;
            this.rbService.Text = Resources2.StringTable.GetString(3744);
            this.rbService.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbService.UseVisualStyleBackColor = false;

            this.lblMainInfo.AutoSize = true;
            this.lblMainInfo.Dock = DockStyle.Fill;
            this.lblMainInfo.Font = new System.Drawing.Font(Resources2.StringTable.GetString(3790), 9f, System.Drawing.FontStyle.Bold);
            this.lblMainInfo.ForeColor = GetMainInfoForeColor();
            this.lblMainInfo.Location = new System.Drawing.Point(3, 0);
            this.lblMainInfo.Name = Resources2.StringTable.GetString(3834);
            this.lblMainInfo.Size = new System.Drawing.Size(549, 1);
            this.lblMainInfo.TabIndex = 4;
            this.lblMainInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMainInfo.Visible = false;

            this.bgwDbInst.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDbInst_DoWork);
            this.bgwDbInst.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwDbInst_RunWorkerCompleted);

            this.bgwScope.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwScope_DoWork);
            this.bgwScope.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwScope_RunWorkerCompleted);

            this.bgwUpdateChecker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUpdateChecker_DoWork);

            this.tcContainer.Controls.Add(this.tpServiceControl);
            this.tcContainer.Controls.Add(this.tpScopeConfig);
            this.tcContainer.Controls.Add(this.tbDBConfig);
            SetTabBorderColor(GetTabDisplayStyle(this.tcContainer), GetTabLineColor());
            SetTabBorderColorHot(GetTabDisplayStyle(this.tcContainer), GetTabLineColor());
            SetTabBorderColorSelected(GetTabDisplayStyle(this.tcContainer), System.Drawing.Color.FromArgb(132, 130, 132));
            SetTabCloserColor(GetTabDisplayStyle(this.tcContainer), GetTabCloserColor());
            SetTabFocusTrack(GetTabDisplayStyle(this.tcContainer), true);
            SetTabHotTrack(GetTabDisplayStyle(this.tcContainer), true);
            SetTabImageAlign(GetTabDisplayStyle(this.tcContainer), System.Drawing.ContentAlignment.MiddleLeft);
            SetTabOpacity(GetTabDisplayStyle(this.tcContainer), 1f);
            SetTabOverlap(GetTabDisplayStyle(this.tcContainer), 0);
            SetTabPadding(GetTabDisplayStyle(this.tcContainer), new System.Drawing.Point(6, 3));
            SetTabRadius(GetTabDisplayStyle(this.tcContainer), 2);
            SetTabShowCloser(GetTabDisplayStyle(this.tcContainer), false);
            SetTabTextColor(GetTabDisplayStyle(this.tcContainer), GetTabTextColor());
            SetTabTextColorDisabled(GetTabDisplayStyle(this.tcContainer), GetTabLineColor());
            SetTabTextColorSelected(GetTabDisplayStyle(this.tcContainer), GetTabTextColor());
            this.tcContainer.Dock = DockStyle.Fill;
            this.tcContainer.HotTrack = true;
            this.tcContainer.Location = new System.Drawing.Point(3, 3);
            this.tcContainer.Name = Resources2.StringTable.GetString(3860);
            this.tcContainer.SelectedIndex = 0;
            this.tcContainer.Size = new System.Drawing.Size(549, 519);
            this.tcContainer.TabIndex = 1;

            this.tpServiceControl.BackColor = GetPageBackColor();
            this.tpServiceControl.Controls.Add(this.tlpMain);
            this.tpServiceControl.Location = new System.Drawing.Point(4, 23);
            this.tpServiceControl.Name = Resources2.StringTable.GetString(3886);
            this.tpServiceControl.Padding = new System.Windows.Forms.Padding(3);
            this.tpServiceControl.Size = new System.Drawing.Size(541, 492);
            this.tpServiceControl.TabIndex = 0;
            this.tpServiceControl.Text = Resources2.StringTable.GetString(3922);

            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 50f));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 442f));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 50f));
            this.tlpMain.Controls.Add(this.lblHeader, 1, 0);
            this.tlpMain.Controls.Add(this.pnlContainer, 1, 1);
            this.tlpMain.Controls.Add(this.pnlFooter, 1, 3);
            this.tlpMain.Controls.Add(this.lblSliter, 1, 2);
            this.tlpMain.Controls.Add(this.lblServiceInfo, 1, 4);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(3, 3);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = Resources2.StringTable.GetString(3970);
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0f));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 304f));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 0f));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 127f));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 32f));
            this.tlpMain.Size = new System.Drawing.Size(535, 486);
            this.tlpMain.TabIndex = 0;

            this.lblHeader.AutoSize = true;
            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Location = new System.Drawing.Point(46, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = Resources2.StringTable.GetString(3988);
            this.lblHeader.Size = new System.Drawing.Size(442, 1);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = Resources2.StringTable.GetString(4010);
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblHeader.Visible = false;
            this.lblHeader.Paint += new PaintEventHandler(this.lblHeader_Paint);

            this.pnlContainer.Controls.Add(this.lblInfo);
            this.pnlContainer.Controls.Add(this.pnlInstall);
            this.pnlContainer.Controls.Add(this.btnStop);
            this.pnlContainer.Controls.Add(this.btnStart);
            this.pnlContainer.Controls.Add(this.tbStatus);
            this.pnlContainer.Controls.Add(this.tbDisplayName);
            this.pnlContainer.Controls.Add(this.tbServiceName);
            this.pnlContainer.Controls.Add(this.lblStatus);
            this.pnlContainer.Controls.Add(this.lblDisplayName);
            this.pnlContainer.Controls.Add(this.pnlAfterInstall);
            this.pnlContainer.Controls.Add(this.label5);
            this.pnlContainer.Controls.Add(this.label3);
            this.pnlContainer.Controls.Add(this.lblServiceName);
            this.pnlContainer.Controls.Add(this.label1);
            this.pnlContainer.Dock = DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(49, 3);
            this.pnlContainer.Name = Resources2.StringTable.GetString(4050);
            this.pnlContainer.Size = new System.Drawing.Size(436, 298);
            this.pnlContainer.TabIndex = 1;

            this.lblInfo.AutoEllipsis = true;
            this.lblInfo.BackColor = GetInfoBackColor();
            this.lblInfo.Location = new System.Drawing.Point(4, 3);
            this.lblInfo.Name = Resources2.StringTable.GetString(4078);
            this.lblInfo.Size = new System.Drawing.Size(429, 36);
            this.lblInfo.TabIndex = 22;

            this.pnlInstall.Controls.Add(this.btnPortavailability);
            this.pnlInstall.Controls.Add(this.rbDefualt);
            this.pnlInstall.Controls.Add(this.tbServiceport);
            this.pnlInstall.Controls.Add(this.lblIntallPortInfo);
            this.pnlInstall.Controls.Add(this.rbManul);
            this.pnlInstall.Location = new System.Drawing.Point(15, 179);
            this.pnlInstall.Name = Resources2.StringTable.GetString(4096);
            this.pnlInstall.Size = new System.Drawing.Size(396, 116);
            this.pnlInstall.TabIndex = 12;

            this.btnPortavailability.Enabled = false;
            this.btnPortavailability.Location = new System.Drawing.Point(271, 60);
            this.btnPortavailability.Name = Resources2.StringTable.GetString(4120);
            this.btnPortavailability.Size = new System.Drawing.Size(118, 23);
            this.btnPortavailability.TabIndex = 12;
            this.btnPortavailability.Text = Resources2.StringTable.GetString(4162);
            this.btnPortavailability.UseVisualStyleBackColor = true;
            this.btnPortavailability.Click += new System.EventHandler(this.btnPortavailability_Click);

            this.rbDefualt.AutoSize = true;
            this.rbDefualt.Checked = true;
            this.rbDefualt.Location = new System.Drawing.Point(13, 19);
            this.rbDefualt.Name = Resources2.StringTable.GetString(4202);
            this.rbDefualt.Size = new System.Drawing.Size(100, 17);
            this.rbDefualt.TabIndex = 7;
            this.rbDefualt.TabStop = true;
            this.rbDefualt.Text = Resources2.StringTable.GetString(4224);
            this.rbDefualt.UseVisualStyleBackColor = true;
            this.rbDefualt.CheckedChanged += new System.EventHandler(this.rbDefualt_CheckedChanged);

            this.tbServiceport.Enabled = false;
            this.tbServiceport.Location = new System.Drawing.Point(138, 62);
            this.tbServiceport.Name = Resources2.StringTable.GetString(4260);
            this.tbServiceport.Size = new System.Drawing.Size(127, 20);
            this.tbServiceport.TabIndex = 11;
            this.tbServiceport.KeyPress += new KeyPressEventHandler(this.tbPort_KeyPress);

            this.lblIntallPortInfo.AutoSize = true;
            this.lblIntallPortInfo.Location = new System.Drawing.Point(135, 93);
            this.lblIntallPortInfo.Name = Resources2.StringTable.GetString(4290);
            this.lblIntallPortInfo.Size = new System.Drawing.Size(35, 13);
            this.lblIntallPortInfo.TabIndex = 6;
            this.lblIntallPortInfo.Text = Resources2.StringTable.GetString(4328);

            this.rbManul.AutoSize = true;
            this.rbManul.Location = new System.Drawing.Point(13, 63);
            this.rbManul.Name = Resources2.StringTable.GetString(4344);
            this.rbManul.Size = new System.Drawing.Size(108, 17);
            this.rbManul.TabIndex = 8;
            this.rbManul.Text = Resources2.StringTable.GetString(4362);
            this.rbManul.UseVisualStyleBackColor = true;
            this.rbManul.CheckedChanged += new System.EventHandler(this.rbManul_CheckedChanged);

            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(302, 140);
            this.btnStop.Name = Resources2.StringTable.GetString(4402);
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 21;
            this.btnStop.Text = Resources2.StringTable.GetString(4420);
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);

            this.btnStart.Enabled = false;
            this.btnStart.Location = new System.Drawing.Point(220, 140);
            this.btnStart.Name = Resources2.StringTable.GetString(4432);
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 20;
            this.btnStart.Text = Resources2.StringTable.GetString(4452);
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);

            this.tbStatus.BorderStyle = BorderStyle.None;
            this.tbStatus.Enabled = false;
            this.tbStatus.Location = new System.Drawing.Point(133, 142);
            this.tbStatus.Name = Resources2.StringTable.GetString(4466);
            this.tbStatus.Size = new System.Drawing.Size(271, 13);
            this.tbStatus.TabIndex = 19;
            this.tbStatus.Visible = false;

            this.tbDisplayName.BorderStyle = BorderStyle.None;
            this.tbDisplayName.Enabled = false;
            this.tbDisplayName.Location = new System.Drawing.Point(133, 88);
            this.tbDisplayName.Name = Resources2.StringTable.GetString(4486);
            this.tbDisplayName.Size = new System.Drawing.Size(271, 13);
            this.tbDisplayName.TabIndex = 18;
            this.tbDisplayName.Visible = false;

            this.tbServiceName.BorderStyle = BorderStyle.None;
            this.tbServiceName.Enabled = false;
            this.tbServiceName.Location = new System.Drawing.Point(133, 39);
            this.tbServiceName.Name = Resources2.StringTable.GetString(4516);
            this.tbServiceName.Size = new System.Drawing.Size(271, 13);
            this.tbServiceName.TabIndex = 13;
            this.tbServiceName.Visible = false;

            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font(Resources2.StringTable.GetString(4546), 8.25f, System.Drawing.FontStyle.Bold);
            this.lblStatus.Location = new System.Drawing.Point(130, 145);
            this.lblStatus.Name = Resources2.StringTable.GetString(4590);
            this.lblStatus.Size = new System.Drawing.Size(48, 13);
            this.lblStatus.TabIndex = 17;
            this.lblStatus.Text = Resources2.StringTable.GetString(4612);

            this.lblDisplayName.Location = new System.Drawing.Point(130, 91);
            this.lblDisplayName.Name = Resources2.StringTable.GetString(4630);
            this.lblDisplayName.Size = new System.Drawing.Size(291, 13);
            this.lblDisplayName.TabIndex = 15;
            this.lblDisplayName.Text = Resources2.StringTable.GetString(4662);

            this.pnlAfterInstall.Controls.Add(this.btnInstalledPortAvailability);
            this.pnlAfterInstall.Controls.Add(this.lblInstalledPortInfo);
            this.pnlAfterInstall.Controls.Add(this.tbPort);
            this.pnlAfterInstall.Controls.Add(this.label6);
            this.pnlAfterInstall.Location = new System.Drawing.Point(22, 188);
            this.pnlAfterInstall.Name = Resources2.StringTable.GetString(4724);
            this.pnlAfterInstall.Size = new System.Drawing.Size(386, 69);
            this.pnlAfterInstall.TabIndex = 13;
            this.pnlAfterInstall.Visible = false;

            this.btnInstalledPortAvailability.Location = new System.Drawing.Point(264, 7);
            this.btnInstalledPortAvailability.Name = Resources2.StringTable.GetString(4758);
            this.btnInstalledPortAvailability.Size = new System.Drawing.Size(118, 23);
            this.btnInstalledPortAvailability.TabIndex = 13;
            this.btnInstalledPortAvailability.Text = Resources2.StringTable.GetString(4818);
            this.btnInstalledPortAvailability.UseVisualStyleBackColor = true;
            this.btnInstalledPortAvailability.Click += new EventHandler(this.btnInstalledPortAvailability_Click);

            this.lblInstalledPortInfo.AutoSize = true;
            this.lblInstalledPortInfo.Location = new System.Drawing.Point(108, 46);
            this.lblInstalledPortInfo.Name = Resources2.StringTable.GetString(4858);
            this.lblInstalledPortInfo.Size = new System.Drawing.Size(35, 13);
            this.lblInstalledPortInfo.TabIndex = 7;
            this.lblInstalledPortInfo.Text = Resources2.StringTable.GetString(4902);

            this.tbPort.Location = new System.Drawing.Point(111, 9);
            this.tbPort.Name = Resources2.StringTable.GetString(4918);
            this.tbPort.Size = new System.Drawing.Size(147, 20);
            this.tbPort.TabIndex = 6;
            this.tbPort.TextChanged += new System.EventHandler(this.tbPort_TextChanged);
            this.tbPort.KeyPress += new KeyPressEventHandler(this.tbPort_KeyPress);

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 12);
            this.label6.Name = Resources2.StringTable.GetString(4934);
            this.label6.Size = new System.Drawing.Size(26, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = Resources2.StringTable.GetString(4950);

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(28, 145);
            this.label5.Name = Resources2.StringTable.GetString(4962);
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = Resources2.StringTable.GetString(4978);

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 91);
            this.label3.Name = Resources2.StringTable.GetString(4994);
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = Resources2.StringTable.GetString(5010);

            this.lblServiceName.Location = new System.Drawing.Point(130, 42);
            this.lblServiceName.Name = Resources2.StringTable.GetString(5038);
            this.lblServiceName.Size = new System.Drawing.Size(291, 13);
            this.lblServiceName.TabIndex = 1;
            this.lblServiceName.Text = Resources2.StringTable.GetString(5070);

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 42);
            this.label1.Name = Resources2.StringTable.GetString(5116);
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = Resources2.StringTable.GetString(5132);

            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnReStart);
            this.pnlFooter.Location = new System.Drawing.Point(49, 307);
            this.pnlFooter.Name = Resources2.StringTable.GetString(5160);
            this.pnlFooter.Size = new System.Drawing.Size(436, 110);
            this.pnlFooter.TabIndex = 2;

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 3);
            this.btnCancel.Name = Resources2.StringTable.GetString(5182);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = Resources2.StringTable.GetString(5204);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.btnReStart.Location = new System.Drawing.Point(244, 3);
            this.btnReStart.Name = Resources2.StringTable.GetString(5220);
            this.btnReStart.Size = new System.Drawing.Size(75, 23);
            this.btnReStart.TabIndex = 9;
            this.btnReStart.Text = Resources2.StringTable.GetString(5244);
            this.btnReStart.UseVisualStyleBackColor = true;
            this.btnReStart.Click += new System.EventHandler(this.btnReStart_Click);

            this.lblSliter.AutoSize = true;
            this.lblSliter.Dock = DockStyle.Fill;
            this.lblSliter.Location = new System.Drawing.Point(46, 304);
            this.lblSliter.Margin = new System.Windows.Forms.Padding(0);
            this.lblSliter.Name = Resources2.StringTable.GetString(5262);
            this.lblSliter.Size = new System.Drawing.Size(442, 1);
            this.lblSliter.TabIndex = 3;
            this.lblSliter.Text = Resources2.StringTable.GetString(5284);
            this.lblSliter.Visible = false;

            this.lblServiceInfo.AutoSize = true;
            this.lblServiceInfo.Dock = DockStyle.Fill;
            this.lblServiceInfo.Font = new System.Drawing.Font(Resources2.StringTable.GetString(5290), 8.25f, System.Drawing.FontStyle.Italic);
            this.lblServiceInfo.ForeColor = GetServiceInfoForeColor();
            this.lblServiceInfo.Location = new System.Drawing.Point(49, 431);
            this.lblServiceInfo.Name = Resources2.StringTable.GetString(5334);
            this.lblServiceInfo.Size = new System.Drawing.Size(436, 55);
            this.lblServiceInfo.TabIndex = 11;
            this.lblServiceInfo.Text = Resources2.StringTable.GetString(5366);
            this.lblServiceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.tpScopeConfig.BackColor = GetPageBackColor();
            this.tpScopeConfig.Controls.Add(this.formNewScopeManagement1);
            this.tpScopeConfig.Location = new System.Drawing.Point(4, 23);
            this.tpScopeConfig.Name = Resources2.StringTable.GetString(5486);
            this.tpScopeConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tpScopeConfig.Size = new System.Drawing.Size(541, 432);
            this.tpScopeConfig.TabIndex = 2;
            this.tpScopeConfig.Text = Resources2.StringTable.GetString(5516);

            this.formNewScopeManagement1.Dock = DockStyle.Fill;
            this.formNewScopeManagement1.Location = new System.Drawing.Point(3, 3);
            this.formNewScopeManagement1.Margin = new System.Windows.Forms.Padding(4, 7, 4, 7);
            this.formNewScopeManagement1.Name = Resources2.StringTable.GetString(5558);
            this.formNewScopeManagement1.Size = new System.Drawing.Size(535, 423);
            this.formNewScopeManagement1.TabIndex = 0;

            this.tbDBConfig.BackColor = GetPageBackColor();
            this.tbDBConfig.Controls.Add(this.ucdbConfiguration1);
            this.tbDBConfig.Location = new System.Drawing.Point(4, 23);
            this.tbDBConfig.Name = Resources2.StringTable.GetString(5608);
            this.tbDBConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tbDBConfig.Size = new System.Drawing.Size(541, 432);
            this.tbDBConfig.TabIndex = 1;
            this.tbDBConfig.Text = Resources2.StringTable.GetString(5632);

            this.ucdbConfiguration1.AutoScroll = true;
            this.ucdbConfiguration1.Dock = DockStyle.Fill;
            this.ucdbConfiguration1.Font = new System.Drawing.Font(Resources2.StringTable.GetString(5680), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ucdbConfiguration1.Location = new System.Drawing.Point(3, 3);
            this.ucdbConfiguration1.Margin = new System.Windows.Forms.Padding(0);
            this.ucdbConfiguration1.Name = Resources2.StringTable.GetString(5724);
            this.ucdbConfiguration1.Size = new System.Drawing.Size(535, 423);
            this.ucdbConfiguration1.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 555);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Resources2.StringTable.GetString(5764);
            this.Text = Resources2.StringTable.GetString(5778);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlLastFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.tcContainer.ResumeLayout(false);
            this.tpServiceControl.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            this.pnlInstall.ResumeLayout(false);
            this.pnlInstall.PerformLayout();
            this.pnlAfterInstall.ResumeLayout(false);
            this.pnlAfterInstall.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.tpScopeConfig.ResumeLayout(false);
            this.tbDBConfig.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
