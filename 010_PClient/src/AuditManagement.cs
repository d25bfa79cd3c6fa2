using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using StorageUtil;
// using ManagementLayer; (namespace of another version; nothing of it is used)
using SelfServiceComman;
using System.DirectoryServices;

namespace SydaVan
{
    /// <summary>
    /// Representing self-service audit record
    /// </summary>
    public class AuditManagement
    {
        /// <summary>
        /// user name of self-service client
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// name of self-service client
        /// </summary>
        public string ComputerName { get; set; }
        /// <summary>
        /// time at which action taken
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// the interface client use to connect to self-service
        /// </summary>
        public ClientInterface Interface { get; set; }
        /// <summary>
        /// type of audit message
        /// </summary>
        public AuditType AuditType { get; set; }
        /// <summary>
        /// action on aduit
        /// </summary>
        public SSActions Action { get; set; }
        /// <summary>
        ///  status of audit record
        /// </summary>
        public SSStatus Status { get; set; }
        /// <summary>
        /// relevant message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Token of BELLARIA self-service
        /// </summary>
        public int Token { get; set; }

        /// <summary>
        /// Domain name of audit corresponds
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// insert audit record to database
        /// </summary>
        /// <param name="userName">user name of self-service client</param>
        /// <param name="computerName">name of self-service client</param>
        /// <param name="time">time at which action taken</param>
        /// <param name="interfaceType">the interface client use to connect to self-service</param>
        /// <param name="auditType">type of audit message</param>
        /// <param name="action">action on aduit</param>
        /// <param name="status">status of audit record</param>
        /// <param name="message">relevant message</param>
        /// <param name="token">Token of BELLARIA self-service</param>
        /// <param name="domainName">Domain name of audit corresponds</param>
        public static bool CreateLog(string userName, string computerName, DateTime time, ClientInterface interfaceType, AuditType auditType, SSActions action, SSStatus status, string message, int token, string domainName)
        {
            Dictionary<string, string> inputDic = new Dictionary<string, string>();
            inputDic["TableName"] = DBVariables.auditData;
            inputDic[DBVariables.UserName] = userName;
            inputDic[DBVariables.ComputerName] = computerName;
            inputDic[DBVariables.Time] = time.ToString(CultureInfo.InvariantCulture);
            if (interfaceType != ClientInterface.All)
                inputDic[DBVariables.Interface] = interfaceType.ToString();
            if (auditType != AuditType.All)
                inputDic[DBVariables.AuditType] = ((int)auditType).ToString();
            if (action != SSActions.All)
                inputDic[DBVariables.Action] = action.ToString();
            if (status != SSStatus.All)
                inputDic[DBVariables.Status] = status.ToString();
            inputDic[DBVariables.Message] = message;
            if (token > 0)
                inputDic[DBVariables.Token] = token.ToString();
            inputDic[DBVariables.DomainName] = domainName;
            return DbUtil.InsertCommon(DBVariables.auditData, inputDic,out message);
        }


