// The service manager's start (missing from the first commit). Form1 loads the service details itself
// at its first showing (Form1_Shown), which decides between the installed mode and the wizard.
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ValriRix;

[assembly: InternalsVisibleTo("Tests")]

namespace ServiceController
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormBase.FormIco = ServiceController.Properties.Resources.apm;
            Application.Run(new Form1());
        }
    }
}
