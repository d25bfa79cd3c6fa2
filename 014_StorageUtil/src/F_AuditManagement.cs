using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using SelfServiceComman;

namespace StorageUtil
{
    /// <summary>
    /// File system edition of the audit storage (table file DBVariables.auditData, joined with DBVariables.tokenData),
    /// and the audit condition of a feature shared with the SQL edition.
    /// </summary>
    public class F_AuditManagement
    {
        private static readonly string[] AuditColumns = { DBVariables.Token, DBVariables.UserName, DBVariables.ComputerName, DBVariables.Time,
            DBVariables.Interface, DBVariables.AuditType, DBVariables.Action, DBVariables.Status, DBVariables.Message, DBVariables.DomainName };

        internal static DataTable GetAudits()
        {
            string msg;
            return DMUtil.EnsureColumns(DMUtil.GetDataFromFile(DBVariables.auditData, out msg), AuditColumns);
        }

        private static DataTable AllTokens()
        {
            string msg;
            return DMUtil.EnsureColumns(DMUtil.GetDataFromFile(DBVariables.tokenData, out msg), DBVariables.Token, DBVariables.UserName,
                DBVariables.DomainName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.ApprovalBy, DBVariables.ApprovalComp,
                DBVariables.ApprovalInterface, DBVariables.ApprovalTime);
        }

        private static string Text(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? string.Empty : row[column].ToString();
        }

        private static bool Is(DataRow row, string column, int value)
        {
            return row[column] != DBNull.Value && (int)row[column] == value;
        }

        private static IEnumerable<DataRow> AuditRows(int token, AuditType auditType)
        {
            return GetAudits().Rows.Cast<DataRow>().Where(r => Is(r, DBVariables.Token, token) && Is(r, DBVariables.AuditType, (int)auditType));
        }

        /// <summary>
        /// Client interfaces whose audit records belong to a feature.
        /// </summary>
        public static List<string> GetFeatureInterfaces(Features feature)
        {
            List<ClientInterface> interfaces = new List<ClientInterface>();
            if (feature == Features.SelfService || feature == Features.PasswordReset)
            {
                interfaces.AddRange(new ClientInterface[] { ClientInterface.UserNative, ClientInterface.UserWeb, ClientInterface.UserLogon, ClientInterface.UserWebGina });
            }
            if (feature == Features.Helpdesk || feature == Features.AccountManagement)
            {
                interfaces.AddRange(new ClientInterface[] { ClientInterface.HdNative, ClientInterface.HdWeb });
            }
            if (feature == Features.AdminUI || feature == Features.AccountManagement)
            {
                interfaces.AddRange(new ClientInterface[] { ClientInterface.AdminNative, ClientInterface.AdminWeb });
            }
            return interfaces.Select(i => i.ToString()).ToList();
        }

