/*
 * Runs SQL against the database through connections obtained from DbUtil. It creates tables from
 * DBVariables.tableCreationQueries, inserts or updates rows from query text built elsewhere, and
 * checks a table with a count query. Each method gets its own connection and disposes it before
 * returning. The bool-returning methods report failure through their result, while
 * InsertDataIntoTable and the string-based UpdateDataInTable pass exceptions on to the caller.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using SelfServiceComman;
using GeneralLib;

namespace StorageUtil
{
    public class TableUtil
    {
        /// <summary>
        /// Runs the creation queries in list order and stops at the first one that throws,
        /// returning false. Queries that ran before it are not undone, and an empty list returns
        /// true.
        /// </summary>
        public static bool CreateDefaultTables()
        {
            bool _status=true;
            SqlConnection _sqlConn=(SqlConnection)DbUtil.GetDBConnection();
            try
            {
                foreach(string _tableName in DBVariables.tableCreationQueries)
                {
                    SqlCommand _cmd=new SqlCommand(_tableName, _sqlConn);
                    try
                    {
                        _cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        _status=false;
                        break;
                    }
                }
            }
            finally
            {
                // Disposing in finally releases the connection whether the loop finishes or
                // breaks.
                if(_sqlConn!=null)
                {
                    _sqlConn.Dispose();
                }
            }
            return _status;
        }
        /// <summary>
        /// Follows the same steps as CreateDefaultTables: it stops at the first failing query and
        /// returns false.
        /// </summary>
        public static bool CreateTables()
        {
            bool _status=true;
            SqlConnection _sqlConn=(SqlConnection)DbUtil.GetDBConnection();
            try
            {
                foreach(string _tableName in DBVariables.tableCreationQueries)
                {
                    SqlCommand _cmd=new SqlCommand(_tableName, _sqlConn);
                    try
                    {
                        _cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        _status=false;
                        break;
                    }
                }
            }
            finally
            {
                if(_sqlConn!=null)
                {
                    _sqlConn.Dispose();
                }
            }
            return _status;
        }
        public static void InsertDataIntoTable(string tableName, string columnListStr, string valueListStr, Dictionary<string, string> data)
        {
            // The insert_into_table_int format receives the table name, column list and value list
            // in that order, so both lists must already be valid SQL text.
            string _query=string.Format(Variables.insert_into_table_int, tableName, columnListStr, valueListStr);
            try
            {
                // The lock serializes this insert with other holders of sqlConnectionLock, and the
                // using block disposes the connection before the lock is released.
                lock(DbUtil.sqlConnectionLock)
                {
                    using(SqlConnection _conn=DbUtil.GetDBConnection())
                    {
                        SqlCommand _cmd=new SqlCommand(_query, _conn);
                        _cmd.ExecuteNonQuery();
                    }
                }
            }
            catch(Exception)
            {
                // The rethrow keeps the original stack trace, and the connection is already
                // disposed when the caller sees the exception.
                throw;
            }
        }
        public static void UpdateDataInTable(string tableName, string updateString)
        {
            try
            {
                lock(DbUtil.sqlConnectionLock)
                {
                    using(SqlConnection _conn=DbUtil.GetDBConnection())
                    {
                        SqlCommand _cmd=new SqlCommand(updateString, _conn);
                        _cmd.ExecuteNonQuery();
                    }
                }
            }
            catch(Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds the statement with DMUtil.GetDBUpdateQuery from the column-value pairs and the
        /// matching column and value. It returns true once the statement executes, and any
        /// exception, including one from building the query, yields false.
        /// </summary>
        public static bool UpdateDataInTable(string tableName, Dictionary<string, string> dicValues, string columnName, string specificVal)
        {
            bool _status=false;
            try
            {
                string _query=DMUtil.GetDBUpdateQuery(dicValues, columnName, specificVal);
                using(SqlConnection _conn=DbUtil.GetDBConnection())
                {
                    SqlCommand _cmd=new SqlCommand(_query, _conn);
                    _cmd.ExecuteNonQuery();
                    _status=true;
                }
            }
            catch(Exception)
            {
            }
            return _status;
        }
        /// <summary>
        /// Returns true only when the count query yields exactly 1, so a count of 0 or 2, a null
        /// result or any exception gives false.
        /// </summary>
        private static bool IsDefaultTableExist(object tableName)
        {
            bool _status=false;
            string _query=String.Concat(Variables.check_table_content_before_deletion_str, (string)tableName, Variables.check_table_content_before_deletion_end_str);
            SqlConnection _sqlConn=(SqlConnection)DbUtil.GetDBConnection();
            try
            {
                SqlCommand _cmd=new SqlCommand(_query, _sqlConn);
                try
                {
                    _sqlConn.Open();
                    // A null scalar makes the int cast throw, and the empty catch turns that into
                    // false.
                    int _rowCnt=(int)_cmd.ExecuteScalar();
                    if (_rowCnt==1)
                    {
                        _status=true;
                    }
                }
                catch
                {
                }
            }
            finally
            {
                if(_sqlConn!=null)
                {
                    _sqlConn.Dispose();
                }
            }
            return _status;
        }
    }
}
