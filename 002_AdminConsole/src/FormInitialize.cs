using System;
using System.Windows.Forms;

namespace AdminConsole
{
    public partial class FormInitialize : ValriRix.FormBase
    {
        private FormMain formMain;

        #region Constuctors

        public FormInitialize()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Event Handlers

        private void FormInitialize_Load(object sender, EventArgs e)
        {
            this.formMain = new FormMain();

            // Event Handler
            this.formMain.FormClosed += this.formMain_FormClosed;
            this.lblText.Text = "Loading Main Form...";

            this.bgwIntialize.RunWorkerAsync();
        }

        private void formMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Close();
        }

        private void bgwIntialize_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(2000);
            this.Invoke(new EventHandler(delegate { lblText.Text = "Loading Main Form..."; formMain.FirstLoad(); }));
            this.Invoke(new EventHandler(delegate { lblText.Text = "Loading Dashboard data..."; }));
        }

        private void bgwIntialize_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, "Initialization failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            this.formMain.Show();
            this.Hide();
        }

        private void llblCance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Application.Exit();
        }
        #endregion Event Handlers
    }
}
