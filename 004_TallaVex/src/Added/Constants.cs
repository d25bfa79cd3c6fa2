// Cls.Constants and GardaLinPMServiceManager.Constants: the installer's constants (missing from the first commit),
// written from their callers in ServiceConfigControl.cs (pre-logon client page, console and portal launchers).
// The console names are the programs this tree builds (002 AdminConsole.exe, 003 HelpDeskClient.exe); the web settings
// file is the one ConfigureIisWebsite writes (WebServiceSettings.xml, FormServiceConfig.IisWebsite.cs).
namespace Cls
{
    internal static class Constants
    {
        public const string ConfigXmlFileName = "WebServiceSettings.xml";
        public const string LinkFormatForDesktop = "http://localhost:{0}/User/";
        public const string BinFolderName = "System32";
        public const string LinkTextFileName = "SSPLink.txt";
        public const string PathReplaceOld = ":";
        public const string PathReplaceNew = "$";
        public const string PathFormatToCreateFile = @"\\{0}\{1}";
        public const string LinkFileMarker = "URL=";
        public const string LinkFileFormat = "URL={0}";
        public const string StartControl = "Start";
        public const string ConnectionFailure = "The web portal is not created yet: create it on the web page first.";
        public const string ConfigurationSuccess = "The link of the logon screen is configured.";
        public const string ProvideLinkText = "Enter the link and the text shown for it.";
        public const string AdminExeName = "AdminConsole.exe";
        public const string UserExeName = "UserClient.exe";
        public const string HelpDeskExeName = "HelpDeskClient.exe";
        public const string NamingConventionAdmin = "Admin";
        public const string NamingConventionUser = "User";
        public const string NamingConventionHelpDesk = "HelpDesk";
        public const string NamingConventionAdminWeb = "AdminWeb";
        public const string NamingConventionHelpDeskWeb = "HelpDeskWeb";
        public const string NamingConventionUserWeb = "UserWeb";
        // {0} = protocol, {1} = host:port of the site's first binding (FormServiceConfig.GetPortal)
        public const string AdminPortalUrlFormat = "{0}://{1}/Admin/";
        public const string HelpDeskPortalUrlFormat = "{0}://{1}/HelpDesk/";
        public const string UserPortalUrlFormat = "{0}://{1}/User/";
    }
}

namespace GardaLinPMServiceManager
{
    internal static class Constants
    {
        public const string RegAccountFileName = "SSPRegAccount.txt";
    }
}
