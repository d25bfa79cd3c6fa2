namespace Setup
{
    partial class FormInitialize
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bgwIntialize = new System.ComponentModel.BackgroundWorker();
            this.lblText = new System.Windows.Forms.Label();
            this.llblCance = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // bgwIntialize
            // 
            this.bgwIntialize.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwIntialize_DoWork);
            this.bgwIntialize.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwIntialize_RunWorkerCompleted);
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Location = new System.Drawing.Point(159, 132);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(59, 13);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Installing...";
            // 
            // llblCance
            // 
            this.llblCance.AutoSize = true;
            this.llblCance.Location = new System.Drawing.Point(378, 190);
            this.llblCance.Name = "llblCance";
            this.llblCance.Size = new System.Drawing.Size(40, 13);
            this.llblCance.TabIndex = 1;
            this.llblCance.TabStop = true;
            this.llblCance.Text = "Cancel";
            this.llblCance.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblCance_LinkClicked);
            // 
            // FormInitialize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Setup.Properties.Resources.apmstartup;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(430, 212);
            this.Controls.Add(this.llblCance);
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormInitialize";
            this.Text = "FormInitialize";
            this.Load += new System.EventHandler(this.FormInitialize_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.BackgroundWorker bgwIntialize;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.LinkLabel llblCance;

    }
}
