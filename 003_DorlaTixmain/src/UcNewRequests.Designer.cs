using HelpDeskClient.Properties;

namespace HelpDeskClient
{
    partial class UcNewRequests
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcNewRequests));
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.dgvRequests = new System.Windows.Forms.DataGridView();
            this.colToken = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHelpDesk = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProcess = new System.Windows.Forms.DataGridViewImageColumn();
            this.colDetails = new System.Windows.Forms.DataGridViewImageColumn();
            this.bnFilter = new System.Windows.Forms.BindingNavigator(this.components);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsddbActions = new System.Windows.Forms.ToolStripDropDownButton();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.otherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tscmbFilter = new System.Windows.Forms.ToolStripDropDownButton();
            this.allToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.todayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yesterdayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last3DaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.bgwLoad = new System.ComponentModel.BackgroundWorker();
            this.bgwLoadRequest = new System.ComponentModel.BackgroundWorker();
            this.bgwProcess = new System.ComponentModel.BackgroundWorker();
            this.tlpContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnFilter)).BeginInit();
            this.bnFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRequests)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpContainer
            // 
            this.tlpContainer.ColumnCount = 3;
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 90F));
            this.tlpContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tlpContainer.Controls.Add(this.bnFilter, 1, 0);
            this.tlpContainer.Controls.Add(this.dgvRequests, 1, 1);
            this.tlpContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpContainer.Location = new System.Drawing.Point(0, 0);
            this.tlpContainer.Margin = new System.Windows.Forms.Padding(4);
            this.tlpContainer.Name = "tlpContainer";
            this.tlpContainer.RowCount = 2;
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpContainer.Size = new System.Drawing.Size(958, 422);
            this.tlpContainer.TabIndex = 1;
            // 
            // dgvRequests
            // 
            this.dgvRequests.AllowUserToAddRows = false;
            this.dgvRequests.AllowUserToDeleteRows = false;
            this.dgvRequests.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRequests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRequests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colToken,
            this.colTime,
            this.colUser,
            this.colAction,
            this.colHelpDesk,
            this.colStatus,
            this.colProcess,
            this.colDetails});
            this.dgvRequests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRequests.Location = new System.Drawing.Point(47, 30);
            this.dgvRequests.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRequests.Name = "dgvRequests";
            this.dgvRequests.ReadOnly = true;
            this.dgvRequests.RowHeadersVisible = false;
            this.dgvRequests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRequests.Size = new System.Drawing.Size(862, 392);
            this.dgvRequests.TabIndex = 1;
            this.dgvRequests.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRequests_CellContentClick);
            this.dgvRequests.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRequests_CellDoubleClick);
            this.dgvRequests.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvRequests_CellFormatting);
            // 
            // colToken
            // 
            this.colToken.DataPropertyName = "TOKEN";
            this.colToken.HeaderText = "Token";
            this.colToken.Name = "colToken";
            this.colToken.ReadOnly = true;
            // 
            // colTime
            // 
            this.colTime.DataPropertyName = "Time";
            this.colTime.HeaderText = "Time";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            // 
            // colUser
            // 
            this.colUser.DataPropertyName = "UserName";
            this.colUser.HeaderText = "User";
            this.colUser.Name = "colUser";
            this.colUser.ReadOnly = true;
            // 
            // colAction
            // 
            this.colAction.DataPropertyName = "ACTION";
            this.colAction.HeaderText = "Action";
            this.colAction.Name = "colAction";
            this.colAction.ReadOnly = true;
            // 
            // colHelpDesk
            // 
            this.colHelpDesk.DataPropertyName = "ApprovalBy";
            this.colHelpDesk.HeaderText = "Handled By";
            this.colHelpDesk.Name = "colHelpDesk";
            this.colHelpDesk.ReadOnly = true;
            // 
            // colStatus
            // 
            this.colStatus.DataPropertyName = "Status";
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            // 
            // colProcess
            // 
            this.colProcess.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colProcess.HeaderText = "Process";
            this.colProcess.Image = global::HelpDeskClient.Properties.Resources.ok;
            this.colProcess.Name = "colProcess";
            this.colProcess.ReadOnly = true;
            this.colProcess.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colProcess.ToolTipText = "Process request";
            this.colProcess.Width = 108;
            // 
            // colDetails
            // 
            this.colDetails.HeaderText = "Details";
            this.colDetails.Image = global::HelpDeskClient.Properties.Resources.search;
            this.colDetails.Name = "colDetails";
            this.colDetails.ReadOnly = true;
            this.colDetails.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDetails.ToolTipText = "View request details";
            // 
            // bnFilter
            // 
            this.bnFilter.AddNewItem = null;
            this.bnFilter.CountItem = null;
            this.bnFilter.DeleteItem = null;
            this.bnFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsddbActions,
            this.toolStripLabel2,
            this.tscmbFilter,
            this.toolStripSeparator1,
            this.tsbtnRefresh});
            this.bnFilter.Location = new System.Drawing.Point(47, 0);
            this.bnFilter.MoveFirstItem = null;
            this.bnFilter.MoveLastItem = null;
            this.bnFilter.MoveNextItem = null;
            this.bnFilter.MovePreviousItem = null;
            this.bnFilter.Name = "bnFilter";
            this.bnFilter.PositionItem = null;
            this.bnFilter.Size = new System.Drawing.Size(862, 25);
            this.bnFilter.TabIndex = 0;
            this.bnFilter.Text = "bindingNavigator1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(101, 22);
            this.toolStripLabel1.Text = "Show Request(s)";
            // 
            // tsddbActions
            // 
            this.tsddbActions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.resetToolStripMenuItem,
            this.unlockToolStripMenuItem,
            this.updateProfileToolStripMenuItem,
            this.otherToolStripMenuItem});
            this.tsddbActions.Name = "tsddbActions";
            this.tsddbActions.Size = new System.Drawing.Size(31, 22);
            this.tsddbActions.Text = "All";
            this.tsddbActions.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddbActions_DropDownItemClicked);
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.allToolStripMenuItem.Tag = "ALL";
            this.allToolStripMenuItem.Text = "All";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.resetToolStripMenuItem.Tag = "RESET";
            this.resetToolStripMenuItem.Text = "Reset";
            // 
            // unlockToolStripMenuItem
            // 
            this.unlockToolStripMenuItem.Name = "unlockToolStripMenuItem";
            this.unlockToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.unlockToolStripMenuItem.Tag = "UNLOCK";
            this.unlockToolStripMenuItem.Text = "Unlock";
            // 
            // updateProfileToolStripMenuItem
            // 
            this.updateProfileToolStripMenuItem.Name = "updateProfileToolStripMenuItem";
            this.updateProfileToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.updateProfileToolStripMenuItem.Tag = "UPDATE PROFILE";
            this.updateProfileToolStripMenuItem.Text = "Update Profile";
            // 
            // otherToolStripMenuItem
            // 
            this.otherToolStripMenuItem.Name = "otherToolStripMenuItem";
            this.otherToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.otherToolStripMenuItem.Tag = "OTHER";
            this.otherToolStripMenuItem.Text = "User Management";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabel2.Text = "submitted";
            // 
            // tscmbFilter
            // 
            this.tscmbFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem1,
            this.todayToolStripMenuItem,
            this.yesterdayToolStripMenuItem,
            this.last3DaysToolStripMenuItem,
            this.customToolStripMenuItem});
            this.tscmbFilter.Name = "tscmbFilter";
            this.tscmbFilter.Size = new System.Drawing.Size(50, 22);
            this.tscmbFilter.Text = "All";
            this.tscmbFilter.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tscmbFilter_DropDownItemClicked);
            // 
            // allToolStripMenuItem1
            // 
            this.allToolStripMenuItem1.Name = "allToolStripMenuItem1";
            this.allToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.allToolStripMenuItem1.Text = "All";
            // 
            // todayToolStripMenuItem
            // 
            this.todayToolStripMenuItem.Name = "todayToolStripMenuItem";
            this.todayToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.todayToolStripMenuItem.Text = "Today";
            // 
            // yesterdayToolStripMenuItem
            // 
            this.yesterdayToolStripMenuItem.Name = "yesterdayToolStripMenuItem";
            this.yesterdayToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.yesterdayToolStripMenuItem.Text = "Yesterday";
            // 
            // last3DaysToolStripMenuItem
            // 
            this.last3DaysToolStripMenuItem.Name = "last3DaysToolStripMenuItem";
            this.last3DaysToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.last3DaysToolStripMenuItem.Text = "Last 3 Days";
            // 
            // customToolStripMenuItem
            // 
            this.customToolStripMenuItem.Name = "customToolStripMenuItem";
            this.customToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.customToolStripMenuItem.Text = "Custom";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnRefresh
            // 
            this.tsbtnRefresh.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRefresh.Image")));
            this.tsbtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRefresh.Name = "tsbtnRefresh";
            this.tsbtnRefresh.Size = new System.Drawing.Size(49, 22);
            this.tsbtnRefresh.Text = "Refresh";
            this.tsbtnRefresh.Click += new System.EventHandler(this.tsbtnRefresh_Click);
            // 
            // bgwLoad
            // 
            this.bgwLoad.WorkerReportsProgress = true;
            this.bgwLoad.WorkerSupportsCancellation = true;
            this.bgwLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoad_DoWork);
            // 
            // bgwLoadRequest
            // 
            this.bgwLoadRequest.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadRequest_DoWork);
            this.bgwLoadRequest.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadRequest_RunWorkerCompleted);
            // 
            // bgwProcess
            // 
            this.bgwProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwProcess_DoWork);
            this.bgwProcess.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwProcess_RunWorkerCompleted);
            // 
            // UcNewRequests
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.Name = "UcNewRequests";
            this.Size = new System.Drawing.Size(958, 422);
            this.Load += new System.EventHandler(this.UcNewRequests_Load);
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bnFilter)).EndInit();
            this.bnFilter.ResumeLayout(false);
            this.bnFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRequests)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpContainer;
        private System.Windows.Forms.BindingNavigator bnFilter;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.DataGridView dgvRequests;
        private System.ComponentModel.BackgroundWorker bgwLoad;
        private System.Windows.Forms.ToolStripDropDownButton tsddbActions;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem otherToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton tscmbFilter;
        private System.Windows.Forms.ToolStripMenuItem todayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yesterdayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last3DaysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colToken;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHelpDesk;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.DataGridViewImageColumn colProcess;
        private System.Windows.Forms.DataGridViewImageColumn colDetails;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.ComponentModel.BackgroundWorker bgwLoadRequest;
        private System.ComponentModel.BackgroundWorker bgwProcess;
        private System.Windows.Forms.ToolStripButton tsbtnRefresh;
    }
}
