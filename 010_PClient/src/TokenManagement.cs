/*
 * Stores and reads request token records in a token table, and fills placeholder macros in message
 * text. Writers put column values into a dictionary keyed by DBVariables names and pass it to
 * StorageUtil.DbUtil to insert or update. Readers do one of two things: when the DBManagement
 * settings loaded from the app config path report the "Express" edition, they hand off to
 * StorageUtil.F_TokenManagement; otherwise they build SQL text with string.Format.
 * GetTokenObjectByToken and GetListTokenObjectByToken turn DataTable rows back into
 * TokenManagement objects by parsing stored enum names and date text. CloseOpenTokens runs lookup,
 * update and audit logging for each open row, and ResolveMacros uses a token lookup, a
 * verification code and directory attributes to fill placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelfServiceComman;

namespace SydaVan
{
    /// <summary>
    /// Each instance holds the values of one token row, and all behaviour sits in static methods.
    /// The class has no static fields, so each method works only from its arguments, the settings
    /// it reloads on every call, and the storage layer.
    /// </summary>
    public class TokenManagement
    {
        /// <summary>
        /// username of requestor
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// computername of requestor
        /// </summary>
        public string ComputerName { get; set; }

        /// <summary>
        /// time of request
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// client interface of the request
        /// </summary>
        public ClientInterface Interface { get; set; }

        /// <summary>
        /// action of the request
        /// </summary>
        public SSActions Action { get; set; }

        /// <summary>
        /// current status of request
        /// </summary>
        public SSStatus Status { get; set; }

        /// <summary>
        /// client interface of the token approver
        /// </summary>
        public ClientInterface ApprovalInterface { get; set; }

        /// <summary>
        /// time at which token is approved/rejected
        /// </summary>
        public DateTime ApprovalTime { get; set; }

        /// <summary>
        /// computername from where request is approved/rejected
        /// </summary>
        public string ApprovalComputer { get; set; }

        /// <summary>
        /// username of the approver
        /// </summary>
        public string ApprovalBy { get; set; }

        /// <summary>
        /// Data(changepassword/changephone/changemail etc) associated with token
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Message(approval/rejection reason etc) associated with token
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Unique reference of token record
        /// </summary>
        public int Token { get; set; }

        /// <summary>
        /// Domain name of the user
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Create a token record
        /// </summary>
        /// <param name="userName">username of requestor</param>
        /// <param name="computerName">computername of requestor</param>
        /// <param name="time">time of request</param>
        /// <param name="interfaceType">client interface of the request</param>
        /// <param name="action">action of the request</param>
        /// <param name="status">current status of request</param>
        /// <param name="approvalInterface">client interface of the token approver</param>
        /// <param name="approvalTime">time at which token is approved/rejected</param>
        /// <param name="approvalComputer">computername from where request is approved/rejected</param>
        /// <param name="approvalBy">username of the approver</param>
        /// <param name="data">Data(changepassword/changephone/changemail etc) associated with token</param>
        /// <param name="message">Message(approval/rejection reason etc) associated with token</param>
        /// <param name="domainName">Domain name of the user</param>
        /// <returns>Token</returns>
        public static int CreateToken(string userName, string computerName, DateTime time, ClientInterface interfaceType, SSActions action, SSStatus status,
            ClientInterface approvalInterface, DateTime? approvalTime, string approvalComputer, string approvalBy,
            string data, string message, string domainName)
        {
            //storage layer operation.
            Dictionary<string, string> tokenparameter = new Dictionary<string, string>();
            // The target table name travels in the same dictionary as the column values and sits
            // under its own DBVariables.Table key.
            tokenparameter[DBVariables.Table] = SelfServiceComman.DBVariables.tokenData;
            tokenparameter[DBVariables.UserName] = userName;
            tokenparameter[DBVariables.Message] = message;
            // Null optional strings are turned into empty strings before storage. UserName,
            // Message and DomainName are stored exactly as passed, null included.
            tokenparameter[DBVariables.ComputerName] = computerName == null ? string.Empty : computerName;
            // Invariant culture keeps the stored time text independent of the machine's regional
            // settings. GetTokenObjectByToken later reads this text back with DateTime.Parse.
            tokenparameter[DBVariables.Time] = time.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // An NA enum value is written as an empty string. Any other value is stored by its
            // member name and read back later with Enum.Parse.
            tokenparameter[DBVariables.Interface] = interfaceType == ClientInterface.NA ? string.Empty : interfaceType.ToString();
            tokenparameter[DBVariables.Action] = action == SSActions.NA ? string.Empty : action.ToString();
            tokenparameter[DBVariables.Status] = status == SSStatus.NA ? string.Empty : status.ToString();

            // The ApprovalTime key is left out of the dictionary entirely when no time is given.
            // The other optional columns get an empty string instead.
            if (approvalTime != null)
            {
                tokenparameter[DBVariables.ApprovalTime] = approvalTime.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            tokenparameter[DBVariables.ApprovalInterface] = approvalInterface == ClientInterface.NA ? string.Empty : approvalInterface.ToString();
            tokenparameter[DBVariables.ApprovalComp] = approvalComputer == null ? string.Empty : approvalComputer;
            tokenparameter[DBVariables.ApprovalBy] = approvalBy == null ? string.Empty : approvalBy;
            tokenparameter[DBVariables.Data] = data == null ? string.Empty : data;
            tokenparameter[DBVariables.DomainName] = domainName;

            // The message variable is passed as the out argument. Its value after this call
            // therefore comes from the storage layer, while the caller's original text has already
            // been copied into the dictionary above.
            object createdToken = StorageUtil.DbUtil.InsertAndReturnIdentity(DBLayerCall.Tokens, tokenparameter, out message);

            // The returned identity is converted to int through its string form, so a returned
            // identity of 42 gives token 42. A null return makes ToString throw
            // NullReferenceException.
            return int.Parse(createdToken.ToString());
        }

        /// <summary>
        /// Update tokendata by its unique reference
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="status">New Status of token</param>
        /// <param name="approvalInterface">client interface of the token approver</param>
        /// <param name="data">Data to be updated</param>
        /// <param name="approvalTime">Time of approval/rejection</param>
        /// <param name="approvalComputer">Computername from where request is approved/rejected</param>
        /// <param name="approvalBy">Username of approver</param>
        /// <param name="message">Approval/Rejection message</param>
        /// <returns>true/false based on update result</returns>
        public static bool UpdateToken(int token, SSStatus status, ClientInterface approvalInterface, string data,
            DateTime? approvalTime, string approvalComputer, string approvalBy, string message)
        {
            // Only columns with a meaningful value are added, so columns left out are not part of
            // the update call. Message and ApprovalBy are the exceptions: they are always sent,
            // even when null or empty.
            Dictionary<string, string> updateparams = new Dictionary<string, string>();

            updateparams[DBVariables.Table] = SelfServiceComman.DBVariables.tokenData;
            updateparams[DBVariables.Message] = message;

            // SSStatus.NA means "leave status alone", so no Status key is added for it.
            if (status != SSStatus.NA)
            {
                updateparams[DBVariables.Status] = status.ToString();
            }
            if (approvalTime != null)
            {
                updateparams[DBVariables.ApprovalTime] = approvalTime.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (approvalInterface != ClientInterface.NA)
            {
                updateparams[DBVariables.ApprovalInterface] = approvalInterface.ToString();
            }

            // A null or empty approver computer, and likewise null or empty data, are treated as
            // "no change". This method therefore cannot clear those two columns.
            if (!string.IsNullOrEmpty(approvalComputer))
            {
                updateparams[DBVariables.ApprovalComp] = approvalComputer;
            }

            // ApprovalBy is sent unconditionally. Because CloseOpenTokens passes string.Empty,
            // closing a token writes an empty approver.
            updateparams[DBVariables.ApprovalBy] = approvalBy;

            if (!string.IsNullOrEmpty(data))
            {
                updateparams[DBVariables.Data] = data;
            }

            // The row is matched on the Token column using the integer's text form. The bool
            // result comes straight from UpdateCommon, and message is again reassigned from its
            // out parameter.
            return StorageUtil.DbUtil.UpdateCommon(DBLayerCall.UpdateToken, updateparams, DBVariables.Token, token.ToString(), out message);
        }

        /// <summary>
        /// Closes all open token records by setting status as closed
        /// </summary>
        /// <param name="username">Open token username</param>
        /// <param name="domainname">Open token domainname</param>
        /// <param name="auditType">Audit type of the close action</param>
        /// <returns>Reference of the last token closed</returns>
        public static int CloseOpenTokens(string username, string domainname, AuditType auditType)
        {
            // result stays 0 when no open row is found, and a caller receives 0 in that case.
            int result = 0;
            System.Data.DataTable dataTable = new System.Data.DataTable(DBVariables.tokenData);

            //Storage layer operation.
            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));

            // The edition is compared with the literal "Express". That branch hands the lookup,
            // including the audit type, to F_TokenManagement; other editions query the token table
            // directly.
            if (ssDBManagement.Edition == "Express")
            {
                dataTable = StorageUtil.F_TokenManagement.CloseOpenTokens(username, domainname, auditType);
            }
            else
            {
                // The query matches rows for this user and domain whose Status text equals the
                // member name of SSStatus.Open. Single quotes in user and domain are doubled by
                // EscapeSqlValue before being placed inside the quoted literals.
                string sqlQuery = string.Format("select * from {0} where {1}='{2}' and {3}='{4}' and {5}='{6}'", DBVariables.tokenData,
                        DBVariables.UserName, EscapeSqlValue(username), DBVariables.DomainName, EscapeSqlValue(domainname), DBVariables.Status, SSStatus.Open.ToString());

                dataTable = StorageUtil.DMUtil.GetDataTable(sqlQuery);
            }

            if (dataTable.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dataRow in dataTable.Rows)
                {
                    int token = int.Parse(dataRow[DBVariables.Token].ToString());
                    // The row is loaded as an object before UpdateToken runs. The audit entry
                    // below therefore records the status the token had before closing, not Closed.
                    // Each row costs one more query.
                    TokenManagement tokenManagement = TokenManagement.GetTokenObjectByToken(token);

                    //Update token closed
                    UpdateToken(tokenManagement.Token, SSStatus.Closed, ClientInterface.NA, string.Empty, null, string.Empty, string.Empty, string.Empty);

                    //Token closed audit
                    AuditManagement.CreateLog(tokenManagement.UserName, tokenManagement.ComputerName, DateTime.Now, tokenManagement.Interface,
                        auditType, tokenManagement.Action, tokenManagement.Status, tokenManagement.Message, tokenManagement.Token, tokenManagement.DomainName);

                    // This value is overwritten on every pass. With open rows 7, 9 and 12 listed
                    // in that order, 12 is returned.
                    result = int.Parse(dataRow[DBVariables.Token].ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Get all token stored in storage
        /// </summary>
        /// <returns>Tokenmanagement object list</returns>
        public static System.Data.DataTable GetAllTokenData()
        {
            //Storage layer operation.
            string sqlQuery = string.Format("select * from {0}", DBVariables.tokenData);
            // Returns every row and column with no filter. There is no Express branch here; the
            // query always goes through DMUtil.GetDataTable.
            return StorageUtil.DMUtil.GetDataTable(sqlQuery);
        }

        /// <summary>
        /// Get token data by unique reference
        /// </summary>
        /// <param name="token">token</param>
        /// <returns>Tokens matching the token reference</returns>
        public static System.Data.DataTable GetDataByToken(int token)
        {
            //Storage layer operation.
            string sqlQuery = string.Format("select * from {0} where {1}='{2}'", DBVariables.tokenData, DBVariables.Token, token);
            // The token number is written into the query as a quoted literal, for example
            // Token='42'. Unlike GetTokenObjectByToken, there is no Express branch.
            return StorageUtil.DMUtil.GetDataTable(sqlQuery);
        }

        /// <summary>
        /// Get token data by unique reference
        /// </summary>
        /// <param name="token">unique token reference</param>
        /// <returns>Tokens matching the unique reference</returns>
        public static System.Data.DataTable GetTokenDataByToken(int token)
        {
            //Storage layer operation.
            string sqlQuery = string.Format("select * from {0} where {1}='{2}'", DBVariables.tokenData, DBVariables.Token, token);
            // Builds the same query as GetDataByToken and returns the resulting table unchanged.
            System.Data.DataTable dataTable = StorageUtil.DMUtil.GetDataTable(sqlQuery);

            return dataTable;
        }

        /// <summary>
        /// Get token data by unique reference
        /// </summary>
        /// <param name="token">unique token reference</param>
        /// <returns>Tokenmanagement object matching the unique reference</returns>
        public static TokenManagement GetTokenObjectByToken(int token)
        {
            // Stays null when no row matches, so callers receive null and must check for it before
            // using the result.
            TokenManagement tokenobject = null;
            System.Data.DataTable dataTable = new System.Data.DataTable(DBVariables.tokenData);

            //Storage layer operation.
            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));

            // Express installs read the row through F_TokenManagement, while other editions select
            // it by token from the token table.
            if (ssDBManagement.Edition == "Express")
            {
                dataTable = StorageUtil.F_TokenManagement.GetTokenObjectByToken(token);
            }
            else
            {
                string sqlQuery = string.Format("select * from {0} where {1}='{2}'", DBVariables.tokenData, DBVariables.Token, token);

                dataTable = StorageUtil.DMUtil.GetDataTable(sqlQuery);
            }

            if (dataTable.Rows.Count <= 0)
            {
                return tokenobject;
            }

            tokenobject = new TokenManagement();

            // Only the first row is used. Token, UserName, DomainName, ComputerName, Data and
            // Message are read without a column check, so those columns must exist in the table
            // from either edition; the rest are checked with Columns.Contains.
            tokenobject.Token = int.Parse(dataTable.Rows[0][DBVariables.Token].ToString());

            tokenobject.UserName = dataTable.Rows[0][DBVariables.UserName].ToString();

            tokenobject.DomainName = dataTable.Rows[0][DBVariables.DomainName].ToString();

            tokenobject.ComputerName = dataTable.Rows[0][DBVariables.ComputerName].ToString();

            tokenobject.Data = dataTable.Rows[0][DBVariables.Data].ToString();

            // These guards let a table without the approval columns still produce an object, with
            // ApprovalBy and ApprovalComputer left null.
            if (dataTable.Columns.Contains(DBVariables.ApprovalBy.ToString()))
            {
                tokenobject.ApprovalBy = dataTable.Rows[0][DBVariables.ApprovalBy].ToString();
            }

            if (dataTable.Columns.Contains(DBVariables.ApprovalComp.ToString()))
            {
                tokenobject.ApprovalComputer = dataTable.Rows[0][DBVariables.ApprovalComp].ToString();
            }

            //Storage layer operation.
            if (dataTable.Columns.Contains(DBVariables.Interface.ToString()))
            {
                if (dataTable.Rows[0][DBVariables.Interface] != DBNull.Value)
                {
                    // Enum.Parse turns the stored member name back into a ClientInterface value. A
                    // name that is not a member makes it throw ArgumentException.
                    tokenobject.Interface = (ClientInterface)Enum.Parse(typeof(ClientInterface), dataTable.Rows[0][DBVariables.Interface].ToString());
                }
            }

            //Storage layer operation.
            if (dataTable.Columns.Contains(DBVariables.ApprovalInterface.ToString()))
            {
                // Both DBNull and empty text leave ApprovalInterface at its default. Empty text is
                // what CreateToken writes for NA.
                if (dataTable.Rows[0][DBVariables.ApprovalInterface] != DBNull.Value && dataTable.Rows[0][DBVariables.ApprovalInterface].ToString() != "")
                {
                    tokenobject.ApprovalInterface = (ClientInterface)Enum.Parse(typeof(ClientInterface), dataTable.Rows[0][DBVariables.ApprovalInterface].ToString());
                }
            }

            if (dataTable.Columns.Contains(DBVariables.Time.ToString()))
            {
                if (dataTable.Rows[0][DBVariables.Time] != DBNull.Value && dataTable.Rows[0][DBVariables.Time].ToString() != "")
                {
                    // DateTime.Parse reads the text written by CreateToken. When the column is
                    // null or empty, Time stays at DateTime.MinValue.
                    tokenobject.Time = DateTime.Parse(dataTable.Rows[0][DBVariables.Time].ToString());
                }
            }

            if (dataTable.Columns.Contains(DBVariables.ApprovalTime.ToString()))
            {
                if (dataTable.Rows[0][DBVariables.ApprovalTime] != DBNull.Value && dataTable.Rows[0][DBVariables.ApprovalTime].ToString() != "")
                {
                    // ApprovalTime is a non-nullable DateTime, so a token without an approval time
                    // comes back as DateTime.MinValue rather than null.
                    tokenobject.ApprovalTime = DateTime.Parse(dataTable.Rows[0][DBVariables.ApprovalTime].ToString());
                }
            }

            //Storage layer operation.
            if (dataTable.Columns.Contains(DBVariables.Action.ToString()))
            {
                if (dataTable.Rows[0][DBVariables.Action] != DBNull.Value && dataTable.Rows[0][DBVariables.Action].ToString() != "")
                {
                    tokenobject.Action = (SSActions)Enum.Parse(typeof(SSActions), dataTable.Rows[0][DBVariables.Action].ToString());
                }
            }

            // DBNull.Value.ToString() returns an empty string, so a null message reads back as
            // empty rather than null.
            tokenobject.Message = dataTable.Rows[0][DBVariables.Message].ToString();

            if (dataTable.Columns.Contains(DBVariables.Status.ToString()))
            {
                if (dataTable.Rows[0][DBVariables.Status] != DBNull.Value && dataTable.Rows[0][DBVariables.Status].ToString() != "")
                {
                    // Status is parsed only when it holds text. An empty or null status keeps the
                    // enum's default value.
                    tokenobject.Status = (SSStatus)Enum.Parse(typeof(SSStatus), dataTable.Rows[0][DBVariables.Status].ToString());
                }
            }

            return tokenobject;
        }

        /// <summary>
        /// Get list of token object by data table
        /// </summary>
        /// <param name="dt">Data table</param>
        /// <returns>list of tokenmanagement object</returns>
        public static List<TokenManagement> GetListTokenObjectByToken(System.Data.DataTable dt)
        {
            // Maps every row of a table supplied by the caller, whereas GetTokenObjectByToken
            // reads only the first row. All columns, including ApprovalBy and ApprovalComp, are
            // read without Columns.Contains checks, so the table must carry every token column. An
            // empty table gives an empty list, never null.
            List<TokenManagement> tokenlist = new List<TokenManagement>();
            if (dt.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    TokenManagement token = new TokenManagement();

                    token.Token = int.Parse(dr[DBVariables.Token].ToString());

                    token.UserName = dr[DBVariables.UserName].ToString();
                    token.DomainName = dr[DBVariables.DomainName].ToString();
                    token.ComputerName = dr[DBVariables.ComputerName].ToString();
                    token.Data = dr[DBVariables.Data].ToString();
                    token.ApprovalBy = dr[DBVariables.ApprovalBy].ToString();
                    token.ApprovalComputer = dr[DBVariables.ApprovalComp].ToString();

                    // Each enum and time column is parsed only when it is not DBNull. A null
                    // column leaves that property at its default, for example DateTime.MinValue
                    // for times.
                    if (dr[DBVariables.Interface] != DBNull.Value)
                    {
                        token.Interface = (ClientInterface)Enum.Parse(typeof(ClientInterface), dr[DBVariables.Interface].ToString());
                    }

                    if (dr[DBVariables.ApprovalInterface] != DBNull.Value)
                    {
                        token.ApprovalInterface = (ClientInterface)Enum.Parse(typeof(ClientInterface), dr[DBVariables.ApprovalInterface].ToString());
                    }

                    if (dr[DBVariables.Time] != DBNull.Value)
                    {
                        token.Time = DateTime.Parse(dr[DBVariables.Time].ToString());
                    }

                    if (dr[DBVariables.ApprovalTime] != DBNull.Value)
                    {
                        token.ApprovalTime = DateTime.Parse(dr[DBVariables.ApprovalTime].ToString());
                    }

                    if (dr[DBVariables.Action] != DBNull.Value)
                    {
                        token.Action = (SSActions)Enum.Parse(typeof(SSActions), dr[DBVariables.Action].ToString());
                    }

                    token.Message = dr[DBVariables.Message].ToString();

                    if (dr[DBVariables.Status] != DBNull.Value)
                    {
                        token.Status = (SSStatus)Enum.Parse(typeof(SSStatus), dr[DBVariables.Status].ToString());
                    }

                    // One object per row, added in the table's row order.
                    tokenlist.Add(token);
                }
            }

            return tokenlist;
        }

        /// <summary>
        /// Get data by user
        /// </summary>
        /// <param name="userName">username</param>
        /// <param name="domain">Domain name of the user</param>
        /// <returns>Tokens created by user</returns>
        public static System.Data.DataTable GetDataByUser(string userName,string domain)
        {
            //Storage layer operation.
            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));
            // Express installs return F_TokenManagement's table. Otherwise all tokens for this
            // user and domain are read, whatever their status or time.
            if (ssDBManagement.Edition == "Express")
            {
                return StorageUtil.F_TokenManagement.GetDataByUser(userName, domain);
            }

            //Storage layer operation.
            string sqlQuery = string.Format("select * from {0} where {1}='{2}' and {3}='{4}' ", DBVariables.tokenData,
                    DBVariables.UserName, EscapeSqlValue(userName), DBVariables.DomainName, EscapeSqlValue(domain));

            return StorageUtil.DMUtil.GetDataTable(sqlQuery);
        }

        /// <summary>
        /// Get data between the dates
        /// </summary>
        /// <param name="startDate">Start date</param>
        /// <param name="endDate">End date</param>
        /// <returns>Tokens between the date</returns>
        public static System.Data.DataTable GetDataByDuration(DateTime startDate, DateTime endDate)
        {
            // The two named placeholders stay in the SQL text, and the dates go to
            // GetDatabetweenDate separately instead of being formatted into the string. SQL
            // BETWEEN includes both end points.
            string sqlQuery = string.Format("select * from {0} where {1} BETWEEN @InYear AND @EndDate",
                DBVariables.tokenData, DBVariables.Time);

            //Storage layer operation.
            return StorageUtil.DbUtil.GetDatabetweenDate(sqlQuery, startDate, endDate);
        }

        /// <summary>
        /// Get Tokens which are Pending or Unverified
        /// </summary>
        /// <param name="startDate">Starting date of tokens</param>
        /// <param name="endDate">Ending date of tokens</param>
        /// <returns>Tokens which are Pending or Unverified</returns>
        public static System.Data.DataTable GetPendingRequests(DateTime startDate, DateTime endDate)
        {
            // The parentheses keep the or inside the status test. Without them, AND would bind
            // first and Unverified rows outside the date range would also match.
            string sqlQuery = string.Format("select * from {0} where {1} BETWEEN @InYear AND @EndDate and ({2}='{3}' or {2}='{4}')",
                DBVariables.tokenData, DBVariables.Time, DBVariables.Status, SSStatus.Pending, SSStatus.Unverified);

            //Storage layer operation.
            return StorageUtil.DbUtil.GetDatabetweenDate(sqlQuery, startDate, endDate);
        }

        /// <summary>
        /// Get data between the dates by user
        /// </summary>
        /// <param name="userName">Username of tokens</param>
        /// <param name="domain">Domain name of the user</param>
        /// <param name="startDate">Start date</param>
        /// <param name="endDate">End date</param>
        /// <returns>Tokens between the date with user</returns>
        public static System.Data.DataTable GetUserDataByDuration(string userName, string domain, DateTime startDate, DateTime endDate)
        {
            // Combines the date range with user and domain filters. Both names are quote-escaped
            // before they go into the literals.
            string sqlQuery = string.Format("select * from {0} where {1} BETWEEN @InYear AND @EndDate and {2}='{3}' and {4}='{5}'",
                DBVariables.tokenData, DBVariables.Time, DBVariables.UserName, EscapeSqlValue(userName), DBVariables.DomainName, EscapeSqlValue(domain));

            return StorageUtil.DbUtil.GetDatabetweenDate(sqlQuery, startDate, endDate);
        }

        /// <summary>
        /// Get tokens of locked users
        /// </summary>
        /// <returns>Tokens with the locked action</returns>
        public static System.Data.DataTable GetLockedUsers()
        {
            //Storage layer operation.
            string sqlQuery = string.Format("select * from {0} where {1}='{2}'", DBVariables.tokenData, DBVariables.Action, AuditType.Locked);
            // The Action column is compared with the member name of AuditType.Locked, because
            // string.Format writes the enum's name.
            return StorageUtil.DMUtil.GetDataTable(sqlQuery);
        }

        /// <summary>
        /// Check whether user is a locked user or not
        /// </summary>
        /// <param name="userName">Username</param>
        /// <param name="domain">Domain name</param>
        /// <param name="action">Operation type</param>
        /// <param name="remMin">Remaining min for unlock</param>
        /// <returns>Whether user is locked user or not</returns>
        public static bool IsLockedUser(string userName, string domain, string action, out int remMin)
        {
            // remMin is 0 whenever no lock applies, including when blocking is turned off for the
            // domain.
            bool IsLocked = false;
            remMin = 0;
            System.Data.DataTable dt;

            //Storage layer operation.
            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));

            if (ssDBManagement.Edition == "Express")
            {
                return StorageUtil.F_TokenManagement.IsLockedUser(userName, domain, action, out remMin);
            }

            // Blocking is checked only when the domain's account settings have isUserBlock set.
            // Otherwise the result is false with remMin 0.
            SelfServiceComman.AccountManagement accountManagement = SelfServiceComman.AccountManagement.Load(domain);
            if (accountManagement.ssVerificationObj.isUserBlock)
            {
                // Reads the audit table rather than the token table. AuditType is compared with
                // the integer value of Locked, and Action is compared as text.
                string sqlQuery = string.Format("select * from {0} where {1}='{2}' and {3}='{4}' and {5}='{6}'",
                                DBVariables.auditData, DBVariables.AuditType, (int)AuditType.Locked, DBVariables.UserName, EscapeSqlValue(userName), DBVariables.Action, EscapeSqlValue(action));

                dt = StorageUtil.DMUtil.GetDataTable(sqlQuery);

                if (dt.Rows.Count > 0)
                {
                    // Select with an empty filter keeps all rows, and the descending Time sort
                    // puts the newest lock entry first.
                    System.Data.DataRow[] dtres = dt.Select(string.Empty, string.Format("{0} desc", DBVariables.Time));

                    DateTime lUserTime = (DateTime)dtres[0][DBVariables.Time];
                    // Worked example: locked at 10:00 with blocktime 30 and now at 10:12 leaves 18
                    // minutes, so the user is locked with remMin 18. At 10:45 the span is -15, so
                    // remMin is -15 and the user is not locked. The int cast truncates, so 17.9
                    // minutes reports 17.
                    TimeSpan blockTime = lUserTime.AddMinutes(accountManagement.ssVerificationObj.blocktime) - DateTime.Now;

                    remMin = (int)blockTime.TotalMinutes;

                    if (blockTime.TotalMinutes > 0)
                    {
                        IsLocked = true;
                    }
                }
            }

            return IsLocked;
        }

        /// <summary>
        /// True when at least one row has Pending status, this username and this action, with the
        /// action written as its member name. The domain is passed only to the Express branch.
        /// </summary>
        public static bool HasPendingRequest(string username, string domain, SSActions action)
        {
            bool result = false;

            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));
            if (ssDBManagement.Edition == "Express")
            {
               result = StorageUtil.F_TokenManagement.HasPendingRequest(username, domain, action);
               return result;
            }

            string sqlQuery = string.Format("select * from {0} where {1}='{2}' and {3}='{4}' and {5}='{6}'",
                                DBVariables.tokenData, DBVariables.Status, SSStatus.Pending, DBVariables.UserName, EscapeSqlValue(username), DBVariables.Action, action);

           System.Data.DataTable dt = StorageUtil.DMUtil.GetDataTable(sqlQuery);

            if (dt.Rows.Count > 0)
            {
                result = true;
            }

            return result;

        }

        /// <summary>
        /// Get the token data by user in duration and action
        /// </summary>
        /// <param name="userName">Username</param>
        /// <param name="startDate">StartDate</param>
        /// <param name="endDate">EndDate</param>
        /// <param name="action">SSAction</param>
        /// <param name="domain">Domain name</param>
        /// <returns>Dataset</returns>
        public static System.Data.DataTable GetUserRequests(string userName, DateTime startDate, DateTime endDate, SSActions action, string domain)
        {
            string sqlQuery = string.Empty;
            //Storage layer operation.
            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));
            if (ssDBManagement.Edition == "Express")
            {
                return StorageUtil.F_TokenManagement.GetUserRequests(userName, startDate, endDate, action, domain);
            }

            // SSActions.NA means any action: the query then has no Action filter, and only the
            // date range, user and domain apply.
            if (action == SSActions.NA)
            {
                sqlQuery = string.Format("select * from {0} where {1} BETWEEN @InYear AND @EndDate and {2}='{3}' and {4}='{5}'",
                    DBVariables.tokenData, DBVariables.Time, DBVariables.UserName, EscapeSqlValue(userName), DBVariables.DomainName, EscapeSqlValue(domain), DBVariables.Action, action);
            }
            else
            {
                sqlQuery = string.Format("select * from {0} where {1} BETWEEN @InYear AND @EndDate and {2}='{3}' and {4}='{5}' and {6}='{7}'",
                    DBVariables.tokenData, DBVariables.Time, DBVariables.UserName, EscapeSqlValue(userName), DBVariables.DomainName, EscapeSqlValue(domain), DBVariables.Action, action);
            }

            // The date range is bound by GetDatabetweenDate to the @InYear and @EndDate
            // placeholders in the query.
            return StorageUtil.DbUtil.GetDatabetweenDate(sqlQuery, startDate, endDate);
        }

        /// <summary>
        /// Resolve the macros
        /// </summary>
        /// <param name="macroVal">Message with macro</param>
        /// <param name="password">user's password</param>
        /// <param name="token">User Token</param>
        /// <param name="username">Username</param>
        /// <param name="domainName">Domain name</param>
        /// <param name="message">Message resolve the macros</param>
        /// <returns>Resolved macros</returns>
        public static string ResolveMacros(string macroVal, string password, int token, string username, string domainName, out string message)
        {
            message = string.Empty;
            // The verification code and token object are fetched before the text is checked for
            // macros, so both lookups run even for plain text.
            string verificationCode = VerificationManagement.GetVerificationCode(token);

            TokenManagement tokenManagement = TokenManagement.GetTokenObjectByToken(token);

            string str = macroVal;

            string value = string.Empty;
            // Text without any '<' is returned unchanged.
            if (!macroVal.Contains("<"))
            {
                return str;
            }

            if (!macroVal.Contains("<"))
            {
                return str;
            }

            IList<int> startIndex = new List<int>();
            // preg matches one name character immediately followed by '>' (a lookahead), so each
            // match index is the last character of a macro name.
            string preg = @"[A-Za-z0-9-_.](?=>)";
            string pregStart = "<";


            // Records the position of every '<' in the original text, in order.
            foreach (Match match in System.Text.RegularExpressions.Regex.Matches(macroVal, pregStart))
            {
                startIndex.Add(match.Index);
            }

            IList<int> endIndex = new List<int>();
            foreach (Match match in System.Text.RegularExpressions.Regex.Matches(macroVal, preg))
            {
                endIndex.Add(match.Index);
            }

            // Macros are replaced only when the counts agree. The j-th '<' is then paired with the
            // j-th name end; otherwise the text is returned unchanged.
            if (startIndex.Count > 0 && startIndex.Count == endIndex.Count)
            {
                int j = 0;
                foreach (int valStart in startIndex)
                {
                    // For "Hi <_date_>", the '<' is at 3 and the last name character '_' is at 9,
                    // so the length is 9 + 2 - 3 = 8, which covers "<_date_>" including the
                    // closing bracket.
                    string tmp = macroVal.Substring(valStart, endIndex[j] + 2 - valStart);
                    value = string.Empty;
                    // Strips the brackets to leave the bare macro name, for example _date_.
                    string tmpwithoutmacro = tmp.TrimStart('<');
                    tmpwithoutmacro = tmpwithoutmacro.TrimEnd('>');

                    if (tmpwithoutmacro == "_tokenid_")
                    {
                        value = verificationCode;
                    }
                    else if (tmpwithoutmacro == "_senderipaddress_")
                    {
                        // A null ComputerName becomes an empty replacement instead of null.
                        value = tokenManagement.ComputerName ?? string.Empty;
                    }
                    else if (tmpwithoutmacro == "_password_")
                    {
                        value = password;
                    }
                    else if (tmpwithoutmacro == "_date_")
                    {
                        DateTime currDateTime = DateTime.Now;
                        // Date and time use the machine's current culture for their short formats.
                        value = currDateTime.ToShortDateString();
                    }
                    else if (tmpwithoutmacro == "_time_")
                    {
                        DateTime currDateTime = DateTime.Now;
                        value = currDateTime.ToShortTimeString();
                    }
                    else
                    {
                        // Any other name is looked up as a directory attribute of the user.
                        // message is overwritten on each such lookup, so only the last attribute
                        // lookup's text is kept.
                        value = ADLibrary.ADCommonMethods.GetAttributeValue(username, domainName, tmpwithoutmacro, out message).ToString();
                    }

                    // Substrings are cut from the unchanged macroVal, so earlier replacements in
                    // str never shift the indices. Replace swaps every occurrence, so a repeated
                    // macro is already gone by the time its later index is reached.
                    str = str.Replace(tmp, value);

                    j++;
                }
            }

            return str;
        }


        /// <summary>
        /// Get the data based on group
        /// </summary>
        /// <param name="domainName">Domain name</param>
        /// <param name="action">Code as per the headings</param>
        /// <param name="message">Error message of the operation</param>
        /// <returns>Dataset</returns>
        public static System.Data.DataTable GetStaticData(string domainName, string action, out string message)
        {
            SelfServiceComman.DBManagement ssDBManagement = (SelfServiceComman.DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(SelfServiceComman.SSCommonClasses.AppConfigPath)));
            if (ssDBManagement.Edition == "Express")
            {
                return StorageUtil.F_TokenManagement.GetStaticData(domainName, action, out message);
            }

            string auditCondition = string.Empty;
            string query = string.Empty;
            DateTime currentTime = DateTime.Now;
            // The query window covers the last ten days up to the current time.
            DateTime startDate = currentTime.AddDays(-10);
            DateTime endDate = DateTime.Now;

            // The first two keys of HomeStatisticsHeadings select the account-management audit
            // condition, and any other action selects the self-service one.
            if (SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[0].Equals(action)
                || SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[1].Equals(action))
            {
                auditCondition = StorageUtil.F_AuditManagement.GetAuditCondition(Features.AccountManagement, SSActions.NA);
            }
            else
            {
                auditCondition = StorageUtil.F_AuditManagement.GetAuditCondition(Features.SelfService, SSActions.NA);
            }

            message = string.Empty;
            System.Data.DataTable dt;
            try
            {
                // Default action filter: Reset, Unlock or ChangePassword, grouped in parentheses
                // so it joins the rest of the where clause with a single and.
                string actionCondition = string.Format("({0}='{1}' or {0}='{2}' or {0}='{3}')",
                    DBVariables.Action, SSActions.Reset, SSActions.Unlock, SSActions.ChangePassword);

                if (SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[0].Equals(action)
                    || SelfServiceComman.SSCommonClasses.HomeStatisticsHeadings.Keys.ToList()[1].Equals(action))
                {
                    // For the first two headings, users who have any Verification row in the token
                    // table are excluded by the not in subquery. auditCondition is inserted
                    // directly after the domain literal with no separator added here.
                    query = string.Format("select {0},{1},{2},{3},{4} from {5} a where {4} BETWEEN @InYear AND @EndDate and {2}='{6}'{7} and {10} and {0} not in (select {0} from {8} where {3}='{9}')",
                        DBVariables.UserName, DBVariables.ComputerName, DBVariables.DomainName, DBVariables.Action, DBVariables.Time, DBVariables.auditData,
                        EscapeSqlValue(domainName), auditCondition, DBVariables.tokenData, SSActions.Verification, actionCondition);
                }
                else
                {
                    // Other headings add Enrollment to the action list and drop the Verification
                    // exclusion.
                    actionCondition = string.Format("({0}='{1}' or {0}='{2}' or {0}='{3}' or {0}='{4}')",
                        DBVariables.Action, SSActions.Reset, SSActions.Unlock, SSActions.ChangePassword, SSActions.Enrollment);

                    query = string.Format("select {0},{1},{2},{3},{4} from {5} a where {4} BETWEEN @InYear AND @EndDate and {2}='{6}'{7} and {8}",
                        DBVariables.UserName, DBVariables.ComputerName, DBVariables.DomainName, DBVariables.Action, DBVariables.Time, DBVariables.auditData,
                        EscapeSqlValue(domainName), auditCondition, actionCondition);
                }

                // The date range is bound by GetDatabetweenDate, and the resulting table is
                // returned as is.
                dt = StorageUtil.DbUtil.GetDatabetweenDate(query, startDate, endDate);
                return dt;
            }
            catch (Exception ex)
            {
                // Exceptions raised while building or running the query are caught. message
                // carries their text, and an empty table named StaticData is returned instead.
                message = ex.Message;
            }

            return new System.Data.DataTable("StaticData");
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote, so a'b becomes a''b inside a quoted SQL literal. Null is
            // returned as null, and string.Format writes it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
