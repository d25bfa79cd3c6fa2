/*
 * Four application pool identity kinds coded 0 to 3.
 */
namespace GeneralLib.WebServerUtil
{
    public enum IISAppPoolIdentity
    {
        LocalSystem = 0,
        LocalService = 1,
        NetworkService = 2,
        SpecificAccount = 3,
    }
}
