using System.Runtime.CompilerServices;
using System.ServiceProcess;

[assembly: InternalsVisibleTo("Tests")]

namespace CalneVan
{
    /// <summary>
    /// Start of the service exe (missing in the first commit): hands the service to the service control manager.
    /// On Linux it is started with mono-service (plain mono refuses a ServiceBase program).
    /// </summary>
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SelfServiceManager() });
        }
    }
}
