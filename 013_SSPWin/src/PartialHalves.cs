// The other halves of SelfServiceComman partial classes whose first-commit pieces call members they do not hold:
// SSCommonMethods, AccountManagement, ServiceSetting, ExportSettings. Written from the callers.
using System;
using System.Diagnostics;
using GeneralLib;

namespace SelfServiceComman
{
    public static partial class SSCommonMethods
    {
        /// <summary>Edition name of the file-system (no SQL Server) storage; see DBEdition.</summary>
        public const string StandardEdition = DBEdition.FileSystem;

        /// <summary>HKLM key of the product (the one GeneralLib.RegUtil.RegUtils registers under).</summary>
        public const string GardaLinSSRegkeyPath = @"SOFTWARE\GardaLin\" + SSCommanVariables.ApplicationName;

        /// <summary>Writes the error to the trace and gives back its message.</summary>
        public static object LogError(Exception ex)
        {
            Trace.TraceError("{0}: {1}", SSCommanVariables.ApplicationName, ex);
            return ex.Message;
        }

        /// <summary>Scope settings of one scope from the domain settings file.</summary>
        public static object LoadscopeSettingsForScope(string scopeDn)
        {
            return GetScopeMgmt(scopeDn);
        }
    }

    public partial class AccountManagement
    {
        public static object DoXMLDeserialize(string xmlStr)
        {
            return GetInstanceFromXML(xmlStr);
        }

        public object DoXMLSerialize()
        {
            return GetXMLFromInstance();
        }

        public static object GetAccountManagementInstance(string scopeDn)
        {
            return Load(scopeDn);
        }
    }

    public partial class ServiceSetting
    {
        public void Clear()
        {
            StartUpApp = string.Empty;
            Host = string.Empty;
        }
    }

    public partial class ExportSettings
    {
        /// <summary>Sets the export parameter to the defaults GetExportParameter uses for a missing file.</summary>
        public void Clear()
        {
            exportParameter.ImageName = string.Empty;
            exportParameter.FooterText = string.Empty;
            exportParameter.Theme = "Green";
            exportParameter.needLogo = false;
            exportParameter.needFooter = true;
            exportParameter.needPageNumber = true;
        }
    }
}
