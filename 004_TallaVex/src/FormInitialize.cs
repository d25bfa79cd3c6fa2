using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using GeneralLib.FileUtil;
using SelfServiceComman;
using SydaVan;
using ValriRix;

namespace Setup
{
    public partial class FormInitialize:FormBase
    {
        Form formMain;
        
        public FormInitialize()
        {
            InitializeComponent();
        }

        private void FormInitialize_Load(object sender, EventArgs e)
        {
            if (File.Exists(Path.Combine(SSCommanVariables.GetExeDirectory, "ServiceController.exe")))
            {
                // built in a method of its own: Mono compiles a method with the types it names, and FormServiceConfig's
                // fields are of the service manager's types, which an install folder without ServiceController.exe lacks
                formMain = new Func<Form>(() => new FormServiceConfig())();
            }
            else if (System.Diagnostics.Process.GetProcessesByName(Path.GetFileNameWithoutExtension("TallaVex.exe")).Length >1)
            {
                Application.Exit();
                return;
            }
            else
            {
                formMain = new FormDemo();
            }
            formMain.FormClosed += formMain_FormClosed;
            lblText.Text = "Initializing...";
            bgwIntialize.RunWorkerAsync();
            
        }


        void formMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Close();
        }

        private void bgwIntialize_DoWork(object sender, DoWorkEventArgs e)
        {
            string exeDir = SSCommanVariables.GetExeDirectory;
            System.Threading.Thread.Sleep(2000);
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Getting Info..."; }));

            string binZip = Path.Combine(exeDir, "Bin.7z");
            string binDir = Path.Combine(exeDir, "Bin");
            if (File.Exists(binZip) && !Directory.Exists(binDir))
            {
                CompressUtil.ExtractZip(binZip, binDir);
            }
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Deploying Binaries..."; }));

            string msp32Zip = Path.Combine(exeDir, "MSP32.7z");
            string msp32Dir = Path.Combine(exeDir, "MSP32");
            if (File.Exists(msp32Zip) && !Directory.Exists(msp32Dir))
            {
                this.Invoke(new EventHandler((t, u) => { lblText.Text = "Extracting Binaries..."; }));
                CompressUtil.ExtractZip(msp32Zip, msp32Dir);
            }

            try
            {
                string[] mspZips = new string[2] { SydaVan.ClientInstUtil.GardaLinSSLogonProvider32Msi, SydaVan.ClientInstUtil.GardaLinSSLogonProvider64Msi };
                for(int i=0;i<mspZips.Length;i++)
                {
                    var mspZip=mspZips[i];
                    File.Copy(Path.Combine(exeDir, Path.GetFileName(mspZip)), Path.Combine(FormDemo.serviceExePath, Path.GetFileName(mspZip)),true);
                }
            }
            catch { }
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Configuring Binaries..."; }));

            string driverZip = Path.Combine(exeDir, "Driver.7z");
            string driverDir = Path.Combine(exeDir, "Driver");
            if (File.Exists(driverZip) && !Directory.Exists(driverDir))
            {
                this.Invoke(new EventHandler((t, u) => { lblText.Text = "Deploying driver..."; }));
                CompressUtil.ExtractZip(driverZip, driverDir);
            }
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Deploying Files..."; }));

            string msp64Zip = Path.Combine(exeDir, "MSP64.7z");
            string msp64Dir = Path.Combine(exeDir, "MSP64");
            if (File.Exists(msp64Zip) && !Directory.Exists(msp64Dir))
            {
                CompressUtil.ExtractZip(msp64Zip, msp64Dir);
            }
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Deploying Service..."; }));

            string serviceZip = Path.Combine(exeDir, "Service.7z");
            string serviceDir = Path.Combine(exeDir, "Service");
            if (File.Exists(serviceZip) && !Directory.Exists(serviceDir))
            {
                CompressUtil.ExtractZip(serviceZip, serviceDir);
            }
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Deploying Web Files..."; }));

            string webZip = Path.Combine(exeDir, "Web.7z");
            string webDir = Path.Combine(exeDir, "Web");
            if (File.Exists(webZip) && !Directory.Exists(webDir))
            {
                CompressUtil.ExtractZip(webZip, webDir);
            }

            if (File.Exists(Path.Combine(exeDir, "ServiceController.exe")))
            {
                this.Invoke(new EventHandler((t, u) =>
                {
                    lblText.Text = "Loading...";

                    (formMain as FormServiceConfig).FirstLoad();
                }));
            }
            else
            {
                this.Invoke(new EventHandler((t, u) =>
                {
                    lblText.Text = "Loading...";

                    (formMain as FormDemo).LoadDetails();
                }));
            }
            this.Invoke(new EventHandler((t, u) => { lblText.Text = "Starting..."; }));
        }

        private void bgwIntialize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, "Initialization failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            formMain.Show();
            this.Hide();
        }
        
        private void llblCance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Application.Exit();
        }
    }
}
