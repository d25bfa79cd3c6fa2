// Base of the help-desk pages (missing in the first commit; the file UcHelpDeskBase.cs holds a piece of
// UcHDReports): a UserControl that gives the pages the texts of the keys the service answers with.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelfServiceComman;

namespace HelpDeskClient
{
    public class UcHelpDeskBase : UserControl
    {
        /// <summary>
        /// Text of a key the help-desk operations answer with (e.g. NO_PERMISSION_FOR_OPERATION), from the service's
        /// language file in the language it selects first; the answer itself when the file has no text for it.
        /// </summary>
        protected static string ServiceText(string answer)
        {
            try
            {
                List<LanguageSettings> languages = LanguageSettings.GetListLanguageSetting(FormHDClient.cmmnClient.GetLanguageSettings());
                LanguageSettings language = languages.FirstOrDefault(l => l.selectedLanguage.Contains(l.Language)) ?? languages[0];
                string text = LanguageSettings.GetLanguageValue(answer, language);
                return string.IsNullOrEmpty(text) ? answer : text;
            }
            catch
            {
                return answer;
            }
        }
    }
}
