/*
 * Keeps a service's TCP port, startup app and host, and saves or loads them as a small XML file
 * named by the element constants below. Save writes one child element per field; Load rebuilds an
 * instance and fills in defaults for missing children.
 */
using GeneralLib;
using System.Xml.Linq;
using System.IO;
using System.Runtime.CompilerServices;

namespace SelfServiceComman
{
    [System.Xml.Serialization.XmlRoot(rootElt)]
    public partial class ServiceSetting
    {
        const string rootElt = "servicesettings";
        const string portElt = "port";
        const string dateElt = "date";
        const string shortcutElt = "shortcut";
        const string startupappElt = "startupapp";
        const string hostELt = "host";

        [System.Xml.Serialization.XmlElement(portElt)] public int TcpPort;
        [System.Xml.Serialization.XmlElement(startupappElt)] public string StartUpApp;
        [System.Xml.Serialization.XmlElement(hostELt)] public string Host;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(string filePath)
        {
            XElement setting = null;
            setting = new XElement(rootElt);
            // A null StartUpApp or Host gives an empty element, which Load reads back as an empty
            // string.
            setting.Add(new XElement((XName)portElt, TcpPort));
            setting.Add(new XElement((XName)startupappElt, StartUpApp));
            setting.Add(new XElement((XName)hostELt, Host));
            setting.Save(filePath);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ServiceSetting Load(string filePath)
        {

            XElement settingElt = null;
            ServiceSetting setting = null;
            // A missing file yields null, not a default instance, so callers must check.
            if (File.Exists(filePath))
                settingElt = XElement.Load(filePath);
            else
                return null;

            setting = new ServiceSetting();
            setting.StartUpApp = settingElt.Element((XName)startupappElt)?.Value ?? string.Empty;
            setting.Host = settingElt.Element((XName)hostELt)?.Value ?? string.Empty;
            // An absent port element falls back to 8880; a non-numeric value makes int.Parse
            // throw.
            setting.TcpPort = int.Parse(settingElt.Element((XName)portElt)?.Value ?? "8880");
            return setting;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceSetting()
        {
            // 8880 matches the default Load uses when the port element is absent.
            TcpPort = 8880; 
            Clear();
        }

    }
}
