using System;
using System.Diagnostics;
using System.Windows.Forms;
using GeneralLib.FormUtil;
using GeneralLib;
using System.ServiceModel;
using ValriRix;
using ADLibrary;
using AdminConsole.Properties;
using SelfServiceComman;
using ISSManager;

namespace AdminConsole
{
    public partial class FormMain : FormBase
    {
        #region Event Handles

#if OTHER_VERSION
        private void FormMain_Load(object sender, EventArgs e)
        {
            LoadScopes();
        }
#endif

        private void FormMain_Shown(object sender, EventArgs e)
        {
            if (licStatus != LicStatus.Registered)
            {
                FormTrialInfo trial = new FormTrialInfo(licStatus, licMessage);
                DialogResult result = trial.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    Process.Start("https://www.vendor.example/buy");
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    UcWebService ucWebSite = new UcWebService(2);
                    ucWebSite.ShowDialog();
                }
            }

            lblLicStatus.Text = licStatus.ToString();
            toolTip1.SetToolTip(lblLicStatus, licMessage);
        }

        #endregion // Event Handler
    }


}
