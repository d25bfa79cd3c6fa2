/*
 * A timer that can carry one arbitrary object through Tag.
 */
namespace GeneralLib.SchedulerUtil;

using System.Timers;

public class BELLARIATimer : Timer
{
    object t;
    public object Tag { get => t; set => t = value; }
}
