// Setup.Properties.Resources: the resource class the installer's code reads (FormInitialize.Designer.cs, FormServiceConfig
// pieces, Program.cs). The first commit has no Resources.Designer.cs; this one is written like the Visual Studio generated
// class, with the entries the code uses. Art is blank placeholder art (Properties/Resources/).
namespace Setup.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Setup.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Icon apm { get { return (Icon)ResourceManager.GetObject("apm", resourceCulture); } }
        internal static Bitmap apmstartup { get { return (Bitmap)ResourceManager.GetObject("apmstartup", resourceCulture); } }

        internal static string IANProcessing { get { return ResourceManager.GetString("IANProcessing", resourceCulture); } }
        internal static string ERR_SERVICE_CONFIGURATION_TEXT { get { return ResourceManager.GetString("ERR_SERVICE_CONFIGURATION_TEXT", resourceCulture); } }
        internal static string BTN_FINISH { get { return ResourceManager.GetString("BTN_FINISH", resourceCulture); } }
        internal static string LS_RegistrationLicense { get { return ResourceManager.GetString("LS_RegistrationLicense", resourceCulture); } }
    }
}
