using System;
using SelfServiceComman;
using SydaVan;

namespace CalneVan
{
    /// <summary>
    /// Calls of the user-login operation in another release's form (lost class): they forward to the storage classes of SydaVan.
    /// </summary>
    internal static class CommonMethods
    {
        internal static bool CheckRegUserExists(string username, string scopeDn)
        {
            return EnrollManagement.IsRegistered(username, scopeDn);
        }

        internal static bool LogAudit(string userName, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType,
            SSActions action, SSStatus status, string message, int token, string domainName)
        {
            return AuditManagement.CreateLog(userName, computerName, time, interfaceType, auditType, action, status, message, token, domainName);
        }
    }
}
