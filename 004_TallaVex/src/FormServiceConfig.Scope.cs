/*
 * Keeps the list of domain scopes in an XML domain-settings file under the service's Config folder
 * and drives the wizard step that edits it. SaveScope merges one scope into that file, writes it
 * back, then seeds a per-scope folder through DoCopyDefaultSettingsToDomainFolder. PopulateGrid
 * flattens the stored scopes into a DataTable, EditScope opens an edit dialog whose save callback
 * is SaveScope, and ScopeStatus checks one stored scope. Each of these reloads the file from disk
 * rather than holding it in memory. SetNextStep points the radio buttons, info label and selected
 * tab at whichever configuration is reported missing.
 */
using ADLibrary;
using GeneralLib;
using SelfServiceComman;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using static SelfServiceComman.SSCommanVariables;

namespace Setup
{
    public partial class FormServiceConfig : ValriRix.FormBase
    {
        /// <summary>
        /// Subfolder of the service executable path that holds the domain settings file and one
        /// folder per scope.
        /// </summary>
        private const string ServiceFolderName = "Config";

        /// <summary>
        /// Removed from copied file names, so a source file "DefaultRules.xml" lands in the scope
        /// folder as "Rules.xml".
        /// </summary>
        private const string DefaultFilePrefix = "Default";

        /// <summary>
        /// Values not handled by the switch leave the form unchanged.
        /// </summary>
        private void SetNextStep(MissingConfiguration missingConfiguration)
        {
            switch (missingConfiguration)
            {
                case MissingConfiguration.Service:

                    lblInfo.Text = string.Empty;

                    rbtnServiceConfig.Checked = true;
                    break;

                case MissingConfiguration.Database:

                    rbtnDatabase.Checked = true;

                    lblInfo.Text = SELFSERVICE_LANCEPM_NOTCFG;

                    // Selects the second-to-last tab, so with four tabs this is index 2; this
                    // depends on tab order, not on a fixed index.
                    headerTabControl.SelectedIndex = headerTabControl.TabPages.Count - 2;
                    break;

                case MissingConfiguration.Scope:

                    lblInfo.Text = Properties.Resources.ERR_SERVICE_CONFIGURATION_TEXT;

                    rbtnScopeConfig.Checked = true;

                    // Unlike the other cases, this uses a fixed tab index.
                    headerTabControl.SelectedIndex = 1;
                    break;

                case MissingConfiguration.WebService:

                    rbtnWebConfig.Checked = true;

                    // The web service step is the last tab, so Next is relabelled as Finish.
                    btnNext.Text = Properties.Resources.BTN_FINISH;

                    lblInfo.Text = Properties.Resources.LS_RegistrationLicense;

                    headerTabControl.SelectedIndex = headerTabControl.TabPages.Count - 1;
                    break;
            }
        }

        /// <summary>
        /// Returns true only when writing the settings file and the copy call both finish without
        /// throwing. The copy call's message is discarded, so errors it catches itself still yield
        /// true.
        /// </summary>
        private bool SaveScope(ScopeManagement scopeMgmt)
        {
            bool ret = false;
            DomainSettings domSettings;
            int found = -1;

            // When the file does not exist, this freshly constructed instance is the one merged
            // into and written out.
            domSettings = new DomainSettings();

            if (File.Exists(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName)))
                domSettings = (DomainSettings)DoXMLDeserialize(XElement.Load(
                    Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName)).ToString());

            // The match ignores case, so "OU=Sales,DC=x" and "ou=sales,dc=x" update one entry
            // instead of adding a second.
            found = domSettings.Scopes.FindIndex(sm => string.Equals(sm.Scope, scopeMgmt.Scope, StringComparison.InvariantCultureIgnoreCase));

