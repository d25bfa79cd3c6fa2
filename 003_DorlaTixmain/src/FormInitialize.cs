/*
 * Shows a splash form while a background worker waits two seconds, then runs the main client
 * form's first load on the UI thread and finally shows that form and hides itself. The main form
 * is created in Load, before the worker starts, so the worker's calls can use it. Closing the main
 * form closes this one, and a worker error closes it after a message box.
 */
using System;
using System.Windows.Forms;
using ValriRix;

namespace HelpDeskClient
{
    public partial class FormInitialize : FormBase
    {
        private FormHDClient formMain;

        public FormInitialize()
        {
            InitializeComponent();
        }

        private void FormInitialize_Load(object sender, EventArgs e)
        {
            formMain = new FormHDClient();
            formMain.FormClosed += new FormClosedEventHandler(formMain_FormClosed);

            lblText.Text = "Initializing PM Application ...";
            bgwIntialize.RunWorkerAsync();
        }

        void formMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Close();
        }

        private void bgwIntialize_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(2000);

            // Invoke runs this on the UI thread and blocks the worker until FirstLoad returns; an
            // exception from it reaches RunWorkerCompleted as e.Error.
            Invoke(new EventHandler(delegate(object o, EventArgs o2)
                {
                    lblText.Text = "Initializing System ...";
                    formMain.FirstLoad();
                }));

            Invoke(new EventHandler(delegate(object o, EventArgs o2)
            {
                lblText.Text = "Downloading data from FileServer ...";
            }));
        }

        private void bgwIntialize_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, "Initialization failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // Hiding instead of closing keeps this form alive until formMain_FormClosed closes it.
            formMain.Show();
            this.Hide();
        }

        private void llblCance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Ends the whole application, even mid-initialization.
            Application.Exit();
        }
    }
}
