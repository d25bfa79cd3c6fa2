/*
 * Converts license records between LicenseInfo fields and XML in two shapes. The full form stores
 * every field as an attribute of a Lic element. The compact form holds only the LicKey text, as a
 * child element. Reading the compact form passes that text through
 * PasswordUtils.GetDecryptedPasswordString and then parses the result as the full form, so the key
 * string carries all the other fields.
 */
using System;
using System.Xml.Linq;
using System.Globalization;
using GeneralLib.PasswordUtil;

namespace SelfServiceComman{
[Serializable]
    public class LicenseInfo{
        public static readonly string attrScopeDn = "ScopeDn";
        
        public static readonly string attrNoOfLics = "NoOfLics";

        public static readonly string attrValidFrom = "ValidFrom";

        public static readonly string attrValidTo = "ValidUntil";

        public static readonly string attrLicKey = "LicKey";

        public static readonly string attrLic = "Lic";

        public static readonly string attrstatus = "LicStatus";



        public string ScopeDn;
        public int NoOfLics;
        public DateTime ValidFrom;
        public DateTime ValidUntil;
        public String LicKey;
        public String LicStatus;

        #region Serialization/Deserialization
        /// <summary>
        /// Full form. Dates are written with the invariant culture, and ConvertXmlToClass parses
        /// them the same way, so they read back the same whatever the machine's locale.
        /// </summary>
        public XElement ConvertClassObjToLicKeyXml(){
            XElement returns = new XElement(attrLic);

            returns.Add(new XAttribute(attrScopeDn, ScopeDn));
            returns.Add(new XAttribute(attrNoOfLics, NoOfLics.ToString()));
            returns.Add(new XAttribute(attrValidFrom, ValidFrom.ToString(CultureInfo.InvariantCulture)));
            returns.Add(new XAttribute(attrValidTo, ValidUntil.ToString(CultureInfo.InvariantCulture)));
            returns.Add(new XAttribute(attrLicKey, LicKey));
            returns.Add(new XAttribute(attrstatus, LicStatus));
            return returns;
        }

        /// <summary>
        /// Compact form keeps only LicKey, as a child element rather than an attribute.
        /// ConvertLicKeyStrToClass reads this shape back and rebuilds the other fields from the
        /// key.
        /// </summary>
        public XElement ConvertLicStrToXml()
        {
            XElement returns = new XElement(attrLic);            
            returns.Add(new XElement(attrLicKey, LicKey));
            return returns;
        }

        /// <summary>
        /// Reads the full form. Exceptions are written to the console and swallowed, so a failure
        /// returns an object holding only the fields assigned before it. For example, a bad
        /// ValidUntil leaves ScopeDn and ValidFrom set and NoOfLics at 0.
        /// </summary>
        public static LicenseInfo ConvertXmlToClass(string xmlStr){
            LicenseInfo setInfo = new LicenseInfo();
            try{
                XElement xmlElt = XElement.Parse(xmlStr);

                setInfo.ScopeDn = xmlElt.Attribute(attrScopeDn).Value;
                setInfo.ValidFrom = DateTime.Parse(xmlElt.Attribute(attrValidFrom).Value, CultureInfo.InvariantCulture);
                setInfo.ValidUntil = DateTime.Parse(xmlElt.Attribute(attrValidTo).Value, CultureInfo.InvariantCulture);
                setInfo.NoOfLics = Int32.Parse(xmlElt.Attribute(attrNoOfLics).Value);
                // Unlike the four required attributes above, a missing LicKey or LicStatus becomes
                // an empty string instead of throwing.
                setInfo.LicKey =(string)(xmlElt.Attribute(attrLicKey)                                                     ?? new XAttribute(attrLicKey, string.Empty)).Value;
                setInfo.LicStatus =(string)(xmlElt.Attribute(attrstatus)                                                  ?? new XAttribute(attrstatus, string.Empty)).Value;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return setInfo;
        }

        public static LicenseInfo ConvertLicKeyStrToClass(string xmlStr)
        {
            LicenseInfo setInfo = new LicenseInfo();
            try
            {
                XElement xmlElt = XElement.Parse(xmlStr);

                // The child's text goes through PasswordUtils.GetDecryptedPasswordString, and the
                // returned string must be in the full attribute form. If the LicKey child is
                // missing, Element returns null, .Value throws, and the empty default object is
                // returned.
                setInfo = ConvertXmlToClass(PasswordUtils.GetDecryptedPasswordString(xmlElt.Element(attrLicKey).Value));
                // Replaces whatever LicKey the inner form held with the outer element text, so
                // ConvertLicStrToXml writes back the same key that was read.
                setInfo.LicKey = (string)(xmlElt.Element(attrLicKey)).Value;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return setInfo;
        }
        #endregion

        /// <summary>
        /// Strings start empty rather than null, so an object returned after a failed parse still
        /// has non-null strings. The dates stay at DateTime.MinValue.
        /// </summary>
        public LicenseInfo(){
            ScopeDn = string.Empty;
            LicKey = string.Empty;
            LicStatus = string.Empty;
        }
    }
}
