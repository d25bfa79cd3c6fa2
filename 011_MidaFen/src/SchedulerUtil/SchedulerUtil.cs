/*
 * Defines daily schedules that compute the delay until their next run and round-trip through an
 * XML element. GetNextRun lays run times on a grid that starts at StartTime's date plus
 * RunHour:RunMinute and advances by RunEveryNDays, taking the first one that is not in the past.
 * GetStringFromInstance and GetInstanceFromString write and read the same five attributes, with
 * dates in invariant culture so the text parses back identically on any machine.
 */
using System;
using System.Xml.Linq;
using System.Globalization;
using System.Security;

namespace GeneralLib.SchedulerUtil
{
    public abstract class ScheduleBase
    {
        /// <summary>
        /// Gets the time until the next run.
        /// </summary>
        /// <param name="nextRun">Time of the next run.</param>
        /// <param name="status">ScheduleStatus Property.</param>
        /// <returns>Next Run in Milisecond</returns>
        public abstract double GetNextRun        (out DateTime nextRun, out ScheduleStatus status);
        /// <summary>
        /// RunHour and RunMinute are added as offsets to StartTime's date, so values past 23 or 59
        /// roll over into the next day or hour.
        /// </summary>
        public          int         RunHour;
        public          int         RunMinute;
        public          DateTime    StartTime;
        public          DateTime    EndTime;

        public abstract string GetStringFromInstance();
    }

    //================================================================================
    public partial class DailySchedule: ScheduleBase
    {
        public      int RunEveryNDays;

        public override double GetNextRun(out DateTime nextRun, out ScheduleStatus status)
        {
            double time = default(double);

            status  = ScheduleStatus.Active;
            time    = -1;
            nextRun = (StartTime.Date).AddHours(RunHour).AddMinutes(RunMinute);

            // Steps a whole interval at a time so the result stays on the grid; with a 3-day
            // interval and now 4 days past the first slot, the loop adds 3, then 6 days and stops
            // at 6.
            while (nextRun < (DateTime.Now))
            {
                nextRun = nextRun.AddDays(RunEveryNDays);
            }

            TimeSpan span = (nextRun - DateTime.Now);
            time = span.TotalMilliseconds;

            // Expiry is judged by the upcoming run rather than by now, and the delay is still
            // returned when expired.
            if (nextRun > EndTime)
                status = ScheduleStatus.Expired;

            return time;
        }

        public override string GetStringFromInstance()
        {
            XElement dailySch = new XElement("DailySchedule");

            dailySch.Add  ( new XAttribute("startTime",   StartTime.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("endTime",     EndTime.ToString(CultureInfo.InvariantCulture)),
                            new XAttribute("runEvery",    RunEveryNDays),
                            new XAttribute("runMinute",   RunMinute),
                            new XAttribute("runHour",     RunHour) );
            return dailySch.ToString();
        }

        #region Static Method

        public static DailySchedule GetInstanceFromString(string xmlStr)
        {
            XElement element = XElement.Parse(xmlStr);
            DateTime endTime, startTime;
            int runMinute, runHour, runEvery;

            // Missing attributes fall back to defaults: MinValue for both dates (so a missing
            // endTime makes every run Expired), 17:30 as the run time and a 1-day interval.
            XAttribute startAttr = element.Attribute("startTime")
                                   ?? new XAttribute("startTime", DateTime.MinValue.ToString(CultureInfo.InvariantCulture));
            startTime = DateTime.Parse(startAttr.Value, CultureInfo.InvariantCulture);

            XAttribute endAttr = element.Attribute("endTime")
                                 ?? new XAttribute("endTime", DateTime.MinValue.ToString(CultureInfo.InvariantCulture));
            endTime = DateTime.Parse(endAttr.Value, CultureInfo.InvariantCulture);

            XAttribute hourAttr = element.Attribute("runHour") ?? new XAttribute("runHour", 17);
            runHour = int.Parse(hourAttr.Value);

            XAttribute minuteAttr = element.Attribute("runMinute") ?? new XAttribute("runMinute", 30);
            runMinute = int.Parse(minuteAttr.Value);

            XAttribute everyAttr = element.Attribute("runEvery") ?? new XAttribute("runEvery", 1);
            runEvery = int.Parse(everyAttr.Value);

            return new DailySchedule(runEvery, runHour, runMinute, startTime, endTime);
        }

        #endregion
    }
}
