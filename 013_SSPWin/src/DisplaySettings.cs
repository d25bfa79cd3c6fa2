using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SelfServiceComman
{
    public class DisplaySettings
    {
        private readonly static string rootElt = "displaysettings";

        private readonly static string useonetoallElt = "useonetoall";
        public bool UseOneToAll;

        private readonly static string usetonativeElt = "usetonative";
        public bool UseThisToNative;

        private readonly static string titleElt = "title";
        public Dictionary<AuthorizationType, string> titles;

        private readonly static string logocutElt = "logo";
        public Dictionary<AuthorizationType, string> images;

        public static DisplaySettings GetSettingsFromXMLString(string xmlstring)
        {
            DisplaySettings ds = new DisplaySettings();
            XElement xelt = XElement.Parse(xmlstring);

            AuthorizationType ty;

            // Only direct children are read, and the root element's name is never checked.
            foreach (XElement x in xelt.Elements(titleElt))
            {
                ty = (AuthorizationType)Enum.Parse(typeof(AuthorizationType), x.Attribute("type").Value);        // can fail
                // A repeated type overwrites the earlier entry, so the last one in the document
                // wins.
                ds.titles[ty] = x.Attribute("val").Value;
            }

            foreach (XElement x in xelt.Elements(logocutElt))
            {
                ty = (AuthorizationType)Enum.Parse(typeof(AuthorizationType), x.Attribute("type").Value);        // can fail
                ds.images[ty] = x.Attribute("val").Value;
            }

            XElement o = xelt.Element(useonetoallElt);
            // A missing element falls back to a dummy whose text is "false", so absent flags read
            // as false; present text that is not a boolean throws FormatException.
            ds.UseOneToAll = Boolean.Parse((o ?? new XElement("dummy", false)).Value);

            XElement p = xelt.Element(usetonativeElt);
            ds.UseThisToNative = Boolean.Parse((p ?? new XElement("dummy", false)).Value);

            return ds;
        }

        public string GetXmlStringFromSettings()
        {
            XElement xelt = new XElement(rootElt);
            XElement c = new XElement(useonetoallElt, UseOneToAll);
            xelt.Add(c);
            c = new XElement(usetonativeElt, UseThisToNative);
            xelt.Add(c);

            foreach (KeyValuePair<AuthorizationType, string> p in titles)
            {
                c = new XElement(titleElt);
                xelt.Add(c);
                // The key is written as its enum name, which Enum.Parse accepts when reading back.
                c.Add(new XAttribute("type", p.Key));
                c.Add(new XAttribute("val", p.Value));
            }

            foreach (KeyValuePair<AuthorizationType, string> p in images)
            {
                c = new XElement(logocutElt);
                xelt.Add(c);
                c.Add(new XAttribute("type", p.Key));
                c.Add(new XAttribute("val", p.Value));
            }

            return xelt.ToString();
        }

        public DisplaySettings()
        {
            // Parsing indexes into these dictionaries, so they must exist before any element is
            // read.
            titles = new Dictionary<AuthorizationType, string>();
            images = new Dictionary<AuthorizationType, string>();
        }
    }
}
