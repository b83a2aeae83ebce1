/*
 * Turns a schedule trigger's settings into readable text, and supplies the trigger's display
 * strings, icons and help topic from resources. The Trigger attribute ties the identifier to its
 * construct and binder types. Describe casts the binder to ScheduleBinder and appends text to the
 * caller's StringBuilder in a fixed order: one sentence for the schedule mode, one per exclusion
 * through BuildExclusionDescription, then the rescheduling action and time, the end date, and the
 * next launch date. The private Localize helpers turn enum values and month numbers into resource
 * text or names from the current culture, and both describers share them. Nothing clears the
 * StringBuilder, so text is added after anything already in it.
 */
using System;
using System.Linq;
using AutoMate.Constructs.v11;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Triggers.Stock.Binders.Schedule;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    /// <summary>
    /// The identifier "amscheduletrigger" is tied to ScheduleTriggerConstruct and ScheduleBinder,
    /// and Describe depends on that pairing because it casts its binder argument straight to
    /// ScheduleBinder.
    /// </summary>
    [Trigger("amscheduletrigger",
        LicenseId = "0B1406BC-1418-4BC6-B14F-A47972D0EB5F",
        Construct = typeof (ScheduleTriggerConstruct),
        Binder = typeof (ScheduleBinder))]
    public class ScheduleTrigger : Trigger
    {
        /// <summary>
        /// Each display property returns a string read from the schedule resource set on every get,
        /// so changing a resource changes the text without any change here.
        /// </summary>
        public override string VectorDrawingBrush
        {
            get { return Resources.Triggers.Schedule.R.VectorDrawingBrush; }
        }

        public override string Label
        {
            get { return Resources.Triggers.Schedule.R.TriggerLabel; }
        }

        public override string Title
        {
            get { return Resources.Triggers.Schedule.R.TriggerTitle; }
        }

        public override string Description
        {
            get { return Resources.Triggers.Schedule.R.TriggerDescription1; }
        }

        /// <summary>
        /// All five icon sizes come from the one TriggerSchedule resource, and IconHelper picks out
        /// the 16, 24, 32, 48 or 64 pixel version for each property.
        /// </summary>
        public override System.Drawing.Icon TriggerIcon16
        {
            get { return IconHelper.GetSize16(Resources.Triggers.Schedule.R.TriggerSchedule); }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get
            {
                return IconHelper.GetSize24(Resources.Triggers.Schedule.R.TriggerSchedule);
            }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get { return IconHelper.GetSize32(Resources.Triggers.Schedule.R.TriggerSchedule); }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get
            {
                return IconHelper.GetSize48(Resources.Triggers.Schedule.R.TriggerSchedule);
            }
        }

        public override System.Drawing.Icon TriggerIcon64
        { 
            get { return IconHelper.GetSize64(Resources.Triggers.Schedule.R.TriggerSchedule); }
        }

        /// <summary>
        /// The help topic depends on the host suite: SimpleOla gets its own topic, and every other
        /// suite falls back to the AMP overview topic.
        /// </summary>
        public override HelpTopics HelpTopic
        {
            get { return Library.Suite == HostSuite.SimpleOla ? HelpTopics.SimpleOla_Trigger_Schedule : HelpTopics.AMP_Overview_Trigger_Schedule; }
        }

        /// <summary>
        /// Gives the word for a monthly recurrence mode. LastWeekday is checked first and returns
        /// the Last text. Any other mode is used by its integer value as an index into a four-entry
        /// table, so the enum order must match that table.
        /// </summary>
        private static String LocalizeMonthlyRecurrenceMode(MonthlyRecurrenceMode mode)
        {
            if (mode == MonthlyRecurrenceMode.LastWeekday)
                return Resources.Triggers.Schedule.R.Last;

            // With this table, a mode whose integer value is 0 or 1 gives the Day text and a value
            // of 2 or 3 gives the Workday text. For example, value 3 reads texts[3], which is
            // Workday.
            int index = (int)mode;
            var texts = new[]
            {
                Resources.Triggers.Schedule.R.Day,
                Resources.Triggers.Schedule.R.Day,
                Resources.Triggers.Schedule.R.Workday,
                Resources.Triggers.Schedule.R.Workday
            };

            // Values below 0 or from 4 up return an empty string instead of throwing
            // IndexOutOfRangeException, so the sentence is still built, just without this word.
            return (index >= 0 && index < texts.Length) ? texts[index] : String.Empty;
        }

        /// <summary>
        /// LastWeekday takes priority over the occurrence argument and always gives Last. Otherwise
        /// the occurrence's integer value 0 to 3 maps to First through Fourth, and any other value
        /// gives an empty string.
        /// </summary>
        private static String LocalizeOccurrence(MonthlyRecurrenceMode mode, MonthlyRecurringWeekdayOccurrence occurrence)
        {
            if (mode == MonthlyRecurrenceMode.LastWeekday)
                return Resources.Triggers.Schedule.R.Last;

            int index = (int)occurrence;
            var texts = new[]
            {
                Resources.Triggers.Schedule.R.First,
                Resources.Triggers.Schedule.R.Second,
                Resources.Triggers.Schedule.R.Third,
                Resources.Triggers.Schedule.R.Fourth
            };

            return (index >= 0 && index < texts.Length) ? texts[index] : String.Empty;
        }

        /// <summary>
        /// The day name comes from the current culture, so the same DayOfWeek gives different text
        /// under different thread cultures, for example Monday under en-US.
        /// </summary>
        private static String LocalizeDayOfWeek(DayOfWeek dayOfWeek)
        {
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek);
        }

        /// <summary>
        /// Each month number goes through GetMonthName, which accepts 1 to 13 and throws
        /// ArgumentOutOfRangeException for anything else. The names are joined with ", ", so {1, 3}
        /// under en-US gives "January, March", and an empty sequence gives an empty string.
        /// </summary>
        private static String LocalizeMonths(System.Collections.Generic.IEnumerable<Int32> monthIndices)
        {
            return String.Join(", ", monthIndices.Select(monthIndex => System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthIndex)));
        }

        /// <summary>
        /// Appends one sentence for a single exclusion and picks the resource format from Mode, the
        /// time flags and, for months, the recurrence mode and month list. Start and end times are
        /// TimeSpans added to DateTime.Today, which gives the format DateTime values to print as
        /// times of day. Both times are passed whenever either flag is set, even if only one of
        /// them is.
        /// </summary>
        public static void BuildExclusionDescription(ScheduleExclusion schedule, System.Text.StringBuilder sb)
        {
            // Date exclusions have four outcomes: a specific date with a time range, a daily time
            // range, a daily format when nothing is set, or a specific date only.
            if (schedule.Mode == ExclusionMode.Date)
            {
                if (schedule.HasStartTime || schedule.HasEndTime)
                {
                    // DateTimeOffset.MinValue stands for "no specific date". In that case a
                    // time-bounded date exclusion is described with the daily format, with no date
                    // at all.
                    if (schedule.SpecificDate != DateTimeOffset.MinValue)
                    {
                        sb.AppendFormat(
                            Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_CUSTOM_TIMERANGE_DESC_f,
                            schedule.SpecificDate,
                            DateTime.Today.Add(schedule.StartTime),
                            DateTime.Today.Add(schedule.EndTime));
                    }
                    else
                    {
                        sb.AppendFormat(
                            Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_DAILY_DESC_f,
                            DateTime.Today.Add(schedule.StartTime),
                            DateTime.Today.Add(schedule.EndTime));
                    }
                }
                else
                {
                    // With neither time flag set, a MinValue date still goes to the daily format
                    // and passes whatever StartTime and EndTime hold, for example TimeSpan.Zero
                    // shows as midnight twice.
                    if (schedule.SpecificDate == DateTimeOffset.MinValue)
                    {
                        sb.AppendFormat(
                           Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_DAILY_DESC_f,
                           DateTime.Today.Add(schedule.StartTime),
                           DateTime.Today.Add(schedule.EndTime));
                    }
                    else
                    {
                        // Only the date is passed here, so this format receives no time arguments.
                        sb.AppendFormat(
                                              Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_CUSTOM_DESC_f,
                                              schedule.SpecificDate);
                    }
                }
            }
            else if (schedule.Mode == ExclusionMode.Holiday)
            {
                // Holiday exclusions name the single HolidayCountry value and add the time range
                // only when either time flag is set.
                if (schedule.HasStartTime || schedule.HasEndTime)
                {
                    sb.AppendFormat(
                        Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_HOLIDAYS_TIMERANGE_DESC_f,
                        schedule.HolidayCountry,
                        DateTime.Today.Add(schedule.StartTime),
                        DateTime.Today.Add(schedule.EndTime));
                }
                else
                {
                    sb.AppendFormat(
                        Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_HOLIDAYS_DESC_f,
                        schedule.HolidayCountry);
                }
            }
            else if (schedule.Mode == ExclusionMode.Weekday)
            {
                // Weekday names are localized and joined with ", " before the branch below,
                // because both formats use the same list. An empty Weekdays collection gives an
                // empty string in the sentence.
                var description = String.Join(", ", schedule.Weekdays.Select((dayOfWeek) => LocalizeDayOfWeek(dayOfWeek)));

                if (schedule.HasStartTime || schedule.HasEndTime)
                {
                    sb.AppendFormat(
                        Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_WEEK_TIMERANGE_DESC_f,
                        description,
                        DateTime.Today.Add(schedule.StartTime),
                        DateTime.Today.Add(schedule.EndTime));
                }
                else
                {
                    sb.AppendFormat(
                        Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_WEEK_DESC_f,
                        description);
                }
            }
            else if (schedule.Mode == ExclusionMode.Month)
            {
                // Day-numbered, last-day, workday-numbered and last-workday recurrences are
                // handled here. Any other recurrence mode falls through to the weekday-occurrence
                // branch further down.
                if (schedule.MonthlyRecurrence == MonthlyRecurrenceMode.DayN
                    || schedule.MonthlyRecurrence == MonthlyRecurrenceMode.LastDay
                    || schedule.MonthlyRecurrence == MonthlyRecurrenceMode.WorkdayN
                    || schedule.MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday)
                {
                    // Last-day and last-workday need no day number. The sentence only needs the
                    // Last word, which LocalizeMonthlyRecurrenceMode returns directly for these
                    // modes through its table or its LastWeekday check.
                    if (schedule.MonthlyRecurrence == MonthlyRecurrenceMode.LastDay
                        || schedule.MonthlyRecurrence == MonthlyRecurrenceMode.LastWorkday)
                    {
                        if (!schedule.HasStartTime && !schedule.HasEndTime)
                        {
                            // An empty Months list means every month and chooses an EVERYMONTH
                            // format. A non-empty list is spelled out through LocalizeMonths, for
                            // example "March, June".
                            if (schedule.Months.Count < 1)
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_EVERYMONTH_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence));
                            }
                            else
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   LocalizeMonths(schedule.Months));
                            }
                        }
                        else
                        {
                            if (schedule.Months.Count < 1)
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_EVERYMONTH_TIMERANGE_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   DateTime.Today.Add(schedule.StartTime),
                                                   DateTime.Today.Add(schedule.EndTime));
                            }
                            else
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_LASTDAY_TIMERANGE_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   LocalizeMonths(schedule.Months),
                                                   DateTime.Today.Add(schedule.StartTime),
                                                   DateTime.Today.Add(schedule.EndTime));
                            }
                        }
                    }
                    else
                    {
                        // DayN reads MonthlyRecurringDayIndex, and WorkdayN, the only other mode
                        // that reaches here, reads MonthlyRecurringWorkdayIndex. The number is
                        // passed as is, so 5 appears as 5 in the text.
                        int dayIndex = schedule.MonthlyRecurrence == MonthlyRecurrenceMode.DayN ? schedule.MonthlyRecurringDayIndex : schedule.MonthlyRecurringWorkdayIndex;

                        if (!schedule.HasStartTime && !schedule.HasEndTime)
                        {
                            if (schedule.Months.Count < 1)
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_DAY_EVERYMONTH_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   dayIndex);
                            }
                            else
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_DAY_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   dayIndex,
                                                   LocalizeMonths(schedule.Months));
                            }
                        }
                        else
                        {
                            if (schedule.Months.Count < 1)
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_DAY_EVERYMONTH_TIMERANGE_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   dayIndex,
                                                   DateTime.Today.Add(schedule.StartTime),
                                                   DateTime.Today.Add(schedule.EndTime));
                            }
                            else
                            {
                                sb.AppendFormat(
                                                   Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_DAY_TIMERANGE_DESC_f,
                                                   LocalizeMonthlyRecurrenceMode(schedule.MonthlyRecurrence),
                                                   dayIndex,
                                                   LocalizeMonths(schedule.Months),
                                                   DateTime.Today.Add(schedule.StartTime),
                                                   DateTime.Today.Add(schedule.EndTime));
                            }
                        }
                    }
                }
                else
                {
                    // The remaining recurrence modes are described by which occurrence of a
                    // weekday they mean, for example Second plus Tuesday. LocalizeOccurrence turns
                    // LastWeekday into Last, whatever the stored occurrence is.
                    if (!schedule.HasStartTime && !schedule.HasEndTime)
                    {
                        if (schedule.Months.Count < 1)
                        {
                            sb.AppendFormat(
                                               Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_EVERYMONTH_DESC_f,
                                               LocalizeOccurrence(schedule.MonthlyRecurrence, schedule.MonthlyRecurringWeekdayOccurrence),
                                               LocalizeDayOfWeek(schedule.MonthlyRecurringWeekday));
                        }
                        else
                        {
                            sb.AppendFormat(
                                               Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_DESC_f,
                                               LocalizeOccurrence(schedule.MonthlyRecurrence, schedule.MonthlyRecurringWeekdayOccurrence),
                                               LocalizeDayOfWeek(schedule.MonthlyRecurringWeekday),
                                               LocalizeMonths(schedule.Months));
                        }
                    }
                    else
                    {
                        if (schedule.Months.Count < 1)
                        {
                            sb.AppendFormat(
                                               Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_EVERYMONTH_TIMERANGE_DESC_f,
                                               LocalizeOccurrence(schedule.MonthlyRecurrence, schedule.MonthlyRecurringWeekdayOccurrence),
                                               LocalizeDayOfWeek(schedule.MonthlyRecurringWeekday),
                                               DateTime.Today.Add(schedule.StartTime),
                                               DateTime.Today.Add(schedule.EndTime));
                        }
                        else
                        {
                            sb.AppendFormat(
                                                      Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_MONTH_CUSTOM_TIMERANGE_DESC_f,
                                                      LocalizeOccurrence(schedule.MonthlyRecurrence, schedule.MonthlyRecurringWeekdayOccurrence),
                                                      LocalizeDayOfWeek(schedule.MonthlyRecurringWeekday),
                                                      LocalizeMonths(schedule.Months),
                                                      DateTime.Today.Add(schedule.StartTime),
                                                      DateTime.Today.Add(schedule.EndTime));
                        }
                    }
                }
            }
            else
            {
                // Any other exclusion mode appends text only when a time flag is set, and then
                // uses the daily range format. With no times it adds nothing to the builder.
                if (schedule.HasStartTime || schedule.HasEndTime)
                {
                    sb.AppendFormat(
                        Resources.Triggers.Schedule.R.AMCMSCHEDULE_EXCLUDE_DAILY_DESC_f,
                        DateTime.Today.Add(schedule.StartTime),
                        DateTime.Today.Add(schedule.EndTime));
                }
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for any binder that is not a ScheduleBinder. The
        /// mode chain below appends at most one sentence, and the later sections always run.
        /// </summary>
        protected override void Describe(IBinder binder, System.Text.StringBuilder sb)
        {
            var scheduleBinder = (ScheduleBinder)binder;

            if (scheduleBinder.Mode == ScheduleMode.Custom)
            {
                // Each custom run time is formatted with "g", the current culture's short date
                // plus short time, and the times are joined with ", " in collection order.
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_CUSTOM_DESC_f, String.Join(", ", scheduleBinder.CustomSchedules.Select(dateTime => dateTime.ToString("g"))));
            }
            else if (scheduleBinder.Mode == ScheduleMode.Day)
            {
                // Daily schedules show the interval together with the next launch date. That date
                // is shown again at the end when it is set.
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_DAILY_DESC_f, scheduleBinder.Interval, scheduleBinder.NextLaunchDate);
            }
            else if (scheduleBinder.Mode == ScheduleMode.Second)
            {
                // Second, minute and hour schedules share one format. Only the unit word changes,
                // so an interval of 15 with Minutes reads as every 15 minutes.
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_SEC_DESC_f, scheduleBinder.Interval, Resources.Triggers.Schedule.R.Seconds);
            }
            else if (scheduleBinder.Mode == ScheduleMode.Minute)
            {
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_SEC_DESC_f, scheduleBinder.Interval, Resources.Triggers.Schedule.R.Minutes);
            }
            else if (scheduleBinder.Mode == ScheduleMode.Hour)
            {
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_SEC_DESC_f, scheduleBinder.Interval, Resources.Triggers.Schedule.R.Hours);
            }
            else if (scheduleBinder.Mode == ScheduleMode.Week)
            {
                // Weekday names are localized as in the exclusion branch, and the interval and
                // next launch date are passed around them.
                var description = String.Join(", ", scheduleBinder.Weekdays.Select((dayOfWeek) => LocalizeDayOfWeek(dayOfWeek)));
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_WEEK_DESC_f, scheduleBinder.Interval, description, scheduleBinder.NextLaunchDate);
            }
            else if (scheduleBinder.Mode == ScheduleMode.Holiday)
            {
                // Every holiday country is listed, joined with ", ", unlike exclusions, which each
                // name one country.
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_HOLIDAYS_DESC_f, String.Join(", ", scheduleBinder.HolidayCountries));
            }
            else if (scheduleBinder.Mode == ScheduleMode.Month)
            {
                // MonthMeasure is passed as the enum value itself, so these formats receive its
                // name as text, not a string from the resource set.
                if (scheduleBinder.MonthMeasure == MonthMeasure.LastDay || scheduleBinder.MonthMeasure == MonthMeasure.LastWorkDay)
                {
                    if (scheduleBinder.Months.Count == 0)
                    {
                        // An interval of 1 uses the plain format. Any other interval uses the
                        // INTERVAL variant with the interval placed first, so an interval of 3
                        // shifts every other argument one slot to the right.
                        if (scheduleBinder.Interval == 1)
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_LASTDAY_EVERYMONTH_DESC_f, scheduleBinder.MonthMeasure, scheduleBinder.NextLaunchDate);
                        else
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_LASTDAY_EVERYMONTH_DESC_INTERVAL_f, scheduleBinder.Interval, scheduleBinder.MonthMeasure, scheduleBinder.NextLaunchDate);
                    }
                    else
                    {
                        if (scheduleBinder.Interval == 1)
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_LASTDAY_DESC_f, scheduleBinder.MonthMeasure, LocalizeMonths(scheduleBinder.Months), scheduleBinder.NextLaunchDate);
                        else
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_LASTDAY_DESC_INTERVAL_f, scheduleBinder.Interval, scheduleBinder.MonthMeasure, LocalizeMonths(scheduleBinder.Months), scheduleBinder.NextLaunchDate);
                    }
                }
                else if (scheduleBinder.MonthMeasure == MonthMeasure.Day || scheduleBinder.MonthMeasure == MonthMeasure.WorkDay)
                {
                    // Day reads DayIndex and WorkDay reads WorkDayIndex. The chosen number then
                    // fills the same slot in all four formats below.
                    int index = scheduleBinder.MonthMeasure == MonthMeasure.Day ? scheduleBinder.DayIndex : scheduleBinder.WorkDayIndex;

                    if (scheduleBinder.Months.Count == 0)
                    {
                        if (scheduleBinder.Interval == 1)
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_DAY_EVERYMONTH_DESC_f, scheduleBinder.MonthMeasure, index, scheduleBinder.NextLaunchDate);
                        else
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_DAY_EVERYMONTH_DESC_INTERVAL_f, scheduleBinder.Interval, scheduleBinder.MonthMeasure, index, scheduleBinder.NextLaunchDate);
                    }
                    else
                    {
                        if (scheduleBinder.Interval == 1)
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_DAY_DESC_f, scheduleBinder.MonthMeasure, index, LocalizeMonths(scheduleBinder.Months), scheduleBinder.NextLaunchDate);
                        else
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_DAY_DESC_INTERVAL_f, scheduleBinder.Interval, scheduleBinder.MonthMeasure, index, LocalizeMonths(scheduleBinder.Months), scheduleBinder.NextLaunchDate);
                    }
                }
                else
                {
                    // Any other MonthMeasure is described by WeekIndex and WeekDay, which are
                    // passed raw without going through LocalizeOccurrence or LocalizeDayOfWeek.
                    if (scheduleBinder.Months.Count == 0)
                    {
                        if (scheduleBinder.Interval == 1)
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_CUSTOM_EVERYMONTH_DESC_f, scheduleBinder.WeekIndex, scheduleBinder.WeekDay, scheduleBinder.NextLaunchDate);
                        else
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_CUSTOM_EVERYMONTH_DESC_INTERVAL_f, scheduleBinder.Interval, scheduleBinder.WeekIndex, scheduleBinder.WeekDay, scheduleBinder.NextLaunchDate);
                    }
                    else
                    {
                        if (scheduleBinder.Interval == 1)
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_CUSTOM_DESC_f, scheduleBinder.WeekIndex, scheduleBinder.WeekDay, LocalizeMonths(scheduleBinder.Months), scheduleBinder.NextLaunchDate);
                        else
                            sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_MONTH_CUSTOM_DESC_INTERVAL_f, scheduleBinder.Interval, scheduleBinder.WeekIndex, scheduleBinder.WeekDay, LocalizeMonths(scheduleBinder.Months), scheduleBinder.NextLaunchDate);
                    }
                }
            }

            // Exclusions come after the main sentence, in the order the binder holds them. Each
            // one may add a sentence or, in the fallback case, nothing.
            foreach (ScheduleExclusion schedule in scheduleBinder.Exclusions)
                BuildExclusionDescription(schedule, sb);
            
            // Only Reschedule and Disable add text here. Any other rescheduling action appends
            // nothing.
            if (scheduleBinder.ReschedulingAction == ReschedulingAction.Reschedule)
            {
                sb.Append(Resources.Triggers.Schedule.R.AMCMSCHEDULE_ONTASKLATE_DONOTRUN_DESC);
            }
            else if (scheduleBinder.ReschedulingAction == ReschedulingAction.Disable)
            {
                sb.Append(Resources.Triggers.Schedule.R.AMCMSCHEDULE_LATE_DISABLE_DESC);
            }

            // The rescheduling time is checked on its own, after the action, so both a late-run
            // sentence and a reschedule-time sentence can appear.
            if (scheduleBinder.ReschedulingTime == ReschedulingTime.LaunchTime)
            {
                sb.Append(Resources.Triggers.Schedule.R.AMCMSCHEDULE_RESCHEDULE_LAUNCH_DESC);
            }
            else if (scheduleBinder.ReschedulingTime == ReschedulingTime.Disable)
            {
                sb.Append(Resources.Triggers.Schedule.R.AMCMSCHEDULE_RESCHEDULE_DISABLE_DESC);
            }

            // EndDate fills both format arguments, so the format can place it in two slots, for
            // example once as a date and once as a time.
            if (scheduleBinder.HasEndDate)
            {
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_END_DESC_f, scheduleBinder.EndDate, scheduleBinder.EndDate);
            }

            // A next launch date is shown only when the binder reports the schedule as Possible
            // and the date is not the MinValue "unset" value. In every other case the fixed
            // no-next-launch text is appended instead.
            if (scheduleBinder.Possible && scheduleBinder.NextLaunchDate != DateTimeOffset.MinValue)
            {
                sb.AppendFormat(Resources.Triggers.Schedule.R.AMCMSCHEDULE_NEXTLAUNCHDATE_f, scheduleBinder.NextLaunchDate);
            }
            else
            {
                sb.Append(Resources.Triggers.Schedule.R.AMCMSCHEDULE_NONEXTLAUNCHDATE);
            }
        }
    }
}
