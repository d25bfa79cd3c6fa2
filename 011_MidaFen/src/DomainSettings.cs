/*
 * Keeps a list of scope entries and stores it in an XML file whose root is DomainSettings, with
 * one child element per scope. Load rebuilds each child through ScopeManagement, and Save writes
 * the current list back to the same path. A static dictionary, built from Load on first access,
 * serves lookups by lowercased scope name.
 */
using GeneralLib.PasswordUtil;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;

namespace GeneralLib
{
    public class DomainSettings
    {
        /// <summary>
        /// Shared by all instances; null means the next ConfiguredScopes read reloads the file.
        /// </summary>
        private static Dictionary<string, ScopeManagement> configuredScopes;
        public static Dictionary<string, ScopeManagement> ConfiguredScopes 
        {
            get 
            {
                if (configuredScopes == null)
                {
                    configuredScopes = new Dictionary<string, ScopeManagement>();
                    DomainSettings settings = Load();
                    foreach (ScopeManagement scope in settings.Scopes)
                    {
                        // Keys are lowercased, so scopes named "Main" and "main" collide and the
                        // later one replaces the earlier.
                        configuredScopes[scope.Scope.ToLower()] = scope;
                    }
                }
                return configuredScopes;
            }
            set { configuredScopes = value; }
        }

        
        public List<ScopeManagement> Scopes;
        
        public DomainSettings()
        {
            Scopes = new List<ScopeManagement>();
        }
        

        public static DomainSettings ConvertStringToInstance(string strContent)
        {
            DomainSettings settings = new DomainSettings();
            // Null or empty input yields an empty Scopes list instead of a parse error.
            if (string.IsNullOrEmpty(strContent)==false)
            {
                XElement element = XElement.Parse(strContent);
                foreach (XElement scopeItem in element.Elements())
                {
                    // Each direct child is handed to ScopeManagement whatever its element name.
                    ScopeManagement scope = (ScopeManagement)ScopeManagement.GetInstanceFromXmlStr(scopeItem.ToString());
                    settings.Scopes.Add(scope);
                }
            }
            return settings;
        }

        public string ConvertInstanceToString()
        {
            string resultStr = string.Empty;
            if (this != null)
            {
                XElement element = new XElement("DomainSettings");

                foreach (ScopeManagement scope in Scopes)
                {
                    element.Add(XElement.Parse(scope.ConvertInstanceToString()));
                }

                resultStr = element.ToString();
            }

            return resultStr;
        }

        public bool Save()
        {
            bool result = false;
            try
            {
                XElement element = XElement.Parse(ConvertInstanceToString());

                // If any step throws, result stays false and the cache is left as it was.
                element.Save(GeneralVariables.GetDomainSettingsFilePath);
                result = true;

                // Clearing first makes the getter reload from the file just written instead of
                // returning the old dictionary.
                configuredScopes = null;
                configuredScopes = ConfiguredScopes;//for Refresh
            }
            catch
            {
            }
            return result;
        }

        public static DomainSettings Load()
        {
            XElement element = new XElement("DomainSettings");
            DomainSettings settings = new DomainSettings();

            // A missing file and malformed XML both return the empty settings created above.
            try
            {
                if (File.Exists(GeneralVariables.GetDomainSettingsFilePath))
                {
                    element = XElement.Load(GeneralVariables.GetDomainSettingsFilePath);
                    settings = DomainSettings.ConvertStringToInstance(element.ToString());
                }
            }
            catch (System.Exception)
            {
            }
            return settings;
        }
    }
}
