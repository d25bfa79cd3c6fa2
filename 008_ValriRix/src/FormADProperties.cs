// Property window of one AD object (missing in the first commit), written from its caller, 003 UcUpdateProfile.cs
// (:27,58,131,150,173,183,260-269): a control placed in a panel that builds one tab per ADPropertiesTabConfig of an
// ADPropertiesTemplate and hosts the 008 attribute editors (AttributeBase) for its attributes by ADPropertyType.
// OK / Cancel call okClicked / cancelClicked; GetAttributesAsDic() gives the edited attributes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib.DesktopControls;

namespace ValriRix
{
    public class FormADProperties : UserControl
    {
        private Label lblHeader;
        private TabControl tcProperties;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        private ADPropertiesTemplate template;
        private PropertyWindowMode mode;
        private List<KeyValuePair<ADPropertyParameters, AttributeBase>> editors;

        public OKClicked okClicked;
        public OKClicked cancelClicked;
        public Dictionary<string, List<string>> controlsWithContent;

        public bool HideHeader
        {
            get { return !lblHeader.Visible; }
            set { lblHeader.Visible = !value; }
        }

        public FormADProperties(ADPropertiesTemplate template, PropertyWindowMode mode)
        {
            this.template = template;
            this.mode = mode;
            editors = new List<KeyValuePair<ADPropertyParameters, AttributeBase>>();
            controlsWithContent = new Dictionary<string, List<string>>();

            InitializeComponent();

            lblHeader.Text = string.IsNullOrEmpty(template.Name) ? template.AccType.ToString() : template.Name;

            foreach (ADPropertiesTabConfig tab in template.AdPropertyTabs)
            {
                TabPage page = new TabPage(tab.Name);
                FlowLayoutPanel flow = new FlowLayoutPanel();
                flow.Dock = DockStyle.Fill;
                flow.AutoScroll = true;
                flow.FlowDirection = FlowDirection.TopDown;
                flow.WrapContents = false;
                page.Controls.Add(flow);

                foreach (ADPropertyParameters attr in tab.AdPropertyParams)
                {
                    AttributeBase editor = CreateEditor(attr);
                    editor.propertyMode = mode;
                    editor.LoadAttribute(attr);
                    flow.Controls.Add(editor);
                    editors.Add(new KeyValuePair<ADPropertyParameters, AttributeBase>(attr, editor));
                }

                tcProperties.TabPages.Add(page);
            }
        }

        /// <summary>The 008 editor of an attribute: by its type, the dial-in attributes by name, the rest as text.</summary>
        private static AttributeBase CreateEditor(ADPropertyParameters attr)
        {
            if (string.Equals(attr.LdapName, "msNPAllowDialin", StringComparison.OrdinalIgnoreCase))
                return new UCDialinNWAccessPermission();

            if (string.Equals(attr.LdapName, "msNPCallbackNumber", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(attr.LdapName, "msRADIUSCallbackNumber", StringComparison.OrdinalIgnoreCase))
                return new UCDialinCallbackOptions();

            switch (attr.PropertyType)
            {
                case ADPropertyType.GroupType:
                    return new UCGroupType();
                case ADPropertyType.ProfileHomeFolder:
                    return new UCProfileHomeFolder();
                default:
                    return new UCText();
            }
        }

        /// <summary>The attributes the user chose to edit (editors whose edit box is checked), LDAP name to value.</summary>
        public Dictionary<string, object> GetAttributesAsDic()
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();

            foreach (KeyValuePair<ADPropertyParameters, AttributeBase> pair in editors)
            {
                if (!pair.Value.NeedUpdate())
                    continue;

                KeyValuePair<string, object> attribute = pair.Value.GetAttribute();

                if (!string.IsNullOrEmpty(attribute.Key))
                    attributes[attribute.Key] = attribute.Value;
            }

            return attributes;
        }

        /// <summary>The values typed into edited text attributes, by LDAP name, to be remembered for auto completion.</summary>
        public Dictionary<string, string> GetAutoCompletionControlContent()
        {
            Dictionary<string, string> contents = new Dictionary<string, string>();

            foreach (KeyValuePair<ADPropertyParameters, AttributeBase> pair in editors)
            {
                UCText text = pair.Value as UCText;

                if (text != null && text.NeedUpdate() && !string.IsNullOrEmpty(text.GetTextVal()))
                    contents[pair.Key.LdapName] = text.GetTextVal();
            }

            return contents;
        }

        private void FormADProperties_Load(object sender, EventArgs e)
        {
            if (controlsWithContent == null)
                return;

            foreach (KeyValuePair<ADPropertyParameters, AttributeBase> pair in editors)
            {
                UCText text = pair.Value as UCText;

                if (text != null && controlsWithContent.ContainsKey(pair.Key.LdapName))
                    text.SetAutoCompletion(controlsWithContent[pair.Key.LdapName]);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (okClicked != null)
                okClicked(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (cancelClicked != null)
                cancelClicked(this);
        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            FormBase.PaintHeaderLabel(sender, e);
        }

        private void InitializeComponent()
        {
            lblHeader = new Label();
            tcProperties = new TabControl();
            pnlButtons = new Panel();
            btnOK = new Button();
            btnCancel = new Button();
            pnlButtons.SuspendLayout();
            SuspendLayout();

            // lblHeader
            lblHeader.Dock = DockStyle.Top;
            lblHeader.Font = new Font(ApplicationSettings.ScreenFontName, 9.75F, FontStyle.Bold);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(540, 28);
            lblHeader.TabIndex = 0;
            lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            lblHeader.Paint += new PaintEventHandler(lblHeader_Paint);

            // tcProperties
            tcProperties.Dock = DockStyle.Fill;
            tcProperties.Name = "tcProperties";
            tcProperties.SelectedIndex = 0;
            tcProperties.Size = new Size(540, 352);
            tcProperties.TabIndex = 1;

            // pnlButtons
            pnlButtons.Controls.Add(btnOK);
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(540, 32);
            pnlButtons.TabIndex = 2;

            // btnOK
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(378, 4);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);

            // btnCancel
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(459, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // FormADProperties
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tcProperties);
            Controls.Add(pnlButtons);
            Controls.Add(lblHeader);
            Name = "FormADProperties";
            Size = new Size(540, 412);
            Load += new EventHandler(FormADProperties_Load);
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
