// Lost string tables of the first commit (obfuscator getters the code calls but that exist nowhere). Each id returns the
// literal inferred from where it is shown; the calls stay as they are.
namespace StringTable
{
    internal static class StringTable
    {
        internal static string GetString(int id)
        {
            switch (id)
            {
                case 83172: return "Select Theme";                // asncmbTheme.Text after login (cf. FormMain.FirstLoad.cs:166)
                case 83182: return "RESYNC IN PROGRESS . . .";    // lblGlobalInfo after login (cf. FormMain.FirstLoad.cs:172)
                case 83450: return "Not connected";               // lblLicStatus when no admin proxy exists (FormMain.AfterLogin.cs:150)
                default: return string.Empty;
            }
        }
    }
}