            if (found < 0)
                domSettings.Scopes.Add(scopeMgmt);
            else
            {
                // An existing entry is updated field by field, so the stored Scope takes the
                // casing of the new value.
                domSettings.Scopes[found].Scope = scopeMgmt.Scope;
                domSettings.Scopes[found].Username = scopeMgmt.Username;
                domSettings.Scopes[found].ScopeName = scopeMgmt.ScopeName;
                domSettings.Scopes[found].Password = scopeMgmt.Password;
                domSettings.Scopes[found].DomainName = scopeMgmt.DomainName;

                // Domain controllers are replaced, not merged, each one stored through ToString.
                domSettings.Scopes[found].DomainControllers.Clear();
                foreach (var d in scopeMgmt.DomainControllers)
                    domSettings.Scopes[found].DomainControllers.Add(d.ToString());
            }

            try
            {
                string message = string.Empty;
                // Parsing the serialized text means malformed output throws into the catch before
                // anything is written.
                XElement xe = XElement.Parse(domSettings.ConvertInstanceToString());

                //grava file de settings de dominios e copia os defaults para o diretorio do dominio
                xe.Save(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName));

                // Runs after the settings file is saved, so the scope stays recorded even when
                // seeding its folder fails.
                DoCopyDefaultSettingsToDomainFolder(scopeMgmt.Scope, out message);

                ret = true;

