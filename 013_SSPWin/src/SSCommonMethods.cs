/*
 * Shared static helpers for the self-service app: loading and saving XML settings text, finding a
 * scope's management entry, seeding a per-domain configuration folder from default files, sending
 * mail from a stored server configuration, and converting between DataTable rows and typed lists.
 * LoadSettings is the common reader. It tries the user config directory first, then a "Settings"
 * folder under the deploy directory recorded in the current-user registry. GetScopeMgmt, Sendmail
 * and GetPageSize all parse the text it returns. SaveSettings writes only to the config directory,
 * so a saved file hides any deployed copy on later loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using GeneralLib.RegUtil;
using GeneralLib.MailUtil;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Data;
using GeneralLib;
using WelleTor;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
namespace SelfServiceComman
{
         public static partial class SSCommonMethods
    {

        public delegate void Progress(string text);

        #region Load and Save

        /// <summary>
        /// To load XML file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string LoadSettings(string fileName)
        {
            // Stays empty when neither location has the file, and the caller then gets an empty
            // string.
            string returnString = string.Empty;
            string configPath = System.IO.Path.Combine(SSCommanVariables.GetConfigDirectory, fileName);
            if (File.Exists(configPath))
            {
                // XML file available in config directory created by user.
                returnString = XElement.Load(configPath).ToString();
            }
            else
            {
                // Look for the XML file deployed along with the installation.
                string filePath = string.Empty;
                // If the registry has no entries, filePath stays empty and the fallback path
                // becomes "Settings\fileName", relative to the current working directory.
                Dictionary<string, string> dictReg = RegUtils.GetRegisteredDetails(SSCommanVariables.ApplicationName, RegUtils.RegisterPath.CurrentUser);
                // If the reg key contains deploy directory path, use the XML file from that path.
                if (dictReg.Count > 0)
                {
                    // Throws KeyNotFoundException if the registry entries exist but lack the
                    // deploy-directory key.
                    filePath = dictReg[RegUtils.CommonRegkeyNames.DeployDirectory];
                }

                // For a deploy directory "C:\App" and "PageSize.xml", this gives
                // "C:\App\Settings\PageSize.xml".
                string deployPath = System.IO.Path.Combine(System.IO.Path.Combine(filePath, "Settings"), fileName);
                if (File.Exists(deployPath))
                {
                    // XML file deployed in deploy directory.
                    returnString = XElement.Load(deployPath).ToString();
                }
            }

            return returnString;
        }

        /// <summary>
        /// To save xml file
        /// </summary>
        /// <param name="settingStr"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool SaveSettings(string settingStr, string fileName)
        {
            bool success = false;
            // Null or empty text writes nothing and returns false.
            if (!string.IsNullOrEmpty(settingStr))
            {
                try
                {
                    string fileFullPath = System.IO.Path.Combine(SSCommanVariables.GetConfigDirectory, fileName);
                    // Parsing first makes malformed text fail before any file is touched. Parse
                    // errors and write errors are swallowed and reported only as false.
                    XElement xFormNotesDesc = XElement.Parse(settingStr);
                    xFormNotesDesc.Save(fileFullPath);
                    success = true;
                }
                catch (Exception)
                {
                }
            }
            return success;
        }

        #endregion

        #region Get Scope Management

        /// <summary>
        /// gets scope management details from config file
        /// </summary>
        /// <param name="scope"></param>
        /// <returns></returns>
        public static ScopeManagement GetScopeMgmt(string scope)
        {
            // Domain settings are reloaded from disk on every call. List.Find returns null when no
            // scope matches, compared case-insensitively.
            DomainSettings objDomainSetings = DomainSettings.ConvertStringToInstance(SSCommonMethods.LoadSettings(SSCommanVariables.DomainSettingsFileName));
            ScopeManagement objScopeManagement =
                objDomainSetings.Scopes.ToList().Find(x => x.Scope.Equals(scope, StringComparison.OrdinalIgnoreCase));

            return objScopeManagement;

        }
        #endregion

        #region Copy Default setting folder to domain folder
        /// <summary>
        /// Copy default setting folder to domain folder.
        /// </summary>
         [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DoCopyDefaultSettingsToDomainFolder(string scopeDn, out string message)
        {
            try
            {
                // The out parameter is set before anything can throw, so it is always assigned. It
                // ends up empty on success or on an early return.
                message = string.Empty; // clearing any earlier message

                string domConfigFolder = SSCommanVariables.GetDomainConfigFolder(scopeDn);

                // An existing folder counts as already seeded, so files missing from it are never
                // filled in later.
                if (Directory.Exists(domConfigFolder))
                {
                    return;
                }

                Directory.CreateDirectory(domConfigFolder);

                // To copy default files from configuration folder to the domain configuration folder
                string[] fileNames = Directory.GetFiles(SSCommanVariables.GetConfigDirectory, "*.xml", System.IO.SearchOption.TopDirectoryOnly);

                foreach (string s in fileNames)
                {
                    // Every occurrence of the default suffix is removed from the file name. When
                    // two sources map to the same target name, only the first one copied is kept.
                    string targetPath = Path.Combine(domConfigFolder, Path.GetFileName(s).Replace(SSCommanVariables.DefaultPropertyFilesSuffix, string.Empty));

                    if (!File.Exists(targetPath))
                    {
                        File.Copy(s, targetPath);
                    }
                }

                // To copy default property files to the Property Files folder of the domain configuration folder
                string propertyFolder = Path.Combine(domConfigFolder, SSCommanVariables.PropertyFilesDirName);

                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(propertyFolder);

                string[] srcFiles = Directory.GetFiles(Path.Combine(SSCommanVariables.GetConfigDirectory, SSCommanVariables.PropertyFilesDirName, SSCommanVariables.DefaultPropertyFilesDirName), "*.xml", System.IO.SearchOption.TopDirectoryOnly);

                foreach (string srcFile in srcFiles)
                {
                    string targetFile = Path.Combine(propertyFolder, Path.GetFileName(srcFile));

                    // With overwrite set to false, an existing target throws IOException. The
                    // catch then stops all remaining copies while the created domain folder stays
                    // in place, so later calls return early at the existence check.
                    File.Copy(srcFile, targetFile, false);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
        }
        #endregion

        #region  Send Mail


        /// <summary>
        /// Send Mail 
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="content"></param>
        /// <param name="scopeDn"></param>
        /// <param name="emailsids"></param>
        /// <param name="message"></param>
         [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Sendmail(string scopeDn, string subject, string content, List<string> emailsids, out string message)
        {
            // A null scopeDn means the mail configuration is read straight from the config
            // directory. Otherwise it is read from a scopeDn subfolder there. Load or parse
            // failures here are thrown to the caller rather than reported through message.
            MailServerConfiguration objconfig = MailServerConfiguration.ConvertXmlToInstance(SSCommonMethods.LoadSettings(System.IO.Path.Combine(scopeDn ?? string.Empty, GeneralVariables.MailServerConfigurationFileName)));
            MailClient objMailClient = new MailClient(objconfig.HostName, objconfig.Port, objconfig.LoginMailId, objconfig.LoginPassword, objconfig.EnableSSL);

            // The message out parameter is set entirely by MailClient.SendMail.
            objMailClient.SendMail(
                                 objconfig.SenderId,
                                 emailsids,
                                 subject,
                                 content,
                                 false,
                                 out message
                                 );
        }
        #endregion

        #region Convert Datatable to Generic list
         [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> ConvertDatatableToList<T>(DataTable dt)
        {
            // Column names are gathered once. Contains matches property names exactly, including
            // case.
            List<string> columns = dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();

            var properties = typeof(T).GetProperties();
            return dt.AsEnumerable().Select(row =>
            {
                // T must have a public parameterless constructor.
                var objT = Activator.CreateInstance<T>();
                foreach (var pro in properties)
                {
                    // Only properties with a same-named column are set, and the others keep their
                    // defaults. DBNull becomes null, and other values are assigned without
                    // conversion, so the column type must be assignable to the property type.
                    if (columns.Contains(pro.Name))
                        pro.SetValue(objT, row[pro.Name] == DBNull.Value ? null : row[pro.Name], null);
                }
                return objT;
            }).ToList();
                    
        }
        #endregion

        #region Convert Generic list to Datatable

         /// <summary>
         /// To Convert Generic List to Datatable
         /// </summary>
         /// <typeparam name="T"></typeparam>
         /// <param name="data"></param>
         /// <returns></returns>
           [MethodImpl(MethodImplOptions.NoInlining)]
         public static DataTable ToDataTable<T>(this IList<T> data)
        {
            // The same descriptor index drives both the column order and the value order, so each
            // value lands in its property's column.
            PropertyDescriptorCollection props =
                TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable("Result");
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // Nullable<T> properties become columns of the underlying type, for example int?
                // becomes an Int32 column.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            // One buffer is refilled for each item before its row is added. An empty list gives a
            // table with columns but no rows.
            object[] values = new object[props.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = props[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }
        #endregion

        #region Get Page Size
         [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetPageSize()
        {
            List<string> ls = new List<string>();
            // XElement.Parse throws if LoadSettings returned an empty string. The values of the
            // root's direct children are returned in document order, so children holding 10, 20
            // and 50 give ["10", "20", "50"].
            XElement xPageSize = XElement.Parse(SSCommonMethods.LoadSettings("PageSize.xml"));
            foreach (XElement element in xPageSize.Elements())
            {
                ls.Add(element.Value);
            }
            return ls;
        }
        #endregion

    }
}
