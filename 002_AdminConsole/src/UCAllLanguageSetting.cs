/*
 * A WinForms user control that works as a settings screen: button-styled radio buttons on the left
 * switch which page fills the right-hand panel. Each checked handler hides every child of the main
 * panel, then shows the page it has cached or builds it once and docks it in through ShowControls.
 * Pages are hidden rather than removed, so each keeps its state between switches. On load the
 * Manage Domains button is checked, so the scope management page appears first. A background
 * worker path shows the language settings page when its argument is 1.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValriRix;

namespace AdminConsole
{
    public class UCAllLanguageSetting : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker bgwClick;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.TableLayoutPanel tlpLeft;
        private System.Windows.Forms.RadioButton rbMultilingual;
        private System.Windows.Forms.RadioButton rbManageDomain;
        private System.Windows.Forms.RadioButton rbDBConfig;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.RadioButton rbServiceConnection;
        private System.Windows.Forms.RadioButton rbtnDisplaySettings;

        /// <summary>
        /// Each page field stays null until its button is first checked; after that the same
        /// instance is reused.
        /// </summary>
        private FormDisplaySettings formDisplaySett;
        private UCCustomization ucCustomization;
        private UCLanguageSettings ucLangSett;
        private UCScopeManagement ucScopeManagement;
        private UCDBConfiguration ucDBConfiguration;
        private UCServiceConnector ucServiceConnector;
        private FormProgress formProgress;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.bgwClick = new System.ComponentModel.BackgroundWorker();
            this.tlpLeft = new System.Windows.Forms.TableLayoutPanel();
            this.rbMultilingual = new System.Windows.Forms.RadioButton();
            this.rbManageDomain = new System.Windows.Forms.RadioButton();
            this.rbDBConfig = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.rbServiceConnection = new System.Windows.Forms.RadioButton();
            this.rbtnDisplaySettings = new System.Windows.Forms.RadioButton();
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
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlLeft, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(673, 395);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // pnlMain
            // 
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(105, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(568, 395);
            this.pnlMain.TabIndex = 1;
            // 
            // bgwClick
            // 
            this.bgwClick.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwClick_DoWork);
            this.bgwClick.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwClick_RunWorkerCompleted);
            // 
            // tlpLeft
            // 
            this.tlpLeft.BackColor = System.Drawing.Color.Transparent;
            this.tlpLeft.ColumnCount = 1;
            this.tlpLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Controls.Add(this.rbtnDisplaySettings, 0, 2);
            this.tlpLeft.Controls.Add(this.rbServiceConnection, 0, 5);
            this.tlpLeft.Controls.Add(this.rbMultilingual, 0, 3);
            this.tlpLeft.Controls.Add(this.rbManageDomain, 0, 1);
            this.tlpLeft.Controls.Add(this.rbDBConfig, 0, 4);
            this.tlpLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLeft.Location = new System.Drawing.Point(0, 0);
            this.tlpLeft.Margin = new System.Windows.Forms.Padding(0);
            this.tlpLeft.Name = "tlpLeft";
            this.tlpLeft.RowCount = 7;
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tlpLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLeft.Size = new System.Drawing.Size(100, 395);
            this.tlpLeft.TabIndex = 2;
            // 
            // rbMultilingual
            // 
            this.rbMultilingual.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbMultilingual.AutoSize = true;
            this.rbMultilingual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbMultilingual.FlatAppearance.BorderSize = 0;
            this.rbMultilingual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbMultilingual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbMultilingual.Location = new System.Drawing.Point(0, 160);
            this.rbMultilingual.Margin = new System.Windows.Forms.Padding(0);
            this.rbMultilingual.Name = "rbMultilingual";
            this.rbMultilingual.Size = new System.Drawing.Size(100, 70);
            this.rbMultilingual.TabIndex = 2;
            this.rbMultilingual.TabStop = true;
            this.rbMultilingual.Text = "Multilingual";
            this.rbMultilingual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbMultilingual.UseVisualStyleBackColor = true;
            this.rbMultilingual.CheckedChanged += new System.EventHandler(this.rbMultilingual_CheckedChanged);
            // 
            // rbManageDomain
            // 
            this.rbManageDomain.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbManageDomain.AutoSize = true;
            this.rbManageDomain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbManageDomain.FlatAppearance.BorderSize = 0;
            this.rbManageDomain.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbManageDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbManageDomain.Location = new System.Drawing.Point(0, 20);
            this.rbManageDomain.Margin = new System.Windows.Forms.Padding(0);
            this.rbManageDomain.Name = "rbManageDomain";
            this.rbManageDomain.Size = new System.Drawing.Size(100, 70);
            this.rbManageDomain.TabIndex = 5;
            this.rbManageDomain.TabStop = true;
            this.rbManageDomain.Text = "Manage Domains";
            this.rbManageDomain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbManageDomain.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rbManageDomain.UseVisualStyleBackColor = true;
            this.rbManageDomain.CheckedChanged += new System.EventHandler(this.rbManageDomain_CheckedChanged);
            // 
            // rbDBConfig
            // 
            this.rbDBConfig.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbDBConfig.AutoSize = true;
            this.rbDBConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbDBConfig.FlatAppearance.BorderSize = 0;
            this.rbDBConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbDBConfig.Location = new System.Drawing.Point(0, 230);
            this.rbDBConfig.Margin = new System.Windows.Forms.Padding(0);
            this.rbDBConfig.Name = "rbDBConfig";
            this.rbDBConfig.Size = new System.Drawing.Size(100, 70);
            this.rbDBConfig.TabIndex = 8;
            this.rbDBConfig.TabStop = true;
            this.rbDBConfig.Text = "Database";
            this.rbDBConfig.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbDBConfig.UseVisualStyleBackColor = true;
            this.rbDBConfig.CheckedChanged += new System.EventHandler(this.rbDBConfig_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(100, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(5, 395);
            this.label1.TabIndex = 3;
            this.label1.Tag = "";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Controls.Add(this.tlpLeft);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(100, 395);
            this.pnlLeft.TabIndex = 4;
            this.pnlLeft.Tag = "PanelPadding";
            // 
            // rbServiceConnection
            // 
            this.rbServiceConnection.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbServiceConnection.AutoSize = true;
            this.rbServiceConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbServiceConnection.FlatAppearance.BorderSize = 0;
            this.rbServiceConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbServiceConnection.Location = new System.Drawing.Point(0, 300);
            this.rbServiceConnection.Margin = new System.Windows.Forms.Padding(0);
            this.rbServiceConnection.Name = "rbServiceConnection";
            this.rbServiceConnection.Size = new System.Drawing.Size(100, 70);
            this.rbServiceConnection.TabIndex = 9;
            this.rbServiceConnection.TabStop = true;
            this.rbServiceConnection.Text = "Service Connection";
            this.rbServiceConnection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbServiceConnection.UseVisualStyleBackColor = true;
            this.rbServiceConnection.CheckedChanged += new System.EventHandler(this.rbServiceConnection_CheckedChanged);
            // 
            // rbtnDisplaySettings
            // 
            this.rbtnDisplaySettings.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbtnDisplaySettings.AutoSize = true;
            this.rbtnDisplaySettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbtnDisplaySettings.FlatAppearance.BorderSize = 0;
            this.rbtnDisplaySettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnDisplaySettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtnDisplaySettings.Location = new System.Drawing.Point(0, 90);
            this.rbtnDisplaySettings.Margin = new System.Windows.Forms.Padding(0);
            this.rbtnDisplaySettings.Name = "rbtnDisplaySettings";
            this.rbtnDisplaySettings.Size = new System.Drawing.Size(100, 70);
            this.rbtnDisplaySettings.TabIndex = 3;
            this.rbtnDisplaySettings.TabStop = true;
            this.rbtnDisplaySettings.Text = "Display Settings";
            this.rbtnDisplaySettings.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbtnDisplaySettings.UseVisualStyleBackColor = true;
            this.rbtnDisplaySettings.CheckedChanged += new System.EventHandler(this.rbtnDisplaySettings_CheckedChanged);
            // 
            // UCAllLanguageSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UCAllLanguageSetting";
            this.Size = new System.Drawing.Size(673, 395);
            this.Load += new System.EventHandler(this.UCAllLanguageSetting_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlLeft.ResumeLayout(false);
            this.tlpLeft.ResumeLayout(false);
            this.tlpLeft.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public UCAllLanguageSetting()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The whole body is marshalled to the UI thread with Invoke, because the panel's controls
        /// may only be touched from the thread that created them.
        /// </summary>
        private void bgwClick_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Invoke(new EventHandler(delegate
            {
                ClearPanels();
                // The argument must be a boxed int or the cast throws; any value other than 1 just
                // leaves all pages hidden.
                int value = (int)e.Argument;
                if (value == 1)
                {
                    if (ucLangSett != null)
                        ucLangSett.Visible = true;
                    else
                    {
                        ucLangSett = new UCLanguageSettings();
                        ShowControls(ucLangSett);
                    }
                }
            }));
        }

        /// <summary>
        /// Runs after DoWork has finished and closes the progress form held in formProgress.
        /// </summary>
        private void bgwClick_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            formProgress.Close();
        }

        private void UCAllLanguageSetting_Load(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, which builds and shows the first page;
            // ShowControls then needs ParentForm to already be a FormMain.
            rbManageDomain.Checked = true;
        }

        private void rbManageDomain_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, so only the newly checked
            // button acts.
            if (rbManageDomain.Checked)
            {
                ClearPanels();
                if (ucScopeManagement != null)
                    ucScopeManagement.Visible = true;
                else
                {
                    // This page is a Form, so it must have TopLevel set to false before WinForms
                    // will accept it as a child control.
                    ucScopeManagement = new AdminConsole.UCScopeManagement();
                    UCScopeManagement uc = this.ucScopeManagement;
                    uc.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    uc.TopLevel = false;
                    uc.Dock = System.Windows.Forms.DockStyle.Fill;
                    ShowControls(uc);
                }
            }
        }

        private void rbMultilingual_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMultilingual.Checked)
            {
                ClearPanels();
                if (ucCustomization != null)
                    ucCustomization.Visible = true;
                else
                {
                    ucCustomization = new AdminConsole.UCCustomization();
                    ShowControls(ucCustomization);
                }

            }
        }

        private void rbDBConfig_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDBConfig.Checked)
            {
                ClearPanels();
                if (ucDBConfiguration != null)
                    ucDBConfiguration.Visible = true;
                else
                {
                    ucDBConfiguration = new AdminConsole.UCDBConfiguration();
                    ShowControls(ucDBConfiguration);
                }
            }
        }

        private void rbServiceConnection_CheckedChanged(object sender, EventArgs e)
        {
            if (rbServiceConnection.Checked)
            {
                ClearPanels();
                if (ucServiceConnector != null)
                    ucServiceConnector.Visible = true;
                else
                {
                    ucServiceConnector = new AdminConsole.UCServiceConnector();
                    ShowControls(ucServiceConnector);
                }
            }
        }

        /// <summary>
        /// Adds the page to pnlMain and then restyles it through the parent form; the cast with as
        /// yields null, and the call fails, unless the control sits on a FormMain.
        /// </summary>
        void ShowControls(Control contrl)
        {
            contrl.Dock = DockStyle.Fill;
            pnlMain.Controls.Add(contrl);
            contrl.Visible = true;
            (this.ParentForm as FormMain).SetControlStyles();
        }


        /// <summary>
        /// Only hides the children; ShowControls is called once per page, so removing them here
        /// would leave a cached page that is never added back.
        /// </summary>
        void ClearPanels()
        {
            foreach (Control c in pnlMain.Controls)
            {
                c.Visible = false;
            }
        }

        private void rbtnDisplaySettings_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnDisplaySettings.Checked)
            {
                ClearPanels();

                if (formDisplaySett != null)
                    formDisplaySett.Visible = true;
                else
                {
                    formDisplaySett = new FormDisplaySettings();

                    // Also a Form, so its border is removed and TopLevel is cleared before
                    // embedding; ShowControls sets its Dock.
                    FormDisplaySettings uc = formDisplaySett;
                    uc.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    uc.TopLevel = false;
                    ShowControls(uc);
                }
            }
        }


    }
}
