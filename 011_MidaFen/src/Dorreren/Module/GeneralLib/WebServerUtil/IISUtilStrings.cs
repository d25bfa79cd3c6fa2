using System.Collections.Generic;

namespace StringTable
{
    /// <summary>
    /// The lost string table of IISUtil: each id returns the literal inferred from its use (registry keys of IIS,
    /// ADSI metabase paths and property names of the IIS 6 path, MWA binding/protocol values).
    /// </summary>
    internal static class StringTable
    {
        private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
        {
            { 3414, @"SOFTWARE\Microsoft\InetStp" },
            { 3518, @"SOFTWARE\Wow6432Node\Microsoft\InetStp" },
            { 3574, "MajorVersion" },
            { 3602, "IIS://localhost/W3SVC" },
            { 3648, "IIsWebServer" },
            { 3676, "ServerComment" },
            { 3706, "IIS://localhost/W3SVC/AppPools" },
            { 3770, "IIsApplicationPool" },
            { 3810, "IIsApplicationPool" },
            { 3850, "v2.0" },
            { 3862, "v4.0" },
            { 3874, ":{0}:" },
            { 3888, "IIS://localhost/W3SVC" },
            { 3934, "CreateNewSite" },
            { 3964, "Website created successfully." },
            { 4024, "IIS://localhost/W3SVC/{0}/Root" },
            { 4078, "AccessRead" },
            { 4106, "AccessFlags" },
            { 4132, "AuthFlags" },
            { 4154, "AppCreate" },
            { 4168, "AppPoolId" },
            { 4190, "{0}Setting the website properties failed: {1}" },
            { 4344, "http" },
            { 4356, @"system32\inetsrv\appcmd.exe" },
            { 4464, "unlock config -section:system.webServer/handlers" },
            { 4488, "IIS://localhost/W3SVC/{0}/Root" },
            { 4552, "Server" },
            { 4568, "VirtualDir" },
            { 4592, "Service" },
            { 4610, "VirtualDir" },
            { 4634, "Path" },
            { 4646, "AccessScript" },
            { 4674, "AccessFlags" },
            { 4700, "AuthFlags" },
            { 4722, "AppPoolId" },
            { 4744, "AppFriendlyName" },
            { 4778, "AppIsolated" },
            { 4804, "1" },
            { 4810, "AppRoot" },
            { 4828, "/LM" },
            { 4838, "/" },
            { 4844, "IIS://" },
            { 4860, " Done." },
            { 4876, "Failed in CreateVirtualApplication with the following exception: {0}" },
            { 4990, "/{0}" },
            { 5002, "IIS://localhost/W3SVC/{0}/Root" },
            { 5066, "IIsWebVirtualDir" },
            { 5102, "IIS://localhost/W3SVC/AppPools/{0}" },
            { 5174, "IIS://localhost/W3SVC" },
            { 5220, "IIsWebServer" },
            { 5248, "ServerComment" },
            { 5278, "IIS://localhost/W3SVC/{0}" },
            { 5332, "IIS://localhost/W3SVC/{0}/Root/{1}" },
            { 5404, "IIS://localhost/W3SVC/{0}" },
            { 5458, "ServerBindings" },
            { 5490, "IIS://localhost/W3SVC/{0}" },
            { 5544, "ServerBindings" },
            { 5576, "id" },
        };

        internal static string GetString(int id)
        {
            return strings[id];
        }
    }
}
