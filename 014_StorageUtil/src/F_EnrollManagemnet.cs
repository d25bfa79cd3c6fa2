using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using GeneralLib.PasswordUtil;
using SelfServiceComman;

namespace StorageUtil
{
    /// <summary>
    /// File system edition of the enrolment storage (table file DBVariables.enrollData); the Data column holds
    /// &lt;Item&gt;&lt;Question/&gt;&lt;Answer/&gt;&lt;/Item&gt; elements with encrypted answers.
    /// </summary>
    public class F_EnrollManagemnet
    {
        private static DataRow GetEnrollRow(string userName, string domain)
        {
            string msg;
            DataTable table = DMUtil.EnsureColumns(DMUtil.GetDataFromFile(DBVariables.enrollData, out msg), DBVariables.UserName, DBVariables.DomainName, DBVariables.Data);
            return table.Rows.Cast<DataRow>().FirstOrDefault(r => r[DBVariables.UserName].ToString() == userName && r[DBVariables.DomainName].ToString() == domain);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRegistered(string userName, string domain)
        {
            return GetEnrollRow(userName, domain) != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRegisteredQuestins(string username, string domain, out string message)
        {
            message = string.Empty;
            try
            {
                DataRow row = GetEnrollRow(username, domain);
                if (row != null)
                {
                    return string.Join("#", GetQuestionFromXML(row[DBVariables.Data].ToString()).Keys.ToList());
                }
            }
            catch (Exception e)
            {
                message = e.Message;
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAnswer(string username, string domain, string question)
        {
            DataRow row = GetEnrollRow(username, domain);
            if (row != null)
            {
                foreach (KeyValuePair<string, string> item in GetQuestionFromXML(row[DBVariables.Data].ToString()))
                {
                    if (item.Key.Equals(question, StringComparison.InvariantCulture))
                    {
                        return PasswordUtils.GetDecryptedPasswordString(item.Value);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Questions of the enrolment data with their (still encrypted) answers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetQuestionFromXML(string data)
        {
            Dictionary<string, string> questions = new Dictionary<string, string>();
            foreach (XElement item in XElement.Parse(data).Elements("Item"))
            {
                questions[item.Element("Question").Value] = item.Element("Answer").Value;
            }
            return questions;
        }
    }
}
