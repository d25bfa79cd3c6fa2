/*
 * Loads the VerificationManagement.xml data file through DMUtil and answers lookups against it: a
 * code by token, the rows for one domain, and whether a computer and domain pair is on record.
 * Each method reloads the file on every call and filters it with a DataTable.Select expression,
 * passing string values through EscapeFilterValue first.
 */
using System;
using System.Linq;
using System.Data;
using System.Runtime.CompilerServices;
using SelfServiceComman;
using GeneralLib;

namespace StorageUtil
{
    public class F_VerificationManagement
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetVerificationCode(int token)
        {
            DataTable dt;
            string msg;
            dt = (DataTable)DMUtil.GetDataFromFile("VerificationManagement.xml", out msg);
            if (dt.Rows.Count <= 0)
                return string.Empty;
            // The int token is placed in quotes in the filter, and when several rows share a token
            // only the first one's code is returned.
            DataRow[] rows = dt.Select(String.Format("{0}='{1}'", DBVariables.Token, token));
            if (rows.Count() > 0)
                return rows[0][DBVariables.Code].ToString();
            else
                return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetAllGinaDataByDomain(string domainName)
        {
            DataTable dtResult = new DataTable("DataTable");
            DataTable dt = new DataTable("VerificationManagement");
            try
            {
                string msg = string.Empty;
                dt = DMUtil.EnsureColumns((DataTable)DMUtil.GetDataFromFile("VerificationManagement.xml", out msg), DBVariables.ComputerName, DBVariables.DomainName,
                    DBVariables.InstalledFrom, DBVariables.InstalledBy, DBVariables.Time, DBVariables.Action, DBVariables.Status, DBVariables.Message, DBVariables.Version, DBVariables.Link, DBVariables.LinkText);
                if (dt.Columns.Count > 0)
                {
                    // The result gets the source schema first so that ImportRow lands each value
                    // in a matching column; ImportRow is needed because the rows belong to another
                    // table.
                    foreach (DataColumn col in dt.Columns)
                    {
                        dtResult.Columns.Add(col.ColumnName, col.DataType);
                    }
                    DataRow[] rows = dt.Select(String.Format("{0}='{1}'", DBVariables.DomainName, EscapeFilterValue(domainName)));
                    foreach (DataRow row in rows)
                    {
                        dtResult.ImportRow(row);
                    }
                }
            }
            catch { }
            return dtResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInstalled(string computerName, string domain)
        {
            try
            {
                string msg = string.Empty;
                DataTable dt = (DataTable)DMUtil.GetDataFromFile("VerificationManagement.xml", out msg);
                if (dt.Rows.Count <= 0)
                    return false;
                // Both conditions must hold, so a computer name recorded only under another domain
                // gives false.
                DataRow[] rows = dt.Select(String.Format("{0}='{1}' and {2}='{3}'", DBVariables.ComputerName, EscapeFilterValue(computerName), DBVariables.DomainName, EscapeFilterValue(domain)));
                return rows.Count() > 0;
            }
            catch { return false; }
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubling a single quote keeps the filter expression intact, so O'Brien becomes
            // O''Brien; a null value formats as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
