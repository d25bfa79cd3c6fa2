/*
 * Lists operating system versions as codes 0 to 6, Unknown last.
 */
using System.Management;

namespace GeneralLib.OSUtil
{
    public enum OSName
    {
        Windows7 = 0,
        Windows8 = 1,
        WindowsXp = 2,
        Server2003 = 3,
        Server2008 = 4,
        Vista = 5,
        Unknown = 6,
    }
}
