/*
 * Stores a named set of property-tab configurations for one ObjectType and converts it to and from
 * a "template" XML element, with one child element per tab. Save writes that XML to a per-domain
 * file, choosing the folder by whether the template is for object creation. Load reads the same
 * file back, or reads a default file when asked. Tab serialization is delegated to
 * ADPropertiesTabConfig in both directions, so the order of AdPropertyTabs is the order of the
 * child elements in the file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GeneralLib.DesktopControls
{
    [Serializable]
    public class ADPropertiesTemplate
    {
        /// <summary>
        /// Written as the type attribute and used in the file name, so each object type has one
        /// template file per domain and purpose.
        /// </summary>
        public ObjectType AccType;
        public string Name = string.Empty;
        public List<ADPropertiesTabConfig> AdPropertyTabs = new List<ADPropertiesTabConfig>();
        public System.Xml.Linq.XElement GetXmlFromInstance()
        {
            System.Xml.Linq.XElement myTemplateNode;
            myTemplateNode = new System.Xml.Linq.XElement("template");
            // The attribute holds the enum member name, for example User, which GetInstanceFromXml
            // parses back case-insensitively.
            myTemplateNode.Add(new System.Xml.Linq.XAttribute("type", AccType));
            myTemplateNode.Add(new System.Xml.Linq.XAttribute("name", Name));
            foreach (ADPropertiesTabConfig tabProperty in AdPropertyTabs)
            {
                myTemplateNode.Add(tabProperty.GetXmlFromInstance());
            }
            return myTemplateNode;
        }
        public static ADPropertiesTemplate GetInstanceFromXml(System.Xml.Linq.XElement eltTemplate)
        {
            ADPropertiesTemplate myTemplate;
            myTemplate = new ADPropertiesTemplate();
            // A missing name attribute yields an empty string rather than null.
            myTemplate.Name = (string)(eltTemplate.Attribute("name") ?? new System.Xml.Linq.XAttribute("name", string.Empty));
            // A missing type attribute falls back to User; text that names no ObjectType member
            // makes Enum.Parse throw.
            myTemplate.AccType = (ObjectType)Enum.Parse(typeof(ObjectType), (string)(eltTemplate.Attribute("type") ?? new System.Xml.Linq.XAttribute("type", ObjectType.User)), true);
            // Every child element is read as a tab, whatever its element name.
            foreach (System.Xml.Linq.XElement eltTemplatetab in eltTemplate.Elements())
            {
                myTemplate.AdPropertyTabs.Add(ADPropertiesTabConfig.GetInstanceFromXml(eltTemplatetab));
            }
            return myTemplate;
        }
        public bool Save(bool isCreation, string domainName, out string message)
        {
            bool returnValue = false;
            message = string.Empty;
            string template_dir_path;
            try
            {
                System.Xml.Linq.XElement templateXml = GetXmlFromInstance();
                template_dir_path = Path.Combine(GeneralVariables.GetConfigDirectory, domainName);
                template_dir_path = Path.Combine(template_dir_path, isCreation ? GeneralVariables.ADObjectsCreateTemplateDirName : GeneralVariables.PropertyFilesDirName);
                // For AccType User, isCreation false and domain corp, this gives the config
                // directory, then corp, then PropertyFilesDirName, then User-property.xml.
                template_dir_path = Path.Combine(template_dir_path, $"{AccType}-property.xml");
                templateXml.Save(template_dir_path);
                returnValue = true;
                message = "Template saved successfully.";
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing target directory, is reported through message and
                // a false result instead of propagating.
                message = ex.Message;
            }
            return returnValue;
        }
        public static ADPropertiesTemplate Load(ObjectType type, bool isCreation, bool isDefault, string domainName)
        {
            ADPropertiesTemplate returnValue;
            string template_dir_path;
            returnValue = new ADPropertiesTemplate();
            returnValue.AccType = type;
            if (isCreation)
            {
                if (isDefault)
                {
                    template_dir_path = GeneralVariables.GetDefaultADObjectsCreateTemplateDirectory;
                }
                else
                {
                    template_dir_path = GeneralVariables.GetADObjectsCreateTemplateDirectory;
                }
            }
            else if (isDefault)
            {
                template_dir_path = GeneralVariables.GetDefaultPropertyFilesDirectory;
            }
            else
            {
                template_dir_path = GeneralVariables.GetPropertyFilesDirectory;
            }
            template_dir_path = Path.Combine(template_dir_path, $"{type}-property.xml");
            // For non-default templates the path chosen above is replaced by the same per-domain
            // path that Save writes, so domainName is used only in this case.
            if (!isDefault)
            {
                template_dir_path = Path.Combine(GeneralVariables.GetConfigDirectory, domainName);
                template_dir_path = Path.Combine(template_dir_path, isCreation ? GeneralVariables.ADObjectsCreateTemplateDirName : GeneralVariables.PropertyFilesDirName);
                template_dir_path = Path.Combine(template_dir_path, $"{type}-property.xml");
            }
            // Without a file the caller gets an empty template with only AccType set. With a file,
            // AccType comes from the file's type attribute rather than from the type argument.
            if (File.Exists(template_dir_path))
            {
                returnValue = GetInstanceFromXml(System.Xml.Linq.XElement.Load(template_dir_path));
            }
            return returnValue;
        }
    }
}
