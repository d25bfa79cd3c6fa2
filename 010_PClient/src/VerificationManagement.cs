/*
 * Stores and reads verification codes and per-computer install records in a database, handing
 * several reads to StorageUtil.F_VerificationManagement when the settings file reports the
 * standard edition. Writes build a dictionary keyed by DBVariables column names and pass it to the
 * DbUtil insert or update helpers. Reads format SQL from DBVariables templates, run it through
 * DMUtil.GetDataTable and map rows into GinaManagement objects. SaveGinaInstallDetail calls
 * IsInstalled first to choose between insert and update. Each edition check reloads and parses the
 * settings file on every call, and no state is kept between calls.
 */
using System.Collections.Generic;
using SelfServiceComman;
using StorageUtil;
using System.Data;

namespace SydaVan
{
	public class VerificationManagement
	{
		/// <summary>
		/// The time is written with the invariant culture, so the stored text does not depend on
		/// the machine's regional settings.
		/// </summary>
		public static bool SaveVerificationCode(int token, System.DateTime time, string code, out string message)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict[DBVariables.Token] = token.ToString();
			dict[DBVariables.Time] = time.ToString(System.Globalization.CultureInfo.InvariantCulture);
			dict[DBVariables.verificationData] = DBVariables.verificationData;
			dict[DBVariables.Code] = code;
			return DbUtil.InsertCommon(DBVariables.tableVerificationData, dict, out message);
		}
		public static string GetVerificationCode(int token)
		{
			string sql;
			System.Data.DataTable dt;
			// A zero or negative token returns an empty string without loading settings or
			// touching the database.
			if (token > 0)
			{
				var manager = (DBManagement)DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(DBVariables.DataBaseSettingFile));
				if (manager.Edition == SSCommonMethods.StandardEdition)
				{
					// In the standard edition the whole lookup is delegated, so the SQL path below
					// never runs.
					return StorageUtil.F_VerificationManagement.GetVerificationCode(token);
				}
				else
				{
					// The token is an int, so it goes into the SQL text without the quote escaping
					// used for string values elsewhere.
					sql = string.Format(DBVariables.SelectSingle, DBVariables.Code, DBVariables.verificationData, DBVariables.Token, token);
				}
			}
			else
			{
				return string.Empty;
			}
			dt = DMUtil.GetDataTable(sql);
			if (dt.Rows.Count > 0)
			{
				// This is reached only when the query returned rows. The rows are filtered with
				// MachineOnlyWhere, and the Code column of the first match is returned as text.
				return (dt.Select(DBVariables.MachineOnlyWhere)[0][DBVariables.Code]).ToString();
			}
			return string.Empty;
		}
		
		public static bool SaveGinaInstallDetail(string computerName, string installedFrom, string installedBy, string status, 
		                                         string message, string domainName, string action, string version, string link, string linkText)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			// The message parameter is copied into the dictionary here, before it is reused as the
			// out target of the DbUtil call. The stored column therefore keeps the caller's text,
			// and the helper's message is not returned to the caller.
			dict[DBVariables.Message] = message;
			dict[DBVariables.DomainName] = domainName;
			dict[DBVariables.Action] = action;
			dict[DBVariables.Version] = version;
			dict[DBVariables.Link] = link;
			dict[DBVariables.LinkText] = linkText;
			
			dict[DBVariables.ComputerName] = computerName;
			dict[DBVariables.ginaData] = DBVariables.ginaData;
			dict[DBVariables.InstalledFrom] = installedFrom;
			dict[DBVariables.InstalledBy] = installedBy;
			// The row is stamped with the local current time in invariant format rather than a
			// caller-supplied time.
			dict[DBVariables.Time] = System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
			dict[DBVariables.Status] = status;
			// This is an upsert keyed on computer and domain. If IsInstalled finds a row,
			// UpdateCommon matches on both columns. Otherwise a new row is inserted.
			if (!IsInstalled(computerName, domainName))
				return DbUtil.InsertCommon(DBVariables.ginaDataTable, dict, out message);
			else
				return DbUtil.UpdateCommon(DBVariables.ginaDataTable, dict, DBVariables.ComputerName, computerName, DBVariables.DomainName, domainName, out message);
		}
		/// <summary>
		/// InstalledFrom, InstalledBy, Time and Action are not placed in the dictionary. The
		/// computer and domain values are both written and used as the match keys.
		/// </summary>
		public static bool UpdateGinaInstallDetail(SelfServiceComman.GinaManagement ginaManagement, out string message)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict[DBVariables.ginaData] = DBVariables.ginaData;
			dict[DBVariables.Status] = ginaManagement.Status;
			dict[DBVariables.Message] = ginaManagement.Message;
			dict[DBVariables.ComputerName] = ginaManagement.ComputerName;
			dict[DBVariables.DomainName] = ginaManagement.DomainName;
			dict[DBVariables.Version] = ginaManagement.Version;
			dict[DBVariables.Link] = ginaManagement.Link;
			dict[DBVariables.LinkText] = ginaManagement.LinkText;
			return DbUtil.UpdateCommon(DBVariables.ginaDataTable, dict, DBVariables.ComputerName, ginaManagement.ComputerName, DBVariables.DomainName, ginaManagement.DomainName, out message);
		}
		public static GinaManagement GetGinaObjectByComputer(string domainName, string computerName)
		{
			GinaManagement ginaManagement = null;
			// Unlike its sibling reads, this has no standard-edition branch and always runs SQL.
			string sql = string.Format(DBVariables.GinaSelect, DBVariables.ginaData, DBVariables.DomainName, EscapeSqlValue(domainName), DBVariables.ComputerName, EscapeSqlValue(computerName));
			System.Data.DataTable dt = DMUtil.GetDataTable(sql);
			
			// With no match the method returns null. With several matches only the first row is
			// used. Link and LinkText are not read back.
			if (dt.Rows.Count > 0)
			{
				ginaManagement = new GinaManagement();
				ginaManagement.DomainName = dt.Rows[0][DBVariables.DomainName].ToString();
				ginaManagement.InstalledFrom = dt.Rows[0][DBVariables.InstalledFrom].ToString();
				ginaManagement.ComputerName = dt.Rows[0][DBVariables.ComputerName].ToString();
				ginaManagement.InstalledBy = dt.Rows[0][DBVariables.InstalledBy].ToString();
				ginaManagement.Action = dt.Rows[0][DBVariables.Action].ToString();
				ginaManagement.Status = dt.Rows[0][DBVariables.Status].ToString();
				ginaManagement.Message = dt.Rows[0][DBVariables.Message].ToString();
				ginaManagement.Version = dt.Rows[0][DBVariables.Version].ToString();
				
				// A DBNull time leaves Time at its default value instead of failing in Parse.
				if (dt.Rows[0][DBVariables.Time] != System.DBNull.Value)
				{
					ginaManagement.Time = System.DateTime.Parse(dt.Rows[0][DBVariables.Time].ToString());
				}
			}
			return ginaManagement;
		}
		public static DataTable GetAllGinaDataByDomain(string domainName)
		{
			var manager = (DBManagement)DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(DBVariables.DataBaseSettingFile));
			if (manager.Edition == SSCommonMethods.StandardEdition)
			{
				return StorageUtil.F_VerificationManagement.GetAllGinaDataByDomain(domainName);
			}
			string sql = string.Format(DBVariables.Select, DBVariables.ginaData, DBVariables.DomainName, EscapeSqlValue(domainName));
			return DMUtil.GetDataTable(sql);
		}
		/// <summary>
		/// Converts every row in table order, so an empty table gives an empty list. As with the
		/// single lookup, Link and LinkText are not mapped.
		/// </summary>
		public static List<GinaManagement> ConvertGinaListFromDataTable(System.Data.DataTable dt)
		{
			List<GinaManagement> ginaManagementList = new List<GinaManagement>();
			GinaManagement ginaManagement;
			foreach(DataRow row in dt.Rows)
			{
				ginaManagement = new GinaManagement();
				ginaManagement.DomainName = row[DBVariables.DomainName].ToString();
				ginaManagement.ComputerName = row[DBVariables.ComputerName].ToString();
				ginaManagement.InstalledBy = row[DBVariables.InstalledBy].ToString();
				ginaManagement.InstalledFrom = row[DBVariables.InstalledFrom].ToString();
				if (row[DBVariables.Time] != System.DBNull.Value)
				{
					ginaManagement.Time = System.DateTime.Parse(row[DBVariables.Time].ToString());
				}
				ginaManagement.Message = row[DBVariables.Message].ToString();
				ginaManagement.Status = row[DBVariables.Status].ToString();
				ginaManagement.Action = row[DBVariables.Action].ToString();
				ginaManagement.Version = row[DBVariables.Version].ToString();
				ginaManagementList.Add(ginaManagement);
			}
			return ginaManagementList;
		}
		public static bool IsInstalled(string computerName, string domain)
		{
			var manager = (DBManagement)DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings(DBVariables.DataBaseSettingFile));
			if (manager.Edition == SSCommonMethods.StandardEdition)
			{
				return StorageUtil.F_VerificationManagement.IsInstalled(computerName, domain);
			}
			// Returns true when the availability query yields at least one row for that computer
			// and domain pair.
			DataTable dt = DMUtil.GetDataTable(string.Format(DBVariables.GinaAvailabilitySql,
			                                                 DBVariables.ginaData,
			                                                 DBVariables.ComputerName,
			                                                 EscapeSqlValue(computerName),
			                                                 DBVariables.DomainName,
			                                                 EscapeSqlValue(domain)));
			return dt.Rows.Count > 0;
		}
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal. For example, it's
		/// becomes it''s, and null is returned unchanged.
		/// </summary>
		private static string EscapeSqlValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