        /// <summary>
        /// SQL condition (to append after a WHERE clause on the audit table aliased "a") that keeps the records of a feature.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAuditCondition(Features feature, SSActions action)
        {
            return string.Format(" AND a.{0} IN ({1})", DBVariables.Interface, string.Join(", ", GetFeatureInterfaces(feature).Select(i => "'" + i + "'")));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSucceedQuestionCountFromFile(int token)
        {
            return AuditRows(token, AuditType.SecurityQuestion).Count(r => Text(r, DBVariables.Status) == SSStatus.Success.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMailVerifiedToken(int token)
        {
            return AuditRows(token, AuditType.VerificationMethod).Any(r => Text(r, DBVariables.Status) == SSStatus.Success.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteVerificationRows(int token)
        {
            return DMUtil.DeleteFileSystemRows(DBVariables.auditData, r => r.Element(DBVariables.Token) != null && r.Element(DBVariables.Token).Value == token.ToString()
                && r.Element(DBVariables.AuditType) != null && r.Element(DBVariables.AuditType).Value == ((int)AuditType.VerificationMethod).ToString()
                && r.Element(DBVariables.Status) != null && r.Element(DBVariables.Status).Value == SSStatus.Success.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetTryTime(int token)
        {
            return AuditRows(token, AuditType.OTPVerification).Count();
        }

        /// <summary>
        /// Audit records of a domain joined with the approval columns of their token (AuditManagement.GetAdminReports).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetAdminReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string domain, Features feature)
        {
            DataTable audits = GetAudits();
            DataTable tokens = AllTokens();
            DataTable result = new DataTable("Table");
            foreach (string column in new string[] { DBVariables.Token, DBVariables.UserName, DBVariables.ComputerName, DBVariables.Interface, DBVariables.Time,
                DBVariables.AuditType, DBVariables.Action, DBVariables.Status, DBVariables.Message })
            {
                result.Columns.Add(column, audits.Columns[column].DataType);
            }
            foreach (string column in new string[] { DBVariables.ApprovalBy, DBVariables.ApprovalComp, DBVariables.ApprovalInterface, DBVariables.ApprovalTime })
            {
                result.Columns.Add(column, tokens.Columns[column].DataType);
            }
            if (dateFrom.HasValue != dateTo.HasValue)
            {
                return result;
            }

            bool allRecords = action == SSActions.All && status == SSStatus.All && !dateFrom.HasValue;
            List<string> interfaces = GetFeatureInterfaces(feature);
            IEnumerable<DataRow> rows = audits.Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.DomainName) == domain
                && (action == SSActions.All || Text(r, DBVariables.Action) == action.ToString())
                && (status == SSStatus.All || Text(r, DBVariables.Status) == status.ToString())
                && interfaces.Contains(Text(r, DBVariables.Interface)));
            if (!allRecords && feature == Features.PasswordReset && (action == SSActions.ResetPassword || action == SSActions.ChangePassword || action == SSActions.UnlockAccount))
            {
                List<int> actionTokens = audits.Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.DomainName) == domain && Text(r, DBVariables.Action) == action.ToString()
                    && interfaces.Contains(Text(r, DBVariables.Interface)) && r[DBVariables.Token] != DBNull.Value).Select(r => (int)r[DBVariables.Token]).ToList();
                rows = rows.Where(r => r[DBVariables.Token] != DBNull.Value && actionTokens.Contains((int)r[DBVariables.Token]));
            }
            if (dateFrom.HasValue)
            {
                rows = DMUtil.RowsBetweenDates(rows, DBVariables.Time, dateFrom.Value, dateTo.Value);
            }
            foreach (DataRow audit in rows.OrderByDescending(r => r[DBVariables.Time] == DBNull.Value ? DateTime.MinValue : (DateTime)r[DBVariables.Time]))
            {
                DataRow token = audit[DBVariables.Token] == DBNull.Value ? null : tokens.Rows.Cast<DataRow>().FirstOrDefault(t => t[DBVariables.Token].Equals(audit[DBVariables.Token]));
                DataRow row = result.NewRow();
                foreach (DataColumn column in result.Columns)
                {
                    row[column] = column.Ordinal < 9 ? audit[column.ColumnName] : token == null ? DBNull.Value : token[column.ColumnName];
                }
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// Help-desk requests (tokens in Warning or Error) of a domain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetHelpDeskRequests(SSActions action, DateTime? dateFrom, DateTime? dateTo, string domain)
        {
            return SelectTokens(action, SSStatus.All, dateFrom, dateTo, domain, r => Text(r, DBVariables.Status) == SSStatus.Warning.ToString() || Text(r, DBVariables.Status) == SSStatus.Error.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetHelpDeskProcessReprts(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string domain)
        {
            return SelectTokens(action, status, dateFrom, dateTo, domain, r => true);
        }

        /// <summary>
        /// Help-desk requests (tokens in Warning) of a domain made after the last notification.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetHelpDeskNotification(DateTime lastNotifyTIme, string domain)
        {
            DataTable tokens = AllTokens();
            return DMUtil.ToTable(tokens, tokens.Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.DomainName) == domain
                && Text(r, DBVariables.Status) == SSStatus.Warning.ToString() && r[DBVariables.Time] != DBNull.Value && (DateTime)r[DBVariables.Time] > lastNotifyTIme), "Orders");
        }

        private static DataTable SelectTokens(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string domain, Func<DataRow, bool> match)
        {
            DataTable tokens = AllTokens();
            IEnumerable<DataRow> rows = tokens.Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.DomainName) == domain && match(r)
                && (action == SSActions.All || Text(r, DBVariables.Action) == action.ToString())
                && (status == SSStatus.All || Text(r, DBVariables.Status) == status.ToString()));
            if (dateFrom.HasValue != dateTo.HasValue)
            {
                rows = Enumerable.Empty<DataRow>();
            }
            else if (dateFrom.HasValue)
            {
                rows = DMUtil.RowsBetweenDates(rows, DBVariables.Time, dateFrom.Value, dateTo.Value);
            }
            return DMUtil.ToTable(tokens, rows, "Orders");
        }

        /// <summary>
        /// Audit records of the tokens of a scope (Token, UserName, Time, Action, Status) for the statistics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetStatisticsReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string scopeDn, out string message)
        {
            message = string.Empty;
            DataTable audits = GetAudits();
            List<int> scopeTokens = AllTokens().Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.DomainName) == scopeDn && r[DBVariables.Token] != DBNull.Value)
                .Select(r => (int)r[DBVariables.Token]).ToList();
            IEnumerable<DataRow> rows = audits.Rows.Cast<DataRow>().Where(r => r[DBVariables.Token] != DBNull.Value && scopeTokens.Contains((int)r[DBVariables.Token])
                && (action == SSActions.All || Text(r, DBVariables.Action) == action.ToString())
                && (status == SSStatus.All || Text(r, DBVariables.Status) == status.ToString()));
            if (dateFrom.HasValue != dateTo.HasValue)
            {
                rows = Enumerable.Empty<DataRow>();
            }
            else if (dateFrom.HasValue)
            {
                rows = DMUtil.RowsBetweenDates(rows, DBVariables.Time, dateFrom.Value, dateTo.Value);
            }
            return DMUtil.ToTable(audits, rows, "Table", DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status);
        }
    }
}
