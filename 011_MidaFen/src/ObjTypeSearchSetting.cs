/*
 * Holds the search settings for one object type: whether its conditions are combined with AND,
 * each property's SearchMode flags as an integer code, and a property-to-column map. The static
 * helpers turn such a code into modes or names and back.
 */
using System;
using System.Collections.Generic;
using GeneralLib.DesktopControls;
using System.Runtime.CompilerServices;

namespace GeneralLib
{
    public class ObjTypeSearchSetting
    {
        public ObjectType objType;
        public bool isNeedAnd;

        public Dictionary<string, int> propertyWidSearchMode;
        public Dictionary<string, string> propColList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<SearchMode> GetModesFromInt(int code)
        {
            var result = new List<SearchMode>();
            foreach (SearchMode m in Enum.GetValues(typeof(SearchMode)))
            {
                // A mode is included when it shares any bit with code, so a mode whose value is 0
                // is never returned; with modes of value 1 and 4, code 5 yields both.
                if ((code & (int)m) != 0)
                {
                    result.Add(m);
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetStringModesFromInt(int code)
        {
            var result = new List<string>();
            foreach (SearchMode m in Enum.GetValues(typeof(SearchMode)))
            {
                // This is the same bit test as GetModesFromInt, but it returns enum names, which
                // GetCodeFromModes can parse back.
                if ((code & (int)m) != 0)
                {
                    result.Add(m.ToString());
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetCodeFromModes(List<string> modes)
        {
            int result = 0;
            foreach (string m in modes)
            {
                // Parsing ignores case, and an unknown name makes Enum.Parse throw.
                var parsed = (SearchMode)Enum.Parse(typeof(SearchMode), m, true);
                // Values are added, not OR-ed, so listing a mode of value 2 twice gives 4, which
                // reads back as a different mode.
                result += (int)parsed;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjTypeSearchSetting()
        {
            propertyWidSearchMode = new System.Collections.Generic.Dictionary<string, int>();
            propColList = new System.Collections.Generic.Dictionary<string, string>();
        }
    }
}
