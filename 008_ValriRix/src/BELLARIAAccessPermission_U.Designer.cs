using System;
using GeneralLib.DesktopControls;

namespace ValriRix
{
    partial class UCDialinNWAccessPermission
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblHelpText = new System.Windows.Forms.Label();
            this.rbControl = new System.Windows.Forms.RadioButton();
            this.rbDeny = new System.Windows.Forms.RadioButton();
            this.rbAllow = new System.Windows.Forms.RadioButton();
            this.cbEdit = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbEdit);
            this.groupBox1.Controls.Add(this.lblHelpText);
            this.groupBox1.Controls.Add(this.rbControl);
            this.groupBox1.Controls.Add(this.rbDeny);
            this.groupBox1.Controls.Add(this.rbAllow);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(465, 111);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "";
            // 
            // lblHelpText
            // 
            this.lblHelpText.AutoSize = true;
            this.lblHelpText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHelpText.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblHelpText.Location = new System.Drawing.Point(6, 89);
            this.lblHelpText.Name = "lblHelpText";
            this.lblHelpText.Size = new System.Drawing.Size(49, 13);
            this.lblHelpText.TabIndex = 3;
            this.lblHelpText.Text = "Help info";
            // 
            // rbControl
            // 
            this.rbControl.AutoSize = true;
            this.rbControl.Location = new System.Drawing.Point(25, 65);
            this.rbControl.Name = "rbControl";
            this.rbControl.Size = new System.Drawing.Size(230, 17);
            this.rbControl.TabIndex = 2;
            this.rbControl.TabStop = true;
            this.rbControl.Text = "Control via NPS Network Policy 'Ask the user'";
            this.rbControl.UseVisualStyleBackColor = true;
            // 
            // rbDeny
            // 
            this.rbDeny.AutoSize = true;
            this.rbDeny.Location = new System.Drawing.Point(25, 42);
            this.rbDeny.Name = "rbDeny";
            this.rbDeny.Size = new System.Drawing.Size(87, 17);
            this.rbDeny.TabIndex = 1;
            this.rbDeny.TabStop = true;
            this.rbDeny.Text = "Deny access";
            this.rbDeny.UseVisualStyleBackColor = true;
            // 
            // rbAllow
            // 
            this.rbAllow.AutoSize = true;
            this.rbAllow.Location = new System.Drawing.Point(25, 19);
            this.rbAllow.Name = "rbAllow";
            this.rbAllow.Size = new System.Drawing.Size(87, 17);
            this.rbAllow.TabIndex = 0;
            this.rbAllow.TabStop = true;
            this.rbAllow.Text = "Allow access";
            this.rbAllow.UseVisualStyleBackColor = true;
            // 
            // cbEdit
            // 
            this.cbEdit.AutoSize = true;
            this.cbEdit.Location = new System.Drawing.Point(9, 0);
            this.cbEdit.Name = "cbEdit";
            this.cbEdit.Size = new System.Drawing.Size(15, 14);
            this.cbEdit.TabIndex = 4;
            this.cbEdit.UseVisualStyleBackColor = true;
            this.cbEdit.CheckedChanged += new System.EventHandler(this.cbEdit_CheckedChanged);
            // 
            // UCDialinNWAccessPermission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "UCDialinNWAccessPermission";
            this.Size = new System.Drawing.Size(471, 117);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblHelpText;
        private System.Windows.Forms.RadioButton rbControl;
        private System.Windows.Forms.RadioButton rbDeny;
        private System.Windows.Forms.RadioButton rbAllow;
        private System.Windows.Forms.CheckBox cbEdit;
    }
}
