/*
 * Reads and writes export options (logo, footer, theme, page size, page numbering) as a small XML
 * file inside a given directory. GetExportParameter loads that file into a new ExportParameter and
 * fills defaults for any missing element. Save writes the instance's exportParameter back using
 * the same element names, so a saved file reloads the same values. The constructor creates
 * exportParameter and then calls Clear.
 */
using GeneralLib;
using System.Xml.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using WelleTor;

namespace SelfServiceComman
{
    public partial class ExportSettings
    {
        /// <summary>
        /// Element names shared by loading and saving; renaming one stops existing files from
        /// reading back that value.
        /// </summary>
        const string rootElt = "exportSettings";
        const string PageNumberElt = "needPageNumber";
        const string NeedLogoElt = "needLogo";
        const string NeedFooterElt = "needFooter";
        const string FooterTextElt = "FooterText";
        const string HeaderElt = "Header";
        const string ImageNameElt = "imageName";
        const string ThemeElt = "Theme";
        const string PageSizeElt = "PageSize";
        /// <summary>
        /// Used as the default value for PageSize, not as an element name.
        /// </summary>
        const string Landscape = "Landscape";

        public ExportParameter exportParameter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ExportParameter GetExportParameter(string scopeDn)
        {
            XElement settingElt = null;
            ExportParameter setting = new ExportParameter();
            // Any failure, such as malformed XML or a value that bool.Parse rejects, is swallowed.
            // Fields set before the failing line keep the loaded values, and later ones keep
            // whatever new ExportParameter() gave them.
            try
            {
                var fileName = Path.Combine(scopeDn, SSCommanVariables.ExportSettingsFileName);
                if (File.Exists(fileName))
                    settingElt = XElement.Load(fileName);
                else
                    settingElt = new XElement(rootElt); 

                setting.ImageName = settingElt.Element((XName)ImageNameElt)?.Value ?? string.Empty;
                setting.FooterText = settingElt.Element((XName)FooterTextElt)?.Value ?? string.Empty;
                setting.Theme = settingElt.Element((XName)ThemeElt)?.Value ?? "Green";
                setting.PageSize = settingElt.Element((XName)PageSizeElt)?.Value ?? Landscape;
                // bool.Parse ignores case, so "True" or "false" both parse; Save writes booleans
                // as "true" or "false".
                setting.needLogo = bool.Parse(settingElt.Element((XName)NeedLogoElt)?.Value ?? "false");
                setting.needFooter = bool.Parse(settingElt.Element((XName)NeedFooterElt)?.Value ?? "true");
                setting.needPageNumber = bool.Parse(settingElt.Element((XName)PageNumberElt)?.Value ?? "true"); 

            }
            catch { }
            return setting;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(string scopeDn)
        {
            // CreateDirectory also creates any missing parent directories.
            if (!Directory.Exists(scopeDn))
                Directory.CreateDirectory(scopeDn);

            var filePath = Path.Combine(scopeDn, SSCommanVariables.ExportSettingsFileName);

            var settingElt = new XElement(rootElt);
            settingElt.Add(new XElement((XName)ImageNameElt, exportParameter.ImageName));
            settingElt.Add(new XElement((XName)FooterTextElt, exportParameter.FooterText));
            settingElt.Add(new XElement((XName)ThemeElt, exportParameter.Theme));
            settingElt.Add(new XElement((XName)NeedLogoElt, exportParameter.needLogo));
            settingElt.Add(new XElement((XName)NeedFooterElt, exportParameter.needFooter));
            settingElt.Add(new XElement((XName)PageNumberElt, exportParameter.needPageNumber));
            settingElt.Add(new XElement((XName)PageSizeElt, exportParameter.PageSize));

            // Overwrites any existing settings file at this path.
            settingElt.Save(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportSettings()
        { 
            exportParameter = new ExportParameter();
            Clear();
        }
    }
}
