/*
 * Holds the schedule trigger's texts and icon. A description opens with one run sentence for the
 * chosen pattern: custom, daily, interval, weekly, holidays or one of the monthly families.
 * Exclusion, lateness, rescheduling, end and next-launch fragments follow, each beginning with a
 * space. The lower-case words near the end fill ordinal and unit slots inside sentences, while the
 * capitalised labels start with a capital. Time slots use date-time custom formats, so the values
 * given must be dates and times, not durations.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Schedule
{
    /// <summary>
    /// The texts and icon of the schedule trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Schedule";
        public const string TriggerTitle = "Schedule Trigger";
        public const string TriggerDescription1 = "Starts the task at set times.";
        public const string VectorDrawingBrush = "";
        public const string AMCMSCHEDULE_CUSTOM_DESC_f = "Runs on {0}.";
        /// <summary>
        /// HH:mm is a date-time custom format, so {1} must be a DateTime or DateTimeOffset; a
        /// TimeSpan in that slot throws FormatException. With 2 and a 09:30 time it reads: Runs
        /// every 2 day(s) at 09:30.
        /// </summary>
        public const string AMCMSCHEDULE_DAILY_DESC_f = "Runs every {0} day(s) at {1:HH:mm}.";
        /// <summary>
        /// {0} is the count and {1} a unit word such as Seconds, Minutes or Hours below, giving:
        /// Runs every 30 seconds.
        /// </summary>
        public const string AMCMSCHEDULE_SEC_DESC_f = "Runs every {0} {1}.";
        public const string AMCMSCHEDULE_WEEK_DESC_f = "Runs every {0} week(s) on {1} at {2:HH:mm}.";
        public const string AMCMSCHEDULE_HOLIDAYS_DESC_f = "Runs on the holidays of {0}.";
        /// <summary>
        /// The monthly texts come in three families: LASTDAY, DAY and CUSTOM. Each has every-month
        /// and named-month forms, and each has an interval twin that puts the month count first and
        /// shifts every other value up by one.
        /// </summary>
        public const string AMCMSCHEDULE_MONTH_LASTDAY_EVERYMONTH_DESC_f = "Runs on the {0} of every month at {1:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_LASTDAY_EVERYMONTH_DESC_INTERVAL_f = "Runs every {0} months on the {1} at {2:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_LASTDAY_DESC_f = "Runs on the {0} of {1} at {2:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_LASTDAY_DESC_INTERVAL_f = "Runs every {0} months on the {1} of {2} at {3:HH:mm}.";
        /// <summary>
        /// Unlike the CUSTOM family, the DAY family has no "the", so "first", "Monday", then the
        /// time reads: Runs on first Monday of every month at 09:00.
        /// </summary>
        public const string AMCMSCHEDULE_MONTH_DAY_EVERYMONTH_DESC_f = "Runs on {0} {1} of every month at {2:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_DAY_EVERYMONTH_DESC_INTERVAL_f = "Runs every {0} months on {1} {2} at {3:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_DAY_DESC_f = "Runs on {0} {1} of {2} at {3:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_DAY_DESC_INTERVAL_f = "Runs every {0} months on {1} {2} of {3} at {4:HH:mm}.";
        /// <summary>
        /// This form suits the ordinal and day words below, so "second", "workday", then the time
        /// reads: Runs on the second workday of every month at 09:00.
        /// </summary>
        public const string AMCMSCHEDULE_MONTH_CUSTOM_EVERYMONTH_DESC_f = "Runs on the {0} {1} of every month at {2:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_CUSTOM_EVERYMONTH_DESC_INTERVAL_f = "Runs every {0} months on the {1} {2} at {3:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_CUSTOM_DESC_f = "Runs on the {0} {1} of {2} at {3:HH:mm}.";
        public const string AMCMSCHEDULE_MONTH_CUSTOM_DESC_INTERVAL_f = "Runs every {0} months on the {1} {2} of {3} at {4:HH:mm}.";
        /// <summary>
        /// Every exclusion fragment begins with a space. Each TIMERANGE twin adds a from and to
        /// time after the other values, for example: Not on 2024-12-25 from 08:00 to 12:00.
        /// </summary>
        public const string AMCMSCHEDULE_EXCLUDE_CUSTOM_DESC_f = " Not on {0:yyyy-MM-dd}.";
        public const string AMCMSCHEDULE_EXCLUDE_CUSTOM_TIMERANGE_DESC_f = " Not on {0:yyyy-MM-dd} from {1:HH:mm} to {2:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_DAILY_DESC_f = " Not from {0:HH:mm} to {1:HH:mm} on any day.";
        public const string AMCMSCHEDULE_EXCLUDE_HOLIDAYS_DESC_f = " Not on the holidays of {0}.";
        public const string AMCMSCHEDULE_EXCLUDE_HOLIDAYS_TIMERANGE_DESC_f = " Not on the holidays of {0} from {1:HH:mm} to {2:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_WEEK_DESC_f = " Not on {0}.";
        public const string AMCMSCHEDULE_EXCLUDE_WEEK_TIMERANGE_DESC_f = " Not on {0} from {1:HH:mm} to {2:HH:mm}.";
        /// <summary>
        /// Unlike the LASTDAY run sentences, these fragments hold the word "last" themselves, so
        /// {0} gets only the day word, as in: Not on the last workday of any month.
        /// </summary>
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_EVERYMONTH_DESC_f = " Not on the last {0} of any month.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_DESC_f = " Not on the last {0} of {1}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_EVERYMONTH_TIMERANGE_DESC_f = " Not on the last {0} of any month from {1:HH:mm} to {2:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_TIMERANGE_DESC_f = " Not on the last {0} of {1} from {2:HH:mm} to {3:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_DAY_EVERYMONTH_DESC_f = " Not on {0} {1} of any month.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_DAY_DESC_f = " Not on {0} {1} of {2}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_DAY_EVERYMONTH_TIMERANGE_DESC_f = " Not on {0} {1} of any month from {2:HH:mm} to {3:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_DAY_TIMERANGE_DESC_f = " Not on {0} {1} of {2} from {3:HH:mm} to {4:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_EVERYMONTH_DESC_f = " Not on the {0} {1} of any month.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_DESC_f = " Not on the {0} {1} of {2}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_EVERYMONTH_TIMERANGE_DESC_f = " Not on the {0} {1} of any month from {2:HH:mm} to {3:HH:mm}.";
        public const string AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_TIMERANGE_DESC_f = " Not on the {0} {1} of {2} from {3:HH:mm} to {4:HH:mm}.";
        /// <summary>
        /// The four fragments for lateness and rescheduling take no values.
        /// </summary>
        public const string AMCMSCHEDULE_ONTASKLATE_DONOTRUN_DESC = " A late task does not run.";
        public const string AMCMSCHEDULE_LATE_DISABLE_DESC = " A late task disables the trigger.";
        public const string AMCMSCHEDULE_RESCHEDULE_LAUNCH_DESC = " Later runs count from the launch time.";
        public const string AMCMSCHEDULE_RESCHEDULE_DISABLE_DESC = " The task is not rescheduled.";
        /// <summary>
        /// MMMM prints the full month name in the culture used for formatting, so the text of the
        /// date depends on that culture.
        /// </summary>
        public const string AMCMSCHEDULE_END_DESC_f = " Ends on {0:dd MMMM yyyy} at {1:HH:mm}.";
        /// <summary>
        /// This fragment and the one below cover the cases with and without a next launch time.
        /// </summary>
        public const string AMCMSCHEDULE_NEXTLAUNCHDATE_f = " Next launch {0:dd MMMM yyyy HH:mm}.";
        public const string AMCMSCHEDULE_NONEXTLAUNCHDATE = " No next launch.";
        /// <summary>
        /// These lower-case words fill slots in the middle of a sentence, such as the ordinal and
        /// day slots of the monthly texts and the unit slot of the interval text.
        /// </summary>
        public const string Day = "day";
        public const string Workday = "workday";
        public const string Last = "last";
        public const string First = "first";
        public const string Second = "second";
        public const string Third = "third";
        public const string Fourth = "fourth";
        public const string Seconds = "seconds";
        public const string Minutes = "minutes";
        public const string Hours = "hours";
        /// <summary>
        /// These are capitalised labels for the ordinals, kept apart from the lower-case words used
        /// inside sentences.
        /// </summary>
        public const string EnumLabelFirst2 = "First";
        public const string EnumLabelSecond2 = "Second";
        public const string EnumLabelThird2 = "Third";
        public const string EnumLabelFourth2 = "Fourth";
        public const string EnumLabelLast2 = "Last";

        /// <summary>
        /// Each read builds a new Icon through Art.Blank.
        /// </summary>
        public static Icon TriggerSchedule
        {
            get { return Art.Blank(); }
        }
    }
}
