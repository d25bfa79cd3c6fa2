/*
 * Saves and loads two small groups of settings as XML files. WebServiceSettings writes a port, a
 * website name and an application pool under one root element, to a path the caller gives. It
 * reads them back with fallbacks for missing elements, or returns null when the file does not
 * exist. InstallerMode keeps one mode string in a file beside the executable, named by application
 * settings, and reports its failures only to the console. Reads and writes use the same
 * element-name constants or static fields, so the files stay round-trippable.
 */
using System;
using System.IO;
using System.Xml.Linq;






namespace SelfServiceComman
{
    public class WebServiceSettings
    {
        const string rootElt = "webservicesettings";
        const string portElt = "port";
        const string websitenameElt = "websitename";
        const string applicationpoolElt = "applicationpool";

        public int    WebServicePort;
        public string WebsiteName;
        public string ApplicationPool;



        /// <summary>
        /// Builds a new document each time and overwrites the file. The loop always runs once and
        /// returns. Exceptions from XElement.Save go to the caller.
        /// </summary>
        public void Save(string filePath)
        {
            XElement customsettingElt = null;
            while (true)
            {
                customsettingElt = new XElement(rootElt);
                customsettingElt.Add(new XElement(portElt, WebServicePort));
                customsettingElt.Add(new XElement(websitenameElt, WebsiteName));
                customsettingElt.Add(new XElement(applicationpoolElt, ApplicationPool));
                customsettingElt.Save(filePath);
                return;
            }
        }



        /// <summary>
        /// Returns null when the file is absent, so callers must check before use. A missing port
        /// element gives 8880, but a port element that holds something like "abc" makes int.Parse
        /// throw a FormatException.
        /// </summary>
        public static WebServiceSettings Load(string filePath)
        {
            WebServiceSettings webserviceSetting = null;
            XElement customsettingElt = null;
            while (true)
            {
                if (File.Exists(filePath))
                {
                    customsettingElt  = XElement.Load(filePath);
                    webserviceSetting = new WebServiceSettings();
                    webserviceSetting.WebServicePort = int.Parse(customsettingElt.Element(portElt)
                                                                               ?.Value ?? "8880");
                    webserviceSetting.WebsiteName    = customsettingElt.Element(websitenameElt)
                                                                       ?.Value ?? string.Empty;
                    webserviceSetting.ApplicationPool = customsettingElt.Element(applicationpoolElt)
                                                                         ?.Value ?? string.Empty;
                    break;
                }
                else
                {
                    webserviceSetting = null;
                    break;
                }
            }

            return webserviceSetting;
        }



        /// <summary>
        /// These defaults are the same as the fallbacks Load uses for missing elements.
        /// </summary>
        public WebServiceSettings()
        {
            WebsiteName     = string.Empty;
            WebServicePort  = 8880;
            ApplicationPool = string.Empty;
        }
    }




    [System.Xml.Serialization.XmlRoot("installmode")]
    public class InstallerMode
    {
        [System.Xml.Serialization.XmlElement("mode")] public string Mode;

        /// <summary>
        /// Set in the static constructor before any Load or Save runs, so both use the same element
        /// names.
        /// </summary>
        public static readonly string attrMode;
        public static readonly string attrParentElt;



        /// <summary>
        /// A file without a mode element makes Element return null, so .Value throws. The catch
        /// prints that error, and Mode keeps the empty string from the constructor.
        /// </summary>
        public static InstallerMode Load()
        {
            var mode = new InstallerMode();
            try
            {
                var xmlFile = Path.Combine(SSCommanVariables.GetExeDirectory,
                                           Properties.Settings.Default.ModeFile);
                if (File.Exists(xmlFile))
                {
                    var root = XElement.Load(xmlFile);
                    mode.Mode = root.Element(attrMode)
                                    .Value;
                }
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }

            return mode;
        }



        /// <summary>
        /// Returns true only after the file has been written. Any exception is printed and gives
        /// false.
        /// </summary>
        public bool Save()
        {
            var          flag = false;
            try
            {
                var root = new XElement(attrParentElt);

                root.Add(new XElement(attrMode, Mode));
                root.Save(Path.Combine(SSCommanVariables.GetExeDirectory, Properties.Settings.Default.ModeFile));
                flag = true;
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
            }

            return flag;
        }



        public InstallerMode()
        {
            Mode = string.Empty;
        }

        static InstallerMode()
        {
            attrMode      = "mode";
            attrParentElt = "installmode";
        }
    }
}
