/*
 * Turns a one-time run, set by the day in Date plus RunHour and RunMinute, into the milliseconds
 * left until it, or marks it expired once that moment has passed. It also writes its settings to
 * an XML element's attributes and rebuilds an instance from one, reading back only Date, RunHour
 * and RunMinute.
 */
using System;
using System.Xml.Linq;
using System.Globalization;

namespace GeneralLib.SchedulerUtil
{
    public partial class OnceSchedule : ScheduleBase
    {
        /// <summary>
        /// Returns -1 with Expired status and nextRun set to MinValue when the moment is past;
        /// otherwise returns Active and the milliseconds still to wait.
        /// </summary>
        public override double GetNextRun(out DateTime nextRun, out ScheduleStatus status)
        {
            status = ScheduleStatus.Active;
            double milliseconds = -1;
            // Date.Date drops any time of day, so with RunHour 17 and RunMinute 30 the run falls
            // at 17:30 on that day.
            nextRun = Date.Date.AddHours(RunHour).AddMinutes(RunMinute);
            if (nextRun < DateTime.Now)
            {
                nextRun = DateTime.MinValue;
                status = ScheduleStatus.Expired;
            }
            else
            {
                TimeSpan ts = nextRun - DateTime.Now;
                milliseconds = ts.TotalMilliseconds;
            }
            return milliseconds;
        }

        public DateTime Date;

        public override string GetStringFromInstance()
        {
            XElement e = new XElement("OnceSchedule");

            e.Add(
                new XAttribute("StartTime", StartTime.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("EndTime", EndTime.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("Date", Date.Date.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("RunMinute", RunMinute),
                new XAttribute("RunHour", RunHour));

            return e.ToString();
        }

        public static OnceSchedule GetInstanceFromString(string xmlStr)
        {
            XElement e = XElement.Parse(xmlStr);

            //逐一读取，如果没有这个属性则使用默认设置
            XAttribute att = e.Attribute("Date");
            if (att == null)
                att = new XAttribute("Date", DateTime.MinValue.ToString(CultureInfo.InvariantCulture));
            // Parsing with the invariant culture reads the same format GetStringFromInstance
            // wrote.
            DateTime date = DateTime.Parse(att.Value, CultureInfo.InvariantCulture);

            att = e.Attribute("RunHour");
            if (att == null)
                att = new XAttribute("RunHour", 17);
            int runHour = int.Parse(att.Value);

            att = e.Attribute("RunMinute");
            if (att == null)
                att = new XAttribute("RunMinute", 30);
            int runMinute = int.Parse(att.Value);

            return new OnceSchedule(date, runHour, runMinute);
        }
    }
}
