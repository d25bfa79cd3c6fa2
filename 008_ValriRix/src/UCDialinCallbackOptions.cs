/*
 * A user control for one dialin callback property: LoadAttribute keeps the passed parameters and
 * fills the radios and number box from its value, and GetAttribute turns the current selection
 * back into a name/value pair. The unnamed edit checkbox gates both enabling the inputs and
 * whether an update is reported.
 */
namespace ValriRix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using GeneralLib.DesktopControls;
	using ValriRix;
	using GeneralLib;
	using System.Collections.Generic;
	
	public class UCDialinCallbackOptions : AttributeBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbEdit;
		private System.Windows.Forms.Label lblHelp;
		private System.Windows.Forms.TextBox tbCallbackNumber;
		private System.Windows.Forms.RadioButton rbAlways;
		private System.Windows.Forms.RadioButton rbSet;
		private System.Windows.Forms.RadioButton rbNo;

		public UCDialinCallbackOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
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
			this.rbNo = new System.Windows.Forms.RadioButton();
			this.rbSet = new System.Windows.Forms.RadioButton();
			this.rbAlways = new System.Windows.Forms.RadioButton();
			this.tbCallbackNumber = new System.Windows.Forms.TextBox();
			this.lblHelp = new System.Windows.Forms.Label();
			this.cbEdit = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbEdit);
			this.groupBox1.Controls.Add(this.lblHelp);
			this.groupBox1.Controls.Add(this.tbCallbackNumber);
			this.groupBox1.Controls.Add(this.rbAlways);
			this.groupBox1.Controls.Add(this.rbSet);
			this.groupBox1.Controls.Add(this.rbNo);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(465, 113);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Dialin Callback Options";
			// 
			// rbNo
			// 
			this.rbNo.AutoSize = true;
			this.rbNo.Location = new System.Drawing.Point(19, 19);
			this.rbNo.Name = "rbNo";
			this.rbNo.Size = new System.Drawing.Size(83, 17);
			this.rbNo.TabIndex = 0;
			this.rbNo.TabStop = true;
			this.rbNo.Text = "No Callback";
			this.rbNo.UseVisualStyleBackColor = true;
			// 
			// rbSet
			// 
			this.rbSet.AutoSize = true;
			this.rbSet.Location = new System.Drawing.Point(19, 42);
			this.rbSet.Name = "rbSet";
			this.rbSet.Size = new System.Drawing.Size(290, 17);
			this.rbSet.TabIndex = 1;
			this.rbSet.TabStop = true;
			this.rbSet.Text = "Set by Caller";
			this.rbSet.UseVisualStyleBackColor = true;
			// 
			// rbAlways
			// 
			this.rbAlways.AutoSize = true;
			this.rbAlways.Location = new System.Drawing.Point(19, 65);
			this.rbAlways.Name = "rbAlways";
			this.rbAlways.Size = new System.Drawing.Size(123, 17);
			this.rbAlways.TabIndex = 2;
			this.rbAlways.TabStop = true;
			this.rbAlways.Text = "Always Callback to:";
			this.rbAlways.UseVisualStyleBackColor = true;
			this.rbAlways.CheckedChanged += new System.EventHandler(this.rbAlways_CheckedChanged);
			// 
			// tbCallbackNumber
			// 
			this.tbCallbackNumber.Location = new System.Drawing.Point(149, 66);
			this.tbCallbackNumber.Name = "tbCallbackNumber";
			this.tbCallbackNumber.Size = new System.Drawing.Size(160, 20);
			this.tbCallbackNumber.TabIndex = 3;
			// 
			// lblHelp
			// 
			this.lblHelp.AutoSize = true;
			this.lblHelp.Font = new System.Drawing.Font("Estrangelo Edessa", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHelp.ForeColor = System.Drawing.Color.RoyalBlue;
			this.lblHelp.Location = new System.Drawing.Point(7, 94);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.Size = new System.Drawing.Size(49, 13);
			this.lblHelp.TabIndex = 4;
			this.lblHelp.Text = "lblHelp";
			// 
			// cbEdit
			// 
			this.cbEdit.AutoSize = true;
			this.cbEdit.Location = new System.Drawing.Point(6, 0);
			this.cbEdit.Name = "cbEdit";
			this.cbEdit.Size = new System.Drawing.Size(15, 14);
			this.cbEdit.TabIndex = 5;
			this.cbEdit.UseVisualStyleBackColor = true;
			this.cbEdit.CheckedChanged += new System.EventHandler(this.cbEdit_CheckedChanged);
			// 
			// UCDialinCallbackOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "UCDialinCallbackOptions";
			this.Size = new System.Drawing.Size(471, 119);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		
		private void cbEdit_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking the edit box enables all three radios and the number box together; unticking
			// disables them.
			tbCallbackNumber.Enabled=rbSet.Enabled=rbNo.Enabled=rbAlways.Enabled=cbEdit.Checked;
		}

		private void rbAlways_CheckedChanged(object sender, System.EventArgs e)
		{
			// The number box is usable only while "Always Callback to" is selected.
			tbCallbackNumber.Enabled = rbAlways.Checked;
		}

        public override void LoadAttribute(ADPropertyParameters attr)
        {
            AttrPar = attr;
            cbEdit.Visible = attr.Editable;
            groupBox1.Text = String.Format("Dialin Callback Options ( {0} )", attr.DisplayName);
            lblHelp.Text = attr.HelpInfo;
            // Convert.ToString gives an empty string for a null Value, so a missing value selects
            // "No Callback"; a value "123" selects "Always Callback to" with 123 in the box.
            string val = Convert.ToString(attr.Value);
            tbCallbackNumber.Text = val;
            rbNo.Checked = val.Length == 0;
            rbAlways.Checked = val.Length > 0;
        }

        public override KeyValuePair<string, object> GetAttribute()
        {
            // An empty name means there is nothing to write; "No Callback" yields an empty value,
            // while both other radios yield the box text.
            string attrname = NeedUpdate() ? AttrPar.LdapName : string.Empty;
            return new KeyValuePair<string, object>(attrname, rbNo.Checked ? string.Empty : tbCallbackNumber.Text);
        }

        public override ADPropertyParameters GetAttributeAsTemp()
        {
            // AttrPar is set only by LoadAttribute, so that call must come first.
            AttrPar.Value = GetAttribute().Value;
            return AttrPar;
        }

        public override bool NeedUpdate()
        {
            return (cbEdit.Checked);
        }
    }
}
