/*
 * A WinForms user control edits the groupType attribute as two radio-button choices: scope (domain
 * local, global or universal) and type (security or distribution). LoadAttribute maps the stored
 * value onto one button in each group and keeps the parameters. GetAttribute maps the current
 * selection back to a GroupType value and returns its integer as text under the key "groupType".
 * Both group boxes start disabled and are enabled only while the edit checkbox is ticked.
 * NeedUpdate reports that same checkbox, so an unticked control counts as unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GeneralLib.DesktopControls;

namespace ValriRix
{
    /// <summary>
    ///     This class provides support for manipulating the groupType attribute --
    ///     the type and the scope of the group
    /// </summary>
    public class UCGroupType : AttributeBase
    {
        #region members

        /// <summary>
        /// Owns the tooltip created in InitializeComponent, so disposing this container also
        /// disposes the tooltip.
        /// </summary>
        private IContainer components;
        private CheckBox cbEdit;
        private Label lblAttribute;
        private GroupBox gbType;
        private RadioButton rbDist;
        private RadioButton rbSecurity;
        private GroupBox gbScope;
        private RadioButton rbUniversal;
        private RadioButton rbGlobal;
        private RadioButton rbDomainLocal;
        private PictureBox pbHelp;
        private ToolTip ttHelp;

        #endregion

        #region construction

        public UCGroupType()
        {
            InitializeComponent();
        }

        #endregion

        #region UI

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        ///     UI management
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Both groups are switched together, and the designer starts them disabled, so no
            // selection can change until the box is ticked.
            gbScope.Enabled = gbType.Enabled = cbEdit.Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LoadAttribute(ADPropertyParameters attr)
        {
            string val;

            cbEdit.Visible = attr.Editable;
            lblAttribute.Text = attr.DisplayName;
            pbHelp.Visible = !string.IsNullOrWhiteSpace(attr.HelpInfo);
            ttHelp.SetToolTip(pbHelp, attr.HelpInfo);

            // The value is compared in its decimal text form, so it matches a case only when its
            // ToString equals the enum integer's text. If no case matches, the buttons keep their
            // current state, which on a fresh control is the designer default of Global and
            // Security.
            if ((val = attr.Value.ToString()) != null)
            {
                if (val == ((int)GroupType.DomainLocalSecurity).ToString())
                {
                    rbDomainLocal.Checked = true;
                    rbSecurity.Checked = true;
                }
                else if (val == ((int)GroupType.DomainLocalDistribution).ToString())
                {
                    rbDomainLocal.Checked = true;
                    rbDist.Checked = true;
                }
                else if (val == ((int)GroupType.GlobalSecurity).ToString())
                {
                    rbGlobal.Checked = true;
                    rbSecurity.Checked = true;
                }
                else if (val == ((int)GroupType.GlobalDistribution).ToString())
                {
                    rbGlobal.Checked = true;
                    rbDist.Checked = true;
                }
                else if (val == ((int)GroupType.UniversalSecurity).ToString())
                {
                    rbUniversal.Checked = true;
                    rbSecurity.Checked = true;
                }
                else if (val == ((int)GroupType.UniversalDistribution).ToString())
                {
                    rbUniversal.Checked = true;
                    rbDist.Checked = true;
                }
            }

            // Stored last so that GetAttributeAsTemp can later write the edited value into these
            // same parameters.
            AttrPar = attr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetGroupTypeAndScope()
        {
            var    prettyType = string.Empty;
            int    val;
            GroupType groupType;

            // Scope is decided first, and universal is the fallback when neither domain local nor
            // global is checked. Within each scope, anything other than Security being checked
            // gives the distribution variant.
            if (rbDomainLocal.Checked)
                groupType = rbSecurity.Checked ? GroupType.DomainLocalSecurity : GroupType.DomainLocalDistribution;
            else if (rbGlobal.Checked)
                groupType = rbSecurity.Checked ? GroupType.GlobalSecurity : GroupType.GlobalDistribution;
            else
                groupType = rbSecurity.Checked ? GroupType.UniversalSecurity : GroupType.UniversalDistribution;

            val = (int)groupType;
            // Produces the same decimal text that LoadAttribute compares against, so loading a
            // recognised value and reading it back gives the identical string.
            prettyType = val.ToString();

            return prettyType;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override KeyValuePair<string, object> GetAttribute()
        {
            return new KeyValuePair<string, object>("groupType", GetGroupTypeAndScope());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ADPropertyParameters GetAttributeAsTemp()
        {
            // Updates the parameters kept by LoadAttribute in place and returns that same object,
            // so LoadAttribute must have run first.
            AttrPar.Value = GetAttribute().Value;

            return AttrPar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool NeedUpdate()
        {
            // Depends only on the checkbox, not on whether the selection differs from the loaded
            // value.
            return cbEdit.Checked;
        }

        #endregion

        #region windows generated

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new Container();
            cbEdit = new CheckBox();
            lblAttribute = new Label();
            gbType = new GroupBox();
            rbDist = new RadioButton();
            rbSecurity = new RadioButton();
            gbScope = new GroupBox();
            rbUniversal = new RadioButton();
            rbGlobal = new RadioButton();
            rbDomainLocal = new RadioButton();
            pbHelp = new PictureBox();
            ttHelp = new ToolTip(components);
            gbType.SuspendLayout();
            gbScope.SuspendLayout();
            ((ISupportInitialize)pbHelp).BeginInit();
            SuspendLayout();
            // 
            // cbEdit
            // 
            cbEdit.AutoSize = true;
            cbEdit.Location = new Point(436, 9);
            cbEdit.Name = "cbEdit";
            cbEdit.Size = new Size(15, 14);
            cbEdit.TabIndex = 21;
            cbEdit.UseVisualStyleBackColor = true;
            cbEdit.CheckedChanged += cbEdit_CheckedChanged;
            // 
            // lblAttribute
            // 
            lblAttribute.AutoSize = true;
            lblAttribute.Location = new Point(28, 7);
            lblAttribute.Name = "lblAttribute";
            lblAttribute.Size = new Size(46, 13);
            lblAttribute.TabIndex = 20;
            lblAttribute.Text = "Attribute";
            // 
            // gbType
            // 
            gbType.Controls.Add(rbDist);
            gbType.Controls.Add(rbSecurity);
            gbType.Enabled = false;
            gbType.Location = new Point(291, 7);
            gbType.Name = "gbType";
            gbType.Size = new Size(139, 87);
            gbType.TabIndex = 23;
            gbType.TabStop = false;
            gbType.Text = "Type";
            // 
            // rbDist
            // 
            rbDist.AutoSize = true;
            rbDist.Location = new Point(6, 42);
            rbDist.Name = "rDist";
            rbDist.Size = new Size(77, 17);
            rbDist.TabIndex = 1;
            rbDist.Text = "&Distribution";
            rbDist.UseVisualStyleBackColor = true;
            // 
            // rbSecurity
            // 
            rbSecurity.AutoSize = true;
            rbSecurity.Checked = true;
            rbSecurity.Location = new Point(6, 19);
            rbSecurity.Name = "rSecurity";
            rbSecurity.Size = new Size(63, 17);
            rbSecurity.TabIndex = 0;
            rbSecurity.TabStop = true;
            rbSecurity.Text = "S&ecurity";
            rbSecurity.UseVisualStyleBackColor = true;
            // 
            // gbScope
            // 
            gbScope.Controls.Add(rbUniversal);
            gbScope.Controls.Add(rbGlobal);
            gbScope.Controls.Add(rbDomainLocal);
            gbScope.Enabled = false;
            gbScope.Location = new Point(151, 7);
            gbScope.Name = "gbScope";
            gbScope.Size = new Size(134, 87);
            gbScope.TabIndex = 22;
            gbScope.TabStop = false;
            gbScope.Text = "Scope";
            // 
            // rbUniversal
            // 
            rbUniversal.AutoSize = true;
            rbUniversal.Location = new Point(6, 65);
            rbUniversal.Name = "rUniversal";
            rbUniversal.Size = new Size(69, 17);
            rbUniversal.TabIndex = 2;
            rbUniversal.Text = "U&niversal";
            rbUniversal.UseVisualStyleBackColor = true;
            // 
            // rbGlobal
            // 
            rbGlobal.AutoSize = true;
            rbGlobal.Checked = true;
            rbGlobal.Location = new Point(7, 42);
            rbGlobal.Name = "rbGlobal";
            rbGlobal.Size = new Size(55, 17);
            rbGlobal.TabIndex = 1;
            rbGlobal.TabStop = true;
            rbGlobal.Text = "&Global";
            rbGlobal.UseVisualStyleBackColor = true;
            // 
            // rbDomainLocal
            // 
            rbDomainLocal.AutoSize = true;
            rbDomainLocal.Location = new Point(6, 19);
            rbDomainLocal.Name = "rDomainLocal";
            rbDomainLocal.Size = new Size(86, 17);
            rbDomainLocal.TabIndex = 0;
            rbDomainLocal.Text = "Domain Local";
            rbDomainLocal.UseVisualStyleBackColor = true;
            // 
            // pbHelp
            // 
            pbHelp.Image =
                new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(
                    "ValriRix.Images.question-mark-md.png"));
            pbHelp.Location = new Point(3, 3);
            pbHelp.Name = "pbHelp";
            pbHelp.Size = new Size(19, 20);
            pbHelp.SizeMode = PictureBoxSizeMode.StretchImage;
            pbHelp.TabIndex = 24;
            pbHelp.TabStop = false;
            pbHelp.Visible = false;
            // 
            // ttHelp
            // 
            ttHelp.BackColor = Color.Yellow;
            // 
            // UCGroupType
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pbHelp);
            Controls.Add(gbType);
            Controls.Add(gbScope);
            Controls.Add(cbEdit);
            Controls.Add(lblAttribute);
            Name = "ucGroupType";
            Size = new Size(471, 99);
            gbType.ResumeLayout(false);
            gbType.PerformLayout();
            gbScope.ResumeLayout(false);
            gbScope.PerformLayout();
            ((ISupportInitialize)pbHelp).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
