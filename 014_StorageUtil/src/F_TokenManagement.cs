using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using SelfServiceComman;

namespace StorageUtil
{
    /// <summary>
    /// File system edition of the token (request) storage: the table file DBVariables.tokenData.
    /// </summary>
    public class F_TokenManagement
    {
        private static readonly object tokenLock = new object();
        private static int lastToken;

        private static DataTable GetTokens()
        {
            string msg;
            return DMUtil.EnsureColumns(DMUtil.GetDataFromFile(DBVariables.tokenData, out msg), DBVariables.Token, DBVariables.UserName,
                DBVariables.DomainName, DBVariables.ComputerName, DBVariables.Time, DBVariables.Interface, DBVariables.Action, DBVariables.Status,
                DBVariables.Message, DBVariables.Data, DBVariables.ApprovalTime, DBVariables.ApprovalInterface, DBVariables.ApprovalComp, DBVariables.ApprovalBy);
        }

        private static DataTable Select(Func<DataRow, bool> match)
        {
            DataTable tokens = GetTokens();
            return DMUtil.ToTable(tokens, tokens.Rows.Cast<DataRow>().Where(match), DBVariables.tokenData);
        }

        private static string Text(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? string.Empty : row[column].ToString();
        }

        /// <summary>
        /// Next unique token reference (the identity of the token table).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetNewToken()
        {
            lock (tokenLock)
            {
                DataTable tokens = GetTokens();
                int max = tokens.Rows.Cast<DataRow>().Where(r => r[DBVariables.Token] != DBNull.Value).Select(r => (int)r[DBVariables.Token]).DefaultIfEmpty(0).Max();
                lastToken = Math.Max(max, lastToken) + 1;
                return lastToken;
            }
        }

        /// <summary>
        /// Open tokens of a user (TokenManagement closes and audits them).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable CloseOpenTokens(string username, string domainname, AuditType auditType)
        {
            return Select(r => Text(r, DBVariables.UserName) == username && Text(r, DBVariables.DomainName) == domainname
                && Text(r, DBVariables.Status) == SSStatus.Open.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetTokenObjectByToken(int token)
        {
            return Select(r => r[DBVariables.Token] != DBNull.Value && (int)r[DBVariables.Token] == token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetDataByUser(string userName, string domain)
        {
            return Select(r => Text(r, DBVariables.UserName) == userName && Text(r, DBVariables.DomainName) == domain);
        }

        /// <summary>
        /// Whether the user is blocked after too many failed verifications (audit type Locked) within the configured block time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLockedUser(string userName, string domain, string action, out int remMin)
        {
            remMin = 0;
            AccountManagement accountManagement = AccountManagement.Load(domain);
            if (!accountManagement.ssVerificationObj.isUserBlock)
            {
                return false;
            }
            DataTable audits = F_AuditManagement.GetAudits();
            DataRow last = audits.Rows.Cast<DataRow>()
                .Where(r => r[DBVariables.AuditType] != DBNull.Value && (int)r[DBVariables.AuditType] == (int)AuditType.Locked
                    && Text(r, DBVariables.UserName) == userName && Text(r, DBVariables.Action) == action && r[DBVariables.Time] != DBNull.Value)
                .OrderByDescending(r => (DateTime)r[DBVariables.Time]).FirstOrDefault();
            if (last == null)
            {
                return false;
            }
            TimeSpan blockTime = ((DateTime)last[DBVariables.Time]).AddMinutes(accountManagement.ssVerificationObj.blocktime) - DateTime.Now;
            remMin = (int)blockTime.TotalMinutes;
            return blockTime.TotalMinutes > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasPendingRequest(string username, string domain, SSActions action)
        {
            return Select(r => Text(r, DBVariables.Status) == SSStatus.Pending.ToString() && Text(r, DBVariables.UserName) == username
                && Text(r, DBVariables.Action) == action.ToString()).Rows.Count > 0;
        }

        /// <summary>
        /// Tokens of a user between two dates, of one action (all actions for SSActions.NA).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetUserRequests(string userName, DateTime startDate, DateTime endDate, SSActions action, string domain)
        {
            DataTable tokens = GetTokens();
            IEnumerable<DataRow> rows = tokens.Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.UserName) == userName
                && Text(r, DBVariables.DomainName) == domain && (action == SSActions.NA || Text(r, DBVariables.Action) == action.ToString()));
            return DMUtil.ToTable(tokens, DMUtil.RowsBetweenDates(rows, DBVariables.Time, startDate, endDate), DBVariables.tokenData);
        }

        /// <summary>
        /// Audit records of the last 10 days for a home-statistics heading (TokenManagement.GetStaticData).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetStaticData(string domainName, string action, out string message)
        {
            message = string.Empty;
            try
            {
                List<string> headings = SSCommonClasses.HomeStatisticsHeadings.Keys.ToList();
                bool accountManagement = headings[0].Equals(action) || headings[1].Equals(action);
                List<string> interfaces = F_AuditManagement.GetFeatureInterfaces(accountManagement ? Features.AccountManagement : Features.SelfService);
                List<string> actions = new List<string> { SSActions.Reset.ToString(), SSActions.Unlock.ToString(), SSActions.ChangePassword.ToString() };
                if (!accountManagement)
                {
                    actions.Add(SSActions.Enrollment.ToString());
                }
                List<string> verifiedUsers = GetTokens().Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.Action) == SSActions.Verification.ToString())
                    .Select(r => Text(r, DBVariables.UserName)).ToList();

                DataTable audits = F_AuditManagement.GetAudits();
                IEnumerable<DataRow> rows = audits.Rows.Cast<DataRow>().Where(r => Text(r, DBVariables.DomainName) == domainName
                    && interfaces.Contains(Text(r, DBVariables.Interface)) && actions.Contains(Text(r, DBVariables.Action))
                    && (!accountManagement || !verifiedUsers.Contains(Text(r, DBVariables.UserName))));
                return DMUtil.ToTable(audits, DMUtil.RowsBetweenDates(rows, DBVariables.Time, DateTime.Now.AddDays(-10), DateTime.Now), "StaticData",
                    DBVariables.UserName, DBVariables.ComputerName, DBVariables.DomainName, DBVariables.Action, DBVariables.Time);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return new DataTable("StaticData");
        }
    }
}
