/*
 * Code for the setup form that shows status text, runs the IIS install and website configuration
 * from background workers, starts the installed programs, confirms exit, and sets up and reads the
 * database through the service. CreateDataBase makes sure the database's Windows service is up. It
 * then creates the database with the shared GeneralVariables.GetExeDirectory pointed at the
 * service folder, saves the settings XML there and asks a running service to reload them.
 * GetDBManagement and GetPortal read state back from the service and from the web app's config and
 * IIS bindings, and GetProcessOwner asks WMI about one process.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using ValriRix;
using GeneralLib.WebServerUtil;
using GeneralLib.Install;
using SelfServiceComman;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;


namespace Setup
{
    public partial class FormServiceConfig : FormBase
    {
    /// <summary>
    /// Clear empties the label and returns at once, so its text argument is ignored and the colour
    /// is left as it was. Any other action sets the text, and an action the switch does not list
    /// keeps the previous colour.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
private void SetInfo(InfoAction action, string text)
{
	if (action == InfoAction.Clear)
	{
		SetControlText(this.lblMaiInfo, "");
		return;
	}
	switch (action)
	{
		case InfoAction.Success:
			SetForeColor(this.lblMaiInfo, GetGreenColor());
			break;
		case InfoAction.Error:
			SetForeColor(this.lblMaiInfo, GetRedColor());
			break;
		case InfoAction.Invoke:
			SetForeColor(this.lblMaiInfo, GetBlueColor());
			break;
	}
	SetControlText(this.lblMaiInfo, text);
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private void bgwWebServiceConfig_DoWork(object sender, DoWorkEventArgs e)
{
	InvokeDelegate(this, new EventHandler(this.ConfigureIisWebsite));
}
    /// <summary>
    /// The progress form is closed only here, when the worker finishes, whatever
    /// ConfigureIisWebsite reported.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
private void bgwWebServiceConfig_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

	{
		CloseForm(this.formprogress);
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
private void bgwIISInst_DoWork(object sender, DoWorkEventArgs e)

	{
// A new handler is built on every run, with its message reset, so no result from an earlier
// install run carries over.
IisInstallHandler h = new IisInstallHandler();
h.Form = this;
		h.message = string.Empty;
		InvokeDelegate(this, new EventHandler(h.RunInstallSteps));
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
void bgwIISInst_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

	{
		CloseForm(this.formprogress);
	}

    /// <summary>
    /// The three link handlers each start a program whose path joins a stored install folder with a
    /// file name from the string table.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
private void llblAdminConsole_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
	StartProcess(CombinePaths(FormDemo.adminExePath, StringTable.StringTable.GetString(22604)));
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private void llblHelpdesk_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
	StartProcess(CombinePaths(FormDemo.helpdeskExePath, StringTable.StringTable.GetString(22660)));
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private void llblUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
{
	StartProcess(CombinePaths(FormDemo.userExePath, StringTable.StringTable.GetString(22710)));
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private void btnCancel_Click(object sender, EventArgs e)
{
	// Cancel on the prompt changes nothing; OK deletes a file beside the setup exe only when not
	// in install mode, then exits.
	if (System.Windows.Forms.DialogResult.OK == ShowMessageBox(StringTable.StringTable.GetString(22764), SelfServiceComman.SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk))
	{
		if (!this.install)
		{
DeleteFile(CombinePaths(GetExeDirectory(), StringTable.StringTable.GetString(22828)));
		}
		ExitApplication();
	}
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private bool CreateDataBase(SelfServiceComman.DBManagement management, out string message)
{
	bool flag = false;
	message = "";
	try
	{
		// The service to check is picked by comparing the edition with a string-table value,
		// ignoring case.
		string serviceName = string.Equals(management.Edition, StringTable.StringTable.GetString(22870), System.StringComparison.InvariantCultureIgnoreCase) ? StringTable.StringTable.GetString(22920) : StringTable.StringTable.GetString(22894);
		ServiceState serv = QueryServiceState(serviceName);
		if (serv == ServiceState.Stop)
		{
			// A stopped service is started, and the state is queried again after a one-second
			// wait, giving it time to report as started.
			StartWinService(serviceName);
			Thread.Sleep(1000);
		}
		serv = QueryServiceState(serviceName);
		// File-system editions go on whatever the service state, since their storage is files
		// rather than the service.
		if (management.Edition.IsFileSystem || serv == ServiceState.Start || serv == ServiceState.Exists)
		{
			SelfServiceComman.ServiceSetting serviceSetting = (SelfServiceComman.ServiceSetting)LoadServiceSettings(CombinePaths(FormDemo.serviceExePath, StringTable.StringTable.GetString(22956)));
			// the storage (the file edition's tables) is the service's, in its own Config folder, not the installer's
			string installerDirectory = GeneralLib.GeneralVariables.GetExeDirectory;
			GeneralLib.GeneralVariables.GetExeDirectory = FormDemo.serviceExePath;
			bool created;
			// Null settings leave created false without calling CreateDatabase, so the method
			// returns false with an empty message.
			try { created = serviceSetting != null && CalneVan.ServiceHelperUtil.CreateDatabase(management, out message); }
			finally { GeneralLib.GeneralVariables.GetExeDirectory = installerDirectory; }
			if (created)
			{
				XElement database_setting = (XElement)ParseXElement(GetXmlStringFromDBManagement(management));
				SaveXElement(database_setting, CombineThreePaths(FormDemo.serviceExePath, StringTable.StringTable.GetString(22998), StringTable.StringTable.GetString(23030)));
				// The flag is set once the XML is saved, so a later failure to reach the service
				// still returns true, with the exception text as the message.
				flag = true;
				ISSManager.ServiceClient client = new ISSManager.ServiceClient(serviceSetting.Host, serviceSetting.TcpPort.ToString());
				ISSManager.ICommonClient common_client = client.GetCommonClient(out message);
				if (IsServiceRunning(client))
				{
					RefreshDBManagement2(common_client);
				}
				// This success text overwrites any message GetCommonClient wrote.
				message = StringTable.StringTable.GetString(23074);
			}
		}
		else
		{
			// Reached when an edition that is not file-system has a service that is neither
			// started nor merely existing after the start attempt.
			message = StringTable.StringTable.GetString(23136);
		}
	}
	catch (System.Exception ex)
	{
		message = (string)GetExceptionMessage(ex);
	}
	return flag;
}
    /// <summary>
    /// Returns null when the service is not running or on any exception, including null settings
    /// failing at the Host access; the message is discarded.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
private SelfServiceComman.DBManagement GetDBManagement()
{
	string message = string.Empty;
	SelfServiceComman.DBManagement result = null;
	try
	{
		SelfServiceComman.ServiceSetting serviceSetting = (SelfServiceComman.ServiceSetting)LoadServiceSettings(CombinePaths(FormDemo.serviceExePath, StringTable.StringTable.GetString(23330)));
		ISSManager.ServiceClient client = new ISSManager.ServiceClient(serviceSetting.Host, serviceSetting.TcpPort.ToString());
		ISSManager.ICommonClient common_client = client.GetCommonClient(out message);
		if (IsServiceRunning(client))
		{
			result = common_client.DBStatus(out message);
		}
	}
	catch (System.Exception ex)
	{
		message = (string)GetExceptionMessage(ex);
	}
	return result;
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private string GetPortal(out string bindingInfo)
{
	string message = string.Empty;
	bindingInfo = string.Empty;
	try
	{
		// With no config file, both the result and bindingInfo stay empty.
		if (CheckFileExists(CombinePaths(FormDemo.webPagePath, StringTable.StringTable.GetString(23372))))
		{
			XElement appElement = (XElement)LoadXElement(CombinePaths(FormDemo.webPagePath, StringTable.StringTable.GetString(23420)));
			object siteElement = GetChildElement(appElement, ToXName(StringTable.StringTable.GetString(23492)));
			if (siteElement == null)
			{
				// A missing site element is replaced by an empty one, so it leads to the same
				// prompt as an empty value.
				siteElement = new XElement((XName)ToXName(StringTable.StringTable.GetString(23518)), "");
			}
			string siteValue = (string)GetElementValue(siteElement);
			if (IsNullOrEmptyString(siteValue))
			{
				ShowMessageBox(StringTable.StringTable.GetString(23634), SelfServiceComman.SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
				string SiteName = string.Empty;
				int SID = IISUtil.GetSiteId(siteValue, out SiteName);
				Microsoft.Web.Administration.Site site = (Microsoft.Web.Administration.Site)GetIisSiteDetail(SID.ToString());
				// Only the first binding of the site is read, once for the returned value and once
				// for bindingInfo.
				message = GetAttributeValue2(((Microsoft.Web.Administration.ConfigurationElementCollectionBase<Microsoft.Web.Administration.Binding>)GetSiteBindings(site))[0], StringTable.StringTable.GetString(23544)).ToString();
				bindingInfo = GetAttributeValue2(((Microsoft.Web.Administration.ConfigurationElementCollectionBase<Microsoft.Web.Administration.Binding>)GetSiteBindings(site))[0], StringTable.StringTable.GetString(23564)).ToString();
				string[] siteAdress = ((IEnumerable<string>)SplitString(bindingInfo, new char[]
				{
					':'
				})).ToArray();
				// For example, a binding of ":80:" splits into "", "80", ""; the empty first part
				// makes bindingInfo the string-table prefix followed by "80".
				if (EqualsString(siteAdress[0], StringTable.StringTable.GetString(23604)) || IsNullOrEmptyString(siteAdress[0]))
				{
					bindingInfo = (string)ConcatStrings(StringTable.StringTable.GetString(23610), siteAdress[1]);
				}
			}
		}
	}
	catch (System.Exception ex)
	{
		// Errors are shown in a box, and whatever the result and bindingInfo held before the
		// exception is returned.
		ShowMessageBox(GetExceptionMessage(ex), SelfServiceComman.SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
	}
	return message;
}
    [MethodImpl(MethodImplOptions.NoInlining)]
private void FormServiceConfig_FormClosing(object sender, FormClosingEventArgs e)
{
	// Closes caused by an application exit call skip the prompt, so exiting from here or from
	// btnCancel does not ask twice.
	if (e.CloseReason == System.Windows.Forms.CloseReason.ApplicationExitCall)
	{
		return;
	}
	if (System.Windows.Forms.DialogResult.OK != ShowMessageBox(StringTable.StringTable.GetString(23712), SelfServiceComman.SSCommanVariables.ApplicationName, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk))
	{
		return;
	}
	if (!this.install)
	{
		DeleteFile(CombinePaths(GetExeDirectory(), StringTable.StringTable.GetString(23776)));
	}
	ExitApplication();
}
    [MethodImpl(MethodImplOptions.NoInlining)]
public string GetProcessOwner(int processid)
{
            // The process id is placed between two string-table pieces to form the WMI query.
            string data = StringTable.StringTable.GetString(23818) + processid + StringTable.StringTable.GetString(23916);
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(data);
            ManagementObjectCollection moc = searcher.Get();
            foreach (ManagementObject mo in moc)
            {
                string[] array = new string[2];
                array[0] = string.Empty;
                array[1] = string.Empty;
                // The invoked method fills the two-element array, and a return code of 0 marks
                // success, so array[0] holds the answer.
                if (Convert.ToInt32(mo.InvokeMethod(StringTable.StringTable.GetString(23922), array)) == 0)
                {
                    return array[0];
                }
            }
            // Returned when no object matched or no call returned 0.
            return StringTable.StringTable.GetString(23942);
    }
    }
}
