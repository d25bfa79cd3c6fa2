/*
 * Routes storage calls either to a SQL Server database or, when the configured edition is
 * "FileSystem", to file-based storage through DMUtil. Settings are loaded once from a
 * configuration file into a shared DBManagement instance, which every method reads for edition,
 * instance and database name. Data methods share one cached connection in sqlConn: GetDBConnection
 * reuses it while it is not Closed, otherwise checks and starts the Windows database service and
 * opens a new one, and callers copy it into the public sqlConnection field under
 * sqlConnectionLock. Server-level methods get a connection from GetServerConnection, which
 * overwrites the same sqlConn field, and dispose it afterwards, so the next GetDBConnection call
 * finds it Closed and opens a database connection again. Most methods report failure through a
 * bool, a message or a sentinel value, while the two date-query methods let exceptions escape.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using SelfServiceComman;
using GeneralLib.Install;
using System.Runtime.CompilerServices;


namespace StorageUtil
{
    public class DbUtil
    {
        //1.Connection
        public static SqlConnection sqlConnection;
        /// <summary>
        /// Whichever of GetServerConnection and GetDBConnection ran last owns this field, so
        /// disposing a server connection also closes the cached database connection.
        /// </summary>
        private static SqlConnection sqlConn; //used only by DbUtil methods
        /// <summary>
        /// The insert, update, delete and query methods hold this lock while they fetch and use the
        /// shared connection, so one connection is not driven by two commands at once; internal
        /// lets other code in the assembly lock on the same object.
        /// </summary>
        internal static readonly object sqlConnectionLock = new object();

        private static DBManagement dbManagement;
        public static DBManagement DatabaseInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Settings are read only on first access; later reads reuse this instance until
                // the setter replaces it.
                if (dbManagement == null)
                {
                    string dbSettingsXml = SelfServiceComman.SSCommonMethods.LoadSettings(DBVariables.DatabaseConfigurationFileName);
                    // A null or empty settings string means nothing is stored, so a new instance
                    // is used with only Edition set and every other property left at
                    // DBManagement's defaults.
                    if (!string.IsNullOrEmpty(dbSettingsXml))
                    {
                        dbManagement = DBManagement.GetInstanceFromXmlString(dbSettingsXml);
                    }
                    else
                    {
                        dbManagement = new DBManagement();
                        //1.set edition
                        dbManagement.Edition = "SqlExpress";
                    }

                }
                return dbManagement;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { dbManagement = value; }
        }


        /// <summary>
        /// Formats dbName into DbQueries.SelectCreateDatabases and runs it on a server connection;
        /// gives true with "successful", or false with the exception text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateSqlDatabase(string dbName,out string message)
        {
           
            bool iResult;
 
            iResult = false;
          

            SqlConnection sqlSrvrCon = GetServerConnection();           

            try
            {
                using (SqlCommand sqlCommand = sqlSrvrCon.CreateCommand())
                {
                    sqlCommand.CommandText = string.Format(DbQueries.SelectCreateDatabases, dbName);
                    sqlCommand.ExecuteNonQuery();

                    message = "successful";
                    iResult = true;
                }
            }
            catch (Exception ex)
            {
                iResult = false;
                message = ex.Message;
            }
            finally
            {

                // This is the shared sqlConn returned by GetServerConnection, so disposing it
                // leaves that field Closed.
                if (sqlSrvrCon != null)
                {
                    sqlSrvrCon.Dispose();
                }
            }

            return iResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CreateSqlCompactDatabase(string filePath, out string message)
        {

            bool iResult = true;
            try
            {
                string.Format(DbQueries.CreateSqlCompactDatabaseQuery, filePath);
                message = "successful";
            }
            catch (SqlException ex)
            {
                message = ex.Message;
                iResult = false;
            }
            return iResult;
        }

        /// <summary>
        /// The FileSystem edition is handled entirely by DMUtil.DeleteFileSystem; for SQL editions
        /// the database is taken offline, brought back online and dropped, and any error is
        /// swallowed so the caller gets no signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteDataBase()
        {
            if (DatabaseInstance.Edition == "FileSystem")
            {
                DMUtil.DeleteFileSystem();
                return;
            }
            SqlConnection sqlSrvrCon = GetServerConnection();
            try
            {
                // ROLLBACK IMMEDIATE rolls back open transactions and disconnects other sessions,
                // so the later DROP is not blocked by connections still using the database.
                string sSql = "USE master;" + "alter database " + DatabaseInstance.DatabaseName + " SET OFFLINE WITH ROLLBACK IMMEDIATE";
                SqlCommand sqlcmd = new SqlCommand(sSql, sqlSrvrCon);
                sqlcmd.ExecuteNonQuery();
                // In SQL Server, dropping an offline database leaves its data files on disk, so it
                // is set online again before the drop to remove them too.
                sSql = "USE master;" + "alter database " + DatabaseInstance.DatabaseName + " SET ONLINE";
                // Switching to master keeps the target database from being this connection's
                // current database when it is dropped.
                sqlSrvrCon.ChangeDatabase("Master");
                sqlcmd = new SqlCommand(sSql, sqlSrvrCon);
                sqlcmd.ExecuteNonQuery();
                sSql = "USE master;" + "drop database " + DatabaseInstance.DatabaseName;
                sqlcmd = new SqlCommand(sSql, sqlSrvrCon);
                sqlcmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (sqlSrvrCon != null)
                {
                    sqlSrvrCon.Dispose();
                }
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SqlConnection GetServerConnection()
        {
            try
            {
                // Example: "HOST\SQLEXPRESS" splits into "HOST" and "SQLEXPRESS", so SqlInstance
                // becomes "HOST"; "HOST\OTHER" or "HOST" alone is left unchanged.
                string[] instanceName = DatabaseInstance.SqlInstance.Split(new string[] { "\\" },StringSplitOptions.None);

                if (instanceName.Length > 1)
                {
                    if (instanceName[1].Equals("SQLExpress", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The stripped name is written back to the shared settings, so later
                        // connections also use the bare host.
                        DatabaseInstance.SqlInstance = instanceName[0];
                    }
                }

                sqlConn = new SqlConnection(string.Format(StorageUtil.SqlDBVariables.SqlWinAuthenticationConnectionConstant, DatabaseInstance.SqlInstance));

                // Open failures are swallowed; the caller can receive an unopened connection, or
                // the previous sqlConn value if building the connection itself threw.
                sqlConn.Open();
            }
            catch
            {

            }

            return sqlConn;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SqlConnection GetDBConnection()
        {
            string instanceName = "";
            ServiceState dbServiceState;
            try
            {
                if (DatabaseInstance == null)
                {
                    DatabaseInstance=DBManagement.GetInstanceFromXmlString(SelfServiceComman.SSCommonMethods.LoadSettings(DBVariables.DatabaseConfigurationFileName));
                }

                // For the FileSystem edition no connection is attempted and the existing sqlConn
                // is returned unchanged.
                if (DatabaseInstance.Edition != "FileSystem")
                {
                    // An open, connecting or broken connection is reused as is; only a Closed one
                    // (including one disposed by a server-level method) is rebuilt.
                    if (sqlConn != null && sqlConn.State != ConnectionState.Closed)
                        return sqlConn;

                    // Edition "SqlCompact" maps to the named-instance service "MSSQL$SQLEXPRESS";
                    // any other edition maps to the default-instance service "MSSQLSERVER".
                    if (string.Equals(DatabaseInstance.Edition, "SqlCompact", StringComparison.InvariantCultureIgnoreCase))
                        instanceName = "MSSQL$SQLEXPRESS";
                    else
                        instanceName = "MSSQLSERVER";

                    dbServiceState = WinServiceInstallUtil.GetServiceStatus(instanceName);

                    // A stopped service is started and given one second, then its status is read
                    // again.
                    if (dbServiceState == ServiceState.Stopped)
                    {
                        WinServiceInstallUtil.StartService(instanceName);
                        System.Threading.Thread.Sleep(1000);
                    }

                    dbServiceState = WinServiceInstallUtil.GetServiceStatus(instanceName);

                    // A new connection is made only while the service is starting or running; in
                    // any other state the old Closed sqlConn is returned.
                    if (dbServiceState == ServiceState.StartPending || dbServiceState == ServiceState.Running)
                    {
                        sqlConn = new SqlConnection(string.Format(DbQueries.SqlWinAuthenticationConnectionConstant, DatabaseInstance.SqlInstance, DatabaseInstance.DatabaseName));
                        sqlConn.Open();
                    }
                }
            }
            catch (Exception)
            {
            }
            return sqlConn;
        }
        /// <summary>
        /// To get the existance of a database
        /// </summary>
        /// <returns>if exist function return true</returns>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckSqlCeDataBaseExist(string dbFilePath)
        {
            bool bResult;

            bResult = false;

            // Only the file's presence is tested; the file is not opened or checked to be a
            // database.
            if (File.Exists(dbFilePath))
            {
                bResult = true;
            }
            return bResult;
        }
      
        /// <summary>
        /// Method to define custom query execution by passing the query string
        /// </summary>
        /// <param name="query">Your own custom query</param>
        /// <returns>True or False based on Execution</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExecuteCustomQuery(string query)
        {
            bool bResult;
            SqlCommand sqlCommand;
      
            bResult = false;
            try
            {
                // Any exception, including one from an unopened or missing connection, turns into
                // false; no error text is kept.
                lock (sqlConnectionLock)
                {
                    sqlConnection = GetDBConnection();
                    sqlCommand = new SqlCommand(query, sqlConnection);
                    sqlCommand.ExecuteNonQuery();

                    bResult = true;
                }
            }          
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InsertCommon(string fileName, Dictionary<string, string> tableData,out string message)
        {   
            try
            {
                message = string.Empty;
                // On the FileSystem path a failure returns false with whatever message DMUtil set;
                // fileName is used only there, the SQL statement being built from tableData alone.
                if (DatabaseInstance.Edition == "FileSystem")
                    if(DMUtil.InsertFileSystem(fileName, tableData, out message))
                    {
                        message = "successful";
                        return true;
                    }
                    else
                        return false;

                lock (sqlConnectionLock)
                {
                    sqlConnection = GetDBConnection();
                    SqlCommand sqlcmd = new SqlCommand(DMUtil.GetDBInsertQuery(tableData), sqlConnection);
                    sqlcmd.ExecuteNonQuery();
                }
                message = "successful";
                return true;               
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object InsertAndReturnIdentity(string fileNmae, Dictionary<string, string> tableData, out string message)
        {
            object identity = -1;
            try
            {
                message = string.Empty;
                if (DatabaseInstance.Edition == "FileSystem")
                {
                    // The token is written into the caller's dictionary, and ApprovalTime is added
                    // as empty only when absent; the token is returned on success, and a failed
                    // file insert falls through to return -1.
                    var newToken = F_TokenManagement.GetNewToken();
                    tableData[SelfServiceComman.DBVariables.Token] = newToken.ToString();
                    if (!tableData.ContainsKey(SelfServiceComman.DBVariables.ApprovalTime))
                        tableData[SelfServiceComman.DBVariables.ApprovalTime] = string.Empty;
                    if (DMUtil.InsertFileSystem(fileNmae, tableData, out message))
                        return newToken;
                }
                
                else
                {
                    lock (sqlConnectionLock)
                    {
                        sqlConnection = GetDBConnection();
                        SqlCommand sqlCd = new SqlCommand(DMUtil.GetDBInsertQuery(tableData), sqlConnection);
                        sqlCd.ExecuteNonQuery();
                        // @@IDENTITY is read on the same connection and under the same lock as the
                        // insert, so it gives the last identity made in this session, which can
                        // include one made by a trigger; a null result becomes 0.
                        sqlCd.CommandText = "SELECT @@IDENTITY";
                        identity = sqlCd.ExecuteScalar() ?? 0;
                    }
                }
                message = "error";
                return identity;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return -1;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateCommon(string fileName, Dictionary<string,string> dictn, string columnname,  string specifedval,out string message)
        {
            // Passing null for the second column and value leaves a single condition, matching on
            // columnname alone.
            return UpdateCommon(fileName, dictn, columnname, specifedval, null, null, out message);
        }

        /// <summary>Updates the rows that match both columns (a name that can stand in several domains, with its domain).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool UpdateCommon(string fileName, Dictionary<string,string> dictn, string columnname,  string specifedval, string columnname2, string specifedval2, out string message)
        {
            message = string.Empty;
            try
            {
                // As with inserts, a FileSystem failure returns false and keeps DMUtil's message.
                if (DatabaseInstance.Edition == "FileSystem")
                    if (DMUtil.UpdateFileSystem(fileName, dictn, columnname, specifedval, columnname2, specifedval2, out message))
                    {
                        message = "successful";
                        return true;
                    }
                    else
                        return false;

                lock (sqlConnectionLock)
                {
                    sqlConnection = GetDBConnection();
                    SqlCommand cmd = new SqlCommand(DMUtil.GetDBUpdateQuery(dictn, columnname, specifedval, columnname2, specifedval2), sqlConnection);
                    cmd.ExecuteNonQuery();
                }
                message = "successful";
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetDatabetweenDate(string query, DateTime startDate, DateTime endDate)
        {
            DataTable dtTable;
 
            // The table is named "Orders" whatever the query selects.
            dtTable = new DataTable("Orders");
            DateTime start = startDate.Date, end = endDate;
          
            // Both ends are widened to whole days: a start at 15:30 on some day becomes 00:01 that
            // day, and an end at 08:00 becomes 23:59 on its own day.
            endDate = end.Date.AddHours(23).AddMinutes(59);
            startDate = start.Date.AddMinutes(1);

            lock (sqlConnectionLock)
            {
                sqlConnection = GetDBConnection();
                SqlCommand sqlCmd = new SqlCommand(query, sqlConnection);
                // The query must use the parameter names @InYear and @EndDate; without a try
                // block, errors propagate after the lock is released.
                SqlParameter spParameters = new SqlParameter("@InYear", startDate);
                sqlCmd.Parameters.Add(spParameters);
                spParameters = new SqlParameter("@EndDate", endDate);
                sqlCmd.Parameters.Add(spParameters);
                using (SqlDataReader grServices = sqlCmd.ExecuteReader())
                {
                    dtTable.Load(grServices);
                }
            }
           
                    return dtTable;
        }
      
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetDataByDate(string query, DateTime startDate )
        {
            DataTable dtTable;
 
            dtTable = new DataTable("Orders");
            lock (sqlConnectionLock)
            {
                sqlConnection = GetDBConnection();
                SqlCommand sqlCmd = new SqlCommand(query, sqlConnection);
                // The full startDate value is bound to @Month unchanged; the query decides which
                // part it compares.
                SqlParameter spParameters = new SqlParameter("@Month",startDate);
                sqlCmd.Parameters.Add(spParameters); 

                using(SqlDataReader grServices = sqlCmd.ExecuteReader())
                {
                    dtTable.Load(grServices);
                }
              
           
            }
          
            return dtTable;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteRows( string query)
        {
            bool iResult;
  
            iResult = false;
            try
            {
                lock (sqlConnectionLock)
                {
                    sqlConnection = GetDBConnection();
                    SqlCommand sqlCmd = new SqlCommand(query, sqlConnection);
                    // Any statement text is run; true means only that no exception was thrown, not
                    // that any row was deleted.
                    sqlCmd.ExecuteNonQuery();
               }
                
                iResult = true;
                
            }
              catch (Exception)
            {
                iResult = false;
               
            }
            return iResult;
        }
      
        [MethodImpl(MethodImplOptions.NoInlining)]
        static DbUtil()
        {
            // Both fields start as empty, unopened connections, so callers never see null and the
            // first GetDBConnection finds a Closed connection and opens a new one.
            sqlConnection = new SqlConnection();

            sqlConn = new SqlConnection();

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckDatabaseExists(object tmpConn, object databaseName)
        {
            string sqlCreateDBQuery;
            bool bResult = false;

            try
            {
                // The tmpConn argument is replaced by a new connection to master on the local
                // server.
                tmpConn = new SqlConnection("server=(local);Trusted_Connection=no;database=master");

                sqlCreateDBQuery = "SELECT database_id FROM sys.databases WHERE Name = @databaseName";

                using (SqlCommand sqlCmd = new SqlCommand(sqlCreateDBQuery, (SqlConnection)tmpConn))
                {
                    sqlCmd.Parameters.AddWithValue("@databaseName", databaseName ?? (object)string.Empty);

                    ((SqlConnection)tmpConn).Open();

                    // With no matching row ExecuteScalar returns null, the int cast throws and the
                    // catch gives false; a found database has database_id above zero and gives
                    // true.
                    int iResult = (int)sqlCmd.ExecuteScalar();
 
                    bResult = (iResult > 0);
                }
            }
            catch (Exception ex)
            {
                bResult = false;
            }
            return bResult;
        }
    
    }
}
