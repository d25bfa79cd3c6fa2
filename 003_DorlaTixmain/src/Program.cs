// The help-desk console's start (missing in the first commit), in the shape of the admin console's Program.Main
// (002 Program.cs:14-19): visual styles, the form icon, one instance, then the splash FormInitialize, which creates
// FormHDClient and runs its FirstLoad.
using System;
using System.Windows.Forms;

namespace HelpDeskClient
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            if (!SingleInstance.Start())
            {
                SingleInstance.ShowFirstInstance();
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ValriRix.FormBase.FormIco = Properties.Resources.apm;
            Application.Run(new FormInitialize());

            SingleInstance.Stop();
        }
    }
}
