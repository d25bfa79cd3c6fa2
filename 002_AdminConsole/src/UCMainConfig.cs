/*
 * Shows one of four settings pages in the right-hand panel, chosen by a column of button-style
 * radio buttons on the left. When a button becomes checked, its handler hides every child of
 * pnlMain. It then either re-shows the page it created earlier, or creates the page once as a
 * borderless child form docked to fill the panel. Finally it copies GlobalVariables.HasManyScopes
 * into that page's GlobalChanges. On Load, ShowSettings picks the starting page from
 * GlobalVariables.ConfigIndex by checking the matching button, which runs that button's handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using SelfServiceComman;
using GeneralLib;
namespace AdminConsole
{
    public class UCMainConfig : UserControl
    {
        #region Designer Members
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton rbMailServerSetting;
        private System.Windows.Forms.RadioButton rbSearchSettings;
        private System.Windows.Forms.Panel pnlMain;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.RadioButton rbMacrosSettings;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Label lblSplitter;
        private System.Windows.Forms.RadioButton rbtnExportSettings;
        #endregion

        #region Members
        /// <summary>
        /// Each page field stays null until its button is first checked. After that the same
        /// instance is reused and only toggled visible, so a page keeps its entered values while
        /// another page is shown.
        /// </summary>
        private UCMainSearchSettings ucsearchsetting;
        private UCMailConfiguration ucmailconfiguration;
        private FormMacros formMacros;
        private FormExportSettings formExportSettings;
        private UCDBConfiguration ucDBConfiguration;
        #endregion

        public UCMainConfig()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the designer-created child controls already exist
            // when the styles are applied.
            new ValriRix.FormBase().SetControlStyles(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.rbtnExportSettings = new System.Windows.Forms.RadioButton();
            this.rbMacrosSettings = new System.Windows.Forms.RadioButton();
            this.rbSearchSettings = new System.Windows.Forms.RadioButton();
            this.rbMailServerSetting = new System.Windows.Forms.RadioButton();
            this.lblSplitter = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.tlpLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlMain, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlLeft, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSplitter, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(789, 468);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(105, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(684, 468);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.tlpLeft);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(100, 468);
            this.pnlLeft.TabIndex = 2;
            this.pnlLeft.Tag = "1";
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.Transparent;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.rbtnExportSettings, 0, 4);
            this.tlpLeft.Controls.Add(this.rbMacrosSettings, 0, 3);
            this.tlpLeft.Controls.Add(this.rbSearchSettings, 0, 1);
            this.tlpLeft.Controls.Add(this.rbMailServerSetting, 0, 2);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 0);
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 6;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Size = new System.Drawing.Size(100, 468);
            this.tlpLeft.TabIndex = 2;
            // 
            // rbtnExportSettings
            // 
            this.rbtnExportSettings.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbtnExportSettings.AutoSize = true;
            this.rbtnExportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbtnExportSettings.FlatAppearance.BorderSize = 0;
            this.rbtnExportSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnExportSettings.Location = new System.Drawing.Point(0, 230);
            this.rbtnExportSettings.Margin = new System.Windows.Forms.Padding(0);
            this.rbtnExportSettings.Name = "rbtnExportSettings";
            this.rbtnExportSettings.Size = new System.Drawing.Size(100, 70);
            this.rbtnExportSettings.TabIndex = 7;
            this.rbtnExportSettings.TabStop = true;
            this.rbtnExportSettings.Text = "Export Settings";
            this.rbtnExportSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbtnExportSettings.UseVisualStyleBackColor = true;
            this.rbtnExportSettings.CheckedChanged += new System.EventHandler(this.rbtnExportSettings_CheckedChanged);
            // 
            // rbMacrosSettings
            // 
            this.rbMacrosSettings.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbMacrosSettings.AutoSize = true;
            this.rbMacrosSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbMacrosSettings.FlatAppearance.BorderSize = 0;
            this.rbMacrosSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMacrosSettings.Location = new System.Drawing.Point(0, 160);
            this.rbMacrosSettings.Margin = new System.Windows.Forms.Padding(0);
            this.rbMacrosSettings.Name = "rbMacrosSettings";
            this.rbMacrosSettings.Size = new System.Drawing.Size(100, 70);
            this.rbMacrosSettings.TabIndex = 6;
            this.rbMacrosSettings.TabStop = true;
            this.rbMacrosSettings.Text = "Macros Settings";
            this.rbMacrosSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbMacrosSettings.UseVisualStyleBackColor = true;
            this.rbMacrosSettings.CheckedChanged += new System.EventHandler(this.rbMacrosSettings_CheckedChanged);
            // 
            // rbSearchSettings
            // 
            this.rbSearchSettings.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSearchSettings.AutoSize = true;
            this.rbSearchSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbSearchSettings.FlatAppearance.BorderSize = 0;
            this.rbSearchSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSearchSettings.Location = new System.Drawing.Point(0, 20);
            this.rbSearchSettings.Margin = new System.Windows.Forms.Padding(0);
            this.rbSearchSettings.Name = "rbSearchSettings";
            this.rbSearchSettings.Size = new System.Drawing.Size(100, 70);
            this.rbSearchSettings.TabIndex = 2;
            this.rbSearchSettings.TabStop = true;
            this.rbSearchSettings.Text = "Search Settings";
            this.rbSearchSettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSearchSettings.UseVisualStyleBackColor = true;
            this.rbSearchSettings.CheckedChanged += new System.EventHandler(this.rbSearchSettings_CheckedChanged);
            // 
            // rbMailServerSetting
            // 
            this.rbMailServerSetting.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbMailServerSetting.AutoSize = true;
            this.rbMailServerSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbMailServerSetting.FlatAppearance.BorderSize = 0;
            this.rbMailServerSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMailServerSetting.Location = new System.Drawing.Point(0, 90);
            this.rbMailServerSetting.Margin = new System.Windows.Forms.Padding(0);
            this.rbMailServerSetting.Name = "rbMailServerSetting";
            this.rbMailServerSetting.Size = new System.Drawing.Size(100, 70);
            this.rbMailServerSetting.TabIndex = 3;
            this.rbMailServerSetting.TabStop = true;
            this.rbMailServerSetting.Text = "Mail Settings";
            this.rbMailServerSetting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbMailServerSetting.UseVisualStyleBackColor = true;
            this.rbMailServerSetting.CheckedChanged += new System.EventHandler(this.rbMailServerSetting_CheckedChanged);
            // 
            // lblSplitter
            // 
            this.lblSplitter.AutoSize = true;
            this.lblSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSplitter.Location = new System.Drawing.Point(100, 0);
            this.lblSplitter.Margin = new System.Windows.Forms.Padding(0);
            this.lblSplitter.Name = "lblSplitter";
            this.lblSplitter.Size = new System.Drawing.Size(5, 468);
            this.lblSplitter.TabIndex = 3;
            this.lblSplitter.Tag = "1";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            // 
            // UCMainConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UCMainConfig";
            this.Size = new System.Drawing.Size(789, 468);
            this.Load += new System.EventHandler(this.UCMainConfig_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlLeft.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpLeft.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// CheckedChanged fires both for the button being unchecked and for the one being checked,
        /// so the Checked test makes only the newly selected button swap pages.
        /// </summary>
        private void rbSearchSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSearchSettings.Checked)
            {
                ClearPanels();
                if (ucsearchsetting != null)
                {
                    ucsearchsetting.Visible = true;
                }
                else
                {
                    ucsearchsetting = new UCMainSearchSettings();
                    // The page must stop being top-level before ShowControls adds it to pnlMain,
                    // because WinForms rejects a top-level form as a child control.
                    ucsearchsetting.TopLevel = false;
                    ucsearchsetting.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    ShowControls(ucsearchsetting);
                }
                // Assigned on every selection, not only at creation, so a change to HasManyScopes
                // made while the page was hidden reaches it when it is shown again.
                ucsearchsetting.GlobalChanges = SelfServiceComman.GlobalVariables.HasManyScopes;
            }
        }

        private void rbMailServerSetting_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMailServerSetting.Checked)
            {
                ClearPanels();
                if (ucmailconfiguration != null) 
                {
                    ClearPanels();
                    ucmailconfiguration.Visible = true;
                }
                else 
                {
                    // This page is added to pnlMain directly rather than through ShowControls, so
                    // SetControlStyles is not rerun when it is created.
                    ucmailconfiguration = new UCMailConfiguration();
                    ucmailconfiguration.TopLevel = false;
                    ucmailconfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
                    ucmailconfiguration.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    this.pnlMain.Controls.Add(ucmailconfiguration);
                    ucmailconfiguration.Show();
                }
                ucmailconfiguration.GlobalChanges = SelfServiceComman.GlobalVariables.HasManyScopes;
            }
        }

        private void rbMacrosSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMacrosSettings.Checked)
            {
                ClearPanels();
                if (formMacros != null) 
                {
                    formMacros.Visible = true;
                }
                else
                {
                    // The macros page is the only one built with constructor arguments.
                    formMacros = new FormMacros(true, false);
                    formMacros.TopLevel = false;
                    formMacros.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    formMacros.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.pnlMain.Controls.Add(formMacros);
                    formMacros.Show();
                }
                formMacros.GlobalChanges = SelfServiceComman.GlobalVariables.HasManyScopes;
            }
        }

        private void UCMainConfig_Load(object sender, EventArgs e)
        {
            ShowSettings();
        }

        #endregion


        private void rbtnExportSettings_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnExportSettings.Checked)
            {
                ClearPanels();
                if (formExportSettings != null)
                {
                    formExportSettings.Visible = true;
                }
                else
                {
                    formExportSettings = new FormExportSettings();
                    formExportSettings.TopLevel = false;
                    formExportSettings.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    formExportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.pnlMain.Controls.Add(formExportSettings);
                    formExportSettings.Show();
                }
                formExportSettings.GlobalChanges = SelfServiceComman.GlobalVariables.HasManyScopes;
            }
        }

        /// <summary>
        /// Docks the page to fill pnlMain, adds and shows it, then reapplies SetControlStyles to
        /// the whole control so the newly added page is included. Only the search page is created
        /// through this method.
        /// </summary>
        private void ShowControls(Control control)
        {
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Controls.Add(control);
            control.Show();
            new ValriRix.FormBase().SetControlStyles(this);
        }


        /// <summary>
        /// Example: ConfigIndex 2 checks rbMacrosSettings, whose handler creates or re-shows the
        /// macros page. Any value outside 0–3 checks no button and leaves pnlMain empty. Setting
        /// Checked to true on a button that is already checked raises no CheckedChanged event, so
        /// the visible page is not refreshed.
        /// </summary>
        public void ShowSettings()
        {
            int configuration = SelfServiceComman.GlobalVariables.ConfigIndex;
            switch (configuration)
            {
                case 0:
                    {
                        rbSearchSettings.Checked = true;
                        break;
                    }
                case 1:
                    {
                        rbMailServerSetting.Checked = true;
                        break;
                    }
                case 2:
                    {
                        rbMacrosSettings.Checked = true;
                        break;
                    }
                case 3:
                    {
                        rbtnExportSettings.Checked = true;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides rather than removes the children, which is what lets the cached pages be re-shown
        /// later. On the first selection pnlMain has no children, so the loop does nothing.
        /// </summary>
        private void ClearPanels()
        {
            foreach (Control control in pnlMain.Controls)
            {
                control.Visible = false;
            }
        }
    }
}
