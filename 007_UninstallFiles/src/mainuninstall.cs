using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using ValriRix;

namespace MainUinstall
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main(string[] arg)
        {
            if (ResourceStrings.StringLookup.GetBoolean(28))
            {
                return;
            }
            if (arg != null && arg.Length != 0)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Startup.Initializer.Initialize();
                FormBase.FormIco = MainUinstall.Properties.Resources.apm;
                Application.Run(new Form1());
                return;
            }
            string windowsDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows);
            string TargetDir = System.IO.Path.Combine(windowsDir.Length != 0 ? windowsDir : System.IO.Path.GetTempPath(), ResourceStrings.StringLookup.GetString(4608));
            Directory.CreateDirectory(TargetDir);
            File.Copy(System.Reflection.Assembly.GetExecutingAssembly().Location, Path.Combine(TargetDir, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), true);
            string[] UninstallCandidates = new string[6]
            {
                ResourceStrings.StringLookup.GetString(4620),
                ResourceStrings.StringLookup.GetString(4654),
                ResourceStrings.StringLookup.GetString(4700),
                ResourceStrings.StringLookup.GetString(4758),
                ResourceStrings.StringLookup.GetString(4790),
                ResourceStrings.StringLookup.GetString(4826)
            };
            for (int i_th = 0; i_th < UninstallCandidates.Length; i_th++)
            {
                string itemDiskUninstall = UninstallCandidates[i_th];
                File.Copy(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), itemDiskUninstall), Path.Combine(TargetDir, itemDiskUninstall), true);
            }
            // this build reads its resources (the icon) through the System.Resources.Extensions package: the copy needs it too
            foreach (string itemPackage in new[] { "System.Resources.Extensions.dll", "System.Memory.dll", "System.Runtime.CompilerServices.Unsafe.dll" })
                File.Copy(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), itemPackage), Path.Combine(TargetDir, itemPackage), true);
            System.Diagnostics.Process.Start(System.IO.Path.Combine(TargetDir, Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location)), ResourceStrings.StringLookup.GetString(4880));
            Application.Exit();
        }
    }
}
