// Configuration / admin pages and dialogs that the first commit calls but does not have (UCMainConfig.cs:28-31,270-329;
// UCAllLanguageSetting.cs:22-27,276-390; UCScopes.cs:316-427; UCSubSearchSettings.cs:44-118; UCResetAndUnlock.cs:273-322;
// UCEmailNotification.cs/UCHDEmailNotification.cs (FormNotification); UCAllHelpDeskSettings.cs:104-118; FormRegisteredLicenses.cs:126;
// ADManage/ADManager/UCSelfServiceReport.cs:51). Written for the build as plain screens with the members their callers use;
// their content comes with issues 10-12.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GeneralLib;
using SelfServiceComman;
using ValriRix;

namespace AdminConsole
{
    /// <summary>SMTP (mail server) settings.</summary>
    public class UCMailConfiguration : FormBase
    {
        public bool GlobalChanges;

        public UCMailConfiguration()
        {
            PlainPage.AddHeader(this, "Mail Server Settings");
            PlainPage.AddOkCancel(this);
        }
    }

    /// <summary>Macro settings.</summary>
    public class FormMacros : FormBase
    {
        public bool GlobalChanges;

        public FormMacros(bool isNotify, bool isDialog)
        {
            PlainPage.AddHeader(this, "Macro Settings");
        }
    }

    /// <summary>Export (report layout) settings.</summary>
    public class FormExportSettings : FormBase
    {
        public bool GlobalChanges;

        public FormExportSettings()
        {
            PlainPage.AddHeader(this, "Export Settings");
        }
    }

    /// <summary>Database configuration page.</summary>
    public class UCDBConfiguration : UserControl
    {
        public UCDBConfiguration()
        {
            PlainPage.AddHeader(this, "Database Configuration");
        }
    }

    /// <summary>Multilingual (customisation) page.</summary>
    public class UCCustomization : UserControl
    {
        public UCCustomization()
        {
            PlainPage.AddHeader(this, "Multilingual");
        }
    }

    /// <summary>Language settings page.</summary>
    public class UCLanguageSettings : UserControl
    {
        public UCLanguageSettings()
        {
            PlainPage.AddHeader(this, "Language Settings");
        }
    }

    /// <summary>Service connection page.</summary>
    public class UCServiceConnector : UserControl
    {
        public UCServiceConnector()
        {
            PlainPage.AddHeader(this, "Service Connection");
        }
    }

    /// <summary>Display settings (logo and titles).</summary>
    public class FormDisplaySettings : FormBase
    {
        public FormDisplaySettings()
        {
            PlainPage.AddHeader(this, "Display Settings");
        }
    }

    /// <summary>Edits one notification mail.</summary>
    public class FormNotification : FormBase
    {
        private Label lblHeader;

        public FormNotification()
        {
            lblHeader = PlainPage.AddHeader(this, "Notification");
            PlainPage.AddOkCancel(this);
        }

        public string SetHeader
        {
            set { lblHeader.Text = value; }
        }

        public string Subject { get; set; }

        public string Content { get; set; }
    }

    /// <summary>Picks an attribute and its search modes for the search settings.</summary>
    public class FormAddNewAttribute : FormBase
    {
        private Label lblHeader;
        private AttributeInfo attributeInfo;
        public List<string> existAttributes;

        public FormAddNewAttribute(bool isQuickSearch, GeneralLib.DesktopControls.ObjectType objectType)
        {
            existAttributes = new List<string>();
            attributeInfo = new AttributeInfo();
            lblHeader = PlainPage.AddHeader(this, "Add Attribute");
            PlainPage.AddOkCancel(this);
        }

        public string SetHeader
        {
            set { lblHeader.Text = value; }
        }

        public AttributeInfo GetFromUI()
        {
            return attributeInfo;
        }

        public void SetToUI(AttributeInfo info)
        {
            attributeInfo = info;
        }
    }

    /// <summary>Help-desk reset / unlock options (a tab of UCAllHelpDeskSettings).</summary>
    public class UCResetUnlockSettings : UserControl
    {
        public bool ChangesOccure;
        public string SetHelpCOntent;
        private SSPasswordResetSettings settings;

