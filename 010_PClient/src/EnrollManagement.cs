/*
 * Stores and reads each user's enrollment record (question/answer data plus metadata) in the
 * enrollData table, keyed by user name and domain. SaveEnroll chooses update or insert from the
 * caller's isRegistered flag, so callers normally run IsRegistered first. Read methods reload
 * Settings.xml on every call and hand the Professional edition to F_EnrollManagemnet. Otherwise
 * they build queries with quote-doubled values and parse the stored Data column with
 * F_EnrollManagemnet.GetQuestionFromXML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using GeneralLib.PasswordUtil;
using SelfServiceComman;
using StorageUtil;

namespace SydaVan
{
    public class EnrollManagement
    {
        #region SaveEnroll
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveEnroll(string userName, string computerName, DateTime time, string data, ClientInterface interfaceType, AuthorizationType entrollType, bool isRegistered, String domainName, out string message)
        {
            message = string.Empty;
            object o = new Dictionary<string, string>();

            (o as Dictionary<string, string>)[DBVariables.enrollData] = DBVariables.enrollData;
            (o as Dictionary<string, string>)[DBVariables.UserName] = userName;
            (o as Dictionary<string, string>)[DBVariables.ComputerName] = computerName;
            (o as Dictionary<string, string>)[DBVariables.Time] = time.ToString(CultureInfo.InvariantCulture);
            (o as Dictionary<string, string>)[DBVariables.Interface] = interfaceType.ToString();
            (o as Dictionary<string, string>)[DBVariables.EnrollType] = entrollType.ToString();
            (o as Dictionary<string, string>)[DBVariables.Data] = data;
            (o as Dictionary<string, string>)[DBVariables.DomainName] = domainName;

            // The caller must pass the right flag: true updates the row matching both user name
            // and domain, and false inserts a new row.
            if (isRegistered == true)
            {
                return DbUtil.UpdateCommon(DBVariables.enrollData, (o as Dictionary<string, string>), DBVariables.UserName, userName, DBVariables.DomainName, domainName, out message);
            }
            else
            {
                return DbUtil.InsertCommon(DBVariables.enrollData, (o as Dictionary<string, string>), out message);
            }
        }
        #endregion

        #region CheckEnroll

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRegistered(string userName, string domain)
        {
            // The settings file is read and parsed on every call, so an edition change takes
            // effect without a restart.
            if (DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings("Settings.xml")).Edition == "Professional")
                return F_EnrollManagemnet.IsRegistered(userName, domain);

            // Any matching row counts as enrolled. The row's contents are not checked.
            DataTable table = DMUtil.GetDataTable(string.Format("Select * from {0} where {1} = '{2}' AND {3}='{4}'", DBVariables.enrollData, DBVariables.UserName, EscapeSqlValue(userName), DBVariables.DomainName, EscapeSqlValue(domain)));
            if (table.Rows.Count > 0)
                return true;

            return false;
        }
        #endregion

        #region GetRegisteredQuestions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRegisteredQuestins(string username, string domain, out string message)
        {
            // For Professional, the delegate also sets message, so the assignment below only
            // covers the database path.
            if (DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings("Settings.xml")).Edition == "Professional") return F_EnrollManagemnet.GetRegisteredQuestins(username, domain, out message);

            DataTable table = new DataTable();
            message = string.Empty;
            try
            {
                string str = string.Format("Select * from {0} where {1} = '{2}' AND {3}='{4}'", DBVariables.enrollData, DBVariables.UserName, EscapeSqlValue(username), DBVariables.DomainName, EscapeSqlValue(domain));
                table = DMUtil.GetDataTable(str);
                if (table.Rows.Count > 0)
                {
                    // Only the first matching row is read. Its question keys are joined with '#',
                    // so questions A and B give "A#B".
                    string ss = string.Join("#", F_EnrollManagemnet.GetQuestionFromXML(table.Rows[0][DBVariables.Data].ToString()).Keys.ToList());
                    return ss;
                }
            }
            catch (Exception e)
            {
                // Failures give an empty string with the exception text in message, the same
                // result as an unenrolled user but with message set.
                message = e.Message;
            }
            return string.Empty;
        }
        #endregion

        #region GetEnrollFilterDuration
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable GetEnrollByDuration(DateTime startDate, DateTime endDate)
        {
            // Both bounds are inclusive under BETWEEN. The @InYear and @EndDate placeholders are
            // filled by DbUtil.GetDatabetweenDate from the two dates.
            string QueryString = string.Format("Select * FROM {0} where ({1} BETWEEN @InYear And @EndDate)", DBVariables.enrollData, DBVariables.Time);
            return DbUtil.GetDatabetweenDate(QueryString, startDate, endDate);
        }
        #endregion

        #region GetAnswers

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAnswer(string username, string domain, string question)
        {
            if (DBManagement.GetInstanceFromXmlString(SSCommonMethods.LoadSettings("Settings.xml")).Edition == "Professional")
                return F_EnrollManagemnet.GetAnswer(username, domain, question);

            string str = string.Format("Select {0} from {1} where {2} = '{3}' AND {4}='{5}'", DBVariables.Data, DBVariables.enrollData, DBVariables.UserName, EscapeSqlValue(username), DBVariables.DomainName, EscapeSqlValue(domain));
            DataTable table = DMUtil.GetDataTable(str);
            if (table.Rows.Count > 0)
            {
                // Only the Data column is selected, so ItemArray[0] is that stored XML.
                foreach (KeyValuePair<string, string> asd in F_EnrollManagemnet.GetQuestionFromXML(table.Rows[0].ItemArray[0].ToString()))
                {
                    // The comparison is case-sensitive, so the question must match the stored key
                    // exactly. The answer is decrypted only for the first match.
                    if (asd.Key.Equals(question, StringComparison.InvariantCulture))
                    {
                        return PasswordUtils.GetDecryptedPasswordString(asd.Value);
                    }
                }
            }
            // An unknown user or an unmatched question both give an empty string.
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c. Null stays null, which string.Format renders as empty.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
