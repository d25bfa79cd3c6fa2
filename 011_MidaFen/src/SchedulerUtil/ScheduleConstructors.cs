using System;
using System.Collections.Generic;

namespace GeneralLib.SchedulerUtil
{
    /// <summary>
    /// Days of the week as flags: WeeklySchedule adds log2(day) days to the Sunday a week starts on, and
    /// MonthlySchedule parses DayOfWeek names into it.
    /// </summary>
    [Flags]
    public enum WeekDay
    {
        Sunday = 0x00000001,
        Monday = 0x00000002,
        Tuesday = 0x00000004,
        Wednesday = 0x00000008,
        Thursday = 0x00000010,
        Friday = 0x00000020,
        Saturday = 0x00000040,
    }

    /// <summary>
    /// Months as flags: MonthlySchedule takes log2(month) + 1 as the month number.
    /// </summary>
    [Flags]
    public enum MonthsOfYear
    {
        January = 0x00000001,
        February = 0x00000002,
        March = 0x00000004,
        April = 0x00000008,
        May = 0x00000010,
        June = 0x00000020,
        July = 0x00000040,
        August = 0x00000080,
        September = 0x00000100,
        October = 0x00000200,
        November = 0x00000400,
        December = 0x00000800,
    }

    /// <summary>
    /// The scheduler's timer (ScheduleUtil's name for BELLARIATimer), started with its interval.
    /// </summary>
    public class ASNTimer : BELLARIATimer
    {
        public ASNTimer(double interval)
        {
            Interval = interval;
        }
    }

    public partial class DailySchedule
    {
        public DailySchedule(int runEveryNDays, int hour, int minute, DateTime startTime, DateTime endTime)
        {
            RunEveryNDays = runEveryNDays;
            RunHour = hour;
            RunMinute = minute;
            StartTime = startTime;
            EndTime = endTime;
        }
    }

    public partial class OnceSchedule
    {
        public OnceSchedule(DateTime date, int hour, int minute)
        {
            Date = date;
            RunHour = hour;
            RunMinute = minute;
            StartTime = date;
            EndTime = date;
        }
    }

    public partial class WeeklySchedule
    {
        public WeeklySchedule(int runEveryNWeeks, int daysCode, int hour, int minute, DateTime startTime, DateTime endTime)
        {
            RunEveryNWeeks = runEveryNWeeks;
            DaysCode = daysCode;
            RunHour = hour;
            RunMinute = minute;
            StartTime = startTime;
            EndTime = endTime;
        }
    }

    public partial class MonthlySchedule
    {
        public MonthlySchedule(int monthsCode, int monthWeeks, int weekDaysCode, int hour, int minute, DateTime startTime, DateTime endTime)
        {
            MothsCode = monthsCode;
            MonthWeeks = monthWeeks;
            WeekDaysCode = weekDaysCode;
            MonthDates = new List<int>();
            RunHour = hour;
            RunMinute = minute;
            ScheType = MonthlyScheduleType.ByDay;
            StartTime = startTime;
            EndTime = endTime;
        }
    }
}
