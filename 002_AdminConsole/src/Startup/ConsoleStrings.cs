// Lost string tables and small constant holders of the admin console: the first commit calls them
// (FormLicense.cs, MainSearchSettings_UC_.cs, UCScopes.cs,
// ADManagement.cs, UCSelfServiceReport.ChartAndSearch.cs, UCSelfServiceReport.Search.cs) but
// they exist nowhere. Each returns the literal inferred from where it is shown; the calls stay as they are.
using System;
using System.ComponentModel;
using System.Reflection;

namespace AdminConsole
{
    /// <summary>String table of FormLicense (obfuscator getter).</summary>
    internal static class SResourceGetString
    {
        internal static string GetString(int id)
        {
            switch (id)
            {
                case 71736: return "{0} - Register License (Version {1})";
                case 71792: return "License files (*.lic;*.xml)|*.lic;*.xml|All files (*.*)|*.*";
                case 71848: return "Validating the license . . .";
                case 71936: return "A license is already registered for {0}. Do you want to replace it?";
                case 72096: return "The license is registered.";
                case 72138: return "Microsoft Sans Serif";
                case 72182: return "lblResult";
                case 72204: return "label1";
                case 72220: return "Domain:";
                case 72250: return "tbDomain";
                case 72270: return "label2";
                case 72286: return "License file:";
                case 72336: return "tbFile";
                case 72352: return "btnBrowse";
                case 72374: return "...";                               // btnBrowse is 24 px wide beside the file box
                case 72384: return "btnRegister";
                case 72410: return "Register";
                case 72446: return "label3";
                case 72462: return "Number of licenses:";
                case 72502: return "tbNoOfLic";
                case 72524: return "tbValidFrom";
                case 72550: return "tbValidTo";
                case 72572: return "label5";
                case 72588: return "Valid from:";
                case 72612: return "label6";
                case 72628: return "Valid until:";
                case 72654: return "FormLicense";
                case 72680: return "Register License";
                default: return string.Empty;
            }
        }
    }

    /// <summary>
    /// Resource keys of the console (ADManagement.cs:70: Translator.GetMessageString("ASNResource", Constants.deleteOnRow)).
    /// In the AdminConsole namespace it wins over SelfServiceComman.Constants, which has no such key.
    /// </summary>
    internal static class Constants
    {
        internal const string deleteOnRow = "deleteOnRow";
    }

    /// <summary>UI strings of the search settings page.</summary>
    internal class VariableFetcher
    {
        private static readonly VariableFetcher instance = new VariableFetcher();

        internal static VariableFetcher Instance
        {
            get { return instance; }
        }

        internal string SearchSettingsSaved { get { return "The search settings are saved."; } }
        internal string LoadingSearchSettings { get { return "Loading search settings . . ."; } }
        internal string ApplySearchSettingsQuestion { get { return "Do you want to apply these search settings to all trusted domains?"; } }
        internal string ApplyingSearchSetting { get { return "Applying search settings . . ."; } }
        internal string SearchSettingDiscardQuestion { get { return "Do you want to discard the changes?"; } }
    }

    /// <summary>UI strings of the scope rows (UCScopes).</summary>
    internal static class ASSresx
    {
        internal static string Connecting_To_0 { get { return "Connecting to {0} . . ."; } }
        internal static string Edit_Scope_0 { get { return "Edit Scope - {0}"; } }
        internal static string This_Wizard_Will_Delete_This_Scope_ { get { return "This wizard will delete this scope. Do you want to continue?"; } }
        internal static string Deleting_Scope { get { return "Deleting scope . . ."; } }
        internal static string Scope_0_is_deleted_ { get { return "Scope {0} is deleted."; } }
        internal static string Success { get { return "Success"; } }
    }

    /// <summary>Captions of the report page.</summary>
    internal enum DisplayLabel
    {
        [Description("Selected report:")]
        LblSelectionStart
    }

    internal static class DisplayLabelExtensions
    {
        internal static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = field == null ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}

namespace AdminConsole.Admin
{
    /// <summary>String resources of the report page (Admin.Resources.GetString, UCSelfServiceReport.ChartAndSearch.cs:80-121).</summary>
    internal static class Resources
    {
        internal static string GetString(string key)
        {
            switch (key)
            {
                case "FormMain.TotalRecords": return "Total records: ";
                case "FormMain.Result": return "Result";
                case "GraphControl.SelectedReport": return "Selected report: {0}{1} - {2}";
                default: return key;
            }
        }
    }
}

namespace ASNParameterManagement.ParameterCommons
{
    /// <summary>Separator of multi-valued LDAP attribute values (ADManagement.cs:87-128 split them on ';').</summary>
    internal static class ParameterManipulationCommon
    {
        internal const string LDAPAttributeValueSEPARATOR = ";";
    }
}
