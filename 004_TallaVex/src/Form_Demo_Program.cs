/*
 * Builds the form's shared folder paths under the executable's directory and checks whether a
 * scope entry matches the scope shown in the form's label.
 */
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
            // Helpdesk, user and admin paths all point at the same Bin folder, while Web and
            // Service get their own subfolders.
            webPagePath = Path.Combine(SSCommanVariables.GetExeDirectory, "Web");
            helpdeskExePath = Path.Combine(SSCommanVariables.GetExeDirectory, "Bin");
            userExePath = Path.Combine(SSCommanVariables.GetExeDirectory, "Bin");
            adminExePath = Path.Combine(SSCommanVariables.GetExeDirectory, "Bin");
            serviceExePath = Path.Combine(SSCommanVariables.GetExeDirectory, "Service");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsScopeMatch(GeneralLib.ScopeManagement o)
        {
            // Case is ignored, so "Sales" matches "SALES".
            return string.Equals(o.Scope, lblScope.Text, StringComparison.InvariantCultureIgnoreCase);
        }

    }

}
