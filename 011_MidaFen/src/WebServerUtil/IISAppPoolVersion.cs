/*
 * Declares two app pool version values.
 */
namespace GeneralLib.WebServerUtil
{
    public enum IISAppPoolVersion
    {
        V2 = 0,
        V4 = 1,
        /// <summary>
        /// Alias of V4, value 1.
        /// </summary>
        InRegesiterMode = V4,
    }
}
