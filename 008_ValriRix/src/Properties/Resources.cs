// Strongly typed access to ValriRix.Properties.Resources.resources (Resources.resx beside this file), in the shape
// Visual Studio generates. It holds the image FormProgress shows ("wait"; a blank placeholder here).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ValriRix.Properties
{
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
                    resourceMan = new ResourceManager("ValriRix.Properties.Resources", typeof(Resources).Assembly);

                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap wait
        {
            get { return (Bitmap)ResourceManager.GetObject("wait", resourceCulture); }
        }
    }
}
