using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GeneralLib.DesktopControls;

namespace GeneralLib
{
    /// <summary>
    /// The object picker's search settings of one scope: for each object type the attributes searched (with their
    /// SearchMode code), the columns shown and AND/OR. Stored as Config/&lt;scope&gt;/SearchSettings.xml.
    /// </summary>
    public class SearchSetting
    {
        /// <summary>
        /// The result column every search carries: the object's distinguishedName, which the object picker returns.
        /// </summary>
        public const string ObjectDNColumn = "objectDN";

        public Dictionary<ObjectType, ObjTypeSearchSetting> searchPars;

        public SearchSetting()
        {
            searchPars = new Dictionary<ObjectType, ObjTypeSearchSetting>();
            foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
            {
                searchPars[type] = GetDefault(type);
            }
        }

        private static ObjTypeSearchSetting GetDefault(ObjectType type)
        {
            ObjTypeSearchSetting setting = new ObjTypeSearchSetting();
            setting.objType = type;
            setting.isNeedAnd = false;
            setting.propertyWidSearchMode["name"] = (int)SearchMode.Contains;
            if (type == ObjectType.User)
            {
                setting.propertyWidSearchMode["sAMAccountName"] = (int)SearchMode.StartsWith;
            }
            setting.propColList["name"] = "Name";
            setting.propColList[ObjectDNColumn] = "Distinguished Name";
            return setting;
        }

        public static SearchSetting Load(string scopeDn)
        {
            string path = Path.Combine(Path.Combine(GeneralVariables.GetConfigDirectory, scopeDn ?? string.Empty), GeneralVariables.SearchSettingsFileName);
            return GetInstanceFromXmlString(File.Exists(path) ? File.ReadAllText(path) : string.Empty);
        }

        public static SearchSetting GetInstanceFromXmlString(string xmlStr)
        {
            SearchSetting result = new SearchSetting();
            if (string.IsNullOrEmpty(xmlStr))
            {
                return result;
            }

            foreach (XElement typeElement in XElement.Parse(xmlStr).Elements("ObjTypeSearchSetting"))
            {
                ObjTypeSearchSetting setting = new ObjTypeSearchSetting();
                setting.objType = (ObjectType)Enum.Parse(typeof(ObjectType), (string)typeElement.Attribute("objType"));
                setting.isNeedAnd = (bool?)typeElement.Attribute("isNeedAnd") ?? false;
                foreach (XElement attr in typeElement.Elements("SearchAttribute"))
                {
                    setting.propertyWidSearchMode[(string)attr.Attribute("name")] = (int)attr.Attribute("mode");
                }
                foreach (XElement col in typeElement.Elements("Column"))
                {
                    setting.propColList[(string)col.Attribute("name")] = (string)col.Attribute("caption");
                }
                if (!setting.propColList.ContainsKey(ObjectDNColumn))
                {
                    setting.propColList[ObjectDNColumn] = "Distinguished Name";
                }
                result.searchPars[setting.objType] = setting;
            }
            return result;
        }

        public string GetXmlStringFromInstance()
        {
            XElement root = new XElement("SearchSetting");
            foreach (KeyValuePair<ObjectType, ObjTypeSearchSetting> pair in searchPars)
            {
                XElement typeElement = new XElement("ObjTypeSearchSetting",
                    new XAttribute("objType", pair.Key),
                    new XAttribute("isNeedAnd", pair.Value.isNeedAnd));
                typeElement.Add(pair.Value.propertyWidSearchMode.Select(a => new XElement("SearchAttribute", new XAttribute("name", a.Key), new XAttribute("mode", a.Value))));
                typeElement.Add(pair.Value.propColList.Select(c => new XElement("Column", new XAttribute("name", c.Key), new XAttribute("caption", c.Value ?? string.Empty))));
                root.Add(typeElement);
            }
            return root.ToString();
        }
    }
}
