// SelfServiceComman.DBVariables: table and column names, the table creation queries and the SQL templates of the
// storage layer (StorageUtil, SydaVan). Missing from the first commit; written from its callers.
// Table names double as file names of the "FileSystem" edition (one XML file per table). The writers pass the file
// (tableVerificationData / ginaDataTable: both "VerificationManagement", the file StorageUtil.F_VerificationManagement
// reads) and put the SQL table in the dictionary as key and value (verificationData, ginaData, enrollData), which the
// SQL reads name.
using System.Collections.Generic;

namespace SelfServiceComman
{
    public static class DBVariables
    {
        // settings file of the database (DBManagement); every spelling of it names this one file
        public const string DataBaseSettingFile = "Settings.xml";
        public const string DatabaseConfigurationFileName = DataBaseSettingFile;

        // key of the table name in the insert / update dictionaries
        public const string Table = "TableName";
        public const string tblName = Table;

        // tables
        public const string auditData = "AuditManagement";
        public const string tokenData = "TokenManagement";
        public const string enrollData = "EnrollManagement";
        public const string InstallationSettings = "InstallationSettings";
        public const string tableVerificationData = "VerificationManagement";
        public const string ginaDataTable = "VerificationManagement";
        // SQL tables of the verification codes and the GINA installs
        public const string verificationData = "verificationData";
        public const string ginaData = "ginaData";

        // columns
        public const string Token = "Token";
        public const string UserName = "UserName";
        public const string DomainName = "DomainName";
        public const string ComputerName = "ComputerName";
        public const string Time = "Time";
        public const string Interface = "Interface";
        public const string AuditType = "AuditType";
        public const string Action = "Action";
        public const string Status = "Status";
        public const string Message = "Message";
        public const string Data = "Data";
        public const string ApprovalTime = "ApprovalTime";
        public const string ApprovalBy = "ApprovalBy";
        public const string ApprovalInterface = "ApprovalInterface";
        public const string ApprovalComp = "ApprovalComp";
        public const string Code = "Code";
        public const string EnrollType = "EnrollType";
        public const string TokCnt = "TokCnt";
        public const string InstDat = "InstDat";
        public const string Version = "Version";
        public const string InstalledFrom = "InstalledFrom";
        public const string InstalledBy = "InstalledBy";
        public const string Link = "Link";
        public const string LinkText = "LinkText";

        // SQL templates
        public const string Select = "SELECT * FROM {0} WHERE {1} = '{2}'";
        public const string SelectSingle = "SELECT {0} FROM {1} WHERE {2} = {3}";
        public const string GinaSelect = "SELECT * FROM {0} WHERE {1} = '{2}' AND {3} = '{4}'";
        public const string GinaAvailabilitySql = "SELECT * FROM {0} WHERE {1} = '{2}' AND {3} = '{4}'";
        public const string MachineOnlyWhere = Code + " IS NOT NULL";

        public static readonly List<string> tableCreationQueries = new List<string>
        {
            "CREATE TABLE " + tokenData + " (" + Token + " INT IDENTITY(1,1) PRIMARY KEY, " + UserName + " NVARCHAR(256), " + ComputerName + " NVARCHAR(256), "
                + Time + " DATETIME, " + Interface + " NVARCHAR(64), " + Action + " NVARCHAR(64), " + Status + " NVARCHAR(64), " + ApprovalTime + " DATETIME, "
                + ApprovalBy + " NVARCHAR(256), " + ApprovalInterface + " NVARCHAR(64), " + ApprovalComp + " NVARCHAR(256), " + Data + " NVARCHAR(MAX), "
                + Message + " NVARCHAR(MAX), " + DomainName + " NVARCHAR(256))",
            "CREATE TABLE " + auditData + " (ID INT IDENTITY(1,1) PRIMARY KEY, " + UserName + " NVARCHAR(256), " + ComputerName + " NVARCHAR(256), "
                + Time + " DATETIME, " + Interface + " NVARCHAR(64), " + AuditType + " INT, " + Action + " NVARCHAR(64), " + Status + " NVARCHAR(64), "
                + Message + " NVARCHAR(MAX), " + Token + " INT, " + DomainName + " NVARCHAR(256))",
            "CREATE TABLE " + enrollData + " (ID INT IDENTITY(1,1) PRIMARY KEY, " + UserName + " NVARCHAR(256), " + DomainName + " NVARCHAR(256), "
                + EnrollType + " NVARCHAR(64), " + Data + " NVARCHAR(MAX), " + Time + " DATETIME)",
            "CREATE TABLE " + verificationData + " (ID INT IDENTITY(1,1) PRIMARY KEY, " + Token + " INT, " + Code + " NVARCHAR(64), " + Time + " DATETIME)",
            "CREATE TABLE " + ginaData + " (" + ComputerName + " NVARCHAR(256) PRIMARY KEY, " + DomainName + " NVARCHAR(256), " + InstalledFrom + " NVARCHAR(256), "
                + InstalledBy + " NVARCHAR(256), " + Time + " DATETIME, " + Action + " NVARCHAR(64), " + Status + " NVARCHAR(256), " + Message + " NVARCHAR(MAX), "
                + Version + " NVARCHAR(64), " + Link + " NVARCHAR(MAX), " + LinkText + " NVARCHAR(MAX))",
            "CREATE TABLE " + InstallationSettings + " (" + InstDat + " NVARCHAR(256), " + TokCnt + " NVARCHAR(256), " + Version + " NVARCHAR(64))",
        };
    }
}
