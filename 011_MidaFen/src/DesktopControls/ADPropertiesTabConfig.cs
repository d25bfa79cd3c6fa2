/*
 * Holds a named tab of AD property parameters and converts it to and from an XElement. Serializing
 * writes a Name attribute plus one child element per parameter, and parsing rebuilds each child
 * through ADPropertyParameters.GetInstanceFromXml.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Xml.Linq;


namespace GeneralLib.DesktopControls
{
    [Serializable]
    public class ADPropertiesTabConfig
    {
        public String Name;
        public List<ADPropertyParameters> AdPropertyParams;

        public XElement GetXmlFromInstance()
        {
            XElement eltAttr = new XElement(XName.Get("ADPropertiesTabConfig"));

            // Name must be set before serializing, because XAttribute rejects a null value and the
            // constructor leaves Name null.
            eltAttr.Add(new XAttribute(XName.Get("Name"), Name));

            foreach (ADPropertyParameters params1 in AdPropertyParams)
            {
                eltAttr.Add(params1.GetXmlFromInstance());
            }

            return eltAttr;
        }

        public static ADPropertiesTabConfig GetInstanceFromXml(XElement eltTab)
        {
            ADPropertiesTabConfig tab = new ADPropertiesTabConfig();

            tab.Name = (string)(eltTab.Attribute(XName.Get("Name")) ?? new XAttribute(XName.Get("Name"), string.Empty));

            // Every child element is parsed as a parameter, whatever its element name; the list
            // was created in the constructor, so Add needs no null check.
            foreach (XElement elt in eltTab.Elements())
            {
                ADPropertyParameters attr = ADPropertyParameters.GetInstanceFromXml(elt);
                tab.AdPropertyParams.Add(attr);
            }

            return tab;
        }

        public ADPropertiesTabConfig()
        {
            AdPropertyParams = new List<ADPropertyParameters>();
        }
    }


}
