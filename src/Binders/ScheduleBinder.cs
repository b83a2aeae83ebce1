/*
 * Maps a schedule trigger's settings between two stored forms, a ScheduleTriggerConstruct and an
 * AML reader or writer, and a set of bindable properties. Each Load resets the day flags to off,
 * the month flags to on and the monthly indexes to 1, then fills only the properties that belong
 * to the current Mode. Each Save rebuilds the Weekdays and Months collections from the boolean
 * flags before writing, so the flags, not the collections, decide what is stored. Static helpers
 * convert strings, expression text and enums in both directions, falling back to
 * DateTimeOffset.MinValue or a given default instead of throwing. MinValue then serves as the
 * not-set marker that both Save methods check before writing launch or end dates.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using AutoMate.Constructs.v11;

namespace AutoMate.Triggers.Stock.Binders
{
    public class ScheduleBinder : GenericBinder
    {
        #region Properties

        /// <summary>
        /// Keys for the AML form. In Month mode FREQUENCY holds the day, workday or
        /// weekday-occurrence choice, and the interval moves to MONTHINTERVAL; in other modes
        /// FREQUENCY holds the interval.
        /// </summary>
        private const string PScheduleType = "TYPE";
        private const string PFrequency = "FREQUENCY";
        private const string PDays = "DAYS";
        private const string PHolidays = "HOLIDAYLIST";
        private const string PNextLaunchDate = "NEXTLAUNCHDATE";
        private const string PLastLaunchDate = "LASTLAUNCHDATE";
        private const string POnTaskLate = "ONTASKLATE";
        private const string PReschedule = "RESCHEDULE";
        private const string PEnd = "END";
        private const string PMonthInterval = "MONTHINTERVAL";
        private const string PMonths = "MONTHS";
        private const string PMeasure = "MEASURE";
        private const string PPossible = "POSSIBLE";

        /// <summary>
        /// Defaults handed to the AML Get...Default and Set...Default calls, so the same value is
        /// used as the fallback when reading and as the default argument when writing.
        /// </summary>
        private const int DFrequency = 1;
        private const string DDays = "";
        private const string DNextLaunchDate = "";
        private const string DLastLaunchDate = "";
        private const ReschedulingAction DOnTaskLate = ReschedulingAction.Run;
        private const ReschedulingTime DReschedule = ReschedulingTime.SetTime;
        private const string DEndDate = "";
        private const int DMonthInterval = 1;
        private const string DMeasure = "day";
        private const bool DPossible = true;

        /// <summary>
        /// MEASURE values for the day-of-month and workday variants of a monthly schedule, matched
        /// case-insensitively on load; Last is the FREQUENCY value that selects the final day or
        /// workday instead of a numbered one.
        /// </summary>
        internal const string MeasureDay = "day";
        internal const string MeasureWorkday = "workday";
        internal const string Last = "last";

        /// <summary>
        /// Index i equals the DayOfWeek value (Sunday is 0), so a match casts straight to
        /// DayOfWeek; a MonthNames index plus one is the month number.
        /// </summary>
        private static readonly string[] DaysOfWeek = {"sunday", "monday", "tuesday", "wednesday", "thursday", "friday", "saturday"};
        private static readonly string[] MonthNames = {"january", "february", "march", "april", "may", "june", "july", "august", "september", "october", "november", "december"};
        /// <summary>
        /// The slashes and colons are escaped, so they are written and parsed literally whatever
        /// the current culture's separators are.
        /// </summary>
        private const string DateTimeFormat = @"MM\/dd\/yyyy HH\:mm\:ss";
        /// <summary>
        /// Escaped literals produce text of the form %DateSerial(yyyy,MM,dd) +
        /// TimeSerial(HH,mm,ss)% with the date and time digits filled in; DateExpressionFormat is
        /// the same without the time part.
        /// </summary>
        private const string DateTimeExpressionFormat = @"\%\D\a\t\e\S\e\r\i\a\l(yyyy,MM,dd) + \T\i\m\e\S\e\r\i\a\l(HH,mm,ss)\%";
        private const string DateExpressionFormat = @"\%\D\a\t\e\S\e\r\i\a\l(yyyy,MM,dd)\%";
        /// <summary>
        /// For a TimeSpan, hh is the hours component (0 to 23), and any whole days are not part of
        /// this format.
        /// </summary>
        private const string TimeFormat = @"hh\:mm\:ss";
        private const string TimeExpressionFormat = @"\%\T\i\m\e\S\e\r\i\a\l\(hh\,mm\,ss\)\%";

        /// <summary>
        /// The collections are created once here; their setters are private, so Load and Save clear
        /// and refill these same instances rather than replacing them.
        /// </summary>
        public ScheduleBinder()
        {
            Weekdays = new ObservableCollection<DayOfWeek>();
            HolidayCountries = new ObservableCollection<string>();
            Months = new ObservableCollection<int>();
            CustomSchedules = new ObservableCollection<DateTimeOffset>();
            Exclusions = new ObservableCollection<Schedule.ScheduleExclusion>();
            IgnoreExistingCondition = false;
        }

        /// <summary>
        /// Chooses which group of mode-specific properties Load fills and Save writes; properties
        /// of other modes keep the values the last Load reset them to.
        /// </summary>
        public ScheduleMode Mode
        {
            get => GetValue<ScheduleMode>(); set => SetValue(value);
        }

        /// <summary>
        /// Read from FREQUENCY, or from MonthInterval/MONTHINTERVAL in Month mode; neither Save
        /// writes it in Custom or Holiday mode.
        /// </summary>
        public int Interval
        {
            get => GetInteger(); set => SetValue(value);
        }

        /// <summary>
        /// Rebuilt from the Monday..Sunday flags at the start of the Week branch of each Save, so
        /// items added here directly are replaced before anything is stored.
        /// </summary>
        public ObservableCollection<DayOfWeek> Weekdays
        {
            get => GetValue<ObservableCollection<DayOfWeek>>(); private set => SetValue(value);
        }

        /// <summary>
        /// Day uses DayIndex, WorkDay uses WorkDayIndex, Custom uses WeekDay with WeekIndex, and
        /// LastDay and LastWorkDay use none of them.
        /// </summary>
        public MonthMeasure MonthMeasure
        {
            get => GetValue<MonthMeasure>(); set => SetValue(value);
        }

        /// <summary>
        /// Day of the month for MonthMeasure.Day; parsed from FREQUENCY, with 1 used when the text
        /// isn't an integer.
        /// </summary>
        public int DayIndex
        {
            get => GetInteger(); set => SetValue(value);
        }

        /// <summary>
        /// Ordinal workday for MonthMeasure.WorkDay, parsed the same way as DayIndex.
        /// </summary>
        public int WorkDayIndex
        {
            get => GetInteger(); set => SetValue(value);
        }

        /// <summary>
        /// Together with WeekIndex describes a monthly schedule such as the second Tuesday; only
        /// used when MonthMeasure is Custom.
        /// </summary>
        public WeekDay WeekDay
        {
            get => GetValue<WeekDay>(); set => SetValue(value);
        }

        public WeekIndex WeekIndex
        {
            get => GetValue<WeekIndex>(); set => SetValue(value);
        }

        /// <summary>
        /// Holds month numbers 1 to 12, and 0 for each name that StringToMonthIndex doesn't
        /// recognise; like Weekdays it is rebuilt from the month flags on save.
        /// </summary>
        public ObservableCollection<int> Months
        {
            get => GetValue<ObservableCollection<int>>(); private set => SetValue(value);
        }

        /// <summary>
        /// Explicit launch times for Custom mode; an entry that doesn't parse is still added, as
        /// DateTimeOffset.MinValue.
        /// </summary>
        public ObservableCollection<DateTimeOffset> CustomSchedules
        {
            get => GetValue<ObservableCollection<DateTimeOffset>>(); private set => SetValue(value);
        }

        /// <summary>
        /// Holiday list names for Holiday mode, copied in and out unchanged.
        /// </summary>
        public ObservableCollection<string> HolidayCountries
        {
            get => GetValue<ObservableCollection<string>>(); private set => SetValue(value);
        }

        /// <summary>
        /// Replaced in full on every Load and written in full on every Save.
        /// </summary>
        public ObservableCollection<Schedule.ScheduleExclusion> Exclusions
        {
            get => GetValue<ObservableCollection<Schedule.ScheduleExclusion>>(); private set => SetValue(value);
        }

        /// <summary>
        /// MinValue means not set: both Save methods skip it then, and both Load methods set it to
        /// the current time when neither launch date parses.
        /// </summary>
        public DateTimeOffset NextLaunchDate
        {
            get => GetValue<DateTimeOffset>(); set => SetValue(value);
        }

        public DateTimeOffset LastLaunchDate
        {
            get => GetValue<DateTimeOffset>(); set => SetValue(value);
        }

        /// <summary>
        /// Derived on load from whether EndDate parsed; on save it alone decides whether EndDate is
        /// written.
        /// </summary>
        public bool HasEndDate
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public DateTimeOffset EndDate
        {
            get => GetValue<DateTimeOffset>(); set => SetValue(value);
        }

        /// <summary>
        /// Copied straight from and to the stored form in both directions.
        /// </summary>
        public bool Possible
        {
            get => GetBoolean(); set => SetValue(value);
        }

        /// <summary>
        /// AML loading and saving use Run as the default for this value and SetTime for
        /// ReschedulingTime.
        /// </summary>
        public ReschedulingAction ReschedulingAction
        {
            get => GetValue<ReschedulingAction>(); set => SetValue(value);
        }

        public ReschedulingTime ReschedulingTime
        {
            get => GetValue<ReschedulingTime>(); set => SetValue(value);
        }

        /// <summary>
        /// Day flags are set only by Week-mode loads; every other mode leaves all seven false.
        /// </summary>
        public bool Monday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool Tuesday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool Wednesday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool Thursday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool Friday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool Saturday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool Sunday
        {
            get => GetBoolean(); set => SetValue(value);
        }

        /// <summary>
        /// Month flags start true on every load, so a schedule whose month list is empty runs in
        /// all twelve months.
        /// </summary>
        public bool January
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool February
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool March
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool April
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool May
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool June
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool July
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool August
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool September
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool October
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool November
        {
            get => GetBoolean(); set => SetValue(value);
        }

        public bool December
        {
            get => GetBoolean(); set => SetValue(value);
        }

        #endregion

        /// <summary>
        /// Tries the plain format, then the date-time expression, then the date-only expression,
        /// returning the first success; null, empty or unmatched text gives MinValue. None of the
        /// formats carries an offset, so the result takes the local time zone's offset, and a
        /// date-only expression yields midnight.
        /// </summary>
        internal static DateTimeOffset StringToDateTime(string dateTimeString)
        {
            if (string.IsNullOrEmpty(dateTimeString))
                return DateTimeOffset.MinValue;

            if (DateTimeOffset.TryParseExact(dateTimeString, DateTimeFormat, null,
                System.Globalization.DateTimeStyles.None, out var dateTime))
                return dateTime;
            if (DateTimeOffset.TryParseExact(dateTimeString, DateTimeExpressionFormat, null,
                System.Globalization.DateTimeStyles.None, out dateTime))
                return dateTime;
            if (DateTimeOffset.TryParseExact(dateTimeString, DateExpressionFormat, null,
                System.Globalization.DateTimeStyles.None, out dateTime))
                return dateTime;

            return DateTimeOffset.MinValue;
        }

        /// <summary>
        /// Writes only the clock time, not the offset; reading it back gives the same clock time
        /// with the local offset.
        /// </summary>
        internal static string DateTimeToString(DateTimeOffset offset) => offset.ToString(DateTimeFormat);

        /// <summary>
        /// Form used when saving through AML; StringToDateTime accepts it as well as the plain
        /// form.
        /// </summary>
        internal static string DateTimeToExpression(DateTimeOffset offset) =>
            offset.ToString(DateTimeExpressionFormat);

        internal static string DateToExpression(DateTimeOffset offset) =>
            offset.ToString(DateExpressionFormat);

        /// <summary>
        /// Trims and compares case-insensitively, so " Monday " gives index 1 and DayOfWeek.Monday;
        /// null or an unknown name gives Sunday.
        /// </summary>
        internal static DayOfWeek StringToDayOfWeek(string dayOfWeekString)
        {
            if (dayOfWeekString != null)
            {
                dayOfWeekString = dayOfWeekString.Trim();
                for (var i = DaysOfWeek.Length - 1; i >= 0; i--)
                {
                    if (string.Equals(dayOfWeekString, DaysOfWeek[i], StringComparison.InvariantCultureIgnoreCase)) return (DayOfWeek)i;
                }
            }

            return DayOfWeek.Sunday;
        }

        /// <summary>
        /// A value outside 0..6 is written as "sunday".
        /// </summary>
        internal static string DayOfWeekToString(DayOfWeek dayOfWeek)
        {
            var index = (int)dayOfWeek;
            if (index >= 0 && index < DaysOfWeek.Length) return DaysOfWeek[index];
            return DaysOfWeek[0];
        }

        /// <summary>
        /// Returns the 1-based month, so "March" at index 2 gives 3; unlike the day lookup it
        /// doesn't trim, and null or an unknown name gives 0.
        /// </summary>
        internal static int StringToMonthIndex(string monthName)
        {
            for (var i = MonthNames.Length - 1; i >= 0; i--)
            {
                if (string.Equals(MonthNames[i], monthName, StringComparison.InvariantCultureIgnoreCase)) return i + 1;
            }

            return 0;
        }

        /// <summary>
        /// Reverse of StringToMonthIndex; anything outside 1..12, including 0, is written as
        /// "january".
        /// </summary>
        internal static string MonthIndexToString(int monthIndex)
        {
            if (monthIndex >= 1 && monthIndex <= MonthNames.Length) return MonthNames[monthIndex - 1];
            return MonthNames[0];
        }

        /// <summary>
        /// Only the seven weekday members map; any other member, such as Day or Workday, falls
        /// through to Sunday.
        /// </summary>
        internal static DayOfWeek MonthlyScheduleDayToDayOfWeek(MonthlyScheduleDay msd)
        {
            if (msd == MonthlyScheduleDay.Monday) return DayOfWeek.Monday;
            if (msd == MonthlyScheduleDay.Tuesday) return DayOfWeek.Tuesday;
            if (msd == MonthlyScheduleDay.Wednesday) return DayOfWeek.Wednesday;
            if (msd == MonthlyScheduleDay.Thursday) return DayOfWeek.Thursday;
            if (msd == MonthlyScheduleDay.Friday) return DayOfWeek.Friday;
            if (msd == MonthlyScheduleDay.Saturday) return DayOfWeek.Saturday;
            if (msd == MonthlyScheduleDay.Sunday) return DayOfWeek.Sunday;
            return DayOfWeek.Sunday;
        }

        /// <summary>
        /// Reverse mapping; an out-of-range DayOfWeek becomes MonthlyScheduleDay.Sunday.
        /// </summary>
        internal static MonthlyScheduleDay DayOfWeekToMonthlyScheduleDay(DayOfWeek dayOfWeek)
        {
            if (dayOfWeek == DayOfWeek.Monday) return MonthlyScheduleDay.Monday;
            if (dayOfWeek == DayOfWeek.Tuesday) return MonthlyScheduleDay.Tuesday;
            if (dayOfWeek == DayOfWeek.Wednesday) return MonthlyScheduleDay.Wednesday;
            if (dayOfWeek == DayOfWeek.Thursday) return MonthlyScheduleDay.Thursday;
            if (dayOfWeek == DayOfWeek.Friday) return MonthlyScheduleDay.Friday;
            if (dayOfWeek == DayOfWeek.Saturday) return MonthlyScheduleDay.Saturday;
            if (dayOfWeek == DayOfWeek.Sunday) return MonthlyScheduleDay.Sunday;
            return MonthlyScheduleDay.Sunday;
        }

        /// <summary>
        /// Recognises "first" to "fourth" in any case; any other text, including null, gives First.
        /// </summary>
        internal static MonthlyRecurringWeekdayOccurrence StringToMonthlyRecurringWeekdayOccurrence(
            string weeklyOccurrence)
        {
            if (string.Equals(weeklyOccurrence, "first", StringComparison.InvariantCultureIgnoreCase))
                return MonthlyRecurringWeekdayOccurrence.First;
            if (string.Equals(weeklyOccurrence, "second", StringComparison.InvariantCultureIgnoreCase))
                return MonthlyRecurringWeekdayOccurrence.Second;
            if (string.Equals(weeklyOccurrence, "third", StringComparison.InvariantCultureIgnoreCase))
                return MonthlyRecurringWeekdayOccurrence.Third;
            if (string.Equals(weeklyOccurrence, "fourth", StringComparison.InvariantCultureIgnoreCase))
                return MonthlyRecurringWeekdayOccurrence.Fourth;
            return MonthlyRecurringWeekdayOccurrence.First;
        }

        /// <summary>
        /// Any value other than the four listed is written as "first".
        /// </summary>
        internal static string MonthlyRecurringWeekdayOccurrenceToString(MonthlyRecurringWeekdayOccurrence occurrence)
        {
            if (occurrence == MonthlyRecurringWeekdayOccurrence.First) return "first";
            if (occurrence == MonthlyRecurringWeekdayOccurrence.Second) return "second";
            if (occurrence == MonthlyRecurringWeekdayOccurrence.Third) return "third";
            if (occurrence == MonthlyRecurringWeekdayOccurrence.Fourth) return "fourth";
            return "first";
        }

        /// <summary>
        /// Used for FREQUENCY text that may be a number or the word "last": "15" gives 15, while
        /// "last", null or an overflowing number gives defValue.
        /// </summary>
        internal static int StringToInteger(string str, int defValue)
        {
            if (int.TryParse(str, out var value))
                return value;
            return defValue;
        }

        /// <summary>
        /// TimeSpan.MinValue plays the same not-set role here that DateTimeOffset.MinValue plays
        /// for dates.
        /// </summary>
        internal static TimeSpan StringToTime(string str) =>
            StringToTime(str, TimeSpan.MinValue);

        /// <summary>
        /// Tries hh:mm:ss first, then the TimeSerial expression; "08:30:00" gives eight and a half
        /// hours, while "24:00:00" fails both because hh stops at 23 and returns defaultValue.
        /// </summary>
        internal static TimeSpan StringToTime(string str, TimeSpan defaultValue)
        {
            if (string.IsNullOrEmpty(str))
                return defaultValue;

            if (TimeSpan.TryParseExact(str, TimeFormat, null, out var timeSpan))
                return timeSpan;

            if (TimeSpan.TryParseExact(str, TimeExpressionFormat, null, out timeSpan))
                return timeSpan;

            return defaultValue;
        }

        /// <summary>
        /// Days are dropped by the format, so a span of one day and two hours is written as
        /// "02:00:00".
        /// </summary>
        internal static string TimeToString(TimeSpan offset) => offset.ToString(TimeFormat);

        internal static string TimeToExpression(TimeSpan offset) =>
            offset.ToString(TimeExpressionFormat);

        /// <summary>
        /// Used only for the Custom monthly measure on construct save; a WeekDay not listed stays
        /// Monday.
        /// </summary>
        private static MonthlyScheduleDay GetMonthlyScheduleDay(WeekDay weekDay)
        {
            var msd = MonthlyScheduleDay.Monday;
            if (weekDay == WeekDay.Monday) msd = MonthlyScheduleDay.Monday;
            else if (weekDay == WeekDay.Tuesday) msd = MonthlyScheduleDay.Tuesday;
            else if (weekDay == WeekDay.Wednesday) msd = MonthlyScheduleDay.Wednesday;
            else if (weekDay == WeekDay.Thursday) msd = MonthlyScheduleDay.Thursday;
            else if (weekDay == WeekDay.Friday) msd = MonthlyScheduleDay.Friday;
            else if (weekDay == WeekDay.Saturday) msd = MonthlyScheduleDay.Saturday;
            else if (weekDay == WeekDay.Sunday) msd = MonthlyScheduleDay.Sunday;
            return msd;
        }

        /// <summary>
        /// The two maps pair the same eight members in opposite directions; any other value becomes
        /// Day.
        /// </summary>
        private static ScheduleType GetScheduleType(ScheduleMode scheduleMode)
        {
            var st = ScheduleType.Day;
            if (scheduleMode == ScheduleMode.Day) st = ScheduleType.Day;
            else if (scheduleMode == ScheduleMode.Hour) st = ScheduleType.Hour;
            else if (scheduleMode == ScheduleMode.Minute) st = ScheduleType.Minute;
            else if (scheduleMode == ScheduleMode.Second) st = ScheduleType.Second;
            else if (scheduleMode == ScheduleMode.Week) st = ScheduleType.Week;
            else if (scheduleMode == ScheduleMode.Month) st = ScheduleType.Month;
            else if (scheduleMode == ScheduleMode.Custom) st = ScheduleType.Custom;
            else if (scheduleMode == ScheduleMode.Holiday) st = ScheduleType.Holiday;
            return st;
        }

        private static ScheduleMode GetMode(ScheduleType scheduleType)
        {
            var st = ScheduleMode.Day;
            if (scheduleType == ScheduleType.Day) st = ScheduleMode.Day;
            else if (scheduleType == ScheduleType.Hour) st = ScheduleMode.Hour;
            else if (scheduleType == ScheduleType.Minute) st = ScheduleMode.Minute;
            else if (scheduleType == ScheduleType.Second) st = ScheduleMode.Second;
            else if (scheduleType == ScheduleType.Week) st = ScheduleMode.Week;
            else if (scheduleType == ScheduleType.Month) st = ScheduleMode.Month;
            else if (scheduleType == ScheduleType.Custom) st = ScheduleMode.Custom;
            else if (scheduleType == ScheduleType.Holiday) st = ScheduleMode.Holiday;
            return st;
        }

        /// <summary>
        /// First checks the exact, case-sensitive name, then scans the names ignoring case, so
        /// "monday" still finds a member named Monday. Enum.IsDefined with a string checks names
        /// only, so numeric text like "1" falls to defaultValue, as do null and empty strings; T
        /// must be an enum type or IsDefined throws.
        /// </summary>
        public static T StringToEnum<T>(string value, T defaultValue)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (Enum.IsDefined(typeof(T), value))
                {
                    return (T)Enum.Parse(typeof(T), value, true);
                }
                foreach (var name in Enum.GetNames(typeof(T)))
                {
                    if (name.Equals(value, StringComparison.OrdinalIgnoreCase))
                    {
                        return (T)Enum.Parse(typeof(T), name);
                    }
                }
            }
            return defaultValue;
        }

        public override void Load(TriggerConstruct construct)
        {
            // Cast comes before base.Load, so a construct of another type throws before any state
            // is touched.
            var c = (ScheduleTriggerConstruct) construct;
            base.Load(construct);
            Mode = GetMode(c.ScheduleType);
            Interval = StringToInteger(c.Frequency, DFrequency);
            // Resetting first keeps flags from a previous load from surviving into this one.
            Saturday = Sunday = Friday = Thursday = Wednesday = Tuesday = Monday = false;
            June = May = April = March = February = January = true;
            December = November = October = September = August = July = true;
            DayIndex = WorkDayIndex = 1;
            MonthMeasure = MonthMeasure.Day;
            WeekIndex = WeekIndex.First;
            WeekDay = WeekDay.Monday;
            if (Mode == ScheduleMode.Week)
            {
                // Each stored day turns on its flag; repeated days just set the same flag again.
                Weekdays.Clear();
                foreach (string day in c.Day) Weekdays.Add(StringToDayOfWeek(day));
                foreach (var weekday in Weekdays)
                {
                    if (weekday == DayOfWeek.Monday) Monday = true;
                    else if (weekday == DayOfWeek.Tuesday) Tuesday = true;
                    else if (weekday == DayOfWeek.Wednesday) Wednesday = true;
                    else if (weekday == DayOfWeek.Thursday) Thursday = true;
                    else if (weekday == DayOfWeek.Friday) Friday = true;
                    else if (weekday == DayOfWeek.Saturday) Saturday = true;
                    else if (weekday == DayOfWeek.Sunday) Sunday = true;
                }
            }

            else if (Mode == ScheduleMode.Month)
            {
                // Replaces the FREQUENCY-based Interval from above, since in this mode Frequency
                // carries the day choice instead.
                Interval = c.MonthInterval;

                Months.Clear();
                foreach (string monthName in c.Month) Months.Add(StringToMonthIndex(monthName));
                // An empty list keeps all twelve flags true. A list of ["March", "June"] leaves
                // only March and June true, and a list with only unknown names yields 0s, so every
                // flag becomes false.
                if (Months.Count > 0)
                {
                    January = Months.Contains(1);
                    February = Months.Contains(2);
                    March = Months.Contains(3);
                    April = Months.Contains(4);
                    May = Months.Contains(5);
                    June = Months.Contains(6);
                    July = Months.Contains(7);
                    August = Months.Contains(8);
                    September = Months.Contains(9);
                    October = Months.Contains(10);
                    November = Months.Contains(11);
                    December = Months.Contains(12);
                }

                // Frequency "last" gives LastDay; "15" gives Day with DayIndex 15; other text
                // gives Day with DayIndex 1.
                if (c.Measure == MonthlyScheduleDay.Day)
                {
                    if (string.Equals(c.Frequency, Last, StringComparison.InvariantCultureIgnoreCase))
                    {
                        MonthMeasure = MonthMeasure.LastDay; // last day
                    }
                    else
                    {
                        MonthMeasure = MonthMeasure.Day;
                        DayIndex = StringToInteger(c.Frequency, 1);
                    }
                }
                else if (c.Measure == MonthlyScheduleDay.Workday)
                {
                    if (string.Equals(c.Frequency, Last, StringComparison.InvariantCultureIgnoreCase))
                    {
                        MonthMeasure = MonthMeasure.LastWorkDay;
                    }
                    else
                    {
                        MonthMeasure = MonthMeasure.WorkDay;
                        WorkDayIndex = StringToInteger(c.Frequency, 1);
                    }
                }
                else
                {
                    // Any other measure names a weekday, and Frequency then holds the occurrence
                    // word, such as "second"; both go through StringToEnum, falling back to Monday
                    // and First.
                    MonthMeasure = MonthMeasure.Custom;
                    WeekDay = StringToEnum(c.Measure.ToString().ToLower(), WeekDay.Monday);
                    WeekIndex = StringToEnum(c.Frequency.ToLower(), WeekIndex.First);
                }
            }

            else if (Mode == ScheduleMode.Custom)
            {
                CustomSchedules.Clear();
                // Each Day entry is a date-time string in one of the StringToDateTime formats.
                foreach (string day in c.Day) CustomSchedules.Add(StringToDateTime(day));
            }

            else if (Mode == ScheduleMode.Holiday)
            {
                HolidayCountries.Clear();
                foreach (string country in c.HolidayList) HolidayCountries.Add(country);
            }

            // When neither launch date parses, NextLaunchDate becomes the moment of loading.
            LastLaunchDate = StringToDateTime(c.LastLaunchDate);
            NextLaunchDate = StringToDateTime(c.NextLaunchDate);
            if (LastLaunchDate == DateTimeOffset.MinValue && NextLaunchDate == DateTimeOffset.MinValue)
                NextLaunchDate = DateTimeOffset.Now;
            Exclusions.Clear();
            // Entries may be ExcludeSchedule or ExclusionPeriod; the exact GetType comparison
            // doesn't match subclasses, and any other entry leaves ep null, which is still passed
            // to FromExclusionPeriod.
            for (var i = 0; i < c.ExclusionSchedules.Count; i++)
            {
                object item = c.ExclusionSchedules[i];
                ExclusionPeriod ep = null;
                if (item.GetType() == typeof(ExcludeSchedule))
                {
                    ep = ExclusionPeriod.FromExcludeSchedule(item as ExcludeSchedule);
                }
                else if (item.GetType() == typeof(ExclusionPeriod))
                {
                    ep = (ExclusionPeriod)item;
                }

                Exclusions.Add(Schedule.ScheduleExclusion.FromExclusionPeriod(ep));
            }

            // Empty or unparsable End text gives MinValue, which turns HasEndDate off.
            EndDate = StringToDateTime(c.End);
            HasEndDate = EndDate != DateTimeOffset.MinValue;
            Possible = c.Possible;
            ReschedulingAction = c.OnTaskLate;
            ReschedulingTime = c.Reschedule;
        }

        public override void Save(TriggerConstruct construct)
        {
            // base.Save runs before the cast, so base data is written even if the cast then
            // throws.
            base.Save(construct);
            var c = (ScheduleTriggerConstruct) construct;
            c.ScheduleType = GetScheduleType(Mode);
            // In Month mode this Frequency is overwritten below by the day choice; in Custom and
            // Holiday mode the construct's existing Frequency is left as it was.
            if (Mode != ScheduleMode.Custom && Mode != ScheduleMode.Holiday)
                c.Frequency = Interval.ToString();

            // Cleared for every mode so entries from an earlier mode don't remain; Day serves both
            // Week days and Custom dates.
            c.Day.Clear();
            c.Month.Clear();
            c.HolidayList.Clear();
            if (Mode == ScheduleMode.Week)
            {
                // Rebuilt in Monday-to-Sunday order, so Monday and Friday flags give "monday",
                // "friday".
                Weekdays.Clear();
                if (Monday) Weekdays.Add(DayOfWeek.Monday);
                if (Tuesday) Weekdays.Add(DayOfWeek.Tuesday);
                if (Wednesday) Weekdays.Add(DayOfWeek.Wednesday);
                if (Thursday) Weekdays.Add(DayOfWeek.Thursday);
                if (Friday) Weekdays.Add(DayOfWeek.Friday);
                if (Saturday) Weekdays.Add(DayOfWeek.Saturday);
                if (Sunday) Weekdays.Add(DayOfWeek.Sunday);
                foreach (var dayOfWeek in Weekdays) c.Day.Add(DayOfWeekToString(dayOfWeek));
            }

            else if (Mode == ScheduleMode.Month)
            {
                c.MonthInterval = Interval;
                Months.Clear();
                if (January) Months.Add(1);
                if (February) Months.Add(2);
                if (March) Months.Add(3);
                if (April) Months.Add(4);
                if (May) Months.Add(5);
                if (June) Months.Add(6);
                if (July) Months.Add(7);
                if (August) Months.Add(8);
                if (September) Months.Add(9);
                if (October) Months.Add(10);
                if (November) Months.Add(11);
                if (December) Months.Add(12);
                // Only a partial selection is written. With all twelve flags on, Month stays
                // empty; with none on, the count is 0 and Month also stays empty. Either way Load
                // reads the empty list back as every month.
                if (Months.Count < 12) foreach (var monthIndex in Months) c.Month.Add(MonthIndexToString(monthIndex));

                // LastDay saves as Day with "last", Day with DayIndex 10 as Day with "10"; the
                // workday pair works the same way, and Custom saves the weekday with the
                // lower-cased WeekIndex name, e.g. "second".
                if (MonthMeasure == MonthMeasure.Day || MonthMeasure == MonthMeasure.LastDay)
                {
                    c.Measure = MonthlyScheduleDay.Day;
                    c.Frequency = MonthMeasure == MonthMeasure.LastDay ? Last : DayIndex.ToString();
                }
                else if (MonthMeasure == MonthMeasure.WorkDay || MonthMeasure == MonthMeasure.LastWorkDay)
                {
                    c.Measure = MonthlyScheduleDay.Workday;
                    c.Frequency = MonthMeasure == MonthMeasure.LastWorkDay ? Last : WorkDayIndex.ToString();
                }
                else
                {
                    c.Measure = GetMonthlyScheduleDay(WeekDay);
                    c.Frequency = WeekIndex.ToString().ToLower();
                }
            }

            else if (Mode == ScheduleMode.Custom)
            {
                // Custom dates go to the construct in the plain MM/dd/yyyy HH:mm:ss form.
                foreach (var dateTimeOffset in CustomSchedules) c.Day.Add(DateTimeToString(dateTimeOffset));
            }

            else if (Mode == ScheduleMode.Holiday)
            {
                foreach (var country in HolidayCountries) c.HolidayList.Add(country);
            }

            // An unset date leaves the construct's existing value in place; LastLaunchDate below
            // follows the same rule.
            if (NextLaunchDate != DateTimeOffset.MinValue) c.NextLaunchDate = DateTimeToString(NextLaunchDate);
            // Every exclusion is stored as an ExcludeSchedule, whichever type it was loaded from.
            c.ExclusionSchedules.Clear();
            foreach (var exclusion in Exclusions)
                c.ExclusionSchedules.Add(exclusion.ToExcludeSchedule());

            // Cleared first so that turning HasEndDate off removes an earlier end date.
            c.End = string.Empty;
            if (HasEndDate)
            {
                c.End = DateTimeToString(EndDate);
            }

            c.Possible = Possible;
            c.OnTaskLate = ReschedulingAction;
            c.Reschedule = ReschedulingTime;
            if (LastLaunchDate != DateTimeOffset.MinValue) c.LastLaunchDate = DateTimeToString(LastLaunchDate);
        }

        /// <summary>
        /// Same flow as the construct loader, but reading keyed values; base.Load runs first here.
        /// </summary>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);
            // A missing or unreadable TYPE gives Day mode.
            Mode = aml.GetEnumDefault(PScheduleType, ScheduleMode.Day);
            Interval = aml.GetIntegerDefault(PFrequency, DFrequency);
            Saturday = Sunday = Friday = Thursday = Wednesday = Tuesday = Monday = false;
            June = May = April = March = February = January = true;
            December = November = October = September = August = July = true;
            DayIndex = WorkDayIndex = 1;
            MonthMeasure = MonthMeasure.Day;
            WeekIndex = WeekIndex.First;
            WeekDay = WeekDay.Monday;
            if (Mode == ScheduleMode.Week)
            {
                Weekdays.Clear();
                // DAYS is one comma-separated string of day names.
                foreach (var day in aml.GetStringArray(PDays, ',')) Weekdays.Add(StringToDayOfWeek(day));
                foreach (var weekday in Weekdays)
                {
                    if (weekday == DayOfWeek.Monday) Monday = true;
                    else if (weekday == DayOfWeek.Tuesday) Tuesday = true;
                    else if (weekday == DayOfWeek.Wednesday) Wednesday = true;
                    else if (weekday == DayOfWeek.Thursday) Thursday = true;
                    else if (weekday == DayOfWeek.Friday) Friday = true;
                    else if (weekday == DayOfWeek.Saturday) Saturday = true;
                    else if (weekday == DayOfWeek.Sunday) Sunday = true;
                }
            }

            else if (Mode == ScheduleMode.Month)
            {
                // MONTHINTERVAL defaults to 1 when absent.
                Interval = aml.GetIntegerDefault(PMonthInterval, DMonthInterval);

                Months.Clear();
                // A missing MONTHS key yields no months, which means every month, as in the
                // construct loader, and leaves every flag true.
                foreach (var monthName in aml.GetStringArrayDefault(PMonths, ',', new string[0]))
                {
                    Months.Add(StringToMonthIndex(monthName));
                }
                if (Months.Count > 0)
                {
                    January = Months.Contains(1);
                    February = Months.Contains(2);
                    March = Months.Contains(3);
                    April = Months.Contains(4);
                    May = Months.Contains(5);
                    June = Months.Contains(6);
                    July = Months.Contains(7);
                    August = Months.Contains(8);
                    September = Months.Contains(9);
                    October = Months.Contains(10);
                    November = Months.Contains(11);
                    December = Months.Contains(12);
                }

                // With both keys absent, the defaults "day" and "1" give MonthMeasure.Day on day
                // 1.
                var measure = aml.GetStringDefault(PMeasure, MeasureDay);
                var frequency = aml.GetStringDefault(PFrequency, "1");
                if (string.Equals(measure, MeasureDay, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (string.Equals(frequency, Last, StringComparison.InvariantCultureIgnoreCase))
                    {
                        MonthMeasure = MonthMeasure.LastDay; // last day
                    }
                    else
                    {
                        MonthMeasure = MonthMeasure.Day;
                        DayIndex = StringToInteger(frequency, 1);
                    }
                }
                else if (string.Equals(measure, MeasureWorkday, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (string.Equals(frequency, Last, StringComparison.InvariantCultureIgnoreCase))
                    {
                        MonthMeasure = MonthMeasure.LastWorkDay;
                    }
                    else
                    {
                        MonthMeasure = MonthMeasure.WorkDay;
                        WorkDayIndex = StringToInteger(frequency, 1);
                    }
                }
                else
                {
                    MonthMeasure = MonthMeasure.Custom;
                    // Here MEASURE holds a weekday name and FREQUENCY an occurrence, read as the
                    // WeekDay and WeekIndex enums with Monday and First as fallbacks.
                    WeekDay = aml.GetEnumDefault(PMeasure, WeekDay.Monday);
                    WeekIndex = aml.GetEnumDefault(PFrequency, WeekIndex.First);
                }
            }

            else if (Mode == ScheduleMode.Custom)
            {
                CustomSchedules.Clear();
                // Each entry goes through StringToDateTime, so the expression form written by Save
                // is read back.
                foreach (var day in aml.GetStringDateTimeArray(PDays, ',')) CustomSchedules.Add(StringToDateTime(day));
            }

            else if (Mode == ScheduleMode.Holiday)
            {
                HolidayCountries.Clear();
                foreach (var country in aml.GetStringArray(PHolidays, ',')) HolidayCountries.Add(country);
            }

            // Either date may be in the plain or the expression form; Save always writes the
            // expression form.
            LastLaunchDate = StringToDateTime(aml.GetStringDefault(PLastLaunchDate, DLastLaunchDate));
            NextLaunchDate = StringToDateTime(aml.GetStringDefault(PNextLaunchDate, DNextLaunchDate));
            if (LastLaunchDate == DateTimeOffset.MinValue && NextLaunchDate == DateTimeOffset.MinValue)
                NextLaunchDate = DateTimeOffset.Now;
            // Exclusions replace the existing collection's contents.
            Exclusions.Clear();
            // ScheduleExclusion.FromAml reads the exclusions from the same reader.
            foreach (var exclusion in Schedule.ScheduleExclusion.FromAml(aml))
                Exclusions.Add(exclusion);
            EndDate = StringToDateTime(aml.GetStringDefault(PEnd, DEndDate));
            HasEndDate = EndDate != DateTimeOffset.MinValue;
            // Read without a default argument; DPossible is not passed here.
            Possible = aml.GetBoolean(PPossible);
            ReschedulingAction =
                aml.GetEnumDefault(POnTaskLate, DOnTaskLate);
            ReschedulingTime =
                aml.GetEnumDefault(PReschedule, DReschedule);
            // Only the AML loader resets this, matching the constructor; the construct loader
            // leaves it alone.
            IgnoreExistingCondition = false;
        }

        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);
            aml.SetEnumDefault(PScheduleType, Mode, ScheduleMode.Day);
            // In Month mode FREQUENCY is written again below with the day choice after this
            // interval write, and the Month loader takes the interval from MONTHINTERVAL instead.
            if (Mode != ScheduleMode.Custom && Mode != ScheduleMode.Holiday)
                aml.SetIntegerDefault(PFrequency, Interval, DFrequency);

            if (Mode == ScheduleMode.Week)
            {
                Weekdays.Clear();
                if (Monday) Weekdays.Add(DayOfWeek.Monday);
                if (Tuesday) Weekdays.Add(DayOfWeek.Tuesday);
                if (Wednesday) Weekdays.Add(DayOfWeek.Wednesday);
                if (Thursday) Weekdays.Add(DayOfWeek.Thursday);
                if (Friday) Weekdays.Add(DayOfWeek.Friday);
                if (Saturday) Weekdays.Add(DayOfWeek.Saturday);
                if (Sunday) Weekdays.Add(DayOfWeek.Sunday);
                // Stored as one comma-separated string, the form the loader splits on ','.
                aml.SetStringArray(PDays,
                                   Weekdays.Select(dayOfWeek => DayOfWeekToString(dayOfWeek)).ToArray(), ',');
            }

            else if (Mode == ScheduleMode.Month)
            {
                aml.SetIntegerDefault(PMonthInterval, Interval, DMonthInterval);
                // LastDay shares the Day measure and LastWorkDay the WorkDay measure; "last" in
                // FREQUENCY tells them apart when loading.
                if (MonthMeasure == MonthMeasure.Day)
                {
                    aml.SetEnum(PMeasure, MonthMeasure.Day);
                    aml.SetIntegerDefault(PFrequency, DayIndex, 1);
                }
                else if (MonthMeasure == MonthMeasure.LastDay)
                {
                    aml.SetEnum(PMeasure, MonthMeasure.Day);
                    aml.SetString(PFrequency, Last);
                }
                else if (MonthMeasure == MonthMeasure.WorkDay)
                {
                    aml.SetEnum(PMeasure, MonthMeasure.WorkDay);
                    aml.SetIntegerDefault(PFrequency, WorkDayIndex, 1);
                }
                else if (MonthMeasure == MonthMeasure.LastWorkDay)
                {
                    aml.SetEnum(PMeasure, MonthMeasure.WorkDay);
                    aml.SetString(PFrequency, Last);
                }
                else
                {
                    // Custom writes the weekday into MEASURE and the occurrence into FREQUENCY,
                    // the keys the loader's fallback branch reads them from.
                    aml.SetEnum(PMeasure, WeekDay);
                    aml.SetEnum(PFrequency, WeekIndex);
                }

                Months.Clear();
                if (January) Months.Add(1);
                if (February) Months.Add(2);
                if (March) Months.Add(3);
                if (April) Months.Add(4);
                if (May) Months.Add(5);
                if (June) Months.Add(6);
                if (July) Months.Add(7);
                if (August) Months.Add(8);
                if (September) Months.Add(9);
                if (October) Months.Add(10);
                if (November) Months.Add(11);
                if (December) Months.Add(12);
                // Same rule as the construct save: with all twelve or none selected, MONTHS isn't
                // written and loads back as every month.
                if (Months.Count < 12)
                {
                    aml.SetStringArray(PMonths,
                                       Months.Select(monthIndex => MonthIndexToString(monthIndex)).ToArray(), ',');
                }
            }

            else if (Mode == ScheduleMode.Custom)
            {
                // Custom dates use the DateSerial/TimeSerial expression form, not the plain form
                // used for the construct.
                aml.SetStringDateTimeArray(PDays,
                                           CustomSchedules.Select(dateTimeOffset => DateTimeToExpression(dateTimeOffset)).ToArray(),
                                           ',');
            }

            else if (Mode == ScheduleMode.Holiday)
            {
                aml.SetStringArray(PHolidays, HolidayCountries.ToArray(), ',');
            }

            // NEXTLAUNCHDATE is written only when set.
            if (NextLaunchDate != DateTimeOffset.MinValue)
                aml.SetStringDefault(PNextLaunchDate, DateTimeToExpression(NextLaunchDate), DNextLaunchDate);
            // Writes every exclusion to the AML writer through ScheduleExclusion.ToAml.
            Schedule.ScheduleExclusion.ToAml(aml, Exclusions);
            // END is written only when HasEndDate is on; without it no END value is written here,
            // and a later load gives HasEndDate false.
            if (HasEndDate)
            {
                aml.SetStringDefault(PEnd, DateTimeToExpression(EndDate), DEndDate);
            }

            aml.SetBoolean(PPossible, Possible);
            aml.SetEnumDefault(POnTaskLate, ReschedulingAction, DOnTaskLate);
            aml.SetEnumDefault(PReschedule, ReschedulingTime, DReschedule);
            // LASTLAUNCHDATE is written only when set, in the expression form like the other
            // dates.
            if (LastLaunchDate != DateTimeOffset.MinValue)
                aml.SetStringDefault(PLastLaunchDate, DateTimeToExpression(LastLaunchDate), DLastLaunchDate);
        }
    }
}
