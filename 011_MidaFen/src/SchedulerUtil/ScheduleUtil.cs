/*
 * Keeps at most one timer per schedule id in a shared static dictionary, and saves each schedule
 * as an XML file under a per-domain folder next to the executing assembly. StartSchedule replaces
 * any timer already held for the id, asks the schedule for its next interval, caps it at two weeks
 * and hooks up timer_Elapsed. That callback starts a worker thread when today's date matches the
 * stored next run date, then re-arms or stops the timer and saves the schedule again.
 * RemoveSchedule and GetAllSchedules read the same files back through ASNScheduler, and the
 * remaining helpers convert between bit codes and lists of enum names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;

namespace GeneralLib.SchedulerUtil
{
    public class ScheduleUtil
    {
        /// <summary>
        /// Folder name used when isReporting is true; ScheduledActionsDirName is used otherwise.
        /// </summary>
        public static string ScheduleDirName;
        public static string ScheduledActionsDirName;

        static ScheduleUtil()
        {
            ScheduleDirName = "ActiveSyncSchedule";
            ScheduledActionsDirName = "ScheduledActions";
            
            // An empty value makes GetExeDir resolve the directory on first use.
            exeDir = string.Empty;
            triggers = new Dictionary<string, ASNTimer>();
        }

     
        private static string exeDir;
        /// <summary>
        /// Keyed by ScheduleId and shared by StartSchedule, EnableDisableSchedule and
        /// RemoveSchedule.
        /// </summary>
        public static Dictionary<string, ASNTimer> triggers;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetScheduleFolder(string targetDomain,bool isReporting)
        {
            // Builds <exe dir>\ScheduleData\<targetDomain>\ActiveSyncSchedule for reporting
            // schedules, or ...\ScheduledActions otherwise, and creates the folder so later reads
            // and writes find it.
            string folder = Path.Combine(Path.Combine(Path.Combine(GetExeDir, "ScheduleData"), targetDomain), (isReporting? ScheduleDirName: ScheduledActionsDirName));
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            return folder;
        }

        public static string GetExeDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The directory of the executing assembly is cached after the first call.
                if (string.IsNullOrEmpty(exeDir))
                {
                    exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
                return exeDir;
            }
        }

        //method to initialize the timer
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StartSchedule(ASNScheduler scheduler)
        {
            double interval = 0;
            ASNTimer timer;

            try
            {
                // A disabled schedule returns false at once: any existing timer for its id is left
                // alone and nothing is saved.
                if (scheduler.Status != ScheduleStatus.Disabled)
                {
                    // Dropping the old timer first keeps one timer per id; without it,
                    // triggers.Add below would throw on the duplicate key and the method would
                    // return false.
                    if (triggers.ContainsKey(scheduler.ScheduleId))
                    {
                        triggers[scheduler.ScheduleId].Close();
                        triggers[scheduler.ScheduleId].Enabled = false;
                        triggers[scheduler.ScheduleId].Dispose();
                        triggers.Remove(scheduler.ScheduleId);
                    }

                    // GetNextRun writes the new NextRun and Status straight into the scheduler's
                    // fields through out parameters.
                    interval = scheduler.ScheInstance.GetNextRun(out scheduler.NextRun, out scheduler.Status);

                    if (scheduler.Status == ScheduleStatus.Enabled)
                    {
                        // A zero or negative interval creates no timer, but the schedule is still
                        // saved and true is returned.
                        if (interval > 0)
                        {
                            // System.Timers intervals cannot exceed Int32.MaxValue milliseconds
                            // (about 24.8 days), so longer waits become 14 days (1,209,600,000
                            // ms), and the callback re-checks the date when it wakes.
                            if (interval >= Int32.MaxValue)
                            {
                                TimeSpan twoWeeks = new TimeSpan(14, 0, 0, 0);
                                interval = twoWeeks.TotalMilliseconds;
                            }

                            timer = new ASNTimer(interval);

                            //tell the timer what to do 
                            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                            timer.Enabled = true;
                            // Repeat firing is held back because the callback disables the timer
                            // on entry and enables it again only after setting the new interval.
                            timer.AutoReset = true;
                            // The callback gets its scheduler back from Tag.
                            timer.Tag = scheduler;
                            triggers.Add(scheduler.ScheduleId, timer);
                        }
                    }

                    SaveSchedule(scheduler);

                    return true;
                }
            }
            catch { }

            // Reached for disabled schedules and whenever any step above threw.
            return false;
        }
        //call backs for interval intervals
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void timer_Elapsed(Object sender, EventArgs e)
        {
            ASNTimer currentTimer=null;
            ASNScheduler scheduler = null;
            double interval = 0;
            Thread t;
            TimeSpan twoWeeks;

            currentTimer = sender as ASNTimer;
            scheduler = currentTimer.Tag as ASNScheduler;
            // Stops further ticks while the next run is being worked out.
            currentTimer.Enabled = false;

            // Only the date is compared, not the time. Example: with NextRun 30 days away, the
            // capped timer fires after 14 days, the dates differ, and the else branch just
            // recomputes about 16 days and re-arms at the cap.
            if (DateTime.Today == scheduler.NextRun.Date)
            {
                // NextRun is advanced before the work starts, so the saved file already shows the
                // following run.
                interval = scheduler.ScheInstance.GetNextRun(out scheduler.NextRun, out scheduler.Status);

                // The scheduled work runs on its own thread with the scheduler as argument, so the
                // timer callback returns without waiting for it.
                t = new Thread(ASNScheduler.DelTarget);
                t.Start(scheduler);

                // Overrides the Status that GetNextRun just set, so the file saved below records
                // Running.
                scheduler.Status = ScheduleStatus.Running;
            }
            else
            {
                interval = scheduler.ScheInstance.GetNextRun(out scheduler.NextRun, out scheduler.Status);
            }

            if (interval > 0)
            {
                if (interval >= Int32.MaxValue)
                {
                    twoWeeks = new TimeSpan(14, 0, 0, 0);
                    interval = twoWeeks.TotalMilliseconds;
                }

                currentTimer.Interval = interval;
                currentTimer.Enabled = true;
            }
            else
            {
                // The timer stays in triggers but disabled, so EnableDisableSchedule can still
                // reach it.
                currentTimer.Enabled = false;
            }

            // The schedule file is rewritten after every tick, whichever branch ran.
            SaveSchedule(scheduler);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveAndStartSchedule(ASNScheduler scheduler)
        {
            // The return value reflects only this first save; StartSchedule's result is ignored,
            // and for an enabled schedule it saves the file again.
            bool re = SaveSchedule(scheduler);
            StartSchedule(scheduler);
            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveSchedule(ASNScheduler scheduler)
        {
            string path;
            XElement result;
            bool re = false;

            try
            {
                // Files are named by ScheduleName while timers are keyed by ScheduleId, so the two
                // can differ.
                path = Path.Combine(GetScheduleFolder(scheduler.TargetDomain,scheduler.IsReporting),
                    string.Format("{0}.xml", scheduler.ScheduleName));
               
                // Parsing first means a string that is not well-formed XML writes nothing and
                // returns false.
                result=XElement.Parse(scheduler.GetStringFromInstance());
                result.Save(path);
                re = true;
            }
            catch { }

            return re;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StartMultipleSchedules(List<ASNScheduler> schedulers)
        {
            // Results of StartSchedule are ignored, so one failing schedule does not stop the
            // others.
            foreach (ASNScheduler scheduler in schedulers)
            {
                StartSchedule(scheduler);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnableDisableSchedule(string scheduleId, bool enable)
        {
            // An unknown id is silently ignored; only the timer is toggled, while Status and the
            // saved file stay as they were.
            if (triggers.ContainsKey(scheduleId))
            {
                if (enable)
                {
                    triggers[scheduleId].Enabled = true;
                }
                else
                {
                    triggers[scheduleId].Enabled = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RemoveSchedule(string scheduleName, string targetDomain, bool isReporting)
        {
            bool re = false;

            string path = Path.Combine(GetScheduleFolder(targetDomain, isReporting), string.Format("{0}.xml", scheduleName));

            if (File.Exists(path))
            {
                // The file is read before deletion to recover the ScheduleId that keys the timer;
                // unlike the other methods, failures here are not caught and reach the caller.
                XElement element = XElement.Load(path);
                ASNScheduler scheduler = ASNScheduler.GetSchedulerFromString(element.ToString());
                File.Delete(path);

                if (triggers.ContainsKey(scheduler.ScheduleId))
                {
                    triggers[scheduler.ScheduleId].Close();
                    triggers[scheduler.ScheduleId].Enabled = false;
                    triggers[scheduler.ScheduleId].Dispose();
                    triggers.Remove(scheduler.ScheduleId);
                }
              
                re = true;
            }
            else
            {
                re = false;
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ASNScheduler> GetAllSchedules(string targetDomain, bool isReporting)
        {
            List<ASNScheduler> re = new List<ASNScheduler>();
            string scheduleFolder = GetScheduleFolder(targetDomain, isReporting);
            // GetScheduleFolder has just created the folder, so an empty folder yields an empty
            // list.
            if (Directory.Exists(scheduleFolder))
            {
                XElement element;
                ASNScheduler scheduler;
                foreach (string ele in Directory.GetFiles(scheduleFolder, "*.xml"))
                {
                    // Files that fail to load or parse are skipped instead of failing the whole
                    // list.
                    try
                    {
                        element = XElement.Load(ele);

                        scheduler = ASNScheduler.GetSchedulerFromString(element.ToString());
                        re.Add(scheduler);
                    }
                    catch { }
                }
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetDaysFromCode(int code)
        {
            List<string> re = new List<string>();
            foreach (WeekDay day in Enum.GetValues(typeof(WeekDay)))
            {
                // Each enum member whose bits overlap code adds its name, in the order
                // Enum.GetValues returns; a member whose value is 0 never matches.
                if ((code & (int)day) != 0)
                {
                    re.Add(day.ToString());
                }
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetDaysCodeFromDays(List<string> days)
        {
            int re = 0;
            WeekDay temp;
            foreach (string day in days)
            {
                temp = (WeekDay)Enum.Parse(typeof(WeekDay), day.Trim());
                // Values are summed, so the result matches a bitwise OR only for distinct
                // single-bit members; a repeated name is counted twice, and an unknown name makes
                // Enum.Parse throw to the caller.
                re += (int)temp;
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetWeeksFromCode(int code)
        {
            List<string> re = new List<string>();
            foreach (MonthlyWeeks day in Enum.GetValues(typeof(MonthlyWeeks)))
            {
                // Same bit test as GetDaysFromCode, applied to MonthlyWeeks.
                if ((code & (int)day) != 0)
                {
                    re.Add(day.ToString());
                }
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetWeeksCodeFromWeeks(List<string> weeks)
        {
            int re = 0;
            MonthlyWeeks temp;
            foreach (string day in weeks)
            {
                // Same summing rule as GetDaysCodeFromDays: repeats add twice and unknown names
                // throw.
                temp = (MonthlyWeeks)Enum.Parse(typeof(MonthlyWeeks), day.Trim());
                re += (int)temp;
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetMonthsFromCode(int code)
        {
            List<string> re = new List<string>();
            foreach (MonthsOfYear day in Enum.GetValues(typeof(MonthsOfYear)))
            {
                // Same bit test as GetDaysFromCode, applied to MonthsOfYear.
                if ((code & (int)day) != 0)
                {
                    re.Add(day.ToString());
                }
            }

            return re;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetMonthsCodeFromMonths(List<string> months)
        {
            int re = 0;
            MonthsOfYear temp;
            foreach (string day in months)
            {
                // Same summing rule as GetDaysCodeFromDays, applied to MonthsOfYear names.
                temp = (MonthsOfYear)Enum.Parse(typeof(MonthsOfYear), day.Trim());
                re += (int)temp;
            }

            return re;
        }
    }
}
