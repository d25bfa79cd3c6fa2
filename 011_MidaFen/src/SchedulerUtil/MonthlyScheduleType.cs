/*
 * Declares four scheduling enums; only MonthlyWeeks uses single-bit values, while the others count
 * up from zero.
 */
namespace GeneralLib.SchedulerUtil
{
    #region Scheduler Related Enums
    public enum MonthlyScheduleType
    {
        ByNumber = 0,
        ByDay = 1,
    }
    
    public enum MonthlyWeeks
    {
        /// <summary>
        /// Powers of two let several weeks be OR-ed into one mask.
        /// </summary>
        First = 0x00000001,
        Second = 0x00000002,
        Third = 0x00000004,
        Fourth = 0x00000008,
        Last = 0x00000010,
    }

    public enum ScheduleStatus
    {
        Active = 0,
        /// <summary>
        /// Enabled aliases Active at 0, so the two never differ.
        /// </summary>
        Enabled = Active,
        Disabled = 1,
        Expired = 2,
        Running = 3,
    }
    
    public enum ScheduleType
    {
        Monthly = 0,
        Weekly = 1,
        Daily = 2,
        Once = 3,
    }
    #endregion
}
