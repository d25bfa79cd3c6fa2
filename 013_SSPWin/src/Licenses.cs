/*
 * Holds a list of LicenseInfo entries and maps it to and from a Lics root element whose children
 * are each in LicenseInfo's compact LicKey form.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SelfServiceComman{
[Serializable]
    public class Licenses{
        public  List<LicenseInfo> RegdLicenses;

        #region Serialization/Deserialization
        /// <summary>
        /// Matches the root name Lics, ignoring case. A null element throws inside the try and
        /// yields false.
        /// </summary>
        public static bool IsValidXml(XElement xElt){
            bool returns = false;
            try{
                returns = String.Equals(xElt.Name.LocalName, "Lics", StringComparison.InvariantCultureIgnoreCase);
            }
            catch{}
            return (returns);
        }


        /// <summary>
        /// The root name is not checked here. Every child element becomes one entry, and a child
        /// that fails to parse still adds a default LicenseInfo.
        /// </summary>
        public static Licenses GetLicensesFromXml(XElement xElt){
            Licenses returns = null;
            returns = new Licenses();
            foreach (XElement xChild in xElt.Elements()){
                returns.RegdLicenses.Add(LicenseInfo.ConvertLicKeyStrToClass(xChild.ToString()));
            }

            return returns;
        }

        /// <summary>
        /// Only each entry's LicKey is written, so any field changed without updating LicKey is
        /// lost on the next load.
        /// </summary>
        public XElement GetXmlFromInstance(){
            XElement xRoot = null;
            xRoot = new XElement("Lics");
            foreach (LicenseInfo lic in this.RegdLicenses)
            {
                xRoot.Add(lic.ConvertLicStrToXml());
            }
            return (xRoot);
        }
        #endregion

        public Licenses(){
            RegdLicenses = new List<LicenseInfo>();
        }
    }
    
}
