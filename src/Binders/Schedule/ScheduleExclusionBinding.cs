/*
 * Converts schedule exclusion rules between ExclusionPeriod and ExcludeSchedule objects, a set of
 * comma-separated AML properties, and editable objects whose setters raise PropertyChanged. Each
 * exclusion has one mode (a specific date, a holiday country, a set of weekdays, or a set of
 * months with a monthly recurrence rule) plus an optional start and end time. FromExclusionPeriod,
 * FromExcludeSchedule and FromAml map a schedule type to a mode and fill only the fields that mode
 * uses, while ToExcludeSchedule and ToAml go the other way. In the AML form, each field is its own
 * string array, and the same index across all arrays describes one exclusion. Parsing and
 * formatting of single dates, days, months and times go through ScheduleBinder helpers.
 */
using AutoMate.Constructs.v11;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace AutoMate.Triggers.Stock.Binders.Schedule
{
    /// <summary>
    /// Holds one exclusion's editable state for binding; every property setter raises
    /// PropertyChanged with the property's name, even when the new value equals the old one.
    /// </summary>
    [Serializable]
    public class ScheduleExclusionBinding : INotifyPropertyChanged
    {
        /// <summary>
        /// AML property keys; ToAml writes one string array under each key and FromAml reads the
        /// same keys back, so renaming any of them breaks round-tripping of stored exclusions.
        /// </summary>
        private const string PExcludeTypes = "EXCLUDETYPES";
        private const string PExcludeDays = "EXCLUDEDAYS";
        private const string PExcludeStartTimes = "EXCLUDESTARTTIMES";
        private const string PExcludeEndTimes = "EXCLUDEENDTIMES";
        private const string PExcludeWeeks = "EXCLUDEWEEKS";
        private const string PExcludeMonths = "EXCLUDEMONTHS";
        private const string PExcludeFrequencies = "EXCLUDEFREQUENCIES";
        private const string PExcludeScalars = "EXCLUDESCALARS";
        private const string PExcludeHolidays = "EXCLUDEHOLIDAYS";

        /// <summary>
        /// Midnight and 23:59:59 mark an unbounded start and end; a parsed time equal to either
        /// value is treated as "no time set" by the HasStartTime and HasEndTime checks below.
        /// </summary>
        private static readonly TimeSpan DefaultStartTime = new TimeSpan(0, 0, 0);
        private static readonly TimeSpan DefaultEndTime = new TimeSpan(23, 59, 59);

        /// <summary>
        /// Type tokens stored in the EXCLUDETYPES array; FromAml compares them case-insensitively,
        /// so "Weekly" and "weekly" are both accepted on read, while ToAml always writes these
        /// exact lowercase forms.
        /// </summary>
        private const string ExclusionDate = "specific";
        private const string ExclusionWeekly = "weekly";
        private const string ExclusionMonthly = "monthly";
        private const string ExclusionHoliday = "holiday";

        /// <summary>
        /// Backing fields for the bindable properties; which ones are meaningful depends on _Mode,
        /// and fields for other modes keep whatever value they last had.
        /// </summary>
        private bool _UseTimeRange;
        private ExclusionMode _Mode;
        private string _HolidayCountry;
        private DateTimeOffset _SpecificDate;
        private MonthlyRecurrenceMode _MonthlyRecurrence;
        private MonthlyRecurringWeekdayOccurrence _MonthlyRecurringWeekdayOccurrence;
        /// <summary>
        /// Day-of-month index used by the DayN rule; its counterpart for the WorkdayN rule is
        /// _MonthlyRecurringWorkdayIndex, and the two are stored separately so switching rules does
        /// not overwrite either.
        /// </summary>
        private int _MonthlyRecurringDayIndex;
        private int _MonthlyRecurringWorkdayIndex;
        private DayOfWeek _MonthlyRecurringWeekday;
        private TimeSpan _StartTime;
        private TimeSpan _EndTime;
        private bool _HasStartTime;
        private bool _HasEndTime;

        /// <summary>
        /// The null-conditional call still matters despite the empty-lambda initializer: the event
        /// field is NonSerialized, so an instance restored by binary deserialization has no
        /// initializer run and the field can be null.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Applying NonSerialized to the event's backing field keeps subscribers, often UI objects,
        /// out of the serialized graph of this Serializable class.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged = (o, s) => { };

        /// <summary>
        /// Creates both collections up front so the weekday and month loops can Add without null
        /// checks; the private setters mean callers fill these instances rather than replacing
        /// them.
        /// </summary>
        public ScheduleExclusionBinding()
        {
            Weekdays = new ObservableCollection<DayOfWeek>();
            Months = new ObservableCollection<int>();
        }

        /// <summary>
        /// Each setter notifies with a literal property name, so renaming a property also requires
        /// changing its string or bound views stop updating.
        /// </summary>
        public bool UseTimeRange
        {
            get { return _UseTimeRange; }
            set
            {
                _UseTimeRange = value;
                RaisePropertyChanged("UseTimeRange");
            }
        }

        public ExclusionMode Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                RaisePropertyChanged("Mode");
            }
        }

        public string HolidayCountry
        {
            get { return _HolidayCountry; }
            set
            {
                _HolidayCountry = value;
                RaisePropertyChanged("HolidayCountry");
            }
        }
        public DateTimeOffset SpecificDate
        {
            get { return _SpecificDate; }
            set
            {
                _SpecificDate = value;
                RaisePropertyChanged("SpecificDate");
            }
        }
        /// <summary>
        /// Filled only in Weekday mode; ToExcludeSchedule and ToAml turn each entry into a day
        /// name.
        /// </summary>
        public ObservableCollection<DayOfWeek> Weekdays { get; private set; }
        /// <summary>
        /// Month indexes filled in Month mode; ToExcludeSchedule and ToAml turn each index into a
        /// month name through ScheduleBinder.MonthIndexToString.
        /// </summary>
        public ObservableCollection<int> Months { get; private set; }
        /// <summary>
        /// Picks which of the monthly fields is used: DayN reads MonthlyRecurringDayIndex, WorkdayN
        /// reads MonthlyRecurringWorkdayIndex, WeekdayN reads MonthlyRecurringWeekday with
        /// MonthlyRecurringWeekdayOccurrence, and the Last variants ignore the index or occurrence.
        /// </summary>
        public MonthlyRecurrenceMode MonthlyRecurrence
        {
            get { return _MonthlyRecurrence; }
            set
            {
                _MonthlyRecurrence = value;
                RaisePropertyChanged("MonthlyRecurrence");
            }
        }
        public MonthlyRecurringWeekdayOccurrence MonthlyRecurringWeekdayOccurrence
        {
            get { return _MonthlyRecurringWeekdayOccurrence; }
            set
            {
                _MonthlyRecurringWeekdayOccurrence = value;
                RaisePropertyChanged("MonthlyRecurringWeekdayOccurrence");
            }
        }
        public int MonthlyRecurringDayIndex
        {
            get { return _MonthlyRecurringDayIndex; }
            set
            {
                _MonthlyRecurringDayIndex = value;
                RaisePropertyChanged("MonthlyRecurringDayIndex");
            }
        }

        public int MonthlyRecurringWorkdayIndex
        {
            get { return _MonthlyRecurringWorkdayIndex; }
            set
            {
                _MonthlyRecurringWorkdayIndex = value;
                RaisePropertyChanged("MonthlyRecurringWorkdayIndex");
            }
        }

        public DayOfWeek MonthlyRecurringWeekday
        {
            get { return _MonthlyRecurringWeekday; }
            set
            {
                _MonthlyRecurringWeekday = value;
                RaisePropertyChanged("MonthlyRecurringWeekday");
            }
        }

        public TimeSpan StartTime
        {
            get { return _StartTime; }
            set
            {
                _StartTime = value;
                RaisePropertyChanged("StartTime");
            }
        }

        public TimeSpan EndTime
        {
            get { return _EndTime; }
            set
            {
                _EndTime = value;
                RaisePropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// HasStartTime and HasEndTime decide whether ToExcludeSchedule and ToAml write a time at
        /// all; StartTime and EndTime are still set when these flags are false.
        /// </summary>
        public bool HasStartTime
        {
            get { return _HasStartTime; }
            set
            {
                _HasStartTime = value;
                RaisePropertyChanged("HasStartTime");
            }
        }

        public bool HasEndTime
        {
            get { return _HasEndTime; }
            set
            {
                _HasEndTime = value;
                RaisePropertyChanged("HasEndTime");
            }
        }

        /// <summary>
        /// Branches on the period's ScheduleType; a type matching none of the four branches leaves
        /// Mode at its default and sets only the times.
        /// </summary>
        public static ScheduleExclusion FromExclusionPeriod(ExclusionPeriod exclude)
        {
            var exclusion = new ScheduleExclusion();
            if (exclude.ScheduleType == ScheduleType.Date)
            {
                exclusion.Mode = ExclusionMode.Date;
                // The Day string is parsed into a DateTimeOffset; only the Date branch reads Day,
                // so other types ignore it.
                exclusion.SpecificDate = ScheduleBinder.StringToDateTime(exclude.Day);
            }
            else if (exclude.ScheduleType == ScheduleType.Holiday)
            {
                exclusion.Mode = ExclusionMode.Holiday;
                exclusion.HolidayCountry = exclude.HolidayCountry;
            }
            else if (exclude.ScheduleType == ScheduleType.Weekly)
            {
                exclusion.Mode = ExclusionMode.Weekday;
                // Each entry in Weeks becomes one DayOfWeek, so a period listing "monday" and
                // "friday" yields a Weekdays collection of two values.
                foreach (var weekday in exclude.Weeks)
                    exclusion.Weekdays.Add(ScheduleBinder.StringToDayOfWeek(weekday));
            }
            else if (exclude.ScheduleType == ScheduleType.Monthly)
            {
                exclusion.Mode = ExclusionMode.Month;
                foreach (var month in exclude.Months)
                    exclusion.Months.Add(ScheduleBinder.StringToMonthIndex(month));
                // Scalar picks the unit being counted: Day for calendar days, Workday for working
                // days, and any other value is taken as a specific weekday.
                if (exclude.Scalar == MonthlyScheduleDay.Day)
                {
                    // Frequency "last", in any letter case, selects the Last variant; any other
                    // text is read as an ordinal.
                    if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastDay;
                    }
                    else
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.DayN;
                        // With Frequency "15", the rule becomes DayN with day index 15; 1 is
                        // passed as StringToInteger's second argument.
                        exclusion.MonthlyRecurringDayIndex =
                            ScheduleBinder.StringToInteger(exclude.Frequency, 1);
                    }
                }
                else if (exclude.Scalar == MonthlyScheduleDay.Workday)
                {
                    if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastWorkday;
                    }
                    else
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.WorkdayN;
                        exclusion.MonthlyRecurringWorkdayIndex =
                            ScheduleBinder.StringToInteger(exclude.Frequency, 1);
                    }
                }
                else
                {
                    // The weekday is set before the frequency check because both LastWeekday and
                    // WeekdayN need it, for example the last Friday or the second Friday.
                    exclusion.MonthlyRecurringWeekday = ScheduleBinder.MonthlyScheduleDayToDayOfWeek(exclude.Scalar);
                    if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastWeekday;
                    }
                    else
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.WeekdayN;
                        // The occurrence (first, second and so on) is parsed from the Frequency
                        // text by ScheduleBinder.
                        exclusion.MonthlyRecurringWeekdayOccurrence =
                            ScheduleBinder.StringToMonthlyRecurringWeekdayOccurrence(exclude.Frequency);
                    }
                }
            }
            // Missing or unparsable times go through StringToTime with the unbounded defaults
            // passed in, so the window defaults to the whole day.
            exclusion.StartTime = ScheduleBinder.StringToTime(exclude.StartTime, DefaultStartTime);
            exclusion.EndTime = ScheduleBinder.StringToTime(exclude.EndTime, DefaultEndTime);
            // A start time of 08:30 sets HasStartTime to true, but an explicit 00:00:00 cannot be
            // told apart from no start time and leaves it false; the same holds for an end time of
            // 23:59:59.
            exclusion.HasStartTime = exclusion.StartTime != DefaultStartTime;
            exclusion.HasEndTime = exclusion.EndTime != DefaultEndTime;
            return exclusion;
        }

        /// <summary>
        /// Same mapping as FromExclusionPeriod, except the schedule type comes from the Type
        /// property instead of ScheduleType; a change to one method's rules usually needs the same
        /// change in the other.
        /// </summary>
        public static ScheduleExclusion FromExcludeSchedule(ExcludeSchedule exclude)
        {
            var exclusion = new ScheduleExclusion();
            if (exclude.Type == ScheduleType.Date)
            {
                exclusion.Mode = ExclusionMode.Date;
                exclusion.SpecificDate = ScheduleBinder.StringToDateTime(exclude.Day);
            }
            else if (exclude.Type == ScheduleType.Holiday)
            {
                exclusion.Mode = ExclusionMode.Holiday;
                exclusion.HolidayCountry = exclude.HolidayCountry;
            }
            else if (exclude.Type == ScheduleType.Weekly)
            {
                exclusion.Mode = ExclusionMode.Weekday;
                foreach (var weekday in exclude.Weeks)
                    exclusion.Weekdays.Add(ScheduleBinder.StringToDayOfWeek(weekday));
            }
            else if (exclude.Type == ScheduleType.Monthly)
            {
                exclusion.Mode = ExclusionMode.Month;
                foreach (var month in exclude.Months)
                    exclusion.Months.Add(ScheduleBinder.StringToMonthIndex(month));
                if (exclude.Scalar == MonthlyScheduleDay.Day)
                {
                    if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastDay;
                    }
                    else
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.DayN;
                        exclusion.MonthlyRecurringDayIndex =
                            ScheduleBinder.StringToInteger(exclude.Frequency, 1);
                    }
                }
                else if (exclude.Scalar == MonthlyScheduleDay.Workday)
                {
                    if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastWorkday;
                    }
                    else
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.WorkdayN;
                        exclusion.MonthlyRecurringWorkdayIndex =
                            ScheduleBinder.StringToInteger(exclude.Frequency, 1);
                    }
                }
                else
                {
                    exclusion.MonthlyRecurringWeekday = ScheduleBinder.MonthlyScheduleDayToDayOfWeek(exclude.Scalar);
                    if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastWeekday;
                    }
                    else
                    {
                        exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.WeekdayN;
                        exclusion.MonthlyRecurringWeekdayOccurrence =
                            ScheduleBinder.StringToMonthlyRecurringWeekdayOccurrence(exclude.Frequency);
                    }
                }
            }
            exclusion.StartTime = ScheduleBinder.StringToTime(exclude.StartTime, DefaultStartTime);
            exclusion.EndTime = ScheduleBinder.StringToTime(exclude.EndTime, DefaultEndTime);
            exclusion.HasStartTime = exclusion.StartTime != DefaultStartTime;
            exclusion.HasEndTime = exclusion.EndTime != DefaultEndTime;
            return exclusion;
        }

        /// <summary>
        /// Lazily yields one exclusion per entry in the EXCLUDETYPES array; entries whose needed
        /// field arrays are too short are skipped, so the result can hold fewer items than there
        /// are types.
        /// </summary>
        public static IEnumerable<ScheduleExclusion> FromAml(IAmlReader aml)
        {
            var exclusionTypes = aml.GetStringArray(PExcludeTypes, ',');
            // No stored types means no exclusions, and none of the other arrays are read.
            if (exclusionTypes.Length < 1)
                yield break;
            // Each array is indexed by the same position as its type entry, because ToAml writes
            // one value to every array for every exclusion, using empty strings for unused fields.
            var days = aml.GetStringArray(PExcludeDays, ',');
            var weeks = aml.GetStringArray(PExcludeWeeks, ',');
            var months = aml.GetStringArray(PExcludeMonths, ',');
            var frequencies = aml.GetStringArray(PExcludeFrequencies, ',');
            var scalars = aml.GetStringArray(PExcludeScalars, ',');
            var holidays = aml.GetStringArray(PExcludeHolidays, ',');
            var startTimes = aml.GetStringArray(PExcludeStartTimes, ',');
            var endTimes = aml.GetStringArray(PExcludeEndTimes, ',');
            // Starts at -1 and is incremented first in the loop, so the index advances even for
            // entries skipped by continue and stays aligned with the type array.
            int index = -1;
            foreach (var exclusionType in exclusionTypes)
            {
                index++;
                var exclusion = new ScheduleExclusion();
                if (string.Equals(exclusionType, ExclusionDate, StringComparison.InvariantCultureIgnoreCase))
                {
                    // A date entry with no matching day value is dropped and nothing is yielded
                    // for it.
                    if (index >= days.Length)
                    {
                        continue;
                    }
                    exclusion.Mode = ExclusionMode.Date;
                    exclusion.SpecificDate = ScheduleBinder.StringToDateTime(days[index]);
                }
                else if (string.Equals(exclusionType, ExclusionHoliday, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (index >= holidays.Length)
                    {
                        continue;
                    }
                    exclusion.Mode = ExclusionMode.Holiday;
                    exclusion.HolidayCountry = holidays[index];
                }
                else if (string.Equals(exclusionType, ExclusionWeekly, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (index >= weeks.Length)
                    {
                        continue;
                    }
                    exclusion.Mode = ExclusionMode.Weekday;
                    // The stored weekday list for this entry is split on commas into names, each
                    // turned into one DayOfWeek.
                    var weekdayNames = weeks[index].Split(',');
                    foreach (var dayOfWeekName in weekdayNames)
                        exclusion.Weekdays.Add(ScheduleBinder.StringToDayOfWeek(dayOfWeekName));
                }
                else if (string.Equals(exclusionType, ExclusionMonthly, StringComparison.InvariantCultureIgnoreCase))
                {
                    // A monthly entry needs a month list, a scalar and a frequency at the same
                    // index; missing any one of them drops the entry.
                    if (index >= months.Length || index >= scalars.Length || index >= frequencies.Length)
                    {
                        continue;
                    }
                    exclusion.Mode = ExclusionMode.Month;
                    // RemoveEmptyEntries keeps an empty month list, or a stray comma, from
                    // producing blank month names.
                    var monthNames = months[index].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var monthName in monthNames)
                        exclusion.Months.Add(ScheduleBinder.StringToMonthIndex(monthName));
                    var scalar = scalars[index];
                    var frequency = frequencies[index];
                    // Scalar text here is a plain string, so "day" and "workday" are matched by
                    // name, and anything else is handed to StringToDayOfWeek as a weekday name.
                    if (string.Equals(scalar, "day", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Day-of-month only.
                        if (string.Equals(frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                        {
                            exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastDay;
                        }
                        else
                        {
                            exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.DayN;
                            exclusion.MonthlyRecurringDayIndex = ScheduleBinder.StringToInteger(frequency, 1);
                        }
                    }
                    else if (string.Equals(scalar, "workday", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (string.Equals(frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                        {
                            exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastWorkday;
                        }
                        else
                        {
                            exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.WorkdayN;
                            exclusion.MonthlyRecurringWorkdayIndex = ScheduleBinder.StringToInteger(frequency, 1);
                        }
                    }
                    else
                    {
                        // Weekday
                        exclusion.MonthlyRecurringWeekday = ScheduleBinder.StringToDayOfWeek(scalar);
                        // In the AML form a frequency of "last" gives LastWeekday, and other text
                        // such as an ordinal gives WeekdayN with the parsed occurrence.
                        if (string.Equals(frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                        {
                            exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.LastWeekday;
                        }
                        else
                        {
                            exclusion.MonthlyRecurrence = MonthlyRecurrenceMode.WeekdayN;
                            exclusion.MonthlyRecurringWeekdayOccurrence =
                                ScheduleBinder.StringToMonthlyRecurringWeekdayOccurrence(frequency);
                        }
                    }
                }
                // Times are read only when both the start and end arrays reach this index;
                // otherwise both fall back to the whole-day defaults.
                if (index < startTimes.Length && index < endTimes.Length)
                {
                    exclusion.StartTime = ScheduleBinder.StringToTime(startTimes[index], DefaultStartTime);
                    exclusion.EndTime = ScheduleBinder.StringToTime(endTimes[index], DefaultEndTime);
                }
                else
                {
                    exclusion.StartTime = DefaultStartTime;
                    exclusion.EndTime = DefaultEndTime;
                }
                // An entry with an unrecognized type token still gets here and is yielded with
                // default mode and whole-day times.
                exclusion.HasStartTime = exclusion.StartTime != DefaultStartTime;
                exclusion.HasEndTime = exclusion.EndTime != DefaultEndTime;
                yield return exclusion;
            }
        }

        /// <summary>
        /// Builds an ExcludeSchedule from the current mode and only the fields that mode uses;
        /// fields of other modes are not copied.
        /// </summary>
        public ExcludeSchedule ToExcludeSchedule()
        {
            var exclude = new ExcludeSchedule();
            if (Mode == ExclusionMode.Date)
            {
                exclude.Type = ScheduleType.Date;
                // The date is written through DateTimeToString, a different formatter from the
                // DateToExpression used by ToAml.
                exclude.Day = ScheduleBinder.DateTimeToString(SpecificDate);
            }
            else if (Mode == ExclusionMode.Holiday)
            {
                exclude.Type = ScheduleType.Holiday;
                exclude.HolidayCountry = HolidayCountry;
            }
            else if (Mode == ExclusionMode.Weekday)
            {
                exclude.Type = ScheduleType.Weekly;
                foreach (var dayOfWeek in Weekdays)
                    exclude.Weeks.Add(ScheduleBinder.DayOfWeekToString(dayOfWeek));
            }
            else if (Mode == ExclusionMode.Month)
            {
                exclude.Type = ScheduleType.Monthly;
                foreach (var monthIndex in Months)
                    exclude.Months.Add(ScheduleBinder.MonthIndexToString(monthIndex));
                // The enum's default value is grouped with LastDay, so it is written as a Day
                // scalar with the day index as its frequency; MonthlyRecurringDayIndex 15 gives
                // Scalar Day and Frequency "15".
                if (MonthlyRecurrence == default(MonthlyRecurrenceMode)
                    || MonthlyRecurrence == MonthlyRecurrenceMode.LastDay)
                {
                    exclude.Scalar = MonthlyScheduleDay.Day;
                    exclude.Frequency = MonthlyRecurrence == MonthlyRecurrenceMode.LastDay
                        ? "last"
                        : MonthlyRecurringDayIndex.ToString();
                }
                else if (MonthlyRecurrence == MonthlyRecurrenceMode.WorkdayN
                    || MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday)
                {
                    // For WorkdayN with MonthlyRecurringWorkdayIndex 3, Frequency becomes "3";
                    // LastWorkday writes "last".
                    exclude.Scalar = MonthlyScheduleDay.Workday;
                    exclude.Frequency = MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday
                        ? "last"
                        : MonthlyRecurringWorkdayIndex.ToString();
                }
                else if (MonthlyRecurrence == MonthlyRecurrenceMode.WeekdayN
                    || MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday)
                {
                    // The weekday is mapped back to a MonthlyScheduleDay value, which matches how
                    // FromExclusionPeriod and FromExcludeSchedule read a non-Day, non-Workday
                    // scalar.
                    exclude.Scalar = ScheduleBinder.DayOfWeekToMonthlyScheduleDay(MonthlyRecurringWeekday);
                    exclude.Frequency = MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday
                        ? "last"
                        : ScheduleBinder.MonthlyRecurringWeekdayOccurrenceToString(MonthlyRecurringWeekdayOccurrence);
                }
            }
            // Times are written only when flagged, so an exclusion whose times equal the defaults
            // leaves StartTime and EndTime on the ExcludeSchedule unset.
            if (HasStartTime) exclude.StartTime = ScheduleBinder.TimeToString(StartTime);
            if (HasEndTime) exclude.EndTime = ScheduleBinder.TimeToString(EndTime);
            return exclude;
        }

        /// <summary>
        /// Flattens the exclusions into nine parallel arrays and writes each under its AML key, all
        /// using a comma separator and the same trailing false argument; FromAml reads them back by
        /// position.
        /// </summary>
        public static void ToAml(IAmlWriter aml, IEnumerable<ScheduleExclusion> exclusions)
        {
            // One list per AML key; after the loop every list has exactly one entry per exclusion.
            var exclusionTypes = new List<string>();
            var days = new List<string>();
            var weeks = new List<string>();
            var months = new List<string>();
            var frequencies = new List<string>();
            var scalars = new List<string>();
            var holidays = new List<string>();
            var startTimes = new List<string>();
            var endTimes = new List<string>();
            // The enumerable is walked once, so a lazy sequence such as the result of FromAml is
            // evaluated here.
            foreach (var exclusion in exclusions)
            {
                // Every field starts empty so that values a mode does not use are still added as
                // placeholders, keeping all arrays the same length and index-aligned.
                var exclusionType = string.Empty;
                var day = string.Empty;
                var holiday = string.Empty;
                var weekdays = string.Empty;
                var monthsOfYear = string.Empty;
                var frequency = string.Empty;
                var scalar = string.Empty;
                var start = string.Empty;
                var end = string.Empty;
                if (exclusion.Mode == ExclusionMode.Date)
                {
                    exclusionType = ExclusionDate;
                    day = ScheduleBinder.DateToExpression(exclusion.SpecificDate);
                }
                else if (exclusion.Mode == ExclusionMode.Holiday)
                {
                    exclusionType = ExclusionHoliday;
                    holiday = exclusion.HolidayCountry;
                }
                else if (exclusion.Mode == ExclusionMode.Weekday)
                {
                    exclusionType = ExclusionWeekly;
                    // Weekday names are joined with commas into one string for this exclusion's
                    // slot in the weeks array.
                    weekdays = string.Join(",",
                        exclusion.Weekdays.Select(dayOfWeek => ScheduleBinder.DayOfWeekToString(dayOfWeek)));
                }
                else if (exclusion.Mode == ExclusionMode.Month)
                {
                    exclusionType = ExclusionMonthly;
                    monthsOfYear = string.Join(",",
                        exclusion.Months.Select(monthIndex => ScheduleBinder.MonthIndexToString(monthIndex)));
                    // Same grouping as ToExcludeSchedule: the default enum value and LastDay are
                    // written with the "day" scalar, and the day index or "last" as the frequency.
                    if (exclusion.MonthlyRecurrence == default(MonthlyRecurrenceMode)
                        || exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastDay)
                    {
                        scalar = "day";
                        frequency = exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastDay
                            ? "last"
                            : exclusion.MonthlyRecurringDayIndex.ToString();
                    }
                    else if (exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.WorkdayN
                        || exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday)
                    {
                        scalar = "workday";
                        frequency = exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday
                            ? "last"
                            : exclusion.MonthlyRecurringWorkdayIndex.ToString();
                    }
                    else if (exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.WeekdayN
                        || exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday)
                    {
                        // Unlike ToExcludeSchedule, the weekday is stored as a day name, which
                        // FromAml converts back with StringToDayOfWeek.
                        scalar = ScheduleBinder.DayOfWeekToString(exclusion.MonthlyRecurringWeekday);
                        frequency = exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday
                            ? "last"
                            : ScheduleBinder.MonthlyRecurringWeekdayOccurrenceToString(exclusion.MonthlyRecurringWeekdayOccurrence);
                    }
                }
                // Times go through TimeToExpression only when flagged; otherwise the slot stays
                // empty, and on read StringToTime receives the whole-day default for that slot.
                if (exclusion.HasStartTime) start = ScheduleBinder.TimeToExpression(exclusion.StartTime);
                if (exclusion.HasEndTime) end = ScheduleBinder.TimeToExpression(exclusion.EndTime);

                // All nine lists are appended together, even for an exclusion whose mode matched
                // no branch, whose type entry is then empty.
                exclusionTypes.Add(exclusionType);
                days.Add(day);
                holidays.Add(holiday);
                weeks.Add(weekdays);
                months.Add(monthsOfYear);
                frequencies.Add(frequency);
                scalars.Add(scalar);
                startTimes.Add(start);
                endTimes.Add(end);
            }
            // Every key is written even when there are no exclusions, so stored arrays from an
            // earlier save are overwritten by this call.
            aml.SetStringArray(PExcludeTypes, exclusionTypes.ToArray(), ',', false);
            aml.SetStringArray(PExcludeDays, days.ToArray(), ',', false);
            aml.SetStringArray(PExcludeWeeks, weeks.ToArray(), ',', false);
            aml.SetStringArray(PExcludeMonths, months.ToArray(), ',', false);
            aml.SetStringArray(PExcludeFrequencies, frequencies.ToArray(), ',', false);
            aml.SetStringArray(PExcludeScalars, scalars.ToArray(), ',', false);
            aml.SetStringArray(PExcludeHolidays, holidays.ToArray(), ',', false);
            aml.SetStringArray(PExcludeStartTimes, startTimes.ToArray(), ',', false);
            aml.SetStringArray(PExcludeEndTimes, endTimes.ToArray(), ',', false);
        }
    }
}
