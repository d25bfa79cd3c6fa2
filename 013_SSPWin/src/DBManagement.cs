// SelfServiceComman.DBManagement: the database settings (settings file DBVariables.DataBaseSettingFile), and
// DBEdition, its edition. Missing from the first commit; written from its callers (StorageUtil.DbUtil, SydaVan,
// the service, the installer).
// The callers spell the file-system edition (XML files instead of SQL Server) in several ways: "FileSystem"
// (StorageUtil), "File", "Express", "Professional", SSCommonMethods.StandardEdition (SydaVan) and "EXPRESS_EDITION"
// (the service writes it after moving the data to files). DBEdition compares all of these as equal, so that what
// one side writes the others read; every other edition compares as written.
using System;
using System.Xml.Linq;

namespace SelfServiceComman
{
    [Serializable]
    public struct DBEdition
    {
        public const string FileSystem = "FileSystem";
        private static readonly string[] fileSystemNames = { FileSystem, "File", "Express", "Professional", "EXPRESS_EDITION" };

        private string name;

        public DBEdition(string name)
        {
            this.name = name;
        }

        public bool IsFileSystem
        {
            get { return Array.IndexOf(fileSystemNames, name) >= 0; }
        }

        public static bool AreEqual(string a, string b)
        {
            return string.Equals(a, b) || (new DBEdition(a).IsFileSystem && new DBEdition(b).IsFileSystem);
        }

        public static implicit operator string(DBEdition edition)
        {
            return edition.name;
        }

        public static implicit operator DBEdition(string name)
        {
            return new DBEdition(name);
        }

        public static bool operator ==(DBEdition a, string b) { return AreEqual(a.name, b); }
        public static bool operator !=(DBEdition a, string b) { return !AreEqual(a.name, b); }
        public static bool operator ==(string a, DBEdition b) { return AreEqual(a, b.name); }
        public static bool operator !=(string a, DBEdition b) { return !AreEqual(a, b.name); }
        public static bool operator ==(DBEdition a, DBEdition b) { return AreEqual(a.name, b.name); }
        public static bool operator !=(DBEdition a, DBEdition b) { return !AreEqual(a.name, b.name); }

        public override bool Equals(object obj)
        {
            return (obj is DBEdition && AreEqual(name, ((DBEdition)obj).name)) || (obj is string && AreEqual(name, (string)obj));
        }

        public override int GetHashCode()
        {
            return IsFileSystem ? FileSystem.GetHashCode() : (name ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    [Serializable]
    public class DBManagement
    {
        const string rootElt = "DBManagement";

        public string DatabaseName = string.Empty;
        public string SqlInstance = string.Empty;
        public DBEdition Edition = string.Empty;
        public bool IsLocal;
        public string Size = string.Empty;
        public string Message = string.Empty;
        public bool Status;

        /// <summary>
        /// Reads the settings; an empty string gives the defaults.
        /// </summary>
        public static DBManagement GetInstanceFromXmlString(string xmlString)
        {
            DBManagement db = new DBManagement();
            if (string.IsNullOrEmpty(xmlString))
            {
                return db;
            }

            XElement root = XElement.Parse(xmlString);
            db.DatabaseName = (string)root.Element("DatabaseName") ?? string.Empty;
            db.SqlInstance = (string)root.Element("SqlInstance") ?? string.Empty;
            db.Edition = (string)root.Element("Edition") ?? string.Empty;
            db.IsLocal = (bool?)root.Element("IsLocal") ?? false;
            db.Size = (string)root.Element("Size") ?? string.Empty;
            db.Message = (string)root.Element("Message") ?? string.Empty;
            db.Status = (bool?)root.Element("Status") ?? false;
            return db;
        }

        public string GetXmlStringFromInstance()
        {
            XElement root = new XElement(rootElt);
            root.Add(new XElement("DatabaseName", DatabaseName ?? string.Empty));
            root.Add(new XElement("SqlInstance", SqlInstance ?? string.Empty));
            root.Add(new XElement("Edition", (string)Edition ?? string.Empty));
            root.Add(new XElement("IsLocal", IsLocal));
            root.Add(new XElement("Size", Size ?? string.Empty));
            root.Add(new XElement("Message", Message ?? string.Empty));
            root.Add(new XElement("Status", Status));
            return root.ToString();
        }
    }
}
