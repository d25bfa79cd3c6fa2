/*
 * Creates and registers an IIS website from the values typed into three text boxes. The handler
 * validates the boxes, checks the application pool, then creates the site on the entered port,
 * served from the web page folder. On success it writes the port, site name and pool into a
 * settings file, locks the inputs, records install details in the registry, copies a file from the
 * service folder into the web folder, and shows a confirmation. Each failure stops the handler and
 * reports the problem in the info area.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GeneralLib.WebServerUtil;
using SelfServiceComman;
using ValriRix;
using GeneralLib.FormUtil;

namespace Setup
{
    public partial class FormServiceConfig : FormBase
    {
        private void ConfigureIisWebsite(object sender, EventArgs e)
        {
            SetInfo(InfoAction.BEGIN, "");
            string message = string.Empty;
            int siteId;

            // If any of the three boxes is empty, each empty box gets its own error marker and the
            // handler returns before touching IIS.
            if (tbApplicationPool.Text == string.Empty ||
                tbWebsitename.Text == string.Empty ||
                tbWebPort.Text == string.Empty)
            {
                List<Control> requiredFields = new List<Control>();
                requiredFields.Add(tbApplicationPool);
                requiredFields.Add(tbWebsitename);
                requiredFields.Add(tbWebPort);
                foreach (Control field in requiredFields)
                {
                    if (field.Text == string.Empty)
                    {
                        errorProvider1.SetError(field, StringTable.StringTable.GetString(25790));
                    }
                }
                return;
            }

            try
            {
                // The pool check must succeed before site creation, and its out message is the
                // text shown to the user on failure.
                if (!IISUtil.CheckAppPool(tbApplicationPool.Text,
                        IISAppPoolVersion.InRegesiterMode, iisversion, out message))
                {
                    SetInfo(InfoAction.ERROR, message);
                    lblIISstatus.Text = message;
                    return;
                }

                // Convert.ToInt32 throws on non-numeric or out-of-range port text, for example
                // "80a", and control goes to the catch block instead of returning here.
                if (!IISUtil.CreateWebSite(tbWebsitename.Text, Convert.ToInt32(tbWebPort.Text),
                        FormDemo.webPagePath, tbApplicationPool.Text,
                        iisversion, out siteId, out message))
                {
                    SetInfo(InfoAction.ERROR, message);
                    lblIISstatus.Text = message;
                    return;
                }

                // The extra links appear only when runFirst is true, while the web dropdown is
                // shown after every successful creation.
                ddbWeb.Visible = true;
                llblWeb.Visible = runFirst;
                lbtnuser.Visible = runFirst;
                lbtnHelpdesk.Visible = runFirst;

                WebServiceSettings settings = (WebServiceSettings)LoadWebServiceSettings(
                    Path.Combine(FormDemo.webPagePath, StringTable.StringTable.GetString(25416)));
                // If no settings were loaded, a fresh object is used so the port, name and pool
                // are still saved.
                if (settings == null)
                {
                    settings = new WebServiceSettings();
                }
                settings.WebServicePort = Convert.ToInt32(tbWebPort.Text);
                settings.WebsiteName = tbWebsitename.Text;
                settings.ApplicationPool = tbApplicationPool.Text;
                SaveWebServiceSettings(settings,
                    Path.Combine(FormDemo.webPagePath, StringTable.StringTable.GetString(25464)));

                rbtnWebConfig.BackColor = GetButtonBackColor(FormBase.themeManager);
                SetInfo(InfoAction.CAPTION, StringTable.StringTable.GetString(25512));
                btnNext.Text = StringTable.StringTable.GetString(25574);
                btnNext.Visible = false;
                btnCancel.Text = StringTable.StringTable.GetString(25588);

                // The indexer is used rather than Add, so two keys resolving to the same string
                // overwrite each other instead of throwing. The timestamp uses the invariant
                // culture so it is written the same way on every locale.
                Dictionary<string, string> items = new Dictionary<string, string>();
                items[StringTable.StringTable.GetString(25602)] =
                    DateTime.Now.ToString(CultureInfo.InvariantCulture);
                items[StringTable.StringTable.GetString(25614)] =
                    Assembly.GetExecutingAssembly().GetName().Version.ToString();
                items[StringTable.StringTable.GetString(25632)] = FormDemo.webPagePath;

                // Disabling the inputs and hiding the create button stops the same site from being
                // created twice from this screen.
                tbApplicationPool.Enabled = false;
                tbWebsitename.Enabled = false;
                tbWebPort.Enabled = false;
                btnCreate.Visible = false;

                GeneralLib.RegUtil.RegUtils.RegisterApplication(SSCommanVariables.ApplicationName,
                    InstallMode.ServerWeb.ToString(), items);

                // The overwrite flag lets a rerun replace a file already present in the web
                // folder.
                File.Copy(Path.Combine(FormDemo.serviceExePath, StringTable.StringTable.GetString(25644)),
                    Path.Combine(FormDemo.webPagePath, StringTable.StringTable.GetString(25686)), true);

                MessageBox.Show(StringTable.StringTable.GetString(25728),
                    SSCommanVariables.ApplicationName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // The steps completed before the exception, such as site creation and the settings
                // save, are not rolled back.
                SetInfo(InfoAction.ERROR, ex.Message);
                lblIISstatus.Text = message;
            }
        }
    }
}
