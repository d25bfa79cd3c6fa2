using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SelfServiceComman;

namespace StorageUtil
{
    /// <summary>
    /// Data management of the two storage editions: SQL text for the SQL Server edition and the "FileSystem" edition,
    /// which keeps one XML file per table in the configuration folder (root element = table, one child element per row,
    /// one grand-child element per column).
    /// </summary>
    public class DMUtil
    {
        public const string FileSystemEdition = "FileSystem";

        private static readonly object fileLock = new object();

        #region File system edition

        /// <summary>
        /// Full path of a table file in the configuration folder (a name without extension gets ".xml").
        /// </summary>
        public static string GetFilePath(string fileName)
        {
            return Path.Combine(SSCommanVariables.GetConfigDirectory, Path.HasExtension(fileName) ? fileName : fileName + ".xml");
        }

        /// <summary>
        /// Reads a table file into a DataTable (empty table when the file does not exist). Time columns come as DateTime,
        /// Token and AuditType as int (as in the SQL tables); an empty value comes as DBNull.
        /// </summary>
        public static DataTable GetDataFromFile(string fileName, out string message)
        {
            message = string.Empty;
            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(fileName));
            try
            {
                XElement root;
                lock (fileLock)
                {
                    if (!File.Exists(GetFilePath(fileName)))
                    {
                        return table;
                    }
                    root = XElement.Load(GetFilePath(fileName));
                }
                foreach (XElement row in root.Elements())
                {
                    foreach (XElement column in row.Elements())
                    {
                        if (!table.Columns.Contains(column.Name.LocalName))
                        {
                            table.Columns.Add(column.Name.LocalName, GetColumnType(column.Name.LocalName));
                        }
                    }
                }
                foreach (XElement row in root.Elements())
                {
                    DataRow dataRow = table.NewRow();
                    foreach (XElement column in row.Elements())
                    {
                        dataRow[column.Name.LocalName] = ConvertValue(column.Value, table.Columns[column.Name.LocalName].DataType);
                    }
                    table.Rows.Add(dataRow);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return table;
        }

        /// <summary>
        /// Appends a row to a table file.
        /// </summary>
        public static bool InsertFileSystem(string fileName, Dictionary<string, string> tableData, out string message)
        {
            message = string.Empty;
            try
            {
                string tableName = GetTableName(tableData) ?? Path.GetFileNameWithoutExtension(fileName);
                XElement row = new XElement(tableName);
                foreach (KeyValuePair<string, string> column in GetColumns(tableData))
                {
                    row.Add(new XElement(column.Key, column.Value ?? string.Empty));
                }
                lock (fileLock)
                {
                    XElement root = LoadOrCreate(fileName);
                    root.Add(row);
                    Save(root, fileName);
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

        /// <summary>
        /// Sets the given columns on every row of a table file whose column <paramref name="columnName"/> holds <paramref name="specifiedValue"/>
        /// (and, when <paramref name="columnName2"/> is given, whose <paramref name="columnName2"/> holds <paramref name="specifiedValue2"/>).
        /// </summary>
        public static bool UpdateFileSystem(string fileName, Dictionary<string, string> tableData, string columnName, string specifiedValue, string columnName2, string specifiedValue2, out string message)
        {
            message = string.Empty;
            try
            {
                lock (fileLock)
                {
                    if (!File.Exists(GetFilePath(fileName)))
                    {
                        message = string.Format("{0} not found", fileName);
                        return false;
                    }
                    XElement root = XElement.Load(GetFilePath(fileName));
                    foreach (XElement row in root.Elements().Where(r => r.Element(columnName) != null && r.Element(columnName).Value == specifiedValue && (columnName2 == null || (string)r.Element(columnName2) == specifiedValue2)))
                    {
                        foreach (KeyValuePair<string, string> column in GetColumns(tableData))
                        {
                            row.SetElementValue(column.Key, column.Value ?? string.Empty);
                        }
                    }
                    Save(root, fileName);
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

        /// <summary>
        /// Removes the rows of a table file that match the predicate.
        /// </summary>
        public static bool DeleteFileSystemRows(string fileName, Func<XElement, bool> match)
        {
            try
            {
                lock (fileLock)
                {
                    if (!File.Exists(GetFilePath(fileName)))
                    {
                        return false;
                    }
                    XElement root = XElement.Load(GetFilePath(fileName));
                    root.Elements().Where(match).ToList().ForEach(r => r.Remove());
                    Save(root, fileName);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the table files of the file system edition (uninstall).
        /// </summary>
        public static void DeleteFileSystem()
        {
            lock (fileLock)
            {
                foreach (string path in TableFiles.Where(File.Exists))
                {
                    File.Delete(path);
                }
            }
        }

        private static IEnumerable<string> TableFiles
        {
            get { return TableNames.Concat(new string[] { DBVariables.tableVerificationData, DBVariables.ginaDataTable }).Select(GetFilePath).Distinct(); }
        }

        /// <summary>
        /// Rows of a table whose date column lies in the range DbUtil.GetDatabetweenDate uses (start day 00:01 to end day 23:59).
        /// </summary>
        public static IEnumerable<DataRow> RowsBetweenDates(IEnumerable<DataRow> rows, string column, DateTime startDate, DateTime endDate)
        {
            DateTime start = startDate.Date.AddMinutes(1);
            DateTime end = endDate.Date.AddHours(23).AddMinutes(59);
            return rows.Where(r => r[column] != DBNull.Value && (DateTime)r[column] >= start && (DateTime)r[column] <= end);
        }

        /// <summary>
        /// Copies rows into a new table with the columns of <paramref name="source"/> (all, or the listed ones).
        /// </summary>
        public static DataTable ToTable(DataTable source, IEnumerable<DataRow> rows, string tableName, params string[] columns)
        {
            DataTable result = new DataTable(tableName);
            IEnumerable<DataColumn> cols = source.Columns.Cast<DataColumn>().Where(c => columns.Length == 0 || columns.Contains(c.ColumnName));
            foreach (DataColumn col in cols)
            {
                result.Columns.Add(col.ColumnName, col.DataType);
            }
            foreach (DataRow row in rows)
            {
                result.Rows.Add(result.Columns.Cast<DataColumn>().Select(c => row[c.ColumnName]).ToArray());
            }
            return result;
        }

        /// <summary>
        /// Makes sure the table has the given (string) columns, so readers can index them when no row holds them yet.
        /// </summary>
        public static DataTable EnsureColumns(DataTable table, params string[] columns)
        {
            foreach (string column in columns.Where(c => !table.Columns.Contains(c)))
            {
                table.Columns.Add(column, GetColumnType(column));
            }
            return table;
        }

        private static XElement LoadOrCreate(string fileName)
        {
            if (File.Exists(GetFilePath(fileName)))
            {
                return XElement.Load(GetFilePath(fileName));
            }
            return new XElement(Path.GetFileNameWithoutExtension(fileName));
        }

        private static void Save(XElement root, string fileName)
        {
            Directory.CreateDirectory(SSCommanVariables.GetConfigDirectory);
            root.Save(GetFilePath(fileName));
        }

        private static Type GetColumnType(string columnName)
        {
            if (columnName == DBVariables.Time || columnName == DBVariables.ApprovalTime)
            {
                return typeof(DateTime);
            }
            if (columnName == DBVariables.Token || columnName == DBVariables.AuditType)
            {
                return typeof(int);
            }
            return typeof(string);
        }

        private static object ConvertValue(string value, Type type)
        {
            DateTime date;
            int number;
            if (string.IsNullOrEmpty(value))
            {
                return DBNull.Value;
            }
            if (type == typeof(DateTime))
            {
                return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? (object)date : DBNull.Value;
            }
            if (type == typeof(int))
            {
                return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (object)number : DBNull.Value;
            }
            return value;
        }

        /// <summary>
        /// The table a row dictionary is meant for: callers name it under "TableName", DBVariables.Table, DBVariables.tblName,
        /// or under the table name itself.
        /// </summary>
        public static string GetTableName(Dictionary<string, string> tableData)
        {
            foreach (string key in TableKeys)
            {
                if (tableData.ContainsKey(key))
                {
                    return tableData[key];
                }
            }
            return TableNames.FirstOrDefault(t => tableData.ContainsKey(t) && tableData[t] == t);
        }

        private static IEnumerable<KeyValuePair<string, string>> GetColumns(Dictionary<string, string> tableData)
        {
            return tableData.Where(c => !TableKeys.Contains(c.Key) && !(TableNames.Contains(c.Key) && c.Value == c.Key));
        }

        private static string[] TableKeys
        {
            get { return new string[] { "TableName", DBVariables.Table, DBVariables.tblName }; }
        }

        private static string[] TableNames
        {
            get
            {
                return new string[] { DBVariables.tokenData, DBVariables.auditData, DBVariables.enrollData, DBVariables.verificationData,
                    DBVariables.ginaData, DBVariables.InstallationSettings };
            }
        }

        #endregion

        #region SQL Server edition

        /// <summary>
        /// INSERT statement for a row dictionary (the table comes from the dictionary).
        /// </summary>
        public static string GetDBInsertQuery(Dictionary<string, string> tableData)
        {
            List<KeyValuePair<string, string>> columns = GetColumns(tableData).ToList();
            return string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", GetTableName(tableData),
                string.Join(", ", columns.Select(c => "[" + c.Key + "]")),
                string.Join(", ", columns.Select(c => SqlValue(c.Value))));
        }

        /// <summary>
        /// UPDATE statement for a row dictionary, for the rows whose <paramref name="columnName"/> holds <paramref name="specifiedValue"/>
        /// (and, when <paramref name="columnName2"/> is given, whose <paramref name="columnName2"/> holds <paramref name="specifiedValue2"/>).
        /// </summary>
        public static string GetDBUpdateQuery(Dictionary<string, string> tableData, string columnName, string specifiedValue, string columnName2 = null, string specifiedValue2 = null)
        {
            return string.Format("UPDATE [{0}] SET {1} WHERE [{2}] = {3}", GetTableName(tableData),
                string.Join(", ", GetColumns(tableData).Select(c => "[" + c.Key + "] = " + SqlValue(c.Value))),
                columnName, SqlValue(specifiedValue)) + (columnName2 == null ? string.Empty : string.Format(" AND [{0}] = {1}", columnName2, SqlValue(specifiedValue2)));
        }

        private static string SqlValue(string value)
        {
            return value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Runs a query on the SQL Server database.
        /// </summary>
        public static DataTable GetDataTable(string sql)
        {
            DataTable table = new DataTable("Table");
            lock (DbUtil.sqlConnectionLock)
            {
                DbUtil.sqlConnection = DbUtil.GetDBConnection();
                using (SqlDataAdapter adapter = new SqlDataAdapter(sql, DbUtil.sqlConnection))
                {
                    adapter.Fill(table);
                }
            }
            return table;
        }

        #endregion

        /// <summary>
        /// State of the configured storage: reachable or not, with its size.
        /// </summary>
        public static DBManagement DBStatus(out string message)
        {
            message = string.Empty;
            DBManagement dbManagement = DBManagement.GetInstanceFromXmlString(DbUtil.DatabaseInstance.GetXmlStringFromInstance());
            try
            {
                if (dbManagement.Edition == FileSystemEdition)
                {
                    Directory.CreateDirectory(SSCommanVariables.GetConfigDirectory);
                    long size = TableFiles.Where(File.Exists).Sum(f => new FileInfo(f).Length);
                    dbManagement.Size = string.Format(CultureInfo.InvariantCulture, "{0:0.00} KB", size / 1024.0);
                    dbManagement.Status = true;
                    message = SSCommanVariables.GetConfigDirectory;
                }
                else
                {
                    SqlConnection connection = DbUtil.GetDBConnection();
                    dbManagement.Status = connection != null && connection.State == ConnectionState.Open;
                    if (dbManagement.Status)
                    {
                        using (SqlCommand command = new SqlCommand("SELECT SUM(size) * 8 FROM sys.database_files", connection))
                        {
                            dbManagement.Size = string.Format(CultureInfo.InvariantCulture, "{0} KB", command.ExecuteScalar());
                        }
                    }
                    else
                    {
                        message = string.Format("Unable to connect to {0}", dbManagement.SqlInstance);
                    }
                }
            }
            catch (Exception ex)
            {
                dbManagement.Status = false;
                message = ex.Message;
            }
            dbManagement.Message = message;
            return dbManagement;
        }
    }
}
