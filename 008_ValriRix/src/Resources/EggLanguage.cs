// Lost string table of the first commit (ValriRix.Resources.EggLanguage.GetString(id)), called by ASNTextBox.
// Each id returns the literal inferred from its use.
namespace ValriRix.Resources
{
    public static class EggLanguage
    {
        public static string GetString(int id)
        {
            switch (id)
            {
                case 9770:
                    // ASNTextBox font name: the screen font of FormBase
                    return "微軟正黑體";
                default:
                    return string.Empty;
            }
        }
    }
}
