/*
 * Converts schedule exclusions between an editable model that raises change notifications and two
 * stored forms: ExclusionPeriod/ExcludeSchedule objects, and flat AML property arrays.
 * FromExclusionPeriod and FromAml build instances by setting Mode and then only the fields that
 * mode uses. ToExcludeSchedule and ToAml read the fields back, choosing them by Mode and, for
 * months, by MonthlyRecurrence. In the AML form each exclusion sits at the same position in nine
 * comma-separated arrays, so ToAml writes one entry per exclusion to every array and FromAml reads
 * them back by that shared index. Times equal to the 00:00:00 and 23:59:59 defaults count as no
 * time window, so the two Has flags decide whether times are written.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using AutoMate.Constructs.v11;

#endregion

namespace AutoMate.Triggers.Stock.Binders.Schedule
{
    /// <summary>
    /// Every simple property setter raises PropertyChanged with its own name on each assignment,
    /// even when the value has not changed.
    /// </summary>
    [Serializable]
    public class ScheduleExclusion : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Keys of the nine parallel AML arrays. ToAml writes and FromAml reads each array under
        /// the same key, and the entry at position i in every array belongs to the i-th exclusion.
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
        /// Type names stored in the EXCLUDETYPES array. FromAml matches them ignoring case, and
        /// ToAml writes them exactly as spelled here.
        /// </summary>
        private const string ExclusionDate = "specific";
        private const string ExclusionWeekly = "weekly";
        private const string ExclusionMonthly = "monthly";
        private const string ExclusionHoliday = "holiday";
        /// <summary>
        /// The pair covers a whole day. A start of 00:00:00 with an end of 23:59:59 means no time
        /// restriction, and any other pair makes the converters set both time flags.
        /// </summary>
        private static readonly TimeSpan DefaultStartTime = new TimeSpan(0, 0, 0);
        private static readonly TimeSpan DefaultEndTime = new TimeSpan(23, 59, 59);

        #endregion

        /// <summary>
        /// Which of these fields matter depends on Mode and, in Month mode, on MonthlyRecurrence;
        /// the conversion methods read only the matching ones.
        /// </summary>
        private ExclusionMode _Mode;
        private string _HolidayCountry;
        private DateTimeOffset _SpecificDate;
        private MonthlyRecurrenceMode _MonthlyRecurrence;
        private int _MonthlyRecurringDayIndex;
        private int _MonthlyRecurringWorkdayIndex;
        private DayOfWeek _MonthlyRecurringWeekday;
        private TimeSpan _StartTime;
        private TimeSpan _EndTime;
        private bool _HasStartTime;
        private bool _HasEndTime;
        private MonthlyRecurringWeekdayOccurrence _MonthlyRecurringWeekdayOccurrence;

        #region Instance Events

        /// <summary>
        /// NonSerialized keeps handlers out of the serialized data. The empty handler makes the
        /// event non-null after construction, but deserialization does not run field initializers,
        /// so on a restored instance this field starts null.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged = (o, s) => { };

        #endregion

        #region Instance Methods

        /// <summary>
        /// The null check is needed for deserialized instances, whose event field is not restored;
        /// a constructed instance always has at least the empty handler.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The two collections are created once here. Their setters are private, so callers and the
        /// converters fill the existing collections instead of replacing them. All other fields
        /// keep their defaults: Mode is Date, MonthlyRecurrence is DayN, both times are zero and
        /// both flags are false.
        /// </summary>
        public ScheduleExclusion()
        {
            Weekdays = new ObservableCollection<DayOfWeek>();
            Months = new ObservableCollection<int>();
        }

        #endregion

        #region Instance Properties - Simple

        /// <summary>
        /// Selects which other properties carry meaning; each converter sets it before filling the
        /// fields for that mode.
        /// </summary>
        public ExclusionMode Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
                RaisePropertyChanged("Mode");
            }
        }

        public string HolidayCountry
        {
            get
            {
                return _HolidayCountry;
            }
            set
            {
                _HolidayCountry = value;
                RaisePropertyChanged("HolidayCountry");
            }
        }

        /// <summary>
        /// Used only in Date mode. DateTimeOffset.MinValue, which is also the value of an unset
        /// field, means no date; ToExcludeSchedule and ToAml then leave the day out.
        /// </summary>
        public DateTimeOffset SpecificDate
        {
            get
            {
                return _SpecificDate;
            }
            set
            {
                _SpecificDate = value;
                RaisePropertyChanged("SpecificDate");
            }
        }

        /// <summary>
        /// Excluded days in Weekday mode. Each entry is converted separately through ScheduleBinder
        /// in both directions, and duplicates are kept as added.
        /// </summary>
        public ObservableCollection<DayOfWeek> Weekdays { get; private set; }

        /// <summary>
        /// Excluded months in Month mode, held as the integers returned by
        /// ScheduleBinder.StringToMonthIndex.
        /// </summary>
        public ObservableCollection<int> Months { get; private set; }

        public MonthlyRecurrenceMode MonthlyRecurrence
        {
            get
            {
                return _MonthlyRecurrence;
            }
            set
            {
                _MonthlyRecurrence = value;
                RaisePropertyChanged("MonthlyRecurrence");
            }
        }

        /// <summary>
        /// Read only when MonthlyRecurrence is DayN; LastDay writes "last" instead of this number.
        /// </summary>
        public int MonthlyRecurringDayIndex
        {
            get
            {
                return _MonthlyRecurringDayIndex;
            }
            set
            {
                _MonthlyRecurringDayIndex = value;
                RaisePropertyChanged("MonthlyRecurringDayIndex");
            }
        }

        /// <summary>
        /// Read only when MonthlyRecurrence is WorkdayN; LastWorkday writes "last" instead of this
        /// number.
        /// </summary>
        public int MonthlyRecurringWorkdayIndex
        {
            get
            {
                return _MonthlyRecurringWorkdayIndex;
            }
            set
            {
                _MonthlyRecurringWorkdayIndex = value;
                RaisePropertyChanged("MonthlyRecurringWorkdayIndex");
            }
        }

        /// <summary>
        /// Used by both WeekdayN and LastWeekday; only WeekdayN also reads
        /// MonthlyRecurringWeekdayOccurrence.
        /// </summary>
        public DayOfWeek MonthlyRecurringWeekday
        {
            get
            {
                return _MonthlyRecurringWeekday;
            }
            set
            {
                _MonthlyRecurringWeekday = value;
                RaisePropertyChanged("MonthlyRecurringWeekday");
            }
        }

        /// <summary>
        /// Written out only when HasStartTime is set. The converters set both flags together, but
        /// callers can set them separately.
        /// </summary>
        public TimeSpan StartTime
        {
            get
            {
                return _StartTime;
            }
            set
            {
                _StartTime = value;
                RaisePropertyChanged("StartTime");
            }
        }

        public TimeSpan EndTime
        {
            get
            {
                return _EndTime;
            }
            set
            {
                _EndTime = value;
                RaisePropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// Controls whether StartTime is written by ToExcludeSchedule and ToAml; an unset flag
        /// leaves the stored start time empty.
        /// </summary>
        public bool HasStartTime
        {
            get
            {
                return _HasStartTime;
            }
            set
            {
                _HasStartTime = value;
                RaisePropertyChanged("HasStartTime");
            }
        }

        public bool HasEndTime
        {
            get
            {
                return _HasEndTime;
            }
            set
            {
                _HasEndTime = value;
                RaisePropertyChanged("HasEndTime");
            }
        }

        /// <summary>
        /// Has four values with no last member; the last occurrence is expressed by
        /// MonthlyRecurrenceMode.LastWeekday.
        /// </summary>
        public MonthlyRecurringWeekdayOccurrence MonthlyRecurringWeekdayOccurrence
        {
            get
            {
                return _MonthlyRecurringWeekdayOccurrence;
            }
            set
            {
                _MonthlyRecurringWeekdayOccurrence = value;
                RaisePropertyChanged("MonthlyRecurringWeekdayOccurrence");
            }
        }

        #endregion

        #region Static Methods - Conversions

        /// <summary>
        /// Maps the period's ScheduleType to a Mode and fills the matching fields. A ScheduleType
        /// outside the four handled cases leaves Mode at Date with no date set. Times are read for
        /// every type.
        /// </summary>
        public static ScheduleExclusion FromExclusionPeriod(ExclusionPeriod exclude)
        {
            ScheduleExclusion result = new ScheduleExclusion();
            switch (exclude.ScheduleType)
            {
                case ScheduleType.Date:
                    result.Mode = ExclusionMode.Date;
                    result.SpecificDate = ScheduleBinder.StringToDateTime(exclude.Day);
                    break;
                case ScheduleType.Holiday:
                    result.Mode = ExclusionMode.Holiday;
                    result.HolidayCountry = exclude.HolidayCountry;
                    break;
                case ScheduleType.Weekly:
                    result.Mode = ExclusionMode.Weekday;
                    // Each string in Weeks becomes one DayOfWeek entry.
                    foreach (string day in exclude.Weeks)
                        result.Weekdays.Add(ScheduleBinder.StringToDayOfWeek(day));
                    break;
                case ScheduleType.Monthly:
                    result.Mode = ExclusionMode.Month;
                    foreach (string month in exclude.Months)
                        result.Months.Add(ScheduleBinder.StringToMonthIndex(month));

                    // The scalar picks day, workday or, in the default case, a weekday, and the
                    // frequency text picks last or numbered. For example, Scalar Workday with
                    // Frequency "LAST" gives LastWorkday and leaves the workday index at 0,
                    // because the comparison ignores case.
                    switch (exclude.Scalar)
                    {
                        case MonthlyScheduleDay.Day:
                            if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                            {
                                result.MonthlyRecurrence = MonthlyRecurrenceMode.LastDay;
                            }
                            else
                            {
                                result.MonthlyRecurrence = MonthlyRecurrenceMode.DayN;
                                result.MonthlyRecurringDayIndex = ScheduleBinder.StringToInteger(exclude.Frequency, 1);
                            }
                            break;
                        case MonthlyScheduleDay.Workday:
                            if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                            {
                                result.MonthlyRecurrence = MonthlyRecurrenceMode.LastWorkday;
                            }
                            else
                            {
                                result.MonthlyRecurrence = MonthlyRecurrenceMode.WorkdayN;
                                result.MonthlyRecurringWorkdayIndex =
                                    ScheduleBinder.StringToInteger(exclude.Frequency, 1);
                            }
                            break;
                        default:
                            // Any scalar other than Day and Workday is treated as a weekday. The
                            // weekday is stored for both the last and the numbered form.
                            result.MonthlyRecurringWeekday =
                                ScheduleBinder.MonthlyScheduleDayToDayOfWeek(exclude.Scalar);
                            if (string.Equals(exclude.Frequency, "last", StringComparison.InvariantCultureIgnoreCase))
                            {
                                result.MonthlyRecurrence = MonthlyRecurrenceMode.LastWeekday;
                            }
                            else
                            {
                                result.MonthlyRecurrence = MonthlyRecurrenceMode.WeekdayN;
                                result.MonthlyRecurringWeekdayOccurrence =
                                    ScheduleBinder.StringToMonthlyRecurringWeekdayOccurrence(exclude.Frequency);
                            }
                            break;
                    }
                    break;
            }
            // The default constants go in as second arguments, and the result is compared with
            // those same constants below.
            result.StartTime = ScheduleBinder.StringToTime(exclude.StartTime, DefaultStartTime);
            result.EndTime = ScheduleBinder.StringToTime(exclude.EndTime, DefaultEndTime);

            // If either time differs from its default, both flags are set. A window from 00:00:00
            // to 17:00:00 therefore marks both start and end as present, and both are written
            // back. Only the exact pair 00:00:00 and 23:59:59 leaves the flags false.
            if (result.StartTime != DefaultStartTime || result.EndTime != DefaultEndTime)
            {
                result.HasStartTime = true;
                result.HasEndTime = true;
            }
            return result;
        }

        /// <summary>
        /// A lazy iterator: nothing is read from aml until the result is first enumerated, and each
        /// new enumeration reads every array again. It yields one exclusion per type entry, except
        /// holiday, weekly and monthly entries whose data arrays do not reach that position.
        /// </summary>
        public static IEnumerable<ScheduleExclusion> FromAml(IAmlReader aml)
        {
            string[] exclusionTypes = aml.GetStringArray(PExcludeTypes, ',');
            // An empty type list ends the sequence before any other key is read.
            if (exclusionTypes.Length < 1)
                yield break;

            string[] days = aml.GetStringDateTimeArray(PExcludeDays, ',');
            string[] weeks = aml.GetStringArray(PExcludeWeeks, ',');
            string[] months = aml.GetStringArray(PExcludeMonths, ',');
            string[] frequencies = aml.GetStringArray(PExcludeFrequencies, ',');
            string[] scalars = aml.GetStringArray(PExcludeScalars, ',');
            string[] holidays = aml.GetStringArray(PExcludeHolidays, ',');

            string[] startTimes = aml.GetStringDateTimeArray(PExcludeStartTimes, ',');
            string[] endTimes = aml.GetStringDateTimeArray(PExcludeEndTimes, ',');

            // The index starts at -1 and is incremented at the top of the loop, so it still
            // advances for entries skipped by continue and positions stay aligned. Example: types
            // "holiday,specific" with an empty holiday array skip position 0 and then read days[1]
            // for the date.
            int index = -1;
            foreach (string exclusionType in exclusionTypes)
            {
                index++;
                // A type that matches none of the four names falls through every branch and is
                // still yielded, in the default Date mode with no date.
                ScheduleExclusion exclusion = new ScheduleExclusion();

                // Date entries are kept even when the days array is too short; SpecificDate then
                // stays MinValue.
                if (string.Equals(exclusionType, ExclusionDate, StringComparison.InvariantCultureIgnoreCase))
                {
                    exclusion.Mode = ExclusionMode.Date;
                    if (index < days.Length)
                        exclusion.SpecificDate = ScheduleBinder.StringToDateTime(days[index]);
                }
                else if (string.Equals(exclusionType, ExclusionHoliday, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Holiday entries without a country at this position are dropped entirely.
                    if (index >= holidays.Length)
                        continue;
                    exclusion.Mode = ExclusionMode.Holiday;
                    exclusion.HolidayCountry = holidays[index];
                }
                else if (string.Equals(exclusionType, ExclusionWeekly, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (index >= weeks.Length)
                        continue;
                    exclusion.Mode = ExclusionMode.Weekday;
                    // The stored entry is split again on commas, and each piece is converted to a
                    // DayOfWeek.
                    string[] weekdayNames = weeks[index].Split(new char[] { ',' });
                    foreach (string dayOfWeekName in weekdayNames)
                        exclusion.Weekdays.Add(ScheduleBinder.StringToDayOfWeek(dayOfWeekName));
                }
                else if (string.Equals(exclusionType, ExclusionMonthly, StringComparison.InvariantCultureIgnoreCase))
                {
                    // A monthly entry needs a month list, a scalar and a frequency at this
                    // position; if any of the three is missing, the entry is skipped.
                    if (index >= months.Length || index >= scalars.Length || index >= frequencies.Length)
                        continue;
                    exclusion.Mode = ExclusionMode.Month;
                    // Empty pieces are dropped before the month conversion.
                    string[] monthNames = months[index].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string monthName in monthNames)
                        exclusion.Months.Add(ScheduleBinder.StringToMonthIndex(monthName));

                    string scalar = scalars[index];
                    string frequency = frequencies[index];
                    // The scalar text is "day", "workday" or a weekday name, matched ignoring
                    // case. Example: scalar "Workday" with frequency "last" gives LastWorkday and
                    // leaves the workday index at 0.
                    if (string.Equals(scalar, "day", StringComparison.InvariantCultureIgnoreCase))
                    {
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
                        // Unlike FromExclusionPeriod, the weekday arrives here as a text name and
                        // is parsed by StringToDayOfWeek.
                        exclusion.MonthlyRecurringWeekday = ScheduleBinder.StringToDayOfWeek(scalar);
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

                // Times are taken only when both time arrays have an entry at this position.
                // Otherwise both defaults apply, so a lone start time is ignored.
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

                // Same flag rule as in FromExclusionPeriod: either time off its default sets both
                // flags.
                if (exclusion.StartTime != DefaultStartTime || exclusion.EndTime != DefaultEndTime)
                {
                    exclusion.HasStartTime = true;
                    exclusion.HasEndTime = true;
                }
                yield return exclusion;

            }
        }

        /// <summary>
        /// The reverse of FromExclusionPeriod. Fields that the current Mode does not use are left
        /// as ExcludeSchedule's own defaults.
        /// </summary>
        public ExcludeSchedule ToExcludeSchedule()
        {
            ExcludeSchedule result = new ExcludeSchedule();
            if (Mode == ExclusionMode.Date)
            {
                result.Type = ScheduleType.Date;
                // MinValue stands for no date, so Day is left unset.
                if (SpecificDate != DateTimeOffset.MinValue)
                    result.Day = ScheduleBinder.DateTimeToString(SpecificDate);
            }
            else if (Mode == ExclusionMode.Holiday)
            {
                result.Type = ScheduleType.Holiday;
                result.HolidayCountry = HolidayCountry;
            }
            else if (Mode == ExclusionMode.Weekday)
            {
                result.Type = ScheduleType.Weekly;
                foreach (DayOfWeek dayOfWeek in Weekdays)
                    result.Weeks.Add(ScheduleBinder.DayOfWeekToString(dayOfWeek));
            }
            else if (Mode == ExclusionMode.Month)
            {
                result.Type = ScheduleType.Monthly;

                foreach (int monthIndex in Months)
                    result.Months.Add(ScheduleBinder.MonthIndexToString(monthIndex));

                // Each pair of recurrence modes shares one Scalar. The Last member writes "last"
                // as the Frequency, and the numbered member writes its index. For example,
                // WorkdayN with index 3 gives Scalar Workday and Frequency "3".
                if (MonthlyRecurrence == MonthlyRecurrenceMode.DayN || MonthlyRecurrence == MonthlyRecurrenceMode.LastDay)
                {
                    result.Scalar = MonthlyScheduleDay.Day;

                    result.Frequency = MonthlyRecurrence == MonthlyRecurrenceMode.LastDay
                                           ? "last"
                                           : MonthlyRecurringDayIndex.ToString();
                }
                else if (MonthlyRecurrence == MonthlyRecurrenceMode.WorkdayN ||
                         MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday)
                {
                    result.Scalar = MonthlyScheduleDay.Workday;

                    result.Frequency = MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday
                                           ? "last"
                                           : MonthlyRecurringWorkdayIndex.ToString();
                }
                else if (MonthlyRecurrence == MonthlyRecurrenceMode.WeekdayN ||
                         MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday)
                {
                    // The weekday goes back to a MonthlyScheduleDay, mirroring the
                    // MonthlyScheduleDayToDayOfWeek call used on read.
                    result.Scalar = ScheduleBinder.DayOfWeekToMonthlyScheduleDay(MonthlyRecurringWeekday);
                    result.Frequency = MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday
                                           ? "last"
                                           : ScheduleBinder.MonthlyRecurringWeekdayOccurrenceToString(
                                               this.MonthlyRecurringWeekdayOccurrence);
                }
            }
            // Times are written only under their flags; unflagged times stay unset on the result.
            if (HasStartTime)
                result.StartTime = ScheduleBinder.TimeToString(StartTime);
            if (HasEndTime)
                result.EndTime = ScheduleBinder.TimeToString(EndTime);
            return result;
        }

        /// <summary>
        /// Flattens the exclusions into nine arrays and writes each under its key. Every exclusion
        /// adds exactly one entry to every array, so positions line up for FromAml. An empty
        /// sequence writes nine empty arrays.
        /// </summary>
        public static void ToAml(IAmlWriter aml, IEnumerable<ScheduleExclusion> exclusions)
        {
            List<string> excludeTypes = new List<string>();
            List<string> days = new List<string>();
            List<string> weeks = new List<string>();
            List<string> months = new List<string>();
            List<string> frequencies = new List<string>();
            List<string> scalars = new List<string>();
            List<string> holidays = new List<string>();
            List<string> startTimes = new List<string>();
            List<string> endTimes = new List<string>();
            foreach (ScheduleExclusion exclusion in exclusions)
            {
                // Each slot starts empty and stays empty unless the mode uses it, so unused
                // positions still hold an entry.
                string exclusionType = string.Empty;
                string day = string.Empty;
                string holiday = string.Empty;
                string weekStr = string.Empty;
                string month = string.Empty;
                string scalar = string.Empty;
                string frequency = string.Empty;
                string startTime = string.Empty;
                string endTime = string.Empty;

                if (exclusion.Mode == ExclusionMode.Date)
                {
                    exclusionType = ExclusionDate;
                    // Here the day is formatted with DateToExpression, whereas ToExcludeSchedule
                    // uses DateTimeToString.
                    if (exclusion.SpecificDate != DateTimeOffset.MinValue)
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
                    // The weekdays are joined with commas into a single entry, which FromAml
                    // splits on commas again.
                    weekStr = string.Join(",", exclusion.Weekdays.Select(dayOfWeek => ScheduleBinder.DayOfWeekToString(dayOfWeek)));
                }
                else if (exclusion.Mode == ExclusionMode.Month)
                {
                    exclusionType = ExclusionMonthly;
                    // The months are joined into one entry the same way; FromAml drops empty
                    // pieces when splitting.
                    month = string.Join(",", exclusion.Months.Select(monthIndex => ScheduleBinder.MonthIndexToString(monthIndex)));

                    if (exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.DayN ||
                        exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastDay)
                    {
                        scalar = "day";
                        frequency = exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastDay
                                        ? "last"
                                        : exclusion.MonthlyRecurringDayIndex.ToString();
                    }
                    else if (exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.WorkdayN ||
                             exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday)
                    {
                        scalar = "workday";
                        frequency = exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday
                                        ? "last"
                                        : exclusion.MonthlyRecurringWorkdayIndex.ToString();
                    }
                    else if (exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.WeekdayN ||
                             exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday)
                    {
                        // The weekday is written as a name rather than a MonthlyScheduleDay,
                        // matching FromAml, which parses any scalar other than "day" or "workday"
                        // with StringToDayOfWeek.
                        scalar = ScheduleBinder.DayOfWeekToString(exclusion.MonthlyRecurringWeekday);
                        frequency = exclusion.MonthlyRecurrence == MonthlyRecurrenceMode.LastWeekday
                                        ? "last"
                                        : ScheduleBinder.MonthlyRecurringWeekdayOccurrenceToString(
                                            exclusion.MonthlyRecurringWeekdayOccurrence);
                    }
                }

                // The time stays an empty string unless its flag is set.
                if (exclusion.HasStartTime)
                    startTime = ScheduleBinder.TimeToExpression(exclusion.StartTime);
                if (exclusion.HasEndTime)
                    endTime = ScheduleBinder.TimeToExpression(exclusion.EndTime);

                // All nine adds run in every iteration, which keeps the arrays the same length.
                excludeTypes.Add(exclusionType);
                days.Add(day);
                holidays.Add(holiday);
                weeks.Add(weekStr);
                months.Add(month);
                scalars.Add(scalar);
                frequencies.Add(frequency);
                startTimes.Add(startTime);
                endTimes.Add(endTime);
            }

            // Each setter gets ',' and false. The time arrays use the date-time setter, matching
            // the GetStringDateTimeArray reads in FromAml.
            aml.SetStringArray(PExcludeTypes, excludeTypes.ToArray(), ',', false);
            aml.SetStringArray(PExcludeDays, days.ToArray(), ',', false);
            aml.SetStringArray(PExcludeWeeks, weeks.ToArray(), ',', false);
            aml.SetStringArray(PExcludeMonths, months.ToArray(), ',', false);
            aml.SetStringArray(PExcludeFrequencies, frequencies.ToArray(), ',', false);
            aml.SetStringArray(PExcludeScalars, scalars.ToArray(), ',', false);
            aml.SetStringArray(PExcludeHolidays, holidays.ToArray(), ',', false);
            aml.SetStringDateTimeArray(PExcludeStartTimes, startTimes.ToArray(), ',', false);
            aml.SetStringDateTimeArray(PExcludeEndTimes, endTimes.ToArray(), ',', false);
        }
        #endregion
    }
}
