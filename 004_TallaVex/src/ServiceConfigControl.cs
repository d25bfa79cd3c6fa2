/*
 * Shows whether the component looked up by FormInstasller.GinaClientName is installed, lets the
 * user start, reconfigure or stop it, and opens the desktop tools or web portals. LoadGINADetails
 * fills the link boxes from the web service config XML and, when the component is installed, from
 * a two-line link file in the bin folder under the machine's Windows directory. btnInstall_Click
 * checks the button caption that LoadGINADetails and it set against Cls.Constants.StartControl:
 * one branch installs through ClientInstUtil.GinaInstallation, the other rewrites the link file.
 * Every outcome is reported through SetGINAInfo on lblError.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using GeneralLib;
using GeneralLib.Install;
using SydaVan;

namespace Setup
{
    public partial class FormServiceConfig : ValriRix.FormBase
    {
         /// <summary>
         /// Every exception is caught and ignored, so a failure part way through leaves the
         /// controls as far as they had been set.
         /// </summary>
         private  void LoadGINADetails()
        {
            try
            {
                // If the config XML is missing, link stays empty and tbLink is cleared.
                string link = string.Empty;
                if (System.IO.File.Exists(System.IO.Path.Combine(FormDemo.webPagePath, Cls.Constants.ConfigXmlFileName)))
                {
                    SelfServiceComman.WebServiceSettings obj = (SelfServiceComman.WebServiceSettings)SelfServiceComman.SerializeHelper.SerializeFile(System.IO.Path.Combine(FormDemo.webPagePath, Cls.Constants.ConfigXmlFileName), typeof(SelfServiceComman.WebServiceSettings));
                    // The port read from the deserialized settings is placed into
                    // LinkFormatForDesktop to build the default link.
                    link = string.Format(Cls.Constants.LinkFormatForDesktop, obj.WebServicePort);
                }
                tbLink.Text = link;
                ProgramInfo programinfoObj = ProgramInfo.GetProductInfo(FormInstasller.GinaClientName);
                // When installed, the caption becomes "Configure" and the saved link file replaces
                // the default link; otherwise the caption becomes "Start".
                if (programinfoObj.isInstalled)
                {
                    tbGinaStatus.ForeColor = Color.Green;
                    tbGinaStatus.Text = "Service is Started";
                    btnInstall.Text = "Configure";
                    btnUninstall.Enabled = true;
                    // Only the returned Windows path is used here; the drive written to the out
                    // parameter is not read.
                    string drive = string.Empty, path = SydaVan.ClientInstUtil.WindowsDirectory(Environment.MachineName, null, out drive);
                    string configPath = System.IO.Path.Combine(path, Cls.Constants.BinFolderName, Cls.Constants.LinkTextFileName).Replace(Cls.Constants.PathReplaceOld, Cls.Constants.PathReplaceNew);
                    // The bin-folder path is put into PathFormatToCreateFile together with the
                    // machine name, and the file is opened through that path.
                    string pathToRead = string.Format(Cls.Constants.PathFormatToCreateFile, Environment.MachineName, configPath);
                    // The loop stores each line, including the final null, in the next slot. A
                    // file with three or more lines runs past the array, and the outer catch
                    // absorbs that error.
                    string[] readText = new string[3];
                    using (TextReader tr = File.OpenText(pathToRead))
                    {
                        for (int i = 0; true; i++)
                        { 
                          string s;
                                s = tr.ReadLine();
                                readText[i] = s;
                                if (s == null)
                                    break;
                        }
                    }
                    // The first line holds the link with LinkFileMarker removed, and the second
                    // holds the link text.
                    tbLink.Text = readText[0].Replace(Cls.Constants.LinkFileMarker, string.Empty);
                    tbLinkText.Text = readText[1];
                }
                else
                {
                    btnUninstall.Enabled = false;
                    tbGinaStatus.ForeColor = Color.Green;
                    tbGinaStatus.Text = "Service is Stopped";
                    btnInstall.Text = "Start";
                }
            }
                catch
                {
                }
        }
        
        /// <summary>
        /// Error, Success and Warning set red, green or blue before the message is shown. None
        /// clears the label and returns without using message. Any other value keeps the previous
        /// colour.
        /// </summary>
        private  void SetGINAInfo(SelfServiceComman.InfoAction action, string message)
        {
            switch(action)
            {
                case SelfServiceComman.InfoAction.Error:
            lblError.ForeColor = Color.Red;
                    break;
                case  SelfServiceComman.InfoAction.Success:
                    lblError.ForeColor = Color.Green;
                    break;
                case SelfServiceComman.InfoAction.Warning:
                    lblError.ForeColor = Color.Blue;
                    break;
                case SelfServiceComman.InfoAction.None:
                    lblError.Text = string.Empty;
                    return;
            }
            
            lblError.Text = message;
        }

        /// <summary>
        /// Both the link and the link text must be non-empty; otherwise only the ProvideLinkText
        /// error is shown.
        /// </summary>
        private void btnInstall_Click(object sender, EventArgs e)
        {
            if (tbLinkText.Text != string.Empty && tbLink.Text != string.Empty)
            {
                if (btnInstall.Text == Cls.Constants.StartControl)
                {
                    // Starting needs the web service config XML; without it ConnectionFailure is
                    // reported and nothing is installed.
                    if (File.Exists(Path.Combine(FormDemo.webPagePath, Cls.Constants.ConfigXmlFileName)))
                    {
                        string message = string.Empty;

                        string strDrivewindir = string.Empty, strPathwindir = SydaVan.ClientInstUtil.WindowsDirectory(Environment.MachineName, null, out strDrivewindir);
                        // The account file sits in the same bin folder as the link file and is
                        // reached through the same machine-qualified path format.
                        string configPath = Path.Combine(strPathwindir, Cls.Constants.BinFolderName, GardaLinPMServiceManager.Constants.RegAccountFileName).Replace(Cls.Constants.PathReplaceOld, Cls.Constants.PathReplaceNew);
                        string strRegAccountLocal = string.Format(Cls.Constants.PathFormatToCreateFile, Environment.MachineName, configPath);

                        // This call differs from the one in btnUninstall_Click in passing this
                        // account path and true rather than false as the last flag. The message it
                        // returns is shown whether the call succeeds or fails.
                        if (SydaVan.ClientInstUtil.GinaInstallation(Environment.MachineName, tbLink.Text, tbLinkText.Text, null, strRegAccountLocal, true, true, out message))
                        {
                            tbGinaStatus.Text = "Service is Started";
                            btnUninstall.Enabled = true;
                            btnInstall.Text = "Configure";
                            SetGINAInfo(SelfServiceComman.InfoAction.Success, message);
                        }
                        else
                            SetGINAInfo(SelfServiceComman.InfoAction.Error, message);
                    }
                    else
                    {
                        SetGINAInfo(SelfServiceComman.InfoAction.Error, Cls.Constants.ConnectionFailure);
                    }
                }
                else
                {
                    // In the configure branch the link file that LoadGINADetails reads is
                    // overwritten as two Unicode lines: the link formatted with LinkFileFormat,
                    // then the link text.
                    string strDrive = string.Empty;
                    string[] writeText = new string[2];
                    writeText[0] = string.Format(Cls.Constants.LinkFileFormat, tbLink.Text);
                    writeText[1] = tbLinkText.Text;
                    string strPath = SydaVan.ClientInstUtil.WindowsDirectory(Environment.MachineName, null, out strDrive);
                    string configPath = Path.Combine(strPath, Cls.Constants.BinFolderName, Cls.Constants.LinkTextFileName).Replace(Cls.Constants.PathReplaceOld, Cls.Constants.PathReplaceNew);
                    string pathToWrite = string.Format(Cls.Constants.PathFormatToCreateFile, Environment.MachineName, configPath);
                    File.WriteAllLines(pathToWrite, writeText, Encoding.Unicode);
                    SetGINAInfo(SelfServiceComman.InfoAction.Success, Cls.Constants.ConfigurationSuccess);
                }
            }
            else
            {
                SetGINAInfo(SelfServiceComman.InfoAction.Error, Cls.Constants.ProvideLinkText);
            }
        }

        private void ddbDesktop_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The admin executable is the default, so a tag that matches no case still launches
            // it.
            string mainForm = Cls.Constants.AdminExeName, path = FormDemo.adminExePath;
            ddbDesktop.DropDown.Hide();
            // Each item's Tag selects the target; an item with no Tag throws here.
            string Switch = e.ClickedItem.Tag.ToString();
            switch (Switch)
            {
                case Cls.Constants.NamingConventionAdmin:
                    path = FormDemo.adminExePath;
                    mainForm = Cls.Constants.AdminExeName;
                    break;
                case Cls.Constants.NamingConventionUser:
                    path = FormDemo.userExePath;
                    mainForm = Cls.Constants.UserExeName;
                    break;
                case Cls.Constants.NamingConventionHelpDesk:
                    path = FormDemo.helpdeskExePath;
                    mainForm = Cls.Constants.HelpDeskExeName;
                    break;
            }
            System.Diagnostics.Process.Start(System.IO.Path.Combine(path, mainForm));
        }

        private void ddbWeb_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string path = string.Empty, servicePath = string.Empty;
            // GetPortal returns the value used for the URL's first placeholder and sets
            // servicePath for its second.
            string mainForm = GetPortal(out servicePath);
            // The admin portal URL is the default, used when the tag matches no case.
            path = string.Format(Cls.Constants.AdminPortalUrlFormat, mainForm, servicePath);
            ddbWeb.DropDown.Hide();
            string Switch = e.ClickedItem.Tag.ToString();
            switch (Switch)
            {
                case Cls.Constants.NamingConventionAdminWeb:
                    path = string.Format(Cls.Constants.AdminPortalUrlFormat, mainForm, servicePath);
                    break;
                case Cls.Constants.NamingConventionHelpDeskWeb:
                    path = string.Format(Cls.Constants.HelpDeskPortalUrlFormat, mainForm, servicePath);
                    break;
                case Cls.Constants.NamingConventionUserWeb:
                    path = string.Format(Cls.Constants.UserPortalUrlFormat, mainForm, servicePath);
                    break;
            }
            // The chosen URL string is passed straight to Process.Start.
            System.Diagnostics.Process.Start(path);
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
                string message = string.Empty;
                // Uninstalling passes an empty account path and false as the last flag. On success
                // the caption returns to "Start", so the next install click takes the install
                // branch again.
                if (SydaVan.ClientInstUtil.GinaInstallation(Environment.MachineName, tbLink.Text, tbLinkText.Text, null, string.Empty, true, false, out message))
                {
                    SetGINAInfo(SelfServiceComman.InfoAction.Success, "Uninstallation Successful");
                    tbGinaStatus.Text = "Service Stop Failure";
                    btnInstall.Text = "Start";
                }
                else
            {
                        SetGINAInfo(SelfServiceComman.InfoAction.Error, message);
                }
        }

        /// <summary>
        /// The scope must be a GeneralLib.ScopeManagement, or the cast throws. The password counts
        /// as empty only when it equals string.Empty, so a null password returns false.
        /// </summary>
        private static bool IsPasswordEmpty(object scope)
        {
            return ((GeneralLib.ScopeManagement)scope).Password == string.Empty;
        }
    }
}
