using ValriRix;
using System.Windows.Forms;
namespace AdminConsole
{
    partial class UCResetAndUnlock
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCResetAndUnlock));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.llblSMTPSettings = new System.Windows.Forms.LinkLabel();
            this.pnlVerUsThrEm = new System.Windows.Forms.Panel();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.llMacros = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.tbContent = new System.Windows.Forms.TextBox();
            this.tbSubject = new System.Windows.Forms.TextBox();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.llMacro = new System.Windows.Forms.LinkLabel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.llMacrose = new System.Windows.Forms.LinkLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cbVerUserEml = new System.Windows.Forms.CheckBox();
            this.pnlAnsRegQues = new System.Windows.Forms.Panel();
            this.rbAnsAllRegQues = new System.Windows.Forms.RadioButton();
            this.rbSelectNoAns = new System.Windows.Forms.RadioButton();
            this.nudInvalidAttm = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudBlockTime = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.cbBlockUser = new System.Windows.Forms.CheckBox();
            this.cbCaseSense = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudNeedAns = new System.Windows.Forms.NumericUpDown();
            this.cbAnsRegQues = new System.Windows.Forms.CheckBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmsMacros = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ttHelp = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain.SuspendLayout();
            this.pnlContainer.SuspendLayout();
            this.pnlVerUsThrEm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlAnsRegQues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInvalidAttm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBlockTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNeedAns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlContainer, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 1;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 413F));
            this.tlpMain.Size = new System.Drawing.Size(662, 413);
            this.tlpMain.TabIndex = 0;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Controls.Add(this.llblSMTPSettings);
            this.pnlContainer.Controls.Add(this.pictureBox4);
            this.pnlContainer.Controls.Add(this.pnlVerUsThrEm);
            this.pnlContainer.Controls.Add(this.cbVerUserEml);
            this.pnlContainer.Controls.Add(this.cbAnsRegQues);
            this.pnlContainer.Controls.Add(this.pnlAnsRegQues);
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(649, 413);
            this.pnlContainer.TabIndex = 1;
            // 
            // llblSMTPSettings
            // 
            this.llblSMTPSettings.AutoSize = true;
            this.llblSMTPSettings.Location = new System.Drawing.Point(402, 190);
            this.llblSMTPSettings.Name = "llblSMTPSettings";
            this.llblSMTPSettings.Size = new System.Drawing.Size(127, 13);
            this.llblSMTPSettings.TabIndex = 16;
            this.llblSMTPSettings.TabStop = true;
            this.llblSMTPSettings.Text = "Configure SMTP Settings";
            this.llblSMTPSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblSMTPSettings_LinkClicked);
            // 
            // pnlVerUsThrEm
            // 
            this.pnlVerUsThrEm.Controls.Add(this.pictureBox7);
            this.pnlVerUsThrEm.Controls.Add(this.pictureBox6);
            this.pnlVerUsThrEm.Controls.Add(this.pictureBox5);
            this.pnlVerUsThrEm.Controls.Add(this.tbEmail);
            this.pnlVerUsThrEm.Controls.Add(this.tbContent);
            this.pnlVerUsThrEm.Controls.Add(this.tbSubject);
            this.pnlVerUsThrEm.Controls.Add(this.llMacrose);
            this.pnlVerUsThrEm.Controls.Add(this.llMacros);
            this.pnlVerUsThrEm.Controls.Add(this.llMacro);
            this.pnlVerUsThrEm.Controls.Add(this.label6);
            this.pnlVerUsThrEm.Controls.Add(this.label4);
            this.pnlVerUsThrEm.Controls.Add(this.label5);
            this.pnlVerUsThrEm.Location = new System.Drawing.Point(34, 211);
            this.pnlVerUsThrEm.Margin = new System.Windows.Forms.Padding(0);
            this.pnlVerUsThrEm.Name = "pnlVerUsThrEm";
            this.pnlVerUsThrEm.Size = new System.Drawing.Size(515, 195);
            this.pnlVerUsThrEm.TabIndex = 4;
            this.pnlVerUsThrEm.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlVerUsThrEm_Paint);
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox7.Location = new System.Drawing.Point(3, 13);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(31, 27);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox7.TabIndex = 18;
            this.pictureBox7.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox7, resources.GetString("pictureBox7.ToolTip"));
            // 
            // llMacros
            // 
            this.llMacros.AutoSize = true;
            this.llMacros.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llMacros.Location = new System.Drawing.Point(423, 7);
            this.llMacros.Margin = new System.Windows.Forms.Padding(0);
            this.llMacros.Name = "llMacros";
            this.llMacros.Size = new System.Drawing.Size(70, 13);
            this.llMacros.TabIndex = 9;
            this.llMacros.TabStop = true;
            this.llMacros.Text = "Select Macro";
            this.llMacros.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMacros_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(37, 167);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Email Address";
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox6.Location = new System.Drawing.Point(3, 160);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(31, 27);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox6.TabIndex = 17;
            this.pictureBox6.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox6, resources.GetString("pictureBox6.ToolTip"));
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(37, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Content";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox5.Location = new System.Drawing.Point(3, 56);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(31, 27);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox5.TabIndex = 16;
            this.pictureBox5.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox5, resources.GetString("pictureBox5.ToolTip"));
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(37, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Subject";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox4.Location = new System.Drawing.Point(201, 181);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(31, 27);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox4.TabIndex = 15;
            this.pictureBox4.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox4, resources.GetString("pictureBox4.ToolTip"));
            // 
            // tbContent
            // 
            this.tbContent.Location = new System.Drawing.Point(136, 60);
            this.tbContent.Multiline = true;
            this.tbContent.Name = "tbContent";
            this.tbContent.Size = new System.Drawing.Size(357, 82);
            this.tbContent.TabIndex = 4;
            this.tbContent.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbContent_MouseClick);
            this.tbContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbContent_KeyDown);
            this.tbContent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNeedAns_KeyPress);
            this.tbContent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbContent_MouseDown);
            // 
            // tbSubject
            // 
            this.tbSubject.Location = new System.Drawing.Point(136, 20);
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.Size = new System.Drawing.Size(357, 20);
            this.tbSubject.TabIndex = 3;
            this.tbSubject.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSubject_KeyDown);
            this.tbSubject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNeedAns_KeyPress);
            this.tbSubject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbSubject_MouseDown);
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(136, 164);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(357, 20);
            this.tbEmail.TabIndex = 7;
            this.tbEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbEmail_KeyDown);
            this.tbEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNeedAns_KeyPress);
            this.tbEmail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbEmail_MouseDown);
            // 
            // llMacro
            // 
            this.llMacro.AutoSize = true;
            this.llMacro.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llMacro.Location = new System.Drawing.Point(423, 47);
            this.llMacro.Margin = new System.Windows.Forms.Padding(0);
            this.llMacro.Name = "llMacro";
            this.llMacro.Size = new System.Drawing.Size(70, 13);
            this.llMacro.TabIndex = 8;
            this.llMacro.TabStop = true;
            this.llMacro.Text = "Select Macro";
            this.llMacro.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMacro_LinkClicked);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox3.Location = new System.Drawing.Point(3, 84);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(31, 27);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox3.TabIndex = 14;
            this.pictureBox3.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
            // 
            // llMacrose
            // 
            this.llMacrose.AutoSize = true;
            this.llMacrose.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llMacrose.Location = new System.Drawing.Point(423, 151);
            this.llMacrose.Margin = new System.Windows.Forms.Padding(0);
            this.llMacrose.Name = "llMacrose";
            this.llMacrose.Size = new System.Drawing.Size(70, 13);
            this.llMacrose.TabIndex = 10;
            this.llMacrose.TabStop = true;
            this.llMacrose.Text = "Select Macro";
            this.llMacrose.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMacrose_LinkClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox2.Location = new System.Drawing.Point(3, 40);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(31, 27);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 13;
            this.pictureBox2.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::AdminConsole.Properties.Resources.help;
            this.pictureBox1.Location = new System.Drawing.Point(3, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(31, 27);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            this.ttHelp.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // cbVerUserEml
            // 
            this.cbVerUserEml.AutoSize = true;
            this.cbVerUserEml.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbVerUserEml.Location = new System.Drawing.Point(14, 186);
            this.cbVerUserEml.Margin = new System.Windows.Forms.Padding(0);
            this.cbVerUserEml.Name = "cbVerUserEml";
            this.cbVerUserEml.Size = new System.Drawing.Size(186, 18);
            this.cbVerUserEml.TabIndex = 0;
            this.cbVerUserEml.Text = "Verify User Through Email";
            this.cbVerUserEml.UseVisualStyleBackColor = true;
            this.cbVerUserEml.CheckedChanged += new System.EventHandler(this.cbVerUserEml_CheckedChanged);
            // 
            // pnlAnsRegQues
            // 
            this.pnlAnsRegQues.Controls.Add(this.pictureBox3);
            this.pnlAnsRegQues.Controls.Add(this.pictureBox2);
            this.pnlAnsRegQues.Controls.Add(this.pictureBox1);
            this.pnlAnsRegQues.Controls.Add(this.label7);
            this.pnlAnsRegQues.Controls.Add(this.rbSelectNoAns);
            this.pnlAnsRegQues.Controls.Add(this.rbAnsAllRegQues);
            this.pnlAnsRegQues.Controls.Add(this.nudBlockTime);
            this.pnlAnsRegQues.Controls.Add(this.nudNeedAns);
            this.pnlAnsRegQues.Controls.Add(this.nudInvalidAttm);
            this.pnlAnsRegQues.Controls.Add(this.cbBlockUser);
            this.pnlAnsRegQues.Controls.Add(this.label3);
            this.pnlAnsRegQues.Controls.Add(this.label2);
            this.pnlAnsRegQues.Controls.Add(this.cbCaseSense);
            this.pnlAnsRegQues.Location = new System.Drawing.Point(34, 33);
            this.pnlAnsRegQues.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAnsRegQues.Name = "pnlAnsRegQues";
            this.pnlAnsRegQues.Size = new System.Drawing.Size(604, 137);
            this.pnlAnsRegQues.TabIndex = 9;
            // 
            // rbAnsAllRegQues
            // 
            this.rbAnsAllRegQues.AutoSize = true;
            this.rbAnsAllRegQues.Location = new System.Drawing.Point(40, 6);
            this.rbAnsAllRegQues.Name = "rbAnsAllRegQues";
            this.rbAnsAllRegQues.Size = new System.Drawing.Size(188, 17);
            this.rbAnsAllRegQues.TabIndex = 9;
            this.rbAnsAllRegQues.TabStop = true;
            this.rbAnsAllRegQues.Text = "Request all registered questions";
            this.rbAnsAllRegQues.UseVisualStyleBackColor = true;
            this.rbAnsAllRegQues.CheckedChanged += new System.EventHandler(this.cbAllRegisteredQuestion_CheckedChanged);
            // 
            // rbSelectNoAns
            // 
            this.rbSelectNoAns.AutoSize = true;
            this.rbSelectNoAns.Location = new System.Drawing.Point(254, 6);
            this.rbSelectNoAns.Name = "rbSelectNoAns";
            this.rbSelectNoAns.Size = new System.Drawing.Size(82, 17);
            this.rbSelectNoAns.TabIndex = 10;
            this.rbSelectNoAns.TabStop = true;
            this.rbSelectNoAns.Text = "No. of Ques";
            this.rbSelectNoAns.UseVisualStyleBackColor = true;
            this.rbSelectNoAns.CheckedChanged += new System.EventHandler(this.rbSelectNoAns_CheckedChanged);
            // 
            // nudInvalidAttm
            // 
            this.nudInvalidAttm.Location = new System.Drawing.Point(259, 89);
            this.nudInvalidAttm.Name = "nudInvalidAttm";
            this.nudInvalidAttm.Size = new System.Drawing.Size(76, 20);
            this.nudInvalidAttm.TabIndex = 5;
            this.nudInvalidAttm.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudInvalidAttm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNeedAns_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(530, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Minutes";
            // 
            // nudBlockTime
            // 
            this.nudBlockTime.Location = new System.Drawing.Point(454, 89);
            this.nudBlockTime.Name = "nudBlockTime";
            this.nudBlockTime.Size = new System.Drawing.Size(74, 20);
            this.nudBlockTime.TabIndex = 8;
            this.nudBlockTime.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nudBlockTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNeedAns_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(340, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Block Time (Hours)";
            // 
            // cbBlockUser
            // 
            this.cbBlockUser.AutoSize = true;
            this.cbBlockUser.Location = new System.Drawing.Point(40, 90);
            this.cbBlockUser.Margin = new System.Windows.Forms.Padding(0);
            this.cbBlockUser.Name = "cbBlockUser";
            this.cbBlockUser.Size = new System.Drawing.Size(205, 17);
            this.cbBlockUser.TabIndex = 4;
            this.cbBlockUser.Text = "Block User if Invalid Attempts Exceeds";
            this.cbBlockUser.UseVisualStyleBackColor = true;
            this.cbBlockUser.CheckedChanged += new System.EventHandler(this.cbCaseSense_CheckedChanged);
            // 
            // cbCaseSense
            // 
            this.cbCaseSense.AutoSize = true;
            this.cbCaseSense.Location = new System.Drawing.Point(40, 45);
            this.cbCaseSense.Margin = new System.Windows.Forms.Padding(0);
            this.cbCaseSense.Name = "cbCaseSense";
            this.cbCaseSense.Size = new System.Drawing.Size(179, 17);
            this.cbCaseSense.TabIndex = 3;
            this.cbCaseSense.Text = "Case Sensitive (Exam:Birth Place)";
            this.cbCaseSense.UseVisualStyleBackColor = true;
            this.cbCaseSense.CheckedChanged += new System.EventHandler(this.cbCaseSense_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(429, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "ANSWERS";
            // 
            // nudNeedAns
            // 
            this.nudNeedAns.Enabled = false;
            this.nudNeedAns.Location = new System.Drawing.Point(345, 6);
            this.nudNeedAns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNeedAns.Name = "nudNeedAns";
            this.nudNeedAns.Size = new System.Drawing.Size(74, 20);
            this.nudNeedAns.TabIndex = 2;
            this.nudNeedAns.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudNeedAns.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudNeedAns_KeyPress);
            // 
            // cbAnsRegQues
            // 
            this.cbAnsRegQues.AutoSize = true;
            this.cbAnsRegQues.Checked = true;
            this.cbAnsRegQues.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAnsRegQues.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAnsRegQues.Location = new System.Drawing.Point(14, 12);
            this.cbAnsRegQues.Margin = new System.Windows.Forms.Padding(0);
            this.cbAnsRegQues.Name = "cbAnsRegQues";
            this.cbAnsRegQues.Size = new System.Drawing.Size(199, 18);
            this.cbAnsRegQues.TabIndex = 0;
            this.cbAnsRegQues.Text = "Ask Regsitered Questions";
            this.cbAnsRegQues.UseVisualStyleBackColor = true;
            this.cbAnsRegQues.CheckedChanged += new System.EventHandler(this.cbAnsRegQues_CheckedChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // cmsMacros
            // 
            this.cmsMacros.Name = "cmsMacros";
            this.cmsMacros.Size = new System.Drawing.Size(61, 4);
            this.cmsMacros.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsMacros_ItemClicked);
            // 
            // ttHelp
            // 
            this.ttHelp.IsBalloon = true;
            // 
            // UCResetAndUnlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCResetAndUnlock";
            this.Size = new System.Drawing.Size(662, 413);
            this.Load += new System.EventHandler(this.UCResetAndUnlock_Load);
            this.SizeChanged += new System.EventHandler(this.UCResetAndUnlock_SizeChanged);
            this.tlpMain.ResumeLayout(false);
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            this.pnlVerUsThrEm.ResumeLayout(false);
            this.pnlVerUsThrEm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlAnsRegQues.ResumeLayout(false);
            this.pnlAnsRegQues.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInvalidAttm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBlockTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudNeedAns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        public bool ChangesOccure;
        private System.Windows.Forms.Panel pnlVerUsThrEm;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbContent;
        private System.Windows.Forms.TextBox tbSubject;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ContextMenuStrip cmsMacros;
        private System.Windows.Forms.LinkLabel llMacrose;
        private System.Windows.Forms.LinkLabel llMacros;
        private System.Windows.Forms.LinkLabel llMacro;
        private System.Windows.Forms.CheckBox cbVerUserEml;
        private System.Windows.Forms.Panel pnlAnsRegQues;
        private System.Windows.Forms.RadioButton rbAnsAllRegQues;
        private System.Windows.Forms.RadioButton rbSelectNoAns;
        private System.Windows.Forms.NumericUpDown nudInvalidAttm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudBlockTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbBlockUser;
        private System.Windows.Forms.CheckBox cbCaseSense;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudNeedAns;
        private System.Windows.Forms.CheckBox cbAnsRegQues;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip ttHelp;
        private System.Windows.Forms.LinkLabel llblSMTPSettings;
    }
}
