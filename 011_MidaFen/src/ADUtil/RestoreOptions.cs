/*
 * Three restore choices coded 0 to 2; default(RestoreOptions) is SkipRestore.
 */
namespace GeneralLib.ADUtil
{
    public enum RestoreOptions
    {
        SkipRestore = 0,
        SelectContainer = 1,
        RestoreHere = 2,
    }

}
