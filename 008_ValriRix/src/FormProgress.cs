/*
 * A borderless status box shows a message, an animated wait image, an optional Stop button and a
 * progress bar that stays hidden until a maximum is set. Callers change the text with
 * SetProgressText and advance the bar one step with UpdateProgress after setting SetProgressMax.
 * Stop reports back through DialogResult.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ValriRix;

namespace ValriRix
{
    public class FormProgress : FormBase
    {
        private IContainer components;
        private Label lblStatus;
        private Button btnStop;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private PictureBox pictureBox1;
        private ASNProgressBar pbProgress;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 3x3 table keeps panel1 centred at any form size: its middle cell is fixed at 450x120
        /// and the outer rows and columns split the remaining space 50/50.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormProgress));
            this.lblStatus = new Label();
            this.btnStop = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.pbProgress = new ASNProgressBar();
            this.pictureBox1 = new PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            base.SuspendLayout();
            lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblStatus.ForeColor = System.Drawing.Color.White;
            lblStatus.Location = new System.Drawing.Point(108, 3);
            lblStatus.MinimumSize = new System.Drawing.Size(340, 45);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(340, 54);
            lblStatus.TabIndex = 0;
            lblStatus.Text = "label1";
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnStop.BackColor = System.Drawing.Color.Transparent;
            btnStop.FlatStyle = FlatStyle.Flat;
            btnStop.ForeColor = System.Drawing.Color.Black;
            btnStop.Location = new System.Drawing.Point(366, 88);
            btnStop.Name = "btnStop";
            btnStop.Size = new System.Drawing.Size(75, 23);
            btnStop.TabIndex = 1;
            btnStop.Text = "Stop";
            btnStop.UseVisualStyleBackColor = false;
            btnStop.Click += new EventHandler(btnStop_Click);
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 450f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 120f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(472, 135);
            this.tableLayoutPanel1.TabIndex = 2;
            panel1.Controls.Add(pbProgress);
            panel1.Controls.Add(pictureBox1);
            panel1.Controls.Add(lblStatus);
            panel1.Controls.Add(btnStop);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(14, 10);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(444, 114);
            panel1.TabIndex = 0;
            pbProgress.BackColor = System.Drawing.Color.White;
            pbProgress.ForeColor = System.Drawing.Color.White;
            pbProgress.Location = new System.Drawing.Point(115, 58);
            pbProgress.MarqueeAnimationSpeed = 10;
            pbProgress.Name = "pbProgress";
            pbProgress.Size = new System.Drawing.Size(326, 23);
            pbProgress.Step = 1;
            pbProgress.Style = ProgressBarStyle.Continuous;
            pbProgress.TabIndex = 3;
            pbProgress.Visible = false;
            pictureBox1.Image = Properties.Resources.wait;
            pictureBox1.Location = new System.Drawing.Point(3, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(99, 108);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Orange;
            base.ClientSize = new System.Drawing.Size(472, 135);
            base.ControlBox = false;
            base.Controls.Add(this.tableLayoutPanel1);
            base.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormProgress";
            base.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Status";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            base.ResumeLayout(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormProgress(string initialProgressText, bool showStop)
        {
            // This static mode is shared by every FormBase, and it is set before the controls are
            // built.
            ValriRix.FormBase.fontMode = FontMode.FullResizeAndHandleSizeGrip;
            InitializeComponent();
            lblStatus.Text = initialProgressText;
            btnStop.Visible = showStop;
            // These two lines replace the designer's orange background and white label text.
            BackColor = ValriRix.FormBase.themeManager.DataGridViewSelectedCellBackColor;
            lblStatus.ForeColor = System.Drawing.Color.Black;
        }

        public string SetProgressText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lblStatus.Text = value;
            }
        }

        public int SetProgressMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only the first value takes effect, because the bar is visible after that. For
                // example, setting 10 and then 20 leaves Maximum at 10.
                if (!pbProgress.Visible)
                {
                    pbProgress.Visible = true;
                    pbProgress.Maximum = value;
                }
            }
        }

        public bool ShowStop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                btnStop.Visible = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProgress()
        {
            // This moves the bar by Step, which is 1.
            pbProgress.PerformStep();
        }

        /// <summary>Shows the step now under way and advances the bar.</summary>
        public void UpdateProgress(string progressText)
        {
            SetProgressText = progressText;
            UpdateProgress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnStop_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // OK to the caller.
            this.DialogResult = DialogResult.OK;
        }
    }
}
