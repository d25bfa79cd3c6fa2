/*
 * Configures Windows Forms, assigns the shared form icon, then runs FormInitialize as the main
 * form.
 */
using System;
using System.Windows.Forms;
using ADLibrary;
using ValriRix;
using AdminConsole.Properties;
using SelfServiceComman;

namespace AdminConsole {
    static class Program {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main() {
            // Must run before any window is created, otherwise Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            ValriRix.FormBase.FormIco = AdminConsole.Properties.Resources.apm;
            Application.Run(new FormInitialize());
        }
    }
}
