/*
 * Lets an operator edit per-domain search settings for users, groups and computers, using three
 * UCSubSearchSettings tabs that each hold one object type's part of a SearchSetting. On load, a
 * background worker marshals Initialize back to the UI thread while a progress form is shown.
 * Initialize fetches the settings XML for CurrentDomainScope through FormMain.adminClient and
 * pushes each part into its tab. Save and Cancel act on the tabs' ChangesOccure flags: Save writes
 * only when some tab changed, and Cancel reloads after confirmation. The copy button saves, then
 * asks the server on a worker thread to copy the settings file to all domains.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
//===================
using ValriRix;
//===================
using GeneralLib;
using SelfServiceComman;

namespace AdminConsole
{
    public class UCMainSearchSettings : FormBase
    {
        /// <summary>
        /// Shared by the load and copy flows; each completed handler closes whichever progress form
        /// was last assigned here, so it must be set before the matching worker starts.
        /// </summary>
        private FormProgress formprogress = null;
        public bool ChangesOccure = false;

        #region Constructor
        public UCMainSearchSettings()
        {
            // Assigned before InitializeComponent runs, while the type assignments below must come
            // after it, because the sub-controls do not exist until then.
            FormBase.fontMode = ValriRix.FontMode.Themes;
            InitializeComponent();

            // Both buttons stay disabled on an unlicensed console; GlobalChanges separately
            // decides whether the copy button is visible at all.
            btnSave.Enabled = FormBase.IsLicensed;
            btnChangesToAll.Enabled = FormBase.IsLicensed;
            usersSettings._objectType = GeneralLib.DesktopControls.ObjectType.User;
            groupsSettings._objectType = GeneralLib.DesktopControls.ObjectType.Group;
            computerSettings._objectType = GeneralLib.DesktopControls.ObjectType.Computer;
        }
        #endregion

        #region Control Events
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Save returns false without calling the server when no tab reports a change, so an
            // unchanged form shows no confirmation.
            if (Save())
            {
                MessageBox.Show(VariableFetcher.Instance.SearchSettingsSaved, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                usersSettings.ChangesOccure = groupsSettings.ChangesOccure = computerSettings.ChangesOccure = false;
            }
        }

        private void label1_Paint(object sender, PaintEventArgs e)
        {
            PaintHeaderLabel(sender, e);
        }

        private void bgwLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            // Invoke is synchronous, so DoWork does not return, and the progress form is not
            // closed, until Initialize has finished on the UI thread; the controls must be touched
            // there, not on the worker thread.
            this.Invoke(new EventHandler(delegate
            {
                Initialize();
            }));
        }

        private void bgwLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formprogress.Close();
        }

        private void UCMainSearchSettings_Load(object sender, EventArgs e)
        {
            // The progress form is created before the worker starts because
            // bgwLoad_RunWorkerCompleted closes it.
            formprogress = new FormProgress(VariableFetcher.Instance.LoadingSearchSettings, false);
            bgwLoad.RunWorkerAsync();
            ShowChildDialog(this, formprogress);
        }

        private void btnChangesToAll_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == MessageBox.Show(VariableFetcher.Instance.ApplySearchSettingsQuestion, SSCommanVariables.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                GetSettings();
                formprogress = new FormProgress(VariableFetcher.Instance.ApplyingSearchSetting, false);
                bgwCopy.RunWorkerAsync();
                // ShowDialog blocks here, and its modal message loop is what lets the worker's
                // Invoke calls run until bgwCopy_RunWorkerCompleted closes the form.
                formprogress.ShowDialog();
            }
        }

        private void SetProgressText(string progressText)
        {
            this.Invoke(new EventHandler(delegate
            {
                formprogress.SetProgressText = progressText;
            }));
        }

        private void bgwCopy_DoWork(object sender, DoWorkEventArgs e)
        {
            string result = string.Empty;
            // Reading the tabs and saving happen on the UI thread; only the server copy call below
            // runs on the worker thread, so the dialog stays responsive during it.
            this.Invoke(new EventHandler(delegate
            {
                GetSettings();
                Save();
            }));
            FormMain.adminClient.CopySettingsToAllDomains(FormBase.CurrentDomainScope, SSCommanVariables.SearchSettingsFileName, out result);
            this.Invoke(new EventHandler(delegate
            {
                MessageBox.Show(result, SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }));
        }

        private void bgwCopy_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            formprogress.Close();
        }
        #endregion

        private void UCMainSearchSettings_SizeChanged(object sender, EventArgs e)
        {
            // Centers the panel using integer division: with a client size of 816x595 and a panel
            // of 810x528, X = 408 - 405 = 3 and Y = 297 - 264 = 33.
            tableLayoutPanel1.Location = new Point(ClientSize.Width / 2 - tableLayoutPanel1.Size.Width / 2, ClientSize.Height / 2 - tableLayoutPanel1.Size.Height / 2);
            tableLayoutPanel1.Anchor = AnchorStyles.Top;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing to discard when no tab has changed, so no question is asked.
            if (!usersSettings.ChangesOccure && !groupsSettings.ChangesOccure && !computerSettings.ChangesOccure)
                return;
            if (DialogResult.Yes != MessageBox.Show(VariableFetcher.Instance.SearchSettingDiscardQuestion, SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                return;
            // Reloads from the server synchronously on the UI thread, overwriting every tab, then
            // clears all three flags so a later Cancel does nothing.
            Initialize();
            usersSettings.ChangesOccure = groupsSettings.ChangesOccure = computerSettings.ChangesOccure = false;
        }

        private void Initialize()
        {
            SearchSetting settings;

            // Without a server connection the tabs keep whatever they already show.
            if (FormMain.adminClient == null)
                return;

            // A null scope becomes an empty string, and Path.Combine then yields just the settings
            // file name; otherwise the file lives under the scope folder.
            settings = (SearchSetting)SearchSetting.GetInstanceFromXmlString(FormMain.adminClient.LoadSettings(Path.Combine(CurrentDomainScope == null ?
                string.Empty : CurrentDomainScope, SSCommanVariables.SearchSettingsFileName)));
            // Each tab receives only the searchPars entry for its own object type.
            this.usersSettings.SetToUI(settings.searchPars[GeneralLib.DesktopControls.ObjectType.User]);
            this.groupsSettings.SetToUI(settings.searchPars[GeneralLib.DesktopControls.ObjectType.Group]);
            this.computerSettings.SetToUI(settings.searchPars[GeneralLib.DesktopControls.ObjectType.Computer]);

            this.usersSettings.Show();
            this.groupsSettings.Show();
            this.computerSettings.Show();
        }

        private SearchSetting GetSettings()
        {
            // Builds a fresh SearchSetting from the current UI state of all three tabs, whether or
            // not they changed.
            SearchSetting settings = new SearchSetting();
            settings.searchPars[GeneralLib.DesktopControls.ObjectType.User] = (ObjTypeSearchSetting)this.usersSettings.GetFromUI();
            settings.searchPars[GeneralLib.DesktopControls.ObjectType.Group] = (ObjTypeSearchSetting)this.groupsSettings.GetFromUI();
            settings.searchPars[GeneralLib.DesktopControls.ObjectType.Computer] = (ObjTypeSearchSetting)this.computerSettings.GetFromUI();
            return settings;
        }

        private bool Save()
        {
            bool result;
            SearchSetting settings = new SearchSetting();
            // All three parts are written together even if only one tab changed, since the server
            // stores the whole XML document under one path.
            if (usersSettings.ChangesOccure || groupsSettings.ChangesOccure || computerSettings.ChangesOccure)
            {
                settings.searchPars[GeneralLib.DesktopControls.ObjectType.User] = (ObjTypeSearchSetting)this.usersSettings.GetFromUI();
                settings.searchPars[GeneralLib.DesktopControls.ObjectType.Group] = (ObjTypeSearchSetting)this.groupsSettings.GetFromUI();
                settings.searchPars[GeneralLib.DesktopControls.ObjectType.Computer] = (ObjTypeSearchSetting)this.computerSettings.GetFromUI();
                result = FormMain.adminClient.SaveSettings(settings.GetXmlStringFromInstance(), Path.Combine(CurrentDomainScope == null ?
                    string.Empty : CurrentDomainScope, SSCommanVariables.SearchSettingsFileName));
                // Flags are cleared only on a successful server save, so a failed save leaves
                // Cancel able to discard the edits.
                if (result)
                    usersSettings.ChangesOccure = groupsSettings.ChangesOccure = computerSettings.ChangesOccure = false;
            }
            else
                result = false;
            return result;
        }

        #region Required public property.
        /// <summary>
        /// Write-only; it toggles just the visibility of the copy button, not its licensed Enabled
        /// state.
        /// </summary>
        public bool GlobalChanges
        {
           set 
           { 
               this.btnChangesToAll.Visible = value;
           }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        /// <summary>
        /// Builds a three-row outer layout (20 px header label, 41 px spacer, then a filling panel
        /// with the tabs and a right-docked button strip) and wires both workers' handlers. The tab
        /// order is Users, Groups, Computers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            tblloMain = new System.Windows.Forms.TableLayoutPanel();
            label1 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            tabconSearchSetting = new GeneralLib.FormUtil.ASNTabControl();
            tabpgGroup = new System.Windows.Forms.TabPage();
            groupsSettings = new UCSubSearchSettings();
            tabpgUser = new System.Windows.Forms.TabPage();
            usersSettings = new UCSubSearchSettings();
            tpComputer = new System.Windows.Forms.TabPage();
            computerSettings = new UCSubSearchSettings();
            bgwLoad = new System.ComponentModel.BackgroundWorker();
            bgwCopy = new System.ComponentModel.BackgroundWorker();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel2 = new System.Windows.Forms.Panel();
            btnChangesToAll = new System.Windows.Forms.Button();
            btnSave = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            tblloMain.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            this.tabconSearchSetting.SuspendLayout();
            tabpgUser.SuspendLayout();
            tabpgGroup.SuspendLayout();
            tpComputer.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgwLoad
            // 
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            this.bgwLoad.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoad_RunWorkerCompleted);
            // 
            // bgwCopy
            // 
            this.bgwCopy.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCopy_DoWork);
            this.bgwCopy.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCopy_RunWorkerCompleted);
            // 
            // tblloMain
            // 
            this.tblloMain.ColumnCount = 1;
            this.tblloMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblloMain.Controls.Add(this.label1, 0, 0);
            this.tblloMain.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tblloMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblloMain.Location = new System.Drawing.Point(0, 0);
            this.tblloMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblloMain.Name = "tblloMain";
            this.tblloMain.RowCount = 3;
            this.tblloMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblloMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tblloMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblloMain.Size = new System.Drawing.Size(816, 595);
            this.tblloMain.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(816, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Search Settings";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Paint += new System.Windows.Forms.PaintEventHandler(this.label1_Paint);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabconSearchSetting);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(810, 485);
            this.panel1.TabIndex = 1;
            // 
            // tabconSearchSetting
            // 
            this.tabconSearchSetting.Controls.Add(this.tabpgUser);
            this.tabconSearchSetting.Controls.Add(this.tabpgGroup);
            this.tabconSearchSetting.Controls.Add(this.tpComputer);
            this.tabconSearchSetting.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.tabconSearchSetting.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
            this.tabconSearchSetting.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(132, 130, 132);
            this.tabconSearchSetting.DisplayStyleProvider.CloserColor = System.Drawing.Color.DarkGray;
            this.tabconSearchSetting.DisplayStyleProvider.FocusTrack = true;
            this.tabconSearchSetting.DisplayStyleProvider.HotTrack = true;
            this.tabconSearchSetting.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabconSearchSetting.DisplayStyleProvider.Opacity = 1F;
            this.tabconSearchSetting.DisplayStyleProvider.Overlap = 0;
            this.tabconSearchSetting.DisplayStyleProvider.Padding = new System.Drawing.Point(6, 3);
            this.tabconSearchSetting.DisplayStyleProvider.Radius = 2;
            this.tabconSearchSetting.DisplayStyleProvider.ShowTabCloser = false;
            this.tabconSearchSetting.DisplayStyleProvider.TextColor = System.Drawing.SystemColors.ControlText;
            this.tabconSearchSetting.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.tabconSearchSetting.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
            this.tabconSearchSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabconSearchSetting.HotTrack = true;
            this.tabconSearchSetting.Location = new System.Drawing.Point(0, 0);
            this.tabconSearchSetting.Name = "tabconSearchSetting";
            this.tabconSearchSetting.SelectedIndex = 0;
            this.tabconSearchSetting.Size = new System.Drawing.Size(810, 485);
            this.tabconSearchSetting.TabIndex = 0;
            // 
            // tabpgGroup
            // 
            this.tabpgGroup.BackColor = System.Drawing.Color.White;
            this.tabpgGroup.Controls.Add(this.groupsSettings);
            this.tabpgGroup.Location = new System.Drawing.Point(4, 23);
            this.tabpgGroup.Name = "tabpgGroup";
            this.tabpgGroup.Padding = new System.Windows.Forms.Padding(3);
            this.tabpgGroup.Size = new System.Drawing.Size(802, 458);
            this.tabpgGroup.TabIndex = 1;
            this.tabpgGroup.Text = "  G&roups  ";
            // 
            // groupsSettings
            // 
            this.groupsSettings.AutoSize = true;
            this.groupsSettings.BackColor = System.Drawing.Color.Transparent;
            this.groupsSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupsSettings.Location = new System.Drawing.Point(3, 3);
            this.groupsSettings.Name = "groupsSettings";
            this.groupsSettings.Size = new System.Drawing.Size(796, 452);
            this.groupsSettings.TabIndex = 0;
            // 
            // tabpgUser
            // 
            this.tabpgUser.BackColor = System.Drawing.Color.White;
            this.tabpgUser.Controls.Add(this.usersSettings);
            this.tabpgUser.Location = new System.Drawing.Point(4, 23);
            this.tabpgUser.Name = "tabpgUser";
            this.tabpgUser.Padding = new System.Windows.Forms.Padding(3);
            this.tabpgUser.Size = new System.Drawing.Size(802, 458);
            this.tabpgUser.TabIndex = 0;
            this.tabpgUser.Text = "  &Users  ";
            // 
            // usersSettings
            // 
            this.usersSettings.AutoSize = true;
            this.usersSettings.BackColor = System.Drawing.Color.Transparent;
            this.usersSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usersSettings.Location = new System.Drawing.Point(3, 3);
            this.usersSettings.Name = "usersSettings";
            this.usersSettings.Size = new System.Drawing.Size(796, 452);
            this.usersSettings.TabIndex = 0;
            // 
            // tpComputer
            // 
            this.tpComputer.BackColor = System.Drawing.Color.White;
            this.tpComputer.Controls.Add(this.computerSettings);
            this.tpComputer.Location = new System.Drawing.Point(4, 23);
            this.tpComputer.Name = "tpComputer";
            this.tpComputer.Padding = new System.Windows.Forms.Padding(3);
            this.tpComputer.Size = new System.Drawing.Size(802, 458);
            this.tpComputer.TabIndex = 2;
            this.tpComputer.Text = "  &Computers  ";
            // 
            // computerSettings
            // 
            this.computerSettings.AutoSize = true;
            this.computerSettings.BackColor = System.Drawing.Color.Transparent;
            this.computerSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.computerSettings.Location = new System.Drawing.Point(3, 3);
            this.computerSettings.Name = "computerSettings";
            this.computerSettings.Size = new System.Drawing.Size(796, 452);
            this.computerSettings.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 64);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(810, 528);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(btnChangesToAll);
            this.panel2.Controls.Add(btnSave);
            this.panel2.Controls.Add(btnCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(3, 488);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(804, 37);
            this.panel2.TabIndex = 2;
            // 
            // btnChangesToAll
            // 
            this.btnChangesToAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnChangesToAll.Location = new System.Drawing.Point(416, 8);
            this.btnChangesToAll.Name = "btnChangesToAll";
            this.btnChangesToAll.Size = new System.Drawing.Size(220, 23);
            this.btnChangesToAll.TabIndex = 2;
            this.btnChangesToAll.Text = "&Apply Changes to Trusted Domain(s)";
            this.btnChangesToAll.UseVisualStyleBackColor = true;
            this.btnChangesToAll.Click += new System.EventHandler(this.btnChangesToAll_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Location = new System.Drawing.Point(642, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(723, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // UCMainSearchSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 595);
            this.Controls.Add(this.tblloMain);
            this.Name = "UCMainSearchSettings";
            this.Load += new System.EventHandler(this.UCMainSearchSettings_Load);
            this.SizeChanged += new System.EventHandler(this.UCMainSearchSettings_SizeChanged);
            this.tblloMain.ResumeLayout(false);
            this.tblloMain.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tabconSearchSetting.ResumeLayout(false);
            this.tabpgUser.ResumeLayout(false);
            this.tabpgUser.PerformLayout();
            this.tabpgGroup.ResumeLayout(false);
            this.tabpgGroup.PerformLayout();
            this.tpComputer.ResumeLayout(false);
            this.tpComputer.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Members.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tblloMain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private UCSubSearchSettings groupSettings;
        private UCSubSearchSettings computerSetting;
        private System.ComponentModel.BackgroundWorker bgwLoad;
        private System.ComponentModel.BackgroundWorker bgwCopy;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnChangesToAll;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private UCSubSearchSettings userSettings;
        private GeneralLib.FormUtil.ASNTabControl tabconSearchSetting;
        private System.Windows.Forms.TabPage tabpgUser;
        /// <summary>
        /// The three tab controls that Initialize, GetSettings and Save read from and write to;
        /// each keeps its own ChangesOccure flag.
        /// </summary>
        private UCSubSearchSettings usersSettings;
        private System.Windows.Forms.TabPage tabpgGroup;
        private UCSubSearchSettings groupsSettings;
        private System.Windows.Forms.TabPage tpComputer;
        private UCSubSearchSettings computerSettings;
        #endregion
    }
}
