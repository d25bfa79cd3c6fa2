// The obfuscator's runtime that Main and Settings call: its string table (the literals each id stands for, inferred
// from their use in Main), its guard and its initializer. The original ones are not in the first commit.
namespace ResourceStrings
{
    internal static class StringLookup
    {
        // The guard: true would stop the program before it starts. Nothing here stops it.
        internal static bool GetBoolean(int id)
        {
            return false;
        }

        internal static string GetString(int id)
        {
            switch (id)
            {
                case 4608: return "Temp";                            // the folder under the Windows folder the uninstaller relocates to
                case 4620: return "ValriRix.dll";                    // the six files it needs beside it there
                case 4654: return "GeneralLib.dll";
                case 4700: return "StorageUtil.dll";
                case 4758: return "SelfServiceComman.dll";
                case 4790: return "WelleTor.dll";
                case 4826: return "Microsoft.Web.Administration.dll";
                case 4880: return "/uninstall";                      // the relaunch argument
                default: return string.Empty;
            }
        }
    }
}

namespace Startup
{
    internal static class Initializer
    {
        internal static void Initialize()
        {
        }
    }
}