        public UCResetUnlockSettings()
        {
            PlainPage.AddHeader(this, "Reset / Unlock Settings");
        }

        public SSPasswordResetSettings GetFromUI()
        {
            return settings;
        }

        public void SetToUI(SSPasswordResetSettings value)
        {
            settings = value;
        }

        public bool UIValidation()
        {
            return true;
        }
    }

    /// <summary>Administrators of a scope.</summary>
    public class UCRolemanagement : FormBase
    {
        private List<string> admins = new List<string>();

        public UCRolemanagement()
        {
            PlainPage.AddHeader(this, "Scope Administrators");
            PlainPage.AddOkCancel(this);
        }

        public List<string> GetAdmins()
        {
            return admins;
        }
    }

    /// <summary>Yes/No question with a "delete completely" option.</summary>
    public class FormDialogBox : FormBase
    {
        private CheckBox cbCompleteDelete;

        public FormDialogBox(string text, string caption)
        {
            Text = caption;
            ClientSize = new Size(400, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Label info = new Label();
            info.Dock = DockStyle.Fill;
            info.Padding = new Padding(12);
            info.Text = text;
            Controls.Add(info);
            cbCompleteDelete = new CheckBox();
            cbCompleteDelete.Dock = DockStyle.Bottom;
            cbCompleteDelete.Text = "Delete completely";
            Controls.Add(cbCompleteDelete);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Button no = new Button();
            no.Text = "No";
            no.DialogResult = DialogResult.No;
            Button yes = new Button();
            yes.Text = "Yes";
            yes.DialogResult = DialogResult.Yes;
            buttons.Controls.Add(no);
            buttons.Controls.Add(yes);
            Controls.Add(buttons);
        }

        public bool IsCompleteDelete
        {
            get { return cbCompleteDelete.Checked; }
        }
    }

    /// <summary>Edits one scope.</summary>
    public class FormNewScopeManagement : FormBase
    {
        private ScopeManagement scope;

        public FormNewScopeManagement(string title)
        {
            Text = title;
            PlainPage.AddHeader(this, title);
            PlainPage.AddOkCancel(this);
        }

        public void SetToUI(ScopeManagement value)
        {
            scope = value;
        }
    }

    /// <summary>Licence request for a domain.</summary>
    public class FormLicenseRequest : FormBase
    {
        public FormLicenseRequest(string domain, string count)
        {
            Text = "Licence request";
            PlainPage.AddHeader(this, string.Format("Licence request: {0} ({1})", domain, count));
            PlainPage.AddOkCancel(this);
        }
    }

    /// <summary>Details of a report row.</summary>
    public class FormDetails : FormBase
    {
        private Label lblHeader;
        private TextBox tbDetails;

        public FormDetails()
        {
            tbDetails = new TextBox();
            tbDetails.Multiline = true;
            tbDetails.ReadOnly = true;
            tbDetails.ScrollBars = ScrollBars.Both;
            tbDetails.Dock = DockStyle.Fill;
            Controls.Add(tbDetails);
            lblHeader = PlainPage.AddHeader(this, "Details");
        }

        public void SetUI(Dictionary<string, object> details, string title, string featureName)
        {
            Text = featureName;
            lblHeader.Text = title;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> item in details)
            {
                lines.Add(string.Format("{0}: {1}", item.Key, item.Value));
            }
            tbDetails.Text = string.Join(Environment.NewLine, lines.ToArray());
        }
    }

    /// <summary>LDAP attribute used to find a logon name.</summary>
    public class FormConfigToFindLogonName : FormBase
    {
        private ULogonSetting setting;

        public FormConfigToFindLogonName()
        {
            PlainPage.AddHeader(this, "Find Logon Name");
            PlainPage.AddOkCancel(this);
        }

        public void SetToUI(ULogonSetting value)
        {
            setting = value;
        }

        public ULogonSetting GetFromUI()
        {
            return setting;
        }
    }
}
