/*
 * Hosts three child settings editors on tab pages and combines them into one HDMgr. SetToUI pushes
 * an HDMgr's parts into each editor, and GetFromUI builds a new HDMgr from their results.
 * UIValidation checks the help desk editor, then the reset editor, and opens the tab of the first
 * one that fails. Three radio buttons drawn as flat buttons act as the tab strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelfServiceComman;



namespace AdminConsole
{
    public class UCAllHelpDeskSettings : UserControl, CommonUInterfaceMethod<HDMgr>
    {
        public UCAllHelpDeskSettings()
        {
            InitializeComponent();            
            // Set after InitializeComponent, because the reset editor is created there.
            this.ucResetUnlockSettings1.SetHelpCOntent = "HOW_WORK_ADSPwdReset_solution";

        }

        public bool ChangesOccure
        {
            // Reports changes if any one editor has them; the setter writes the same flag to all
            // three.
            get { return ucResetUnlockSettings1.ChangesOccure || uchdEmailNotification1.ChangesOccure||ucHelpDesk1.ChangesOccure; }
            set { ucResetUnlockSettings1.ChangesOccure = uchdEmailNotification1.ChangesOccure = ucHelpDesk1.ChangesOccure = value; }
        }

        public HDMgr GetFromUI()
        {
            HDMgr temp = null;
            HDMgr result = new HDMgr();

            // Throws InvalidCastException if the reset editor returns anything other than
            // SSPasswordResetSettings.
            result.ssPasswordResetSettings = (SSPasswordResetSettings)ucResetUnlockSettings1.GetFromUI();
            result.emailNotify = uchdEmailNotification1.GetFromUI();
            // Only the flags and the roles dictionary below are copied from the help desk result;
            // every other field keeps the value from new HDMgr().
            temp = (HDMgr)ucHelpDesk1.GetFromUI();
            result.allowAllChildToHDRequest = temp.allowAllChildToHDRequest;
            result.allowDirectMembersToAccessHD = temp.allowDirectMembersToAccessHD;
            result.allowDirectMembersToHDRequest = temp.allowDirectMembersToHDRequest;
            result.ShowChangePassword = temp.ShowChangePassword;
            result.ShowCheckRequestStatus = temp.ShowCheckRequestStatus;
            result.ShowFinLogOnName = temp.ShowFinLogOnName;
            result.ShowMyRequest = temp.ShowMyRequest;
            result.ShowProfileUpdation = temp.ShowProfileUpdation;
            result.ShowReset = temp.ShowReset;
            result.ShowUnlock = temp.ShowUnlock;
            result.helpdeskRolesDic = temp.helpdeskRolesDic;

            return result;
        }

        public void SetToUI(HDMgr value)
        {
            uchdEmailNotification1.listEmailNotify = value.emailNotify;
            uchdEmailNotification1.Initialize();
            ucHelpDesk1.SetToUI(value);
            ucResetUnlockSettings1.SetToUI(value.ssPasswordResetSettings);
        }

        public bool UIValidation()
        {
            if (!ucHelpDesk1.UIValidation())
            {
                // Checking the matching radio button keeps the button strip in step with the tab
                // being shown. The email editor is not validated.
                tcContainer.SelectedTab = tpManageObject;
                rb0.Checked = true;
                return false;
            }
            if (!ucResetUnlockSettings1.UIValidation())
            {
                tcContainer.SelectedTab = tpResetSettings;
                rb1.Checked = true;
                return false;
            }
            return true;
        }

        public bool LogonConfig { get { return ucHelpDesk1.FindLogonName; } }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void rbTab_CheckedChanged(object sender, EventArgs e)
        {
            // The button name's suffix is the tab index, so "rb2" selects index 2. int.Parse
            // throws if a wired button's name is not "rb" followed by a number.
            this.tcContainer.SelectedIndex = int.Parse((sender as RadioButton).Name.Replace("rb", string.Empty));
        }

        #region Component Designer generated code		
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Panel pnlMenu;
        /// <summary>
        /// These names must stay "rb" plus their tab index, because rbTab_CheckedChanged parses
        /// them.
        /// </summary>
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.RadioButton rb0;
        private AdminConsole.HLTabControl tcContainer;
        private System.Windows.Forms.TabPage tpManageObject;
        private System.Windows.Forms.TabPage tpResetSettings;
        private System.Windows.Forms.TabPage tpEmailNotfication;
        private System.Windows.Forms.Label label1;
        private UCHelpDesk ucHelpDesk1;
        private UCResetUnlockSettings ucResetUnlockSettings1;
        private UCHDEmailNotification uchdEmailNotification1;

        /// <summary>
        /// The layout has three rows: a 30-pixel button strip, a 3-pixel separator label, and the
        /// tab control filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.rb0 = new System.Windows.Forms.RadioButton();
            this.tcContainer = new AdminConsole.HLTabControl();
            this.tpManageObject = new System.Windows.Forms.TabPage();
            this.ucHelpDesk1 = new AdminConsole.UCHelpDesk();
            this.tpResetSettings = new System.Windows.Forms.TabPage();
            this.ucResetUnlockSettings1 = new AdminConsole.UCResetUnlockSettings();
            this.tpEmailNotfication = new System.Windows.Forms.TabPage();
            this.uchdEmailNotification1 = new AdminConsole.UCHDEmailNotification();
            this.label1 = new System.Windows.Forms.Label();
            this.tlpMain.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.tcContainer.SuspendLayout();
            this.tpManageObject.SuspendLayout();
            this.tpResetSettings.SuspendLayout();
            this.tpEmailNotfication.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.pnlMenu, 0, 0);
            this.tlpMain.Controls.Add(this.tcContainer, 0, 2);
            this.tlpMain.Controls.Add(this.label1, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(825, 490);
            this.tlpMain.TabIndex = 0;
            // 
            // pnlMenu
            // 
            this.pnlMenu.Controls.Add(this.rb2);
            this.pnlMenu.Controls.Add(this.rb1);
            this.pnlMenu.Controls.Add(this.rb0);
            this.pnlMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMenu.Location = new System.Drawing.Point(0, 0);
            this.pnlMenu.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(825, 30);
            this.pnlMenu.TabIndex = 1;
            this.pnlMenu.Tag = "1";
            // 
            // rb2
            // 
            this.rb2.Appearance = System.Windows.Forms.Appearance.Button;
            this.rb2.FlatAppearance.BorderSize = 0;
            this.rb2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rb2.Location = new System.Drawing.Point(231, 0);
            this.rb2.Margin = new System.Windows.Forms.Padding(0);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(132, 30);
            this.rb2.TabIndex = 8;
            this.rb2.Text = "Email notification";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.CheckedChanged += new System.EventHandler(this.rbTab_CheckedChanged);
            // 
            // rb1
            // 
            this.rb1.Appearance = System.Windows.Forms.Appearance.Button;
            this.rb1.FlatAppearance.BorderSize = 0;
            this.rb1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rb1.Location = new System.Drawing.Point(117, 0);
            this.rb1.Margin = new System.Windows.Forms.Padding(0);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(114, 30);
            this.rb1.TabIndex = 7;
            this.rb1.Text = "Reset password";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new System.EventHandler(this.rbTab_CheckedChanged);
            // 
            // rb0
            // 
            this.rb0.Appearance = System.Windows.Forms.Appearance.Button;
            this.rb0.Checked = true;
            this.rb0.FlatAppearance.BorderSize = 0;
            this.rb0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rb0.Location = new System.Drawing.Point(3, 0);
            this.rb0.Margin = new System.Windows.Forms.Padding(0);
            this.rb0.Name = "rb0";
            this.rb0.Size = new System.Drawing.Size(114, 30);
            this.rb0.TabIndex = 6;
            this.rb0.TabStop = true;
            this.rb0.Text = "Manage objects";
            this.rb0.UseVisualStyleBackColor = true;
            this.rb0.CheckedChanged += new System.EventHandler(this.rbTab_CheckedChanged);
            // 
            // tcContainer
            // 
            this.tcContainer.Controls.Add(this.tpManageObject);
            this.tcContainer.Controls.Add(this.tpResetSettings);
            this.tcContainer.Controls.Add(this.tpEmailNotfication);
            this.tcContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcContainer.Location = new System.Drawing.Point(0, 33);
            this.tcContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tcContainer.Name = "tcContainer";
            this.tcContainer.SelectedIndex = 0;
            this.tcContainer.Size = new System.Drawing.Size(825, 457);
            this.tcContainer.TabIndex = 2;
            // 
            // tpManageObject
            // 
            this.tpManageObject.AutoScroll = true;
            this.tpManageObject.BackColor = System.Drawing.Color.White;
            this.tpManageObject.Controls.Add(this.ucHelpDesk1);
            this.tpManageObject.Location = new System.Drawing.Point(4, 22);
            this.tpManageObject.Name = "tpManageObject";
            this.tpManageObject.Padding = new System.Windows.Forms.Padding(3);
            this.tpManageObject.Size = new System.Drawing.Size(817, 431);
            this.tpManageObject.TabIndex = 0;
            this.tpManageObject.Text = "Manage Objects";
            // 
            // ucHelpDesk1
            // 
            this.ucHelpDesk1.AutoScroll = true;
            this.ucHelpDesk1.Location = new System.Drawing.Point(3, 3);
            this.ucHelpDesk1.Name = "ucHelpDesk1";
            this.ucHelpDesk1.Size = new System.Drawing.Size(811, 425);
            this.ucHelpDesk1.TabIndex = 0;
            // 
            // tpResetSettings
            // 
            this.tpResetSettings.AutoScroll = true;
            this.tpResetSettings.BackColor = System.Drawing.Color.White;
            this.tpResetSettings.Controls.Add(this.ucResetUnlockSettings1);
            this.tpResetSettings.Location = new System.Drawing.Point(4, 22);
            this.tpResetSettings.Name = "tpResetSettings";
            this.tpResetSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpResetSettings.Size = new System.Drawing.Size(817, 431);
            this.tpResetSettings.TabIndex = 1;
            this.tpResetSettings.Text = "Self-service reset settings";
            // 
            // ucResetUnlockSettings1
            // 
            this.ucResetUnlockSettings1.Location = new System.Drawing.Point(3, 3);
            this.ucResetUnlockSettings1.Margin = new System.Windows.Forms.Padding(0);
            this.ucResetUnlockSettings1.Name = "ucResetUnlockSettings1";
            this.ucResetUnlockSettings1.Size = new System.Drawing.Size(811, 425);
            this.ucResetUnlockSettings1.TabIndex = 0;
            // 
            // tpEmailNotfication
            // 
            this.tpEmailNotfication.BackColor = System.Drawing.Color.White;
            this.tpEmailNotfication.Controls.Add(this.uchdEmailNotification1);
            this.tpEmailNotfication.Location = new System.Drawing.Point(4, 22);
            this.tpEmailNotfication.Name = "tpEmailNotfication";
            this.tpEmailNotfication.Size = new System.Drawing.Size(817, 431);
            this.tpEmailNotfication.TabIndex = 2;
            this.tpEmailNotfication.Text = "Email notification";
            // 
            // uchdEmailNotification1
            // 
            this.uchdEmailNotification1.AutoScroll = true;
            this.uchdEmailNotification1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uchdEmailNotification1.Location = new System.Drawing.Point(0, 0);
            this.uchdEmailNotification1.Name = "uchdEmailNotification1";
            this.uchdEmailNotification1.Size = new System.Drawing.Size(817, 431);
            this.uchdEmailNotification1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 30);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(825, 3);
            this.label1.TabIndex = 3;
            this.label1.Tag = "1";
            // 
            // UCAllHelpDeskSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "UCAllHelpDeskSettings";
            this.Size = new System.Drawing.Size(825, 490);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.pnlMenu.ResumeLayout(false);
            this.tcContainer.ResumeLayout(false);
            this.tpManageObject.ResumeLayout(false);
            this.tpResetSettings.ResumeLayout(false);
            this.tpEmailNotfication.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
