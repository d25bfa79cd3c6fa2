// ValriRix.Translator.GetMessageString(resourceName, key): localised message texts (missing in the first commit;
// caller 002 ADManagement.cs:70 with ("ASNResource", Constants.deleteOnRow)). No resource named
// "ASNResource" is in the first commit, so this is a lost string table: each key returns the text inferred from its use.
using System.Collections.Generic;

namespace ValriRix
{
    public static class Translator
    {
        private static readonly Dictionary<string, string> messages = new Dictionary<string, string>
        {
            // confirmation before a grid row is deleted
            { "deleteOnRow", "Do you want to delete this row?" },
        };

        public static string GetMessageString(string resourceName, string key)
        {
            string message;

            if (key != null && messages.TryGetValue(key, out message))
                return message;

            return key;
        }
    }
}
