/*
 * Each member is a distinct single bit: 1, 2, 4, 8, 16.
 */
namespace GeneralLib
{
    public enum SearchMode
    {
        StartsWith = 0x00000001,
        Contains = 0x00000002,
        EndsWith = 0x00000004,
        Equals = 0x00000008,
        NotContains = 0x00000010,
    }
}
