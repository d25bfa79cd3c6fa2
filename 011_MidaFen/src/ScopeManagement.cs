/*
 * Holds one domain scope's connection settings and converts them to and from a single XML element,
 * with one attribute per field. GetInstanceFromXmlStr parses that element and fills in defaults
 * for absent attributes. ConvertInstanceToString writes the element back out. The password goes
 * through PasswordUtils decryption on read and encryption on write.
 */
using GeneralLib.PasswordUtil;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace GeneralLib
{
    public class ScopeManagement
    {
        public string DomainName;
        public string Scope;
        public string ScopeName;
        public string Username;
        public string Password;
        public List<string> DomainControllers;
        public string Status;
        public string ConnectedDC;

        /// <summary>
        /// Every field starts non-null, so serialization can run on a fresh instance without null
        /// checks.
        /// </summary>
        public ScopeManagement()
        {
            DomainName = string.Empty;
            Scope = string.Empty;
            ScopeName = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            DomainControllers = new List<string>();
            Status = string.Empty;
            ConnectedDC = string.Empty;
        }

        public static ScopeManagement GetInstanceFromXmlStr(string xmlStr)
        {
            // XElement.Parse throws on malformed XML, so callers get an exception rather than a
            // partial instance.
            XElement element = XElement.Parse(xmlStr);

            ScopeManagement result = new ScopeManagement();

            result.DomainName = (string)(element.Attribute("DomainName") ?? new XAttribute("DomainName", string.Empty)).Value;
            result.Scope = (string)(element.Attribute("Scope") ?? new XAttribute("Scope", string.Empty)).Value;
            // An absent ScopeName falls back to the DomainName value, so DomainName has to be read
            // first.
            result.ScopeName = (string)(element.Attribute("ScopeName") ?? new XAttribute("ScopeName", result.DomainName)).Value;
            result.Username = (string)(element.Attribute("Username") ?? new XAttribute("Username", string.Empty)).Value;
            result.Password = PasswordUtils.GetDecryptedPasswordString((string)(element.Attribute("Password") ?? new XAttribute("Password", string.Empty)).Value);
            // An empty or absent attribute splits into a list with one empty string, not an empty
            // list; "dc1,dc2" gives ["dc1","dc2"].
            result.DomainControllers = ((string)(element.Attribute("DomainControllers") ?? new XAttribute("DomainControllers", string.Empty)).Value).Split(new char[] { ',' }).ToList<string>();
            result.Status = (string)(element.Attribute("Status") ?? new XAttribute("Status", string.Empty)).Value;

            return result;

        }

        public string ConvertInstanceToString()
        {
            XElement element = new XElement("ScopeManagement");
            element.Add(new XAttribute("DomainName", DomainName));
            element.Add(new XAttribute("Scope", Scope));
            element.Add(new XAttribute("ScopeName", ScopeName));
            element.Add(new XAttribute("Username", Username));
            element.Add(new XAttribute("Password", PasswordUtils.GetEncryptPasswordString(Password)));
            // The comma join mirrors the split on read, so a name containing a comma would come
            // back as two entries.
            element.Add(new XAttribute("DomainControllers", string.Join(",", DomainControllers.ToArray())));
            element.Add(new XAttribute("Status", Status));
            return element.ToString();
        }

    }
}
