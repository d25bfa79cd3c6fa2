// AdminConsole.Properties.Resources: the resource class the console's code reads (Program.cs:17, FormInitialize.Designer.cs:57,
// and the pages). The first commit has no Resources.Designer.cs; this one is written like the Visual Studio generated class,
// with the entries the code uses. Art is blank placeholder art (Properties/Resources/).
namespace AdminConsole.Properties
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
                    resourceMan = new ResourceManager("AdminConsole.Properties.Resources", typeof(Resources).Assembly);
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
        internal static Bitmap wait { get { return (Bitmap)ResourceManager.GetObject("wait", resourceCulture); } }
        internal static Bitmap edit { get { return (Bitmap)ResourceManager.GetObject("edit", resourceCulture); } }
        internal static Bitmap Delete { get { return (Bitmap)ResourceManager.GetObject("Delete", resourceCulture); } }
        internal static Bitmap help { get { return (Bitmap)ResourceManager.GetObject("help", resourceCulture); } }
        internal static Bitmap Search { get { return (Bitmap)ResourceManager.GetObject("Search", resourceCulture); } }
        internal static Bitmap Reset { get { return (Bitmap)ResourceManager.GetObject("Reset", resourceCulture); } }
        internal static Bitmap search { get { return (Bitmap)ResourceManager.GetObject("search", resourceCulture); } }
        internal static Bitmap run { get { return (Bitmap)ResourceManager.GetObject("run", resourceCulture); } }

        internal static string LoadConfigFailure { get { return ResourceManager.GetString("LoadConfigFailure", resourceCulture); } }
        internal static string ServiceConnectivityError { get { return ResourceManager.GetString("ServiceConnectivityError", resourceCulture); } }
        internal static string LogoutConnfirmation { get { return ResourceManager.GetString("LogoutConnfirmation", resourceCulture); } }
        internal static string titleareusure { get { return ResourceManager.GetString("titleareusure", resourceCulture); } }
        internal static string titleNoValidation { get { return ResourceManager.GetString("titleNoValidation", resourceCulture); } }
        internal static string titleResourceRequired { get { return ResourceManager.GetString("titleResourceRequired", resourceCulture); } }
        internal static string titleUser_selectedgroup { get { return ResourceManager.GetString("titleUser_selectedgroup", resourceCulture); } }
        internal static string titleforexample { get { return ResourceManager.GetString("titleforexample", resourceCulture); } }
        internal static string titleUser_addusingbutton { get { return ResourceManager.GetString("titleUser_addusingbutton", resourceCulture); } }
        internal static string titleUserAddError { get { return ResourceManager.GetString("titleUserAddError", resourceCulture); } }
    }
}
