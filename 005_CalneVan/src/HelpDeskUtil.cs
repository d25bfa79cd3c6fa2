using System;
using System.Collections.Generic;
using System.Data;
using GeneralLib;
using SelfServiceComman;
using SydaVan;

namespace CalneVan
{
    /// <summary>
    /// Help-desk views of the stored requests and audit rows (the class was missing). The rows come from
    /// SydaVan.AuditManagement; a help-desk user sees only the users he may act on (AuthorizationManager.HavePermission),
    /// and the statistics split the rows by the users' help-desk or self-service membership.
    /// </summary>
    internal static class HelpDeskUtil
    {
        /// <summary>
        /// Requests of the scope for a help-desk user: the waiting ones (HDReqData.Request), the processed ones
        /// (HDReqData.Process) between two dates, or the ones raised after a time (HDReqData.Notify).
        /// </summary>
        internal static DataTable GetHelpDeskRequests(string helpDesk, ScopeManagement scope, SSActions action, HDReqData reqData, SSStatus status,
            DateTime? from, DateTime? to, out string message)
        {
            message = string.Empty;
            DataTable requests;
            if (reqData == HDReqData.Notify)
            {
                requests = AuditManagement.GetHelpDeskNotification(from ?? DateTime.MinValue, scope.Scope);
            }
            else if (reqData == HDReqData.Request)
            {
                requests = AuditManagement.GetHelpDeskRequests(action, from, to, scope.Scope);
            }
            else
            {
                // HelpDeskReports is the report's own "every action the help desk processed", no token action
                requests = AuditManagement.GetHelpDeskProcessReprts(action == SSActions.HelpDeskReports ? SSActions.All : action, status, from, to, scope.Scope);
            }
            return FilterByUser(requests, user => AuthorizationManager.HavePermission(helpDesk, user, scope, out string permissionMessage));
        }

        /// <summary>
        /// Statistic rows of the users that belong to the help desk.
        /// </summary>
        internal static DataTable GetHelpDeskData(ScopeManagement scope, DataTable statistics, out string message)
        {
            message = string.Empty;
            return FilterByUser(statistics, user => AuthorizationManager.HasHelpDesk(user, scope, out string memberMessage));
        }

        /// <summary>
        /// Statistic rows of the users that have self service.
        /// </summary>
        internal static DataTable GetSelfServiceData(ScopeManagement scope, DataTable statistics, out string message)
        {
            message = string.Empty;
            return FilterByUser(statistics, user => AuthorizationManager.HasSelfService(user, scope, out string memberMessage));
        }

        private static DataTable FilterByUser(DataTable rows, Func<string, bool> keep)
        {
            if (!rows.Columns.Contains(DBVariables.UserName))
            {
                return rows;
            }
            DataTable result = rows.Clone();
            if (string.IsNullOrEmpty(result.TableName))
            {
                result.TableName = "HelpDesk";
            }
            Dictionary<string, bool> decided = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in rows.Rows)
            {
                string user = Convert.ToString(row[DBVariables.UserName]);
                bool kept;
                if (!decided.TryGetValue(user, out kept))
                {
                    kept = decided[user] = keep(user);
                }
                if (kept)
                {
                    result.ImportRow(row);
                }
            }
            return result;
        }
    }
}
