// Strongly typed access to HelpDeskClient.Properties.Resources.resources (Resources.resx beside this file), in the
// shape Visual Studio generates (the first commit ships neither). Images are blank placeholders; the strings are
// the texts UcUpdateProfile shows, inferred from their use ("USER_PROFILE_UPDATED" is what the service answers).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace HelpDeskClient.Properties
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
                    resourceMan = new ResourceManager("HelpDeskClient.Properties.Resources", typeof(Resources).Assembly);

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
        internal static Bitmap ok { get { return (Bitmap)ResourceManager.GetObject("ok", resourceCulture); } }
        internal static Bitmap search { get { return (Bitmap)ResourceManager.GetObject("search", resourceCulture); } }
        internal static Bitmap Search { get { return (Bitmap)ResourceManager.GetObject("Search", resourceCulture); } }
        internal static Bitmap ClearSearch { get { return (Bitmap)ResourceManager.GetObject("ClearSearch", resourceCulture); } }

        internal static string MSG_PleaseWait { get { return ResourceManager.GetString("MSG_PleaseWait", resourceCulture); } }
        internal static string MSG_CancelModifications { get { return ResourceManager.GetString("MSG_CancelModifications", resourceCulture); } }
        internal static string HEAD_UpdateUserProfile { get { return ResourceManager.GetString("HEAD_UpdateUserProfile", resourceCulture); } }
        internal static string HEAD_UpdateUserProfileFor { get { return ResourceManager.GetString("HEAD_UpdateUserProfileFor", resourceCulture); } }
        internal static string MSG_UpdateSucceeded { get { return ResourceManager.GetString("MSG_UpdateSucceeded", resourceCulture); } }
        internal static string MSG_UpdateSuccessKey { get { return ResourceManager.GetString("MSG_UpdateSuccessKey", resourceCulture); } }
        internal static string MSG_NoChangesToUpdate { get { return ResourceManager.GetString("MSG_NoChangesToUpdate", resourceCulture); } }
        internal static string MSG_EnterValidUserName { get { return ResourceManager.GetString("MSG_EnterValidUserName", resourceCulture); } }
        internal static string LBL_Next { get { return ResourceManager.GetString("LBL_Next", resourceCulture); } }
        internal static string LBL_Cancel { get { return ResourceManager.GetString("LBL_Cancel", resourceCulture); } }
        internal static string LBL_User { get { return ResourceManager.GetString("LBL_User", resourceCulture); } }
    }
}
