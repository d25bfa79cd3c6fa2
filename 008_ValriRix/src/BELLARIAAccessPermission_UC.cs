/*
 * Edits one tri-state directory attribute through three radio buttons: Allow maps to "True", Deny
 * to "False" and Control to an empty string. LoadAttribute must run first, since it stores the
 * parameters that GetAttribute and GetAttributeAsTemp later read. The edit check box gates both
 * editing and whether the result is reported as a change.
 */
using GeneralLib.DesktopControls;
using System;
using System.Collections.Generic;

namespace ValriRix
{
    public partial class UCDialinNWAccessPermission : AttributeBase
    {
        public UCDialinNWAccessPermission()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------------------------
        private void cbEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The radio buttons can be changed only while the edit box is ticked, so their enabled
            // state follows it.
            rbAllow.Enabled = rbDeny.Enabled = rbControl.Enabled = cbEdit.Checked;
        }
        //---------------------------------------------------------------------------
        public override void LoadAttribute(ADPropertyParameters attr)
        {
            AttrPar = attr;
            groupBox1.Text = string.Format(@"{0} to {1}", AttrPar.LdapName, attr.DisplayName);

            lblHelpText.Text = attr.HelpInfo;

            cbEdit.Visible = attr.Editable;

            // Case-insensitive match, so "true" selects Allow, "FALSE" selects Deny, and any other
            // text, including an empty value, selects Control.
            string val = Convert.ToString(attr.Value);
            rbAllow.Checked = string.Equals(val, Boolean.TrueString, StringComparison.OrdinalIgnoreCase);
            rbDeny.Checked = string.Equals(val, Boolean.FalseString, StringComparison.OrdinalIgnoreCase);
            rbControl.Checked = !rbAllow.Checked && !rbDeny.Checked;
        }
        //---------------------------------------------------------------------------
        public override KeyValuePair<string,object> GetAttribute()
        {
            try
            {
                if (NeedUpdate())
                {
                    return new KeyValuePair<string, object>(AttrPar.LdapName, rbAllow.Checked ? Boolean.TrueString : rbDeny.Checked ? Boolean.FalseString : string.Empty);
                }
                // An empty key marks the value as unchanged, while it still carries the current
                // selection.
                return new KeyValuePair<string, object>(string.Empty, rbAllow.Checked ? Boolean.TrueString : rbDeny.Checked ? Boolean.FalseString : string.Empty);
            }
            catch (Exception)
            {
                throw;
            }
        }
        //---------------------------------------------------------------------------
        public override ADPropertyParameters GetAttributeAsTemp()
        {
            try
            {
                // Writes the current selection back into the stored parameters whether or not the
                // edit box is ticked.
                AttrPar.Value = GetAttribute().Value;
                return AttrPar;
            }
            catch (Exception) { throw; }
        }
        //---------------------------------------------------------------------------
        public override bool NeedUpdate()
        {
            return cbEdit.Checked;
        }
        //---------------------------------------------------------------------------
    }
}
