using ValriRix;
using System;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using SydaVan;
using GeneralLib;
using GeneralLib.Install;
using GeneralLib.UI;
using GeneralLib.WebServerUtil;
using SelfServiceComman;
using ADLibrary;

namespace Setup
{
    public partial class FormDemo : FormBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FormDemo()
        {
            webPagePath = Path.Combine(SSCommanVariables.GetExeDirectory, ".\\AdminServiceManager.exe");
            helpdeskExePath = Path.Combine(SSCommanVariables.GetExeDirectory, ".\\HelpdeskNetPM.exe");
            userExePath = Path.Combine(SSCommanVariables.GetExeDirectory, ".\\UserNetPM.exe");
            adminExePath = Path.Combine(SSCommanVariables.GetExeDirectory, ".\\AdminNetPM.exe");
            serviceExePath = Path.Combine(SSCommanVariables.GetExeDirectory, ".\\ADSPMPD.exe");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsScopeMatch(GeneralLib.ScopeManagement o)
        {
            return string.Equals(o.Scope, lblScope.Text, StringComparison.InvariantCultureIgnoreCase);
        }

    }

}
