namespace StorageUtil
{
    /// <summary>
    /// SQL Server statements and connection strings used by DbUtil.
    /// </summary>
    public class DbQueries
    {
        public const string SelectCreateDatabases = "CREATE DATABASE [{0}]";
        public const string CreateSqlCompactDatabaseQuery = "Data Source={0};Persist Security Info=False;";
        public const string SqlWinAuthenticationConnectionConstant = "Data Source={0};Initial Catalog={1};Integrated Security=True;";
    }

    /// <summary>
    /// Connection to the server itself (master database), for creating and taking databases offline.
    /// </summary>
    public class SqlDBVariables
    {
        public const string SqlWinAuthenticationConnectionConstant = "Data Source={0};Initial Catalog=master;Integrated Security=True;";
    }

    /// <summary>
    /// SQL text used by TableUtil.
    /// </summary>
    public class Variables
    {
        public const string insert_into_table_int = "INSERT INTO [{0}] ({1}) VALUES ({2})";
        public const string check_table_content_before_deletion_str = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '";
        public const string check_table_content_before_deletion_end_str = "'";
    }
}
