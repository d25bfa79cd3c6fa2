/*
 * Edits one SSVerificationSettings object: SetToUI copies it into check boxes, numeric spinners
 * and text boxes, GetFromUI builds a new one from them, and UIValidation checks the email fields
 * before the values are used. The verification check box handlers stop the user from clearing both
 * methods, and EnabledControls enables the panel for each checked method. One shared macro context
 * menu, filled from the admin client's macro settings, inserts a macro key into whichever text box
 * was last stored in the menu's Tag. Most edits set ChangesOccure, and two links open dialogs for
 * the logon-name setting and the mail configuration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using ISSManager;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    public partial class UCResetAndUnlock : UserControl, CommonUInterfaceMethod<SSVerificationSettings>
    {
        /// <summary>
        /// ulogSetting is created first so the configuration link always has a setting to pass to
        /// its dialog; InitializeComponent must run before the menu, panels and text boxes are
        /// touched, and EnabledControls then matches the panels to the designer's starting check
        /// states.
        /// </summary>
        public UCResetAndUnlock()
        {
            ulogSetting = new ULogonSetting();
            InitializeComponent();
            new FormBase().SetControlStyles(this);
            cmsMacros.Renderer = new ASNRenderer();
            EnabledControls();
            PopulateMacros();
        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintHeaderLabel(sender, e);
        }

        private void UCResetAndUnlock_SizeChanged(object sender, EventArgs e)
        {
            // Centres the panel in the control, for example a client width of 800 and a panel
            // width of 400 give x = 200.
            pnlContainer.Location = new Point(this.ClientSize.Width / 2 - pnlContainer.Size.Width / 2, this.ClientSize.Height / 2 - pnlContainer.Size.Height / 2);
            pnlContainer.Anchor = System.Windows.Forms.AnchorStyles.Top;
        }

        /// <summary>
        /// Clearing the last checked method shows a message and re-checks this box; that re-check
        /// raises this handler again, which then takes the EnabledControls path. ChangesOccure is
        /// set even when the change is undone.
        /// </summary>
        private void cbVerUserEml_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
            if (cbVerUserEml.Checked || cbAnsRegQues.Checked)
            {
                EnabledControls();
                return;
            }
            MessageBox.Show("At least one verification method must be selected.", SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            cbVerUserEml.Checked = true;
        }

        /// <summary>
        /// Mirrors the email check box handler, so between them one of the two methods always stays
        /// checked after a user click.
        /// </summary>
        private void cbAnsRegQues_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
            if (cbVerUserEml.Checked || cbAnsRegQues.Checked)
            {
                EnabledControls();
                return;
            }
            MessageBox.Show("At least one verification method must be selected.", SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            cbAnsRegQues.Checked = true;
        }

        #region llMacros_LinkClicked Events [ For Subject of email link labels ]

        /// <summary>
        /// The menu's Tag names the target text box; the item's Tag (the macro key, not its
        /// displayed text) is inserted at the caret and the caret moves past it. For example, text
        /// "Hi" with the caret at 2 and a five-character key gives the key appended and the caret
        /// at 7. With no Tag set nothing is inserted.
        /// </summary>
        private void cmsMacros_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (cmsMacros.Tag != null)
            {
                TextBox tbSelecteControl = cmsMacros.Tag as TextBox;
                int macroPosition = tbSelecteControl.SelectionStart;
                tbSelecteControl.Text = tbSelecteControl.Text.Insert(macroPosition, e.ClickedItem.Tag.ToString());
                tbSelecteControl.SelectionStart = macroPosition + e.ClickedItem.Tag.ToString().Length;
                ChangesOccure = true;
            }
        }

        private void llMacros_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            cmsMacros.Tag = tbSubject;
            cmsMacros.Show(Control.MousePosition);
        }

        /// <summary>
        /// Right-clicking the content box is handled here and again in tbContent_MouseDown; both
        /// only retarget and show the menu.
        /// </summary>
        private void tbContent_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cmsMacros.Tag = tbContent;
                cmsMacros.Show(Control.MousePosition);
            }
        }

        private void llMacro_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            cmsMacros.Tag = tbContent;
            cmsMacros.Show(Control.MousePosition);
        }

        private void llMacrose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            cmsMacros.Tag = tbEmail;
            cmsMacros.Show(Control.MousePosition);
        }

        private void tbContent_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cmsMacros.Tag = tbContent;
                cmsMacros.Show(Control.MousePosition);
            }
        }

        private void tbSubject_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cmsMacros.Tag = tbSubject;
                cmsMacros.Show(Control.MousePosition);
            }
        }

        private void tbEmail_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cmsMacros.Tag = tbEmail;
                cmsMacros.Show(Control.MousePosition);
            }
        }

        #endregion

        /// <summary>
        /// Styles are applied again through the parent form, which must be a FormBase here or the
        /// cast yields null.
        /// </summary>
        private void UCResetAndUnlock_Load(object sender, EventArgs e)
        {
            (this.ParentForm as FormBase).SetControlStyles(this);
        }

        private void pnlVerUsThrEm_Paint(object sender, PaintEventArgs e)
        {

        }

        #region UCResetAndUnlock Implementations

        /// <summary>
        /// Spinner values are decimals and are converted to int; the all-questions choice is read
        /// from the radio button, so the other radio button is implied by false.
        /// </summary>
        public SSVerificationSettings GetFromUI()
        {
            SSVerificationSettings t = new SSVerificationSettings();
            t.noofAnsNeeded = Convert.ToInt32(nudNeedAns.Value);
            t.noofInvAttempt = Convert.ToInt32(nudInvalidAttm.Value);
            t.blocktime = Convert.ToInt32(nudBlockTime.Value);
            t.isCaseSensitve = cbCaseSense.Checked;
            t.chkAnsQue = cbAnsRegQues.Checked;
            t.chkAnsAllRegQue = rbAnsAllRegQues.Checked;
            t.chkEmail = cbVerUserEml.Checked;
            t.subject = tbSubject.Text;
            t.content = tbContent.Text;
            t.emailattr = tbEmail.Text;
            t.isUserBlock = cbBlockUser.Checked;
            return t;
        }

        /// <summary>
        /// Assigning a spinner Value outside its Minimum and Maximum throws, so noofAnsNeeded must
        /// fit the cap set by SetMaxAnswerValue. Setting the check boxes raises their
        /// CheckedChanged handlers, which set ChangesOccure and may re-check a box if both are
        /// clear at that moment.
        /// </summary>
        public void SetToUI(SSVerificationSettings t)
        {
            cbCaseSense.Checked = t.isCaseSensitve;
            nudNeedAns.Value = (decimal)t.noofAnsNeeded;
            nudInvalidAttm.Value = (decimal)t.noofInvAttempt;
            nudBlockTime.Value = (decimal)t.blocktime;
            cbAnsRegQues.Checked = t.chkAnsQue;
            rbAnsAllRegQues.Checked = t.chkAnsAllRegQue;
            // Both radio buttons are set explicitly so the pair always reflects the stored flag.
            rbSelectNoAns.Checked = !t.chkAnsAllRegQue;
            cbVerUserEml.Checked = t.chkEmail;
            tbSubject.Text = t.subject;
            tbContent.Text = t.content;
            tbEmail.Text = t.emailattr;
            cbBlockUser.Checked = t.isUserBlock;
        }

        /// <summary>
        /// Validation is skipped entirely when email verification is off. Fields are checked in
        /// order, subject, content, macro, address attribute, and only the first failure is
        /// flagged; the error provider is cleared only when every check passes.
        /// </summary>
        public bool UIValidation()
        {
            if (!cbVerUserEml.Checked)
            {
                return true;
            }
            if (tbSubject.Text == string.Empty)
            {
                errorProvider1.SetError(tbSubject, "Please enter the email subject.");
                return false;
            }
            else if (tbContent.Text == string.Empty)
            {
                errorProvider1.SetError(tbContent, "Please enter the email content.");
                return false;
            }
            else if (!tbContent.Text.Contains("%VERIFICATION_CODE%"))
            {
                errorProvider1.SetError(tbContent, "The email content must contain the required macro.");
                return false;
            }
            else if (tbEmail.Text == string.Empty)
            {
                errorProvider1.SetError(tbEmail, "Please enter the email address attribute.");
                return false;
            }
            else errorProvider1.Clear();
            return true;
        }

        #endregion

        #region Events

        /// <summary>
        /// Each panel's Enabled follows its check box, and any validation errors are cleared
        /// because the fields they point at may now be disabled.
        /// </summary>
        private void EnabledControls()
        {
            if (cbAnsRegQues.Checked)
            {
                pnlAnsRegQues.Enabled = true;
            }
            else
            {
                pnlAnsRegQues.Enabled = false;
            }
            if (cbVerUserEml.Checked)
            {
                pnlVerUsThrEm.Enabled = true;
            }
            else
            {
                pnlVerUsThrEm.Enabled = false;
            }
            errorProvider1.Clear();
        }

        #endregion

        #region nudNeedAns_KeyPress EVENTS

        private void nudNeedAns_KeyPress(object sender, KeyPressEventArgs e)
        {
            ChangesOccure = true;
        }

        #endregion

        /// <summary>
        /// Returns with the menu unchanged when there is no admin client. Otherwise the menu is
        /// rebuilt from the macro dictionary for the current domain scope, with an empty string
        /// used when the scope is null.
        /// </summary>
        public void PopulateMacros()
        {
            if (FormMain.adminClient == null)
                return;
            cmsMacros.Items.Clear();
            foreach (KeyValuePair<string, string> macroValue in
                ((MacroSettings)MacroSettings.GetInstanceFromXmlString(FormMain.adminClient.LoadMacroSettings(true, FormBase.CurrentDomainScope ?? string.Empty)
                    , true)).Macros)
            {
                ToolStripMenuItem tsmiContextMenus;
                tsmiContextMenus = new ToolStripMenuItem();
                // The dictionary value is what the user sees; the key stored in Tag is what
                // cmsMacros_ItemClicked inserts.
                tsmiContextMenus.Text = macroValue.Value;
                tsmiContextMenus.Tag = macroValue.Key;
                cmsMacros.Items.Add(tsmiContextMenus);
            }
            // Attaching the menu to all three boxes lets right-click and the Apps key open it
            // natively; the handlers only need to set the target in Tag.
            tbSubject.ContextMenuStrip = cmsMacros;
            tbContent.ContextMenuStrip = cmsMacros;
            tbEmail.ContextMenuStrip = cmsMacros;
        }

        /// <summary>
        /// The answer-count spinner is usable only when answering all registered questions is not
        /// chosen.
        /// </summary>
        private void cbAllRegisteredQuestion_CheckedChanged(object sender, EventArgs e)
        {
            nudNeedAns.Enabled = !rbAnsAllRegQues.Checked;
        }

        private void rbSelectNoAns_CheckedChanged(object sender, EventArgs e)
        {
            nudNeedAns.Enabled = rbSelectNoAns.Checked;
        }
        #region lnklblConfig_LinkClicked Events [ For UnLock Configuration link labels ]

        /// <summary>
        /// The dialog starts from the current setting, and the result replaces ulogSetting only
        /// when the dialog returns OK; cancelling keeps the old value.
        /// </summary>
        private void lnklblConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FormConfigToFindLogonName objConfigForm;
            objConfigForm = new FormConfigToFindLogonName();
            objConfigForm.SetToUI(ulogSetting);
            if (DialogResult.OK == FormBase.ShowChildDialog(this.ParentForm, objConfigForm))
            ulogSetting = (ULogonSetting)objConfigForm.GetFromUI();
        }

        #endregion
        #region All LinkLabels macro Key Events
        /// <summary>
        /// The Apps key only sets the target text box; the menu itself opens through the
        /// ContextMenuStrip assigned in PopulateMacros.
        /// </summary>
        private void tbContent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
                cmsMacros.Tag = tbContent;
        }
        private void tbSubject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
                cmsMacros.Tag = tbSubject;
        }
        private void tbEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
                cmsMacros.Tag = tbEmail;
        }


        #endregion

        /// <summary>
        /// Caps how many answers can be required, for example at the number of registered questions
        /// supplied by the caller.
        /// </summary>
        public void SetMaxAnswerValue(decimal numberofanswer)
        {
            nudNeedAns.Maximum = numberofanswer;
        }

        private void cbCaseSense_CheckedChanged(object sender, EventArgs e)
        {
            ChangesOccure = true;
        }

        #region ULogonSetting properties

        /// <summary>
        /// Logon-name lookup setting edited through lnklblConfig_LinkClicked; it is not part of the
        /// object returned by GetFromUI.
        /// </summary>
        ULogonSetting ulogSetting;
        #endregion

        /// <summary>
        /// The mail configuration is shown modally as a local setting rather than a global one; on
        /// OK the parent form, which must be a FormAccountManagement, is told to update its mail
        /// configuration display.
        /// </summary>
        private void llblSMTPSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            UCMailConfiguration objMailConfiguration;
            objMailConfiguration = new UCMailConfiguration();
            objMailConfiguration.Text = "Mail Configuration";
            objMailConfiguration.GlobalChanges = false;
            objMailConfiguration.Icon = Properties.Resources.apm;
            if (System.Windows.Forms.DialogResult.OK == objMailConfiguration.ShowDialog())
            {
                (this.ParentForm as FormAccountManagement).SetMailConfigVisible();
            }
        }

        /// <summary>
        /// Write-only switch for showing or hiding the SMTP settings link.
        /// </summary>
        public bool SetmailConficVisible
        {
            set
            {
                llblSMTPSettings.Visible = value;
            }
        }
    }
}
