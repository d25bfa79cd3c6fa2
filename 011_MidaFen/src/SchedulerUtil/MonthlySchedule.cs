/*
 * Computes when a monthly schedule next fires and converts it to and from an XML element.
 * GetNextRun decodes the month bitmask into sorted month numbers and hands them to one of two
 * searches: one by fixed days of the month, the other by weekday occurrences that
 * GetDatesInMonthFromDays derives for a given month. Both searches look first at the rest of the
 * current month, then at later selected months this year, then at next year. They return the
 * milliseconds from now to the chosen time. GetStringFromInstance and GetInstanceFromString write
 * and read the same attribute names, using invariant-culture dates so the text round-trips.
 */
using GeneralLib.Maths;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace GeneralLib.SchedulerUtil
{
    public partial class MonthlySchedule : ScheduleBase
    {
        /// <summary>
        /// Bitmask of MonthsOfYear flags; each set flag selects one month in GetNextRun.
        /// </summary>
        public int MothsCode;              // 月份编码
        public MonthlyScheduleType ScheType; // 调度类型
        /// <summary>
        /// Bitmask of MonthlyWeeks flags, read only by the weekday search, where each flag becomes
        /// an occurrence position.
        /// </summary>
        public int MonthWeeks;               // 第几周 
        /// <summary>
        /// Days of the month for the by-number search; the list is sorted in place on every search.
        /// </summary>
        public List<int> MonthDates;         // 具体日期
        /// <summary>
        /// Bitmask of WeekDay flags choosing which weekdays the weekday search uses.
        /// </summary>
        public int WeekDaysCode;              // 星期几编码

        /// <summary>
        /// Builds a by-number schedule. The dates list is stored by reference, so the caller's list
        /// is shared and gets sorted by later searches. MonthWeeks stays 1 and WeekDaysCode stays
        /// 0, and only the weekday search reads them.
        /// </summary>
        public MonthlySchedule(int monthsCode, List<int> dates, int hour, int minute,DateTime startTime,DateTime endTime)
        {
            MothsCode = 1;
            MonthWeeks = 1;
            MonthDates = new List<int>();
            MothsCode = monthsCode;
            MonthDates = dates;
            RunHour = hour;
            RunMinute = minute;
            ScheType = MonthlyScheduleType.ByNumber;
            StartTime = startTime;
            EndTime = endTime;
        }
        /// <summary>
        /// Status is always reported as Active here, and StartTime and EndTime are not consulted.
        /// The return value is the millisecond gap from now to nextRun.
        /// </summary>
        public override double GetNextRun(out DateTime nextRun, out ScheduleStatus status)
        {
            double ret = 0;
            status = ScheduleStatus.Active;
            nextRun = DateTime.MinValue;
            List<int> months = new List<int>();
            // Each set flag becomes a month number: MathUtil.GetRootBase2 of the flag, plus one.
            foreach (MonthsOfYear val in Enum.GetValues(typeof(MonthsOfYear)))
            {
                if (((int)val & MothsCode) != 0)
                {
                    months.Add(MathUtil.GetRootBase2((int)val) + 1);
                }
            }
            // Both searches rely on ascending months. They take the first qualifying month they
            // meet and read the last element as the latest selected month, so at least one month
            // must be selected.
            months.Sort();
            if (ScheType == MonthlyScheduleType.ByDay)
            {
                ret = GetIntervalByDays(months, out nextRun);
            }
            else
            {
                ret = GetIntervalByNumber(months, out nextRun);
            }
            return ret;
        }
        private double GetIntervalByNumber(List<int> months, out DateTime scheduledTime)
        {
            double interval = 0;
            bool find = false;
            scheduledTime = DateTime.MinValue;
            MonthDates.Sort();
            bool nextYear = true;

            // True when some selected month comes later this year, so the search can stay in the
            // current year; false sends it straight to next year.
            nextYear = months[months.Count - 1] > DateTime.Now.Month;
            foreach (int month in months)
            {
                if (month == DateTime.Now.Month)
                {
                    foreach (int date in MonthDates)
                    {
                        // A date equal to today gives today's run time, which counts only if it is
                        // still ahead of now.
                        if (date == DateTime.Now.Day)
                        {
                            scheduledTime = DateTime.Today.AddHours(RunHour).AddMinutes(RunMinute);
                        }
                        else if (date > DateTime.Now.Day)
                        {
                            scheduledTime = DateTime.Today.AddHours(RunHour).AddMinutes(RunMinute).AddDays(date - DateTime.Now.Day);
                            // A date beyond this month's length makes AddDays roll into the next
                            // month; resetting to midnight today makes the interval negative, so
                            // that date is skipped.
                            if (month != scheduledTime.Month)
                            {

                                scheduledTime = DateTime.Today;
                            }
                        }
                        // A date earlier than today leaves scheduledTime as it was, so its
                        // interval is not positive and the loop moves on. Example: on 10 March at
                        // 09:00, with dates {5, 20} and run time 08:30, 5 is passed over and 20
                        // gives 20 March 08:30.
                        interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                        if (interval > 0)
                        {
                            find = true;
                            break;
                        }
                    }       
                }
                if (!find)
                {
                    // This is 1 January of the current year at the run time; adding month - 1
                    // months gives the first of the target month.
                    scheduledTime = (DateTime.Today.AddDays(-(DateTime.Today.DayOfYear - 1))).AddHours(RunHour).AddMinutes(RunMinute);
                    if (nextYear)
                    {
                        // Months up to the current one are skipped here; the first later month
                        // that has a fitting date wins.
                        if (month > DateTime.Now.Month)
                        {
                            DateTime runTime = FirstRunIn(scheduledTime.AddMonths(month - 1));
                            if (runTime == DateTime.MinValue) continue;
                            scheduledTime = runTime;
                            interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                            break;
                        }
                    }
                    else
                    {
                        // No selected month comes later this year, so the first selected month of
                        // next year that has a fitting date is taken.
                        DateTime runTime = FirstRunIn(scheduledTime.AddYears(1).AddMonths(month - 1));
                        if (runTime == DateTime.MinValue) continue;
                        scheduledTime = runTime;
                        interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                        break;

                    }
                }

                if (find) break;
            }

            // Covers the case where every later month this year lacked a fitting date. Example: in
            // March with months {1, 4} and dates {31}, April has only 30 days, so this pass picks
            // 31 January of next year.
            if (!find && interval <= 0)
            {
                foreach (int month in months)
                {
                    DateTime runTime = FirstRunIn(DateTime.Today.AddDays(-(DateTime.Today.DayOfYear - 1)).AddHours(RunHour).AddMinutes(RunMinute).AddYears(1).AddMonths(month - 1));
                    if (runTime == DateTime.MinValue) continue;
                    scheduledTime = runTime;
                    interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                    break;
                }
            }

            return interval;
        }
        /// <summary>The month's first chosen date that it has, at the run time; DateTime.MinValue when it has none of them.</summary>
        private DateTime FirstRunIn(DateTime monthStart)
        {
            // Callers sort MonthDates first, so this is the smallest chosen date that exists in
            // the month. Dates {30, 31} give 30 in a 30-day month and no match in February.
            int runDate = MonthDates.FirstOrDefault(d => d <= DateTime.DaysInMonth(monthStart.Year, monthStart.Month));
            // A result of 0 from FirstOrDefault marks no fit; otherwise monthStart, the first of
            // the month at the run time, is moved to that day.
            return runDate == 0 ? DateTime.MinValue : monthStart.AddDays(runDate - 1);
        }
        private double GetIntervalByDays(List<int> months, out DateTime scheduledTime)
        {
            double interval = 0;
            bool find = false;
            scheduledTime = DateTime.MinValue;
            MonthDates.Sort();
            bool nextYear = true;
            List<int> datesInMonth = new List<int>();
            nextYear = months[months.Count - 1] > DateTime.Now.Month;
            foreach (int month in months)
            {
                if (month == DateTime.Now.Month)
                {
                    // Dates come from the weekday rules for the current month, so unlike the
                    // by-number search none can run past the month end.
                    foreach (int date in GetDatesInMonthFromDays(DateTime.Now.Year, DateTime.Now.Month))
                    {
                        if (date == DateTime.Now.Day)
                        {
                            scheduledTime = DateTime.Today.AddHours(RunHour).AddMinutes(RunMinute);
                        }
                        else if (date > DateTime.Now.Day)
                        {
                            scheduledTime = DateTime.Today.AddHours(RunHour).AddMinutes(RunMinute).AddDays(date - DateTime.Now.Day);
                        }
                        interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                        if (interval > 0)
                        {
                            find = true;
                            break;
                        }
                    }
                }
                if (!find)
                {
                    scheduledTime = (DateTime.Today.AddDays(-(DateTime.Today.DayOfYear - 1))).AddHours(RunHour).AddMinutes(RunMinute);
                    if (nextYear)
                    {
                        if (month > DateTime.Now.Month)
                        {
                            scheduledTime = scheduledTime.AddMonths(month - 1);

                            // The target month's weekday dates are sorted ascending, so index 0 is
                            // the earliest, taken at the run time.
                            datesInMonth = GetDatesInMonthFromDays(scheduledTime.Year, scheduledTime.Month);
                            scheduledTime = scheduledTime.AddDays(datesInMonth[0] - 1);
                            interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                            break;
                        }
                    }
                    else
                    {
                        scheduledTime = scheduledTime.AddYears(1).AddMonths(month - 1);

                        datesInMonth = GetDatesInMonthFromDays(scheduledTime.Year, scheduledTime.Month);
                        scheduledTime = scheduledTime.AddDays(datesInMonth[0] - 1);
                        interval = (scheduledTime - DateTime.Now).TotalMilliseconds;
                        break;

                    }
                }

                if (find) break;
            }

            // Unlike the by-number search there is no later fallback pass; the result is whatever
            // the month loop settled on.
            return interval;
        }
        /// <summary>
        /// Lists the days of the given month picked by WeekDaysCode and MonthWeeks, ascending and
        /// without repeats.
        /// </summary>
        private List<int> GetDatesInMonthFromDays(int year, int month)
        {
            int daysInMonth = DateTime.DaysInMonth(year, month);
            List<WeekDay> weekDaysForRun = new List<WeekDay>();
            foreach (WeekDay val in Enum.GetValues(typeof(WeekDay)))
            {
                if (((int)val & WeekDaysCode) != 0)
                {
                    weekDaysForRun.Add(val);

                }
            }

        
            Dictionary<WeekDay, List<int>> weekDayToDates = new Dictionary<WeekDay, List<int>>();
            for (int day = 1; day <= daysInMonth; day++)
            {
                // Relies on WeekDay member names matching DayOfWeek names, or Enum.Parse throws.
                // Days are bucketed per selected weekday in ascending order.
                WeekDay currentDayOfWeek = (WeekDay)Enum.Parse(typeof(WeekDay), new DateTime(year, month, day).DayOfWeek.ToString());
                if (weekDaysForRun.Contains(currentDayOfWeek))
                {
                    if (!weekDayToDates.ContainsKey(currentDayOfWeek))
                    {
                        weekDayToDates[currentDayOfWeek] = new List<int>();
                    }
                    weekDayToDates[currentDayOfWeek].Add(day);

                }
            }
            List<int> positions = new List<int>();
            foreach (MonthlyWeeks m in Enum.GetValues(typeof(MonthlyWeeks)))
            {
                if (((int)m & MonthWeeks) != 0)
                {
                    // Positions come from MathUtil.GetRootBase2 of each MonthlyWeeks flag with no
                    // offset, and are used as 0-based indexes below.
                    positions.Add(MathUtil.GetRootBase2((int)m)  );
                }
            }
            List<int> wantDate = new List<int>();
            foreach (WeekDay weekDay in weekDaysForRun)
            {
                foreach (int position in positions)
                {

                    // Positions 0 to 3 pick that occurrence if the month has it. Position 4 picks
                    // the fifth occurrence, or the fourth when there are only four, so it acts as
                    // the last one. Other positions add nothing. Example, June 2024: Mondays are
                    // 3, 10, 17 and 24, so position 4 gives 24; Saturdays are 1, 8, 15, 22 and 29,
                    // so position 4 gives 29 and position 1 gives 8.
                    switch (position)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            if (weekDayToDates[weekDay].Count > position)
                            {
                                wantDate.Add(weekDayToDates[weekDay][position]);
                            }
                            break;
                        case 4:
                            if (weekDayToDates[weekDay].Count > 4)
                            {
                                wantDate.Add(weekDayToDates[weekDay][4]);
                            }
                            else if (weekDayToDates[weekDay].Count > 3)
                            {
                                wantDate.Add(weekDayToDates[weekDay][3]);
                            }
                            break;
                    }
                }
            }


            // Union with itself drops duplicates, such as when positions 3 and 4 both yield a
            // four-occurrence weekday's fourth date. Sorting puts the earliest date first for
            // callers.
            List<int> result = wantDate.Union(wantDate).ToList();
            result.Sort();
            return result;


        }

        public override string GetStringFromInstance()
        {
        
            // Dates use the invariant culture so GetInstanceFromString can parse them back
            // regardless of machine culture. ScheType is written as its enum name and MonthDates
            // as a comma-joined list.
            XElement xele=new XElement("MonthlySchedule",
                        new XAttribute("ScheStartTime", StartTime.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("ScheEndTime", EndTime.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("MonthlyScheType", ScheType),
                        new XAttribute("MothsCode", MothsCode),
                        new XAttribute("MonthWeeks", MonthWeeks),
                        new XAttribute("WeekDaysCode", WeekDaysCode),
                        new XAttribute("MonthDates", string.Join(",", MonthDates.ToArray())),
                        new XAttribute("ScheMinute", RunMinute),
                        new XAttribute("ScheHour", RunHour));
            return xele.ToString();

        }
        /// <summary>
        /// Rebuilds a schedule from the element GetStringFromInstance writes, filling defaults for
        /// missing attributes. Malformed values make DateTime.Parse, int.Parse or Enum.Parse throw,
        /// and nothing here catches it.
        /// </summary>
        public static MonthlySchedule GetInstanceFromString(string xmlStr)
        {
            MonthlySchedule mSche = null;

            XElement eroot = XElement.Parse(xmlStr);

            DateTime scheStart = DateTime.MinValue;
            DateTime scheEnd = DateTime.MinValue;
            MonthlyScheduleType scheType;
            int monthsCode = 0; int monthWeeks = 0; int weekDaysCode = 0; List<int> monthDates = null;
            if (eroot.Attribute("MonthlyScheType") != null)
            {
                scheType = (MonthlyScheduleType)Enum.Parse(typeof(MonthlyScheduleType), (eroot.Attribute("MonthlyScheType")).Value);
            }
            else
            {
                // With no type attribute, the schedule is read as weekday-based.
                scheType = MonthlyScheduleType.ByDay;
            }
            if (eroot.Attribute("ScheStartTime") != null)
            {
                scheStart = DateTime.Parse((eroot.Attribute("ScheStartTime")).Value, CultureInfo.InvariantCulture);
            }
            else
            {
                scheStart = DateTime.MinValue;
            }
            if (eroot.Attribute("ScheEndTime") != null)
            {
                scheEnd = DateTime.Parse((eroot.Attribute("ScheEndTime")).Value, CultureInfo.InvariantCulture);
            }
            else
            {
                scheEnd = DateTime.MinValue;
            }
            // With the time attributes missing, the run time defaults to 17:30.
            int mins = 0;
            if (eroot.Attribute("ScheMinute") != null)
            {
                mins = int.Parse((eroot.Attribute("ScheMinute")).Value);
            }
            else
            {
                mins = 30;
            }
            int hour = 0;
            if (eroot.Attribute("ScheHour") != null)
            {
                hour = int.Parse((eroot.Attribute("ScheHour")).Value);
            }
            else
            {
                hour = 17;
            }
            if (eroot.Attribute("MothsCode") != null)
            {
                monthsCode = int.Parse((eroot.Attribute("MothsCode")).Value);
            }
            else
            {
                monthsCode = 1;
            }
            // Only the chosen type's attributes are read: MonthWeeks and WeekDaysCode for ByDay,
            // MonthDates otherwise.
            if (scheType == MonthlyScheduleType.ByDay)
            {
                if (eroot.Attribute("MonthWeeks") != null)
                {
                    monthWeeks = int.Parse((eroot.Attribute("MonthWeeks")).Value);
                }
                else
                {
                    monthWeeks = 1;
                }
                if (eroot.Attribute("WeekDaysCode") != null)
                {
                    weekDaysCode = int.Parse((eroot.Attribute("WeekDaysCode")).Value);
                }
                else
                {
                    weekDaysCode = 1;
                }
                // Uses the constructor overload that takes the week positions and weekday codes.
                mSche = new MonthlySchedule(monthsCode, monthWeeks, weekDaysCode, hour, mins, scheStart, scheEnd);
            }
            else
            {
                monthDates = new List<int>();
                string[] datesStr;
                if (eroot.Attribute("MonthDates") != null)
                {
                    datesStr = (eroot.Attribute("MonthDates")).Value.Split(',');
                }
                else
                {
                    // With MonthDates missing, the schedule runs on the 1st of each selected
                    // month.
                    datesStr = new string[] { "1" };
                }
                for (int k = 0; k < datesStr.Length; k++)
                {
                    // An empty item, such as one left by a trailing comma, makes int.Parse throw.
                    monthDates.Add(int.Parse(datesStr[k]));
                }
                mSche = new MonthlySchedule(monthsCode, monthDates, hour, mins, scheStart, scheEnd);
            }


            return mSche;
        }
    }
}
