using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldevioService
{
    /// <summary>
    /// The pending runs of the schedules. Each RecurringRule whose RuleType is one of
    /// Enum_Schedule runs that job every day of each period of its pattern
    /// (RecurringPatternSpecified StartDateTime to EndDateTime, no end when null; rows with Deleted
    /// set do not count), at the time of day in RuleValue ("HH:mm"), or at the time of StartDateTime
    /// when RuleValue holds no time. A period whose start and end are the same runs once.
    /// </summary>
    public class ReOcurrenceClass
    {
        /// <summary>
        /// Runs from the current minute (or the oldest run still pending) up to one day ahead, in
        /// time order.
        /// </summary>
        public List<ReOcurrence> SchedulesList = new List<ReOcurrence>();

        /// <summary>
        /// Every run listed so far; those no longer in SchedulesList have been run.
        /// </summary>
        private List<ReOcurrence> mListed = new List<ReOcurrence>();

        private static readonly int[] ServiceRuleTypes = { Enum_Schedule.scCustomerImports, Enum_Schedule.scITXExport1, Enum_Schedule.scITXExport2 };

        public void GetSchedules(DataClassMeldevioDataContext db, DateTime currentTime)
        {
            DateTime fromTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, currentTime.Hour, currentTime.Minute, 0, 0);
            foreach (ReOcurrence pending in SchedulesList)
            {
                if (pending.StartDateTime < fromTime)
                    fromTime = pending.StartDateTime;
            }
            DateTime untilTime = currentTime.AddDays(1);

            // A run listed before and since removed from the list has been run; it is not listed again.
            List<ReOcurrence> done = mListed.FindAll(l => l.StartDateTime >= fromTime && !SchedulesList.Exists(s => SameRun(s, l)));

            List<ReOcurrence> list = new List<ReOcurrence>();
            foreach (RecurringPattern pattern in db.RecurringPatterns)
            {
                foreach (RecurringRule rule in pattern.RecurringRules)
                {
                    if (!ServiceRuleTypes.Contains(rule.RuleType))
                        continue;
                    foreach (RecurringPatternSpecified period in pattern.RecurringPatternSpecifieds)
                    {
                        if (period.Deleted == true || period.StartDateTime == null)
                            continue;
                        DateTime start = period.StartDateTime.Value;
                        DateTime end = period.EndDateTime ?? untilTime;
                        TimeSpan timeOfDay;
                        if (!TimeSpan.TryParse(rule.RuleValue, out timeOfDay))
                            timeOfDay = start.TimeOfDay;
                        for (DateTime day = (start > fromTime ? start : fromTime).Date; day <= end.Date && day <= untilTime.Date; day = day.AddDays(1))
                        {
                            ReOcurrence run = new ReOcurrence() { RuleType = rule.RuleType, StartDateTime = day + timeOfDay };
                            if (run.StartDateTime < start || run.StartDateTime > end || run.StartDateTime < fromTime || run.StartDateTime > untilTime)
                                continue;
                            if (done.Exists(d => SameRun(d, run)) || list.Exists(l => SameRun(l, run)))
                                continue;
                            list.Add(run);
                        }
                    }
                }
            }
            list.Sort((a, b) => a.StartDateTime.CompareTo(b.StartDateTime));
            SchedulesList = list;
            mListed = new List<ReOcurrence>(list);
            mListed.AddRange(done);
        }

        private static bool SameRun(ReOcurrence a, ReOcurrence b)
        {
            return a.RuleType == b.RuleType && a.StartDateTime == b.StartDateTime;
        }
    }
}
