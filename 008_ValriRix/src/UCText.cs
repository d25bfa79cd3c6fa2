/*
 * Shows one configurable attribute as a labelled text box that stays read-only until its edit
 * check box is ticked. LoadAttribute fills the label, the value, the edit box visibility and the
 * help tooltip from an ADPropertyParameters object, and keeps that object in AttrPar. GetAttribute
 * and GetAttributeAsTemp read the edited text back out, so LoadAttribute must run before them.
 * Ticking the check box unlocks the text and attaches the macro context menu. The same checked
 * state decides whether GetAttribute reports a name to update.
 */
namespace ValriRix
{
    using GeneralLib.DesktopControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>Desktop control wrapper</summary>
    public class UCText : AttributeBase
    {
        #region Private fields

        private IContainer components;
        private Label lblAttribute;
        private TextBox tbValue;
        private CheckBox cbEdit;
        private ContextMenuStrip cmsMacro;
        private ToolStripMenuItem tsmSelectMacro;
        private PictureBox pbHelp;
        private ToolTip ttHelp;
        #endregion

        public UCText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblAttribute = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.cbEdit = new System.Windows.Forms.CheckBox();
            this.cmsMacro = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmSelectMacro = new System.Windows.Forms.ToolStripMenuItem();
            this.pbHelp = new System.Windows.Forms.PictureBox();
            this.ttHelp = new System.Windows.Forms.ToolTip(this.components);
            this.cmsMacro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAttribute
            // 
            this.lblAttribute.AutoEllipsis = true;
            this.lblAttribute.AutoSize = false;
            this.lblAttribute.Location = new System.Drawing.Point(26, 9);
            this.lblAttribute.Name = "lblAttribute";
            this.lblAttribute.Size = new System.Drawing.Size(119, 36);
            this.lblAttribute.TabIndex = 0;
            this.lblAttribute.Text = "Label";
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(151, 6);
            this.tbValue.Name = "tbValue";
            this.tbValue.ReadOnly = true;
            this.tbValue.Size = new System.Drawing.Size(317, 20);
            this.tbValue.TabIndex = 1;
            // 
            // cbEdit
            // 
            this.cbEdit.AutoSize = true;
            this.cbEdit.Location = new System.Drawing.Point(474, 8);
            this.cbEdit.Name = "cbEdit";
            this.cbEdit.Size = new System.Drawing.Size(15, 14);
            this.cbEdit.TabIndex = 3;
            this.cbEdit.UseVisualStyleBackColor = true;
            this.cbEdit.CheckedChanged += new System.EventHandler(this.cbEdit_CheckedChanged);
            // 
            // cmsMacro
            // 
            this.cmsMacro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSelectMacro});
            this.cmsMacro.Name = "cmsMacro";
            this.cmsMacro.Size = new System.Drawing.Size(198, 26);
            // 
            // tsmSelectMacro
            // 
            this.tsmSelectMacro.Name = "tsmSelectMacro";
            this.tsmSelectMacro.Size = new System.Drawing.Size(197, 22);
            this.tsmSelectMacro.Text = "Select Macro";
            // 
            // pbHelp
            // 
            this.pbHelp.Location = new System.Drawing.Point(3, 6);
            this.pbHelp.Name = "pbHelp";
            this.pbHelp.Size = new System.Drawing.Size(19, 20);
            this.pbHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbHelp.TabIndex = 4;
            this.pbHelp.TabStop = false;
            this.pbHelp.Visible = false;
            // 
            // ttHelp
            // 
            this.ttHelp.IsBalloon = true;
            this.ttHelp.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // UCText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbHelp);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.cbEdit);
            this.Controls.Add(this.lblAttribute);
            this.Name = "UCText";
            this.Size = new System.Drawing.Size(499, 46);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UCText_Paint);
            this.cmsMacro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary> edit CheckedChanged </summary>
        /// <param name="sender">Sending</param>
        /// <param name="e">Parameters</param>
        private void cbEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Editing and the macro menu both follow the check box, so unticking it restores
            // read-only and removes the menu, and macros can be inserted only while editing.
            tbValue.ReadOnly = !cbEdit.Checked;
            tbValue.ContextMenuStrip = cbEdit.Checked ? cmsMacro : null;
        }

        /// <summary>Loading objects</summary>
        /// <param name="attr">Configuration</param>
        public override void LoadAttribute(ADPropertyParameters attr)
        {
            // GetAttribute and GetAttributeAsTemp later read the name from this stored object and
            // write the value back into it.
            AttrPar = attr;
            lblAttribute.Text = attr.DisplayName;
            cbEdit.Visible = attr.Editable;
            // The help icon stays hidden when HelpInfo is null, empty or whitespace only.
            pbHelp.Visible = !string.IsNullOrWhiteSpace(attr.HelpInfo);
            tbValue.Text = attr.Value.ToString();
            this.ttHelp.SetToolTip(this.pbHelp, attr.HelpInfo);
        }

        /// <summary>Clicking elements of menu</summary>
        /// <param name="sender">object</param>
        /// <param name="e">Parameters</param>
        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            // The menu item's Tag text is inserted at the caret and the caret is moved past it;
            // for example, caret 3 in "abcdef" with Tag "{X}" gives "abc{X}def" with caret 3 + 3 =
            // 6.
            int ci = tbValue.SelectionStart;
            tbValue.Text = tbValue.Text.Insert(ci, menuItem.Tag.ToString());
            tbValue.SelectionStart = ci + menuItem.Tag.ToString().Length;
        }

        /// <summary>Receiving changes</summary>
        /// <returns>Configuration</returns>
        public override KeyValuePair<string, object> GetAttribute()
        {
            // An empty key signals that no change is wanted, since only a ticked edit box yields
            // the LdapName; empty text is sent as "-" rather than as an empty value.
            return new KeyValuePair<string, object>(NeedUpdate() ? AttrPar.LdapName : string.Empty,
                string.IsNullOrEmpty(tbValue.Text) ? "-" : tbValue.Text);
        }

        /// <summary>
        /// Changed property to Temp object
        /// </summary>
        /// <returns>Attribute</returns>
        public override ADPropertyParameters GetAttributeAsTemp()
        {
            // The text, or "-", is written into the stored AttrPar itself, and that same object is
            // returned.
            AttrPar.Value = GetAttribute().Value;
            return AttrPar;
        }

        /// <summary>changes in Value</summary>
        /// <returns>True when changes are done</returns>
        public override bool NeedUpdate()
        {
            // Any ticked edit box counts as an update, even if the text is unchanged.
            return cbEdit.Checked;
        }

        /// <summary>Paint form</summary>
        /// <param name="sender">Object</param>
        /// <param name="e"> parameters</param>
        private void UCText_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintTextBoxes(sender as Control, e);
        }

        /// <summary>
        /// Setup autocapletion
        /// </summary>
        /// <param name="values">A set of values</param>
        public void SetAutoCompletion(List<string> values)
        {
            // Suggestions come only from the given list, which is copied into a new collection
            // that replaces any earlier one.
            tbValue.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            tbValue.AutoCompleteSource = AutoCompleteSource.CustomSource;
            var col = new AutoCompleteStringCollection();
            col.AddRange(values.ToArray());
            tbValue.AutoCompleteCustomSource = col;
        }

        /// <summary>Get text value</summary>
        /// <returns>attribute text value</returns>
        public string GetTextVal()
        {
            // The raw text is returned, unlike GetAttribute, which replaces empty text with "-".
            return tbValue.Text;
        }
    }
}
