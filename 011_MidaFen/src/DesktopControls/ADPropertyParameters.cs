/*
 * Describes one AD property and round-trips it through a flat XML element in which every field is
 * an attribute. GetXmlFromInstance and GetInstanceFromXml use the same attribute names. The
 * constructor fills the string fields and Options so that a fresh instance serializes without a
 * null attribute value.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GeneralLib.DesktopControls
{
    [Serializable]
    public class ADPropertyParameters
    {
        public String LdapName;
        public String DisplayName;
        public List<string> Options;
        public object Value;
        public ADPropertyType PropertyType;
        public bool Editable;
        public string HelpInfo;

        public XElement GetXmlFromInstance()
        {
            XElement eltAttr = new XElement(XName.Get("ADPropertyParameters"));

            eltAttr.Add(new XAttribute(XName.Get("LdapName"), LdapName));
            eltAttr.Add(new XAttribute(XName.Get("DisplayName"), DisplayName));
            // Options are joined with ';' and split back on ';'. So ["A","B"] round-trips as
            // "A;B", an empty list comes back as one empty string, and an option containing ';'
            // splits into two.
            eltAttr.Add(new XAttribute(XName.Get("Options"), string.Join(";", Options.ToArray())));
            eltAttr.Add(new XAttribute(XName.Get("HelpInfo"), HelpInfo));
            eltAttr.Add(new XAttribute(XName.Get("Editable"), Editable));
            eltAttr.Add(new XAttribute(XName.Get("PropertyType"), PropertyType));            
            // Value is written as its text and always read back as a string, whatever type it held
            // before.
            eltAttr.Add(new XAttribute(XName.Get("Value"), Value));

            return eltAttr;
        }

        public static ADPropertyParameters GetInstanceFromXml(XElement eltAttr) 
        {
            ADPropertyParameters attr = new ADPropertyParameters();

            attr.LdapName = (string)(eltAttr.Attribute(XName.Get("LdapName")) ?? new XAttribute(XName.Get("LdapName"), string.Empty));
            attr.DisplayName = (string)(eltAttr.Attribute(XName.Get("DisplayName")) ?? new XAttribute(XName.Get("DisplayName"), string.Empty));
            attr.Options = ((string)(eltAttr.Attribute(XName.Get("Options")) ?? new XAttribute(XName.Get("Options"), string.Empty))).Split(new char[] {';'}).ToList();
            attr.Value = (string)(eltAttr.Attribute(XName.Get("Value")) ?? new XAttribute(XName.Get("Value"), string.Empty));
            // The enum is parsed ignoring case; a missing attribute becomes an empty string, which
            // Enum.Parse rejects by throwing rather than falling back to a default.
            attr.PropertyType = (ADPropertyType) Enum.Parse(typeof(ADPropertyType), (string)
                (eltAttr.Attribute(XName.Get("PropertyType")) ?? new XAttribute(XName.Get("PropertyType"), string.Empty)), true);
            // A missing Editable attribute becomes an empty string, which bool.Parse rejects with
            // a FormatException.
            attr.Editable = bool.Parse((string)(eltAttr.Attribute(XName.Get("Editable")) ?? new XAttribute(XName.Get("Editable"), string.Empty)));            
            attr.HelpInfo = (string)(eltAttr.Attribute(XName.Get("HelpInfo")) ?? new XAttribute(XName.Get("HelpInfo"), string.Empty));

            return attr;
        }

        public ADPropertyParameters()
        {
            LdapName = string.Empty;
            DisplayName = string.Empty;
            HelpInfo = string.Empty;
            Options = new List<string>();
            Value = string.Empty;
        }
    }
}