        /// <summary>
        /// get all self-service audit records
        /// </summary>
        /// <returns>audit record table</returns>
        public static DataTable GetAllAuditData()
        {
            string query = string.Format("SELECT * FROM {0}", DBVariables.auditData);
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// get the count of wrong answer
        /// </summary>
        /// <param name="token">token of self-service</param>
        /// <returns>the count of wrong answer</returns>
        public static int GetWrongAnswersCount(int token)
        {
            DataRow[] rows = null;
            int count = 0;
            string query = string.Format("SELECT * FROM {0} WHERE {1} = {2}", DBVariables.auditData, DBVariables.Token, token);
            DataTable table = DMUtil.GetDataTable(query);
            if (table.Rows.Count > 0)
            {
                rows = table.Select(string.Format("AuditType = {1}", DBVariables.auditData, (int)AuditType.OTPVerification));
                count = rows.Count();
            }
            return count;
        }


        /// <summary>
        /// Return a datatable by token
        /// </summary>
        /// <param name="token">token of BELLARIA self-service</param>
        /// <returns>datatable with audit record</returns>
        public static DataTable GetDataByToken(int token)
        {
            string query = string.Format("SELECT * FROM {0} WHERE {1} = {2}", DBVariables.auditData, DBVariables.Token, token);
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// Get audit object by token
        /// </summary>
        /// <param name="token">Token of BELLARIA self-service</param>
        /// <returns>Audit object value if token exists else return null</returns>
        public static AuditManagement GetAuditObjectByToken(int token)
        {
            AuditManagement audit = null;
            string query = string.Format("SELECT * FROM {0} WHERE {1} = {2}", DBVariables.tokenData, DBVariables.Token, token);
            DataTable table = DMUtil.GetDataTable(query);
            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                audit = new AuditManagement();
                audit.Token = int.Parse(row[DBVariables.Token].ToString());
                audit.UserName = row[DBVariables.UserName].ToString();
                audit.DomainName = row[DBVariables.DomainName].ToString();
                audit.ComputerName = row[DBVariables.ComputerName].ToString();
                audit.Interface = (ClientInterface)Enum.Parse(typeof(ClientInterface), row[DBVariables.Interface].ToString());
                audit.Time = DateTime.Parse(row[DBVariables.Time].ToString());
                audit.AuditType = (AuditType)Enum.Parse(typeof(AuditType), row[DBVariables.AuditType].ToString());
                audit.Action = (SSActions)Enum.Parse(typeof(SSActions), row[DBVariables.Action].ToString());
                audit.Message = row[DBVariables.Message].ToString();
                audit.Status = (SSStatus)Enum.Parse(typeof(SSStatus), row[DBVariables.Status].ToString());
            }
            return audit;
        }

        /// <summary>
        /// Return a datatable by audit type
        /// </summary>
        /// <param name="auditType">Type of audit record</param>
        /// <returns>return datatable with query results</returns>
        public static DataTable GetDataByAuditType(AuditType auditType)
        {
            string query = String.Format("SELECT * FROM {0} WHERE {1} = {2}", DBVariables.auditData, DBVariables.AuditType, (int)auditType);
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// Return a datatable by action of audit record
        /// </summary>
        /// <param name="action">action of BELLARIA self-service</param>
        /// <returns>datatable with query results</returns>
        public static DataTable GetDataByActions(SSActions action)
        {
            string query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'", DBVariables.auditData, DBVariables.Action, action);
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// Return a datatable by status of audit record
        /// </summary>
        /// <param name="status">status of BELLARIA self-service audit</param>
        /// <returns>datatable with query results</returns>
        public static DataTable GetDataByStatus(SSStatus status)
        {
            string query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'", DBVariables.auditData, DBVariables.Status, status);
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// Return a datatable by user name
        /// </summary>
        /// <param name="userName">name of one user</param>
        /// <returns>datatable with query results</returns>
        public static DataTable GetUserData(string userName)
        {
            string query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'", DBVariables.auditData, DBVariables.UserName, EscapeSqlValue(userName));
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// Return a datatable by the duration of audit record
        /// </summary>
        /// <param name="startDate">start date time of records</param>
        /// <param name="endDate">end date time of records</param>
        /// <returns>datatable with qurey results</returns>
        public static DataTable GetDataByDuration(DateTime startDate, DateTime endDate)
        {
            string query = string.Format("SELECT * FROM {0} WHERE {1} BETWEEN @InYear AND @EndDate", DBVariables.auditData, DBVariables.Time);
            return DbUtil.GetDatabetweenDate(query, startDate, endDate);
        }

        /// <summary>
        /// Get datatable by user name and the duration of audit records
        /// </summary>
        /// <param name="userName">name of user</param>
        /// <param name="startDate">start date time of records</param>
        /// <param name="endDate">end date time of records</param>
        /// <returns>return a datatable with query results</returns>
        public static DataTable GetUserDataByDuration(string userName, DateTime startDate, DateTime endDate)
        {
            string query = string.Format("SELECT * FROM {0} WHERE {2} = '{3}' AND {1} BETWEEN @InYear AND @EndDate", DBVariables.auditData, DBVariables.Time, DBVariables.UserName, EscapeSqlValue(userName));
            return DbUtil.GetDatabetweenDate(query, startDate, endDate);
        }

        /// <summary>
        /// It gets count of number of times a user succeeded in answering security questions
        /// </summary>
        /// <param name="token">Token of BELLARIA Self-Service</param>
        /// <returns>Integer value as result</returns>
        public static int GetSucceedQuestionCount(int token)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.GetSucceedQuestionCountFromFile(token);
            }
            else
            {
                string query = string.Format("SELECT * FROM {0} WHERE {1} = {2} AND {3} = {4} AND {5} = '{6}'", DBVariables.auditData, DBVariables.Token, token, DBVariables.AuditType, (int)AuditType.SecurityQuestion, DBVariables.Status, SSStatus.Success);
                return DMUtil.GetDataTable(query).Rows.Count;
            }
        }

     

        /// <summary>
        /// Returns true if mail verification was done on a token else false
        /// </summary>
        /// <param name="token">Token of BELLARIA Self-Service</param>
        /// <returns>Boolean value as result</returns>
        public static bool IsMailVerifiedToken(int token)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.IsMailVerifiedToken(token);
            }
            else
            {
                string query = string.Format("SELECT * FROM {0} WHERE {1} = {2} AND {3} = {4} AND {5} = '{6}'", DBVariables.auditData, DBVariables.Token, token, DBVariables.AuditType, (int)AuditType.VerificationMethod, DBVariables.Status, SSStatus.Success);
                return DMUtil.GetDataTable(query).Rows.Count > 0;
            }
        }

        /// <summary>
        /// Delete All Verification Rows for a Token.
        /// </summary>
        /// <param name="token">Token value</param>
        /// <returns>TRUE if Rows are Deleted from the Database, else FALSE</returns>
        public static bool DeleteVerificationRows(int token)
        {
            if (token == 0)
                return false;
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.DeleteVerificationRows(token);
            }
            else
            {
                string updatePasswordConnection = string.Format("DELETE FROM {0} WHERE {1} = {2} AND {3} = {4} AND {5} = '{6}'", DBVariables.auditData, DBVariables.Token, token, DBVariables.AuditType, (int)AuditType.VerificationMethod, DBVariables.Status, SSStatus.Success, (int)SSStatus.Success);
                return DbUtil.DeleteRows(updatePasswordConnection);
            }
        }

