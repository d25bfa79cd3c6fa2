/*
 * Converts language settings between an XML layout and in-memory lists, and flattens them into a
 * DataTable. The XML holds Column elements with a key attribute, each with one Inner child per
 * language carrying language, DisplayName, Value and DynamicValue, plus an AllLanguage element
 * whose Val attribute lists selected languages separated by semicolons. GetListLanguageSetting
 * builds one object per language from that XML, and GetXMlFromListInstance writes lists back in
 * the same shape. The lookup helpers load and parse the XML again on every call, so nothing is
 * cached between lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data;

namespace SelfServiceComman
{
    [Serializable]
    public class LanguageSettings
    {
        public string Language = string.Empty;
        public string DisplayName = string.Empty;
        public List<LKeysValues> KeysValues = new List<LKeysValues>();
        /// <summary>
        /// Filled from the AllLanguage Val attribute split on ';', so "en;fr" becomes ["en", "fr"].
        /// </summary>
        public List<string> selectedLanguage = new List<string>();

        /// <summary>
        /// Get List of Language Setting
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static List<LanguageSettings> GetListLanguageSetting(string xmlString)
        {
            List<LanguageSettings> Listsettings = new List<LanguageSettings>();
            if (!String.IsNullOrEmpty(xmlString))
            {
                XElement root = XElement.Parse(xmlString);
                List<string> AllLanguage = new List<string>();
                var language = root.Element("AllLanguage");
                var settings = root.Element("Settings");
                // First pass collects distinct language codes in order of first appearance, e.g.
                // Columns with Inner en, fr and then fr, de give [en, fr, de].
                foreach (var element in root.Elements("Column"))
                {
                    foreach (var element2 in element.Elements("Inner"))
                    {
                        if (!AllLanguage.Contains(element2.Attribute("language").Value))
                            AllLanguage.Add(element2.Attribute("language").Value);
                    }
                }
                foreach (string lang in AllLanguage)
                {
                    LanguageSettings lgsinstance = new LanguageSettings();
                    // Second pass builds one object per language; within each Column only the
                    // first Inner for that language is used, and DisplayName ends up as the value
                    // from the last matching Column.
                    foreach (var element in root.Elements("Column"))
                    {
                        foreach (var element2 in element.Elements("Inner"))
                        {
                            if (element2.Attribute("language").Value == lang)
                            {
                                LKeysValues valList = new LKeysValues();
                                lgsinstance.DisplayName = element2.Attribute("DisplayName").Value;
                                lgsinstance.Language = element2.Attribute("language").Value;
                                valList.Key = element.Attribute("key").Value;
                                valList.Value = element2.Attribute("Value").Value;
                                // DynamicValue must be an integer string, otherwise int.Parse
                                // throws and the whole parse fails.
                                valList.DynamicValue = int.Parse(element2.Attribute("DynamicValue").Value);
                                lgsinstance.KeysValues.Add(valList);
                                // Requires an AllLanguage element with a Val attribute; the same
                                // list is reassigned on every match.
                                lgsinstance.selectedLanguage = language.Attribute("Val").Value.Split(';').ToList();
                                break;
                            }
                        }
                    }
                    // Every collected language came from at least one Inner, so each added object
                    // has at least one key/value; null or empty XML returns an empty list.
                    Listsettings.Add(lgsinstance);
                }
            }
            return Listsettings;
        }

        /// <summary>
        /// Get List instance to xml
        /// </summary>
        /// <param name="listLanguageSettings"></param>
        /// <returns></returns>
        public static string GetXMlFromListInstance(List<LanguageSettings> listLanguageSettings)
        {
            string xmlString = String.Empty;
            // Keys are gathered across all languages in first-seen order so every key gets exactly
            // one Column.
            List<string> Keys = new List<string>();
            XElement Element = new XElement("NewLanguages");
            XElement language = new XElement("AllLanguage");
            foreach (LanguageSettings lgsinstance in listLanguageSettings)
            {
                foreach (var valList in lgsinstance.KeysValues)
                {
                    if (!Keys.Contains(valList.Key))
                        Keys.Add(valList.Key);
                }
            }
            foreach (string key in Keys)
            {
                XElement col = new XElement("Column");
                col.Add(new XAttribute("key", key));
                // A language without this key contributes no Inner, and only its first entry with
                // a duplicated key is written.
                foreach (LanguageSettings lgsinstance in listLanguageSettings)
                {
                    foreach (var valList in lgsinstance.KeysValues)
                    {
                        if (valList.Key == key)
                        {
                            XElement innercol = new XElement("Inner");
                            innercol.Add(new XAttribute("language", lgsinstance.Language));
                            innercol.Add(new XAttribute("DisplayName", lgsinstance.DisplayName));
                            innercol.Add(new XAttribute("Value", valList.Value));
                            innercol.Add(new XAttribute("DynamicValue", valList.DynamicValue));
                            // Val is written once, from the first language that contributes an
                            // Inner; an empty selectedLanguage is written as "0".
                            if (language.Attribute("Val") == null)
                            {
                                language.Add(new XAttribute("Val", string.Join(";", lgsinstance.selectedLanguage.Count > 0 ? lgsinstance.selectedLanguage : new[] { "0" }.ToList())));
                            }
                            col.Add(innercol);
                            break;
                        }
                    }
                }
                Element.Add(language);
                Element.Add(col);
            }
            // An empty input list produces just an empty NewLanguages element.
            xmlString = Element.ToString();
            return xmlString;
        }

        /// <summary>
        /// Check is Exist Language
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static bool IsExistLanguage(string language)
        {
            bool isExist = false;
            // Reads the settings through SSCommonMethods.LoadSettings directly, so the
            // config-directory copy used by LoadLanuageSettings is not consulted here; the
            // comparison is case-sensitive.
            foreach (LanguageSettings insatnce in GetListLanguageSetting(SSCommonMethods.LoadSettings(SSCommanVariables.Language)))
            {
                if (insatnce.Language == language)
                {
                    isExist = true;
                    break;
                }
            }
            return isExist;
        }

        /// <summary>
        /// Get Text From Language File
        /// </summary>
        /// <param name="key"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string GetLanguageValue(string key, string language)
        {
            string Value = string.Empty;
            try
            {
                List<LanguageSettings> listInstances = GetListLanguageSetting(LoadLanuageSettings());
                // Single throws when the language or key is absent or occurs more than once; the
                // empty catch turns any such failure, including XML parse errors, into an empty
                // string.
                var instance = listInstances.Single(lgsin => lgsin.Language == language);
                Value = instance.KeysValues.Single(valnce => valnce.Key == key).Value;
            }
            catch
            {

            }
            return Value;
        }

        /// <summary>
        /// Get Text From Language File
        /// </summary>
        /// <param name="key"></param>
        /// <param name="languageSettings"></param>
        /// <returns></returns>

        public static string GetLanguageValue(string key, LanguageSettings languageSettings)
        {
            string Value = string.Empty;
            try
            {
                // Same rule as above for the supplied object: a missing or duplicated key, or a
                // null argument, yields an empty string.
                Value = languageSettings.KeysValues.Single(valnce => valnce.Key == key).Value;
            }
            catch
            {

            }
            return Value;
        }

        /// <summary>
        /// Load Current Langauge
        /// </summary>
        /// <returns></returns>
        public static string LoadLanuageSettings()
        {
            string template = string.Empty;
            // Looks for a file named after SSCommanVariables.Language inside the config directory;
            // a null directory leaves Path null, and File.Exists then reports false.
            string Path = SSCommanVariables.GetConfigDirectory;
            if (Path != null)
            {
                Path = System.IO.Path.Combine(Path, SSCommanVariables.Language);
            }
            if (!System.IO.File.Exists(Path))
            {
                // Without a file in the config directory, the settings come from
                // SSCommonMethods.LoadSettings with the plain name instead.
                return SSCommonMethods.LoadSettings(SSCommanVariables.Language);
            }
            try
            {

                template = SSCommonMethods.LoadSettings(Path);
                XElement root = XElement.Parse(template);
                // A root with exactly one child, such as only an AllLanguage element and no
                // Column, is treated as unusable and replaced by the fallback settings.
                if (root.Elements().Count() == 1)
                {
                    template = SSCommonMethods.LoadSettings(SSCommanVariables.Language);
                }
            }
            catch
            {
                // Any failure reading or parsing the config file also falls back to the plain
                // settings.
                template = SSCommonMethods.LoadSettings(SSCommanVariables.Language);
            }
            return template;
        }
        /// <summary>
        /// Get list data to table
        /// </summary>
        /// <param name="languagelist"></param>
        /// <param name="defualxmlString"></param>
        /// <returns></returns>
        public static DataTable GetLanguageData(List<LanguageSettings> languagelist, string defualxmlString)
        {
            // Rows follow the keys of the first language in the default XML, so that string must
            // yield at least one language.
            List<LanguageSettings> defaultList = LanguageSettings.GetListLanguageSetting(defualxmlString);
            DataTable table = new DataTable();
            table.Columns.Add("Key");
            table.Columns.Add("Default lang");
            //Add col
            foreach (LanguageSettings instance in languagelist)
            {
                table.Columns.Add(instance.Language);
            }
            //Add dynamic col
            table.Columns.Add("Dynamic");
            //Add rows
            for (int i = 0; i < defaultList[0].KeysValues.Count; i++)
            {
                // Row layout is Key, Default lang, one column per language, then Dynamic; with two
                // languages the indices are 0 key, 1 default, 2 and 3 languages, 4 dynamic.
                object[] Items = new object[languagelist.Count + 3];
                Items[0] = defaultList[0].KeysValues[i].Key;
                Items[1] = defaultList[0].KeysValues[i].Value;
                int LangCount = 2;
                foreach (LanguageSettings instance in languagelist)
                {
                    if (instance.KeysValues.Count > 0)
                    {
                        // Looks up the value by key; a missing key, or a language with no entries,
                        // leaves that cell empty.
                        Items[LangCount] = instance.KeysValues.Where(kv => object.Equals(kv.Key, Items[0])).Select(kv => (object)kv.Value).FirstOrDefault();
                    }
                    LangCount++;
                }
                //Add dynamic value
                Items[languagelist.Count + 2] = defaultList[0].KeysValues[i].DynamicValue;
                table.Rows.Add(Items);
            }
            return table;
        }
    }
}
