// Strongly typed access to MainUinstall.Properties.Resources.resources (Resources.resx beside this file), in the shape
// Visual Studio generates. It holds the program icon "apm" (a blank placeholder here).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace MainUinstall.Properties
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MainUinstall.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Icon apm
        {
            get { return (Icon)ResourceManager.GetObject("apm"); }
        }
    }
}
