// A piece of FormMain written for the build: `ck`, the handler CheckLicense invokes (FormMain.AfterLogin.cs:156)
// and that is missing from the first commit. It shows the licence state the way FormMain_Shown does (FormMain.LoadAndShown.cs:43-44).
using System;
using ValriRix;

namespace AdminConsole
{
    public partial class FormMain : FormBase
    {
        private void ck(object sender, EventArgs e)
        {
            lblLicStatus.Text = licStatus.ToString();
            toolTip1.SetToolTip(lblLicStatus, licMessage);
        }
    }
}