                // Reached only after both the save and the copy call return without throwing.
                DomainSettings.ConfiguredScopes = null;
            }
            catch (Exception ex)
            {
                ret = false;
                // The exception text is shown through SetInfo and false is returned.
                SetInfo(InfoAction.Error, ex.Message);
            }
            return ret;
        }

        /// <SUMMARY>
        /// Copia os settings default do servico para a pasta do dominio
        /// </SUMMARY>
        /// <PARAM name="scopeDn">Scope</PARAM>
        /// <PARAM name="message">Mensagem de erro</PARAM>
        public static void DoCopyDefaultSettingsToDomainFolder(string scopeDn, out string message)
        {
            string destPath = null;
            string prop = null;
            string sourcePath = null;
            int count = 0;
            string strBkpPath = null;

            try
            {
                message = string.Empty;

                // The folder is named after the scope string itself, so the scope must be usable
                // as a directory name.
                destPath = Path.Combine(FormDemo.serviceExePath, ServiceFolderName, scopeDn);

                // All seeding happens only when the scope folder is new; an existing folder, even
                // a partly filled one, is left as it is and message stays empty.
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);

                    //copia os files de workfolders
                    try
                    {
                        // Top-level files of the CAS folder are copied, skipping targets that
                        // already exist; any exception ends this step silently and moves on to the
                        // property files.
                        string[] lWP = Directory.GetFiles(Path.Combine(FormDemo.serviceExePath, "CAS"), "*", SearchOption.TopDirectoryOnly);

                        for (count = 0; count < lWP.Length; count++)
                        {
                            sourcePath = lWP[count];

                            strBkpPath = Path.Combine(destPath, Path.GetFileName(sourcePath).Replace(DefaultFilePrefix, string.Empty));

                            if (!File.Exists(strBkpPath))
                                File.Copy(sourcePath, strBkpPath);
                        }
                    }
                    catch { }

                    //copia as defaults properties 
                    try
                    {
                        prop = Path.Combine(destPath, PropertyFilesDirName);
                        // Copies use overwrite false, so an exception stops the remaining property
                        // copies without any report.
                        Directory.CreateDirectory(prop);

                        string[] lProps = Directory.GetFiles(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, PropertyFilesDirName, DefaultPropertyFilesDirName), "*", SearchOption.TopDirectoryOnly);

                        for (count = 0; count < lProps.Length; count++)
                        {
                            sourcePath = lProps[count];

                            strBkpPath = Path.Combine(prop, Path.GetFileName(sourcePath));

                            File.Copy(sourcePath, strBkpPath, false);
                        }
                    }
                    catch { }

                    // Reads the account management settings from the new scope folder. If the file
                    // is absent, Load throws, the outer catch stores the text in message, and
                    // because the folder now exists, later calls skip this whole block.
                    XElement xe = XElement.Load(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, scopeDn, AccMgmtSettingsFileName));

                    // The scope's object GUID is looked up by its DN and appended to
                    // ListSelfService before the settings are written back to the same file.
                    AccountManagement settings = (AccountManagement)AccountManagement.DoXMLDeserialize(xe.ToString());

                    //insere o scope no array ListDomains
                    settings.ssSelfService.ListSelfService.Add(ADCommonMethods.GetObjectGuidFromDn(new List<string>() { scopeDn }, scopeDn)[scopeDn]);

                    XElement.Parse((string)settings.DoXMLSerialize()).Save(
                        Path.Combine(FormDemo.serviceExePath, ServiceFolderName, scopeDn, AccMgmtSettingsFileName));
                }
            }
            catch (Exception ex)
            {
                // Errors are returned through message, never thrown to the caller.
                message = ex.Message;
            }
        }

        /// <summary>
        /// Columns are untyped, and the table stays empty when the settings file is missing.
        /// Controllers are joined with "; ", so "dc1" and "dc2" become "dc1; dc2".
        /// </summary>
        DataTable PopulateGrid()
        {

            DataTable dt = null;
            XElement xe = null;
            DomainSettings domSettings;

            dt = new DataTable();

            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("DomainName"),
                new DataColumn("ScopeName"),
                new DataColumn("Scope"),
                new DataColumn("Username"),
                new DataColumn("Password"),
                new DataColumn("DomainControllers")
            });

            if (File.Exists(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName)))
            {
                xe = XElement.Load(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName));

                domSettings = (DomainSettings)DoXMLDeserialize(xe.ToString());

                foreach (ScopeManagement s in domSettings.Scopes)
                    dt.Rows.Add(s.DomainName, s.ScopeName, s.Scope, s.Username, s.Password, string.Join("; ", s.DomainControllers));
            }
            return dt;
        }

        /// <summary>
        /// Unlike SaveScope, the lookup here compares case-sensitively. A scope that is not found
        /// passes null to SetScopeManagement. A missing settings file makes Load throw.
        /// </summary>
        private void EditScope(string scope)
        {
            ServiceController.FormNewScopeManagement f;
            XElement xe;
            DomainSettings domSettings;

            f = new ServiceController.FormNewScopeManagement();

            xe = XElement.Load(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName));

            domSettings = (DomainSettings)DoXMLDeserialize(xe.ToString());

            ScopeManagement sScopeMgmt = domSettings.Scopes.Find(sm => sm.Scope == scope);

            f.ShowHelp = false;
            f.SetScopeManagement(sScopeMgmt);

            Form editScopeForm = new ValriRix.FormBase();
            editScopeForm.Name = "FormEditScope";
            editScopeForm.Size = f.Size;
            // The fixed height replaces the height taken from the control's size; the width stays.
            editScopeForm.Height = 450;
            editScopeForm.FormBorderStyle = FormBorderStyle.None;

            f.Dock = DockStyle.Fill;
            f.HeaderText = string.Format(ASMResources.MSG_CHANGE_SCOPE, scope);
            // Saving from the dialog goes back through SaveScope, so the edit is merged and the
            // folder is seeded like any other save.
            f.saveScope = new SSCommanVariables.SaveScope(SaveScope);

            editScopeForm.Controls.Add(f);
            editScopeForm.ShowInTaskbar = false;
            OpenChildDialog(this, editScopeForm);
        }

        /// <summary>
        /// Returns "OK", the message from CheckScopeStatus when the check fails, or an exception's
        /// text; it never throws.
        /// </summary>
        private string ScopeStatus(string scope)
        {
            string status = "OK";
            DomainSettings domSettings;
            XElement xe;
            ScopeManagement sScopeMgmt;

            try
            {
                string message = string.Empty;

                xe = XElement.Load(Path.Combine(FormDemo.serviceExePath, ServiceFolderName, DomainSettingsFileName));

                domSettings = (DomainSettings)DoXMLDeserialize(xe.ToString());
                sScopeMgmt = domSettings.Scopes.Find(sm => sm.Scope == scope);

                if (!ADCommonMethods.CheckScopeStatus(sScopeMgmt, (ProgressDelegate)null, out message))
                    status = message;
            }
            catch (Exception ex)
            {
                status = ex.Message;
            }
            return status;
        }
    }
}
