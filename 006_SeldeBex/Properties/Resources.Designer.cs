// ServiceController.Properties.Resources: the resource class the service manager's code reads (Program.cs, UCScopes.cs).
// The first commit has no Resources.Designer.cs; this one is written like the Visual Studio generated class, with the
// entries the code uses. Art is blank placeholder art (Properties/Resources/).
namespace ServiceController.Properties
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
                    resourceMan = new ResourceManager("ServiceController.Properties.Resources", typeof(Resources).Assembly);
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
        internal static Bitmap edit { get { return (Bitmap)ResourceManager.GetObject("edit", resourceCulture); } }

        internal static string MSScopeEditDetails { get { return ResourceManager.GetString("MSScopeEditDetails", resourceCulture); } }
        internal static string DcUnknown { get { return ResourceManager.GetString("DcUnknown", resourceCulture); } }
        internal static string DelimiterForScope { get { return ResourceManager.GetString("DelimiterForScope", resourceCulture); } }
    }
}