        /// <summary>
        /// Get Retry time for a Token.
        /// </summary>
        /// <param name="token">Token value</param>
        /// <returns>Integer count</returns>
        public static int GetTryTime(int token)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.GetTryTime(token);
            }
            else
            {
                string query = string.Format("SELECT * FROM {0} WHERE {1} = {2} AND {3} = {4}", DBVariables.auditData, DBVariables.Token, token, DBVariables.AuditType, (int)AuditType.OTPVerification);
                return DMUtil.GetDataTable(query).Rows.Count;
            }
        }

        /// <summary>
        /// get admin reports
        /// </summary>
        /// <param name="action">action type</param>
        /// <param name="status">status of SSStatus</param>
        /// <param name="dateFrom">start date</param>
        /// <param name="dateTo">end date</param>
        /// <param name="domain">domain name</param>
        /// <param name="feature">feature name</param>
        /// <returns>return admin reports</returns>
        public static DataTable GetAdminReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string domain, Features feature)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.GetAdminReports(action, status, dateFrom, dateTo, domain, feature);
            }
            string sqlDomain = EscapeSqlValue(domain);
            string query = string.Empty;
            string filter = string.Empty;
            string auditCondition = F_AuditManagement.GetAuditCondition(feature, action);
            string tokenCondition = "";
            if (feature == Features.PasswordReset && (action == SSActions.ResetPassword || action == SSActions.ChangePassword || action == SSActions.UnlockAccount))
            {
                tokenCondition = string.Format(" AND a.{0} IN (SELECT {0} FROM {1} WHERE {2} = '{3}' AND {4} = '{5}' {6})",
                    DBVariables.Token, DBVariables.auditData, DBVariables.DomainName, sqlDomain, DBVariables.Action, action, auditCondition);
            }
            if (action != SSActions.All)
                filter += string.Format(" AND a.{0} = '{1}'", DBVariables.Action, action);
            if (status != SSStatus.All)
                filter += string.Format(" AND a.{0} = '{1}'", DBVariables.Status, status);

            if (action == SSActions.All && status == SSStatus.All && !dateFrom.HasValue && !dateTo.HasValue)
            {
                query = string.Format("SELECT a.{0}, a.{1}, a.{11}, a.{12}, a.{2}, a.{15}, a.{3}, a.{4}, a.{16}, t.{5}, t.{13}, t.{14}, t.{6} FROM {7} a LEFT JOIN {8} t ON a.{0} = t.{0} WHERE a.{9} = '{10}' {17} ORDER BY a.{2} DESC",
                    DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.ApprovalBy, DBVariables.ApprovalTime, DBVariables.auditData, DBVariables.tokenData, DBVariables.DomainName, sqlDomain, DBVariables.ComputerName, DBVariables.Interface, DBVariables.ApprovalComp, DBVariables.ApprovalInterface, DBVariables.AuditType, DBVariables.Message, auditCondition);
            }
            else if ((action != SSActions.All || status != SSStatus.All) && !dateFrom.HasValue && !dateTo.HasValue)
            {
                query = string.Format("SELECT a.{0}, a.{1}, a.{13}, a.{14}, a.{2}, a.{17}, a.{3}, a.{4}, a.{18}, t.{5}, t.{15}, t.{16}, t.{6} FROM {7} a LEFT JOIN {8} t ON a.{0} = t.{0} WHERE a.{9} = '{10}'{11} {12}{19} ORDER BY a.{2} DESC",
                    DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.ApprovalBy, DBVariables.ApprovalTime, DBVariables.auditData, DBVariables.tokenData, DBVariables.DomainName, sqlDomain, filter, auditCondition, DBVariables.ComputerName, DBVariables.Interface, DBVariables.ApprovalComp, DBVariables.ApprovalInterface, DBVariables.AuditType, DBVariables.Message, tokenCondition);
            }
            else if (dateFrom.HasValue && dateTo.HasValue)
            {
                query = string.Format("SELECT a.{0}, a.{1}, a.{13}, a.{14}, a.{2}, a.{17}, a.{3}, a.{4}, a.{18}, t.{5}, t.{15}, t.{16}, t.{6} FROM {7} a LEFT JOIN {8} t ON a.{0} = t.{0} WHERE a.{9} = '{10}'{11} {12}{19} AND a.{2} BETWEEN @InYear AND @EndDate",
                    DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.ApprovalBy, DBVariables.ApprovalTime, DBVariables.auditData, DBVariables.tokenData, DBVariables.DomainName, sqlDomain, filter, auditCondition, DBVariables.ComputerName, DBVariables.Interface, DBVariables.ApprovalComp, DBVariables.ApprovalInterface, DBVariables.AuditType, DBVariables.Message, tokenCondition);
                return DbUtil.GetDatabetweenDate(query, dateFrom.Value, dateTo.Value);
            }
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// get helpdesk requests
        /// </summary>
        /// <param name="action">action type</param>
        /// <param name="dateFrom">start date</param>
        /// <param name="dateTo">end date</param>
        /// <param name="domain">domain name</param>
        /// <returns>return helpdesk reports</returns>
        public static DataTable GetHelpDeskRequests(SSActions action, DateTime? dateFrom, DateTime? dateTo, string domain)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.GetHelpDeskRequests(action, dateFrom, dateTo, domain);
            }
            string sqlDomain = EscapeSqlValue(domain);
            string query = string.Empty;
            string filter = string.Empty;
            if (action != SSActions.All)
                filter = string.Format(" AND {0} = '{1}'", DBVariables.Action, action);

            if (action == SSActions.All && !dateFrom.HasValue && !dateTo.HasValue)
            {
                query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}' AND ({3} = '{4}' OR {3} = '{5}')",
                    DBVariables.tokenData, DBVariables.DomainName, sqlDomain, DBVariables.Status, SSStatus.Warning, SSStatus.Error);
            }
            else if (action != SSActions.All && !dateFrom.HasValue && !dateTo.HasValue)
            {
                query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'{3} AND ({4} = '{5}' OR {4} = '{6}')",
                    DBVariables.tokenData, DBVariables.DomainName, sqlDomain, filter, DBVariables.Status, SSStatus.Warning, SSStatus.Error);
            }
            else if (dateFrom.HasValue && dateTo.HasValue)
            {
                query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'{3} AND ({4} = '{5}' OR {4} = '{6}') AND {7} BETWEEN @InYear AND @EndDate",
                    DBVariables.tokenData, DBVariables.DomainName, sqlDomain, filter, DBVariables.Status, SSStatus.Warning, SSStatus.Error, DBVariables.Time);
                return DbUtil.GetDatabetweenDate(query, dateFrom.Value, dateTo.Value);
            }
            return DMUtil.GetDataTable(query);
        }



        /// <summary>
        /// get helpdesk process reports
        /// </summary>
        /// <param name="action">action type</param>
        /// <param name="status">status of SSStatus</param>
        /// <param name="domain">domain name</param>
        /// <returns>return helpdesk reports</returns>
        public static DataTable GetHelpDeskProcessReprts(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string domain)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.GetHelpDeskProcessReprts(action, status, dateFrom, dateTo, domain);
            }
            string sqlDomain = EscapeSqlValue(domain);
            string query = string.Empty;
            string filter = string.Empty;
            if (action != SSActions.All)
                filter += string.Format(" AND {0} = '{1}'", DBVariables.Action, action);
            if (status != SSStatus.All)
                filter += string.Format(" AND {0} = '{1}'", DBVariables.Status, status);

            if (action == SSActions.All && status == SSStatus.All && !dateFrom.HasValue && !dateTo.HasValue)
            {
                query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'", DBVariables.tokenData, DBVariables.DomainName, sqlDomain);
            }
            else if ((action != SSActions.All || status != SSStatus.All) && !dateFrom.HasValue && !dateTo.HasValue)
            {
                query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'{3}", DBVariables.tokenData, DBVariables.DomainName, sqlDomain, filter);
            }
            else if (dateFrom.HasValue && dateTo.HasValue)
            {
                query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'{3} AND {4} BETWEEN @InYear AND @EndDate", DBVariables.tokenData, DBVariables.DomainName, sqlDomain, filter, DBVariables.Time);
                return DbUtil.GetDatabetweenDate(query, dateFrom.Value, dateTo.Value);
            }
            return DMUtil.GetDataTable(query);
        }

        /// <summary>
        /// get helpdesk notifications after the specified time
        /// </summary>
        /// <param name="lastNotifyTIme">last notify time</param>
        /// <param name="domain">domain name</param>
        /// <returns>notifications datatable</returns>
        public static DataTable GetHelpDeskNotification(DateTime lastNotifyTIme, string domain)
        {
            DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
            if ("File" == dbm.Edition)
            {
                return F_AuditManagement.GetHelpDeskNotification(lastNotifyTIme, domain);
            }
            else
            {
                string query = string.Format("Select * from {0} WHERE {1} = '{2}' AND {3} ='{4}' and {5} > @Month",
                    DBVariables.tokenData, DBVariables.DomainName, EscapeSqlValue(domain), DBVariables.Status, SSStatus.Warning, DBVariables.Time);
                return DbUtil.GetDataByDate(query, lastNotifyTIme);
            }
        }


        /// <summary>
        /// Get admin statistic reports
        /// </summary>
        /// <param name="action">action type</param>
        /// <param name="status">status of SSStatus</param>
        /// <param name="dateFrom">start date</param>
        /// <param name="dateTo">end date</param>
        /// <param name="scopeDn">scope DN</param>
        /// <param name="message">errors</param>
        /// <returns>return statistic reports</returns>
        public static DataTable GetStatisticsReports(SSActions action, SSStatus status, DateTime? dateFrom, DateTime? dateTo, string scopeDn, out string message)
        {
            try
            {
                DBManagement dbm = DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(General.dbManagementFileName));
                if ("File" == dbm.Edition)
                {
                    return F_AuditManagement.GetStatisticsReports(action, status, dateFrom, dateTo, scopeDn, out message);
                }
                message = string.Empty;
                string sqlScopeDn = EscapeSqlValue(scopeDn);
                string query = string.Empty;
                string filter = string.Empty;
                if (action != SSActions.All)
                    filter += string.Format(" AND a.{0} = '{1}'", DBVariables.Action, action);
                if (status != SSStatus.All)
                    filter += string.Format(" AND a.{0} = '{1}'", DBVariables.Status, status);

                if (action == SSActions.All && status == SSStatus.All && !dateFrom.HasValue && !dateTo.HasValue)
                {
                    query = string.Format("SELECT a.{0}, a.{1}, a.{2}, a.{3}, a.{4} FROM {5} a INNER JOIN {6} t ON a.{0} = t.{0} WHERE t.{7} = '{8}'",
                        DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.auditData, DBVariables.tokenData, DBVariables.DomainName, sqlScopeDn);
                }
                else if ((action != SSActions.All || status != SSStatus.All) && !dateFrom.HasValue && !dateTo.HasValue)
                {
                    query = string.Format("SELECT a.{0}, a.{1}, a.{2}, a.{3}, a.{4} FROM {5} a INNER JOIN {6} t ON a.{0} = t.{0} WHERE t.{7} = '{8}'{9}",
                        DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.auditData, DBVariables.tokenData, DBVariables.DomainName, sqlScopeDn, filter);
                }
                else if (dateFrom.HasValue && dateTo.HasValue)
                {
                    query = string.Format("SELECT a.{0}, a.{1}, a.{2}, a.{3}, a.{4} FROM {5} a INNER JOIN {6} t ON a.{0} = t.{0} WHERE t.{7} = '{8}'{9} AND a.{2} BETWEEN @InYear AND @EndDate",
                        DBVariables.Token, DBVariables.UserName, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.auditData, DBVariables.tokenData, DBVariables.DomainName, sqlScopeDn, filter);
                    return DbUtil.GetDatabetweenDate(query, dateFrom.Value, dateTo.Value);
                }
                return DMUtil.GetDataTable(query);
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }

            return new DataTable("Table");
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal
        /// </summary>
        /// <param name="value">raw value</param>
        /// <returns>escaped value</returns>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
