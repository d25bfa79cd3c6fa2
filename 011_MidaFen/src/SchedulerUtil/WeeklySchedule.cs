/*
 * Works out when a weekly recurring job should fire next, and converts the schedule to and from an
 * XML element. GetNextRun expands the DaysCode bitmask into the chosen WeekDay values and places
 * each one in the week holding StartTime. It then steps each run forward in RunEveryNWeeks strides
 * until it lies in the future and keeps the earliest. Both XML methods use the same attribute
 * names and invariant-culture dates, so one method's output parses back with the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeneralLib.Maths;
using System.Xml.Linq;
using System.Globalization;

namespace GeneralLib.SchedulerUtil
{
    public partial class WeeklySchedule : ScheduleBase
    {
        public int RunEveryNWeeks;
        /// <summary>
        /// Bitmask of WeekDay flag values; a day is selected when its bit is set here.
        /// </summary>
        public int DaysCode;

        /// <summary>
        /// Returns the milliseconds from now to the earliest upcoming run and sets nextRun to that
        /// run; status becomes Expired when that run falls after EndTime.
        /// </summary>
        public override double GetNextRun(out DateTime nextRun, out ScheduleStatus status)
        {
            status = ScheduleStatus.Active;
            nextRun = default(DateTime);
            double next = 0;

            Dictionary<double, DateTime> nextTimers = new Dictionary<double, DateTime>();

            WeekDay[] daysOfTheWeek = System.Enum.GetValues(typeof(WeekDay)) as WeekDay[];
            List<WeekDay> weekDays = new List<WeekDay>();
            foreach (var dayOfWeek in daysOfTheWeek)
            {
                if (((int)dayOfWeek & DaysCode) != 0)
                {
                    weekDays.Add(dayOfWeek);
                }
            }

            //start from start of week 
            DateTime startDate = StartTime.Date;
            // DayOfWeek counts Sunday as 0, so a Wednesday StartTime moves back three days to
            // Sunday midnight.
            startDate = startDate.AddDays(-(int)StartTime.DayOfWeek);

            foreach (var weekDay in weekDays)
            {
                double dif = 0;
                // The day offset comes from MathUtil.GetRootBase2 applied to the flag value.
                DateTime weekTime = startDate.AddDays(MathUtil.GetRootBase2((int)weekDay));
                DateTime runTime = weekTime.AddHours(RunHour);
                runTime = runTime.AddMinutes(RunMinute);
                // Each pass adds a whole stride of RunEveryNWeeks weeks, so the weekday and time
                // of day stay fixed while the run moves past now.
                while (runTime <= DateTime.Now)
                {
                    runTime = runTime.AddDays(7 * RunEveryNWeeks);
                }

                TimeSpan openIn = runTime - DateTime.Now;

                dif = openIn.TotalMilliseconds;
                nextTimers.Add(dif, runTime);
            }

            // Keys are the remaining milliseconds, so the smallest key picks the soonest run,
            // whose time is then looked up.
            next = (double)nextTimers.Keys.Min();

            nextRun = (DateTime)nextTimers[next];

            if (nextRun > EndTime)
            {
                status = ScheduleStatus.Expired;
            }

            return next;
        }

        public override string GetStringFromInstance()
        {
            XElement root = new XElement("WeeklySchedule");
            root.Add(new XAttribute("StartTime", StartTime.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("EndTime", EndTime.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("RunEveryNWeeks", RunEveryNWeeks),
                        new XAttribute("DaysCode", DaysCode),
                        new XAttribute("RunMinute", RunMinute),
                        new XAttribute("RunHour", RunHour));

            return root.ToString();
        }

        public static WeeklySchedule GetInstanceFromString(string xmlStr)
        {
            XElement root = XElement.Parse(xmlStr);
            // Missing attributes fall back to defaults: DateTime.MinValue for both bounds, 17:30
            // for the run time, and 1 for the day bitmask and the week stride.
            var startStr = root.Attribute("StartTime") ?? new XAttribute("StartTime", DateTime.MinValue.ToString(CultureInfo.InvariantCulture));
            var endStr = root.Attribute("EndTime") ?? new XAttribute("EndTime", DateTime.MinValue.ToString(CultureInfo.InvariantCulture));

            var hourStr = root.Attribute("RunHour") ?? new XAttribute("RunHour", 17);
            var minuteStr = root.Attribute("RunMinute") ?? new XAttribute("RunMinute", 30);

            var daysStr = root.Attribute("DaysCode") ?? new XAttribute("DaysCode", 1);
            var numStr = root.Attribute("RunEveryNWeeks") ?? new XAttribute("RunEveryNWeeks", 1);

            DateTime start = DateTime.Parse(startStr.Value, CultureInfo.InvariantCulture);
            DateTime end = DateTime.Parse(endStr.Value, CultureInfo.InvariantCulture);

            int hour = int.Parse(hourStr.Value);
            int minute = int.Parse(minuteStr.Value);

            int days = int.Parse(daysStr.Value);
            int weeks = int.Parse(numStr.Value);

            return new WeeklySchedule(weeks, days, hour, minute, start, end);
        }
    }
}
