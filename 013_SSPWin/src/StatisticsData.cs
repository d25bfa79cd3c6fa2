/*
 * Holds named sets of integer counters and converts a list of them to and from an XML string. The
 * XML has a "Statistics" root, one "StatisticsItem" per entry and one "Value" child per counter.
 * Only the first item's UpdatedTime is written, as the root's LastUpdatedTime, and parsing copies
 * that one value into every item. The static counters run DataTable.Compute expressions that count
 * rows by action, by status or within a day, and they return 0 when the query fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using WelleTor;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace SelfServiceComman
{
    public class StatisticsData
    {
        #region Fields
        public string Name;
        public string Title;

        public string UpdatedTime;

        public Dictionary<string, Int32> Values;
        #endregion

        #region Methods
        /// <summary>
        /// Every string starts empty and Values starts as an empty dictionary, so serializing a
        /// fresh item never passes a null value to an XAttribute constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatisticsData()
        {
            this.Title = string.Empty;
            this.Name = string.Empty;
            this.UpdatedTime = string.Empty;
            this.Values = new Dictionary<string, Int32>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetXmlString(List<StatisticsData> listStatistics)
        {
            XElement xroot = new XElement("Statistics");

            // An empty list gives a bare root with no LastUpdatedTime attribute.
            if (listStatistics.Count > 0)
            {
                xroot.Add(new XAttribute("LastUpdatedTime", listStatistics[0].UpdatedTime));
            }

            foreach (StatisticsData statitem in listStatistics)
            {
                XElement xstat = new XElement("StatisticsItem");

                xstat.Add(new XAttribute("Title", statitem.Title));
                xstat.Add(new XAttribute("Name", statitem.Name));

                foreach (KeyValuePair<string, Int32> valitem in statitem.Values)
                {
                    XElement xvalue = new XElement("Value");

                    xvalue.Add(new XAttribute("Key", valitem.Key));
                    xvalue.Add(new XAttribute("Value", valitem.Value));

                    xstat.Add(xvalue);
                }

                xroot.Add(xstat);
            }

            return xroot.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatisticsData> GetListStatistics(string xmlString)
        {
            List<StatisticsData> listStatistics = new List<StatisticsData>();

            // Malformed XML throws here, and only direct StatisticsItem children of the root are
            // read.
            XElement xroot =  XElement.Parse(xmlString);

            foreach (XElement xstat in xroot.Elements("StatisticsItem"))
            {
                StatisticsData item = new StatisticsData();

                item.Name = (xstat.Attribute("Name") ?? new XAttribute("Name", string.Empty)).Value;
                // When the root has no LastUpdatedTime, each item gets DateTime.Now formatted in
                // the current culture, evaluated separately for each item.
                item.UpdatedTime = (xroot.Attribute("LastUpdatedTime") ?? new XAttribute("LastUpdatedTime", DateTime.Now.ToString())).Value;
                item.Title = (xstat.Attribute("Title") ?? new XAttribute("Title", string.Empty)).Value;

                foreach (XElement xvalue in xstat.Elements("Value"))
                {
                    // A Value element missing either attribute throws a NullReferenceException,
                    // and a non-integer value makes Int32.Parse throw. A duplicate key overwrites
                    // the earlier one, because the indexer is used rather than Add.
                    item.Values[xvalue.Attribute("Key").Value] = Int32.Parse(xvalue.Attribute("Value").Value);
                }

                listStatistics.Add(item);
            }

            return listStatistics;
        }
        #endregion

        #region Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetActionsCount(DataTable dt, SSActions action)
        {
            try
            {
                // The filter compares the Action column with the enum's name in quotes. Any
                // failure, such as a missing column, is caught and reported as 0.
                return int.Parse(dt.Compute(string.Format("Count({0})", DBVariables.UserName), string.Format("{0} = '{1}'", DBVariables.Action, action)).ToString());
            }
            catch
            {
                return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetStatusCount(DataTable dt, SSStatus status)
        {
            try
            {
                // Works the same way as GetActionsCount, but filters on the Status column.
                return int.Parse(dt.Compute(string.Format("Count({0})", DBVariables.UserName), string.Format("{0} = '{1}'", DBVariables.Status, status)).ToString());
            }
            catch
            {
                return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetDateCount(DataTable dt, DateTime dateValue)
        {
            DateTime startingTime = default(DateTime);
            DateTime endingTime = default(DateTime);
            int result = default(int);
            try
            {
                DateTime date = dateValue.Date;
                // The comparisons below are strict, so for 5 March 14:30 only rows after 00:01 and
                // before 23:59 that day are counted. Rows in the first and last minute are left
                // out.
                startingTime = date.AddMinutes(1d);
                DateTime dateTime = dateValue;
                endingTime = dateTime.Date.AddHours(23.0).AddMinutes(59.0);
                // The bounds are written in invariant culture inside # delimiters, so the
                // expression parser reads the same dates whatever the local culture is.
                result = int.Parse(dt.Compute(string.Format("Count({0})", DBVariables.UserName), string.Format("({0} > #{1}#  and {0} < #{2}#)", DBVariables.Time, startingTime.ToString(CultureInfo.InvariantCulture), endingTime.ToString(CultureInfo.InvariantCulture))).ToString());
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        #endregion
    }
}
