/*
 * Checks that the schedule trigger's binder, construct, saved markup and description agree for the
 * monthly, specific-date, interval and holiday modes, for end dates and late-task settings, and
 * for exclusions. Most tests play markup through Host, then compare a binder loaded from the
 * original markup with a binder loaded from the construct the play produced. They also compare the
 * rewritten markup with the input attribute by attribute. Helpers flatten binders and exclusions
 * into single strings, so one Assert.Equal covers many fields. The shared Next suffix fixes the
 * next launch, so expected descriptions do not depend on the clock.
 */
using System;
using System.Linq;
using AutoMate.Constructs.v11;
using AutoMate.Triggers;
using AutoMate.Triggers.Stock;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Triggers.Stock.Binders.Schedule;
using Example;
using Xunit;
using static Tests.Binders;

namespace Tests
{
    public class ScheduleTests
    {
        /// <summary>
        /// Appended to markup that needs a next launch: a fixed launch stamp with POSSIBLE='YES'.
        /// Every such description then ends with the same next-launch sentence.
        /// </summary>
        private const string Next = " NEXTLAUNCHDATE='%DateSerial(2027,01,15) + TimeSerial(09,00,00)%' POSSIBLE='YES'";

        /// <summary>
        /// Twelve exclusions stored as parallel comma lists, one column per exclusion, and every
        /// EXCLUDE* list here has twelve slots. EXCLUDETYPES names each column's kind, and the
        /// other lists hold a value or an empty slot at the same index. Quoted items such as
        /// "monday,tuesday" keep their inner comma inside one column. Columns come in pairs: the
        /// even ones have no time window and the odd ones run 08:00 to 12:00.
        /// </summary>
        private const string Exclusions = "<AMSCHEDULETRIGGER NEXTLAUNCHDATE='%DateSerial(2027,01,04) + TimeSerial(09,00,00)%' POSSIBLE='YES'"
            + " EXCLUDETYPES='specific,specific,weekly,weekly,monthly,monthly,monthly,monthly,monthly,monthly,holiday,holiday'"
            + " EXCLUDEDAYS='%DateSerial(2027,03,01)%,%DateSerial(2027,03,02)%,,,,,,,,,,'"
            + " EXCLUDEWEEKS=',,\"monday,tuesday\",\"monday,tuesday\",,,,,,,,'"
            + " EXCLUDEMONTHS=',,,,\"january,july\",,march,,,\"august,september\",,'"
            + " EXCLUDEFREQUENCIES=',,,,15,15,last,last,second,second,,'"
            + " EXCLUDESCALARS=',,,,day,day,workday,workday,friday,friday,,'"
            + " EXCLUDEHOLIDAYS=',,,,,,,,,,US,UK'"
            + " EXCLUDESTARTTIMES=',%TimeSerial(08,00,00)%,,%TimeSerial(08,00,00)%,,%TimeSerial(08,00,00)%,,%TimeSerial(08,00,00)%,,%TimeSerial(08,00,00)%,,%TimeSerial(08,00,00)%'"
            + " EXCLUDEENDTIMES=',%TimeSerial(12,00,00)%,,%TimeSerial(12,00,00)%,,%TimeSerial(12,00,00)%,,%TimeSerial(12,00,00)%,,%TimeSerial(12,00,00)%,,%TimeSerial(12,00,00)%' />";

        /// <summary>
        /// Flattens one exclusion into a pipe-separated line so whole exclusion lists compare as
        /// string arrays. The line holds the mode, date, holiday, weekday and month lists, the four
        /// monthly-rule fields, the time window and the two has-time flags. An unset date prints as
        /// 0001-01-01, the DateTime default in this format.
        /// </summary>
        private static string Fields(ScheduleExclusion e)
        {
            return string.Join("|", e.Mode, e.SpecificDate.ToString("yyyy-MM-dd"), e.HolidayCountry, string.Join(",", e.Weekdays), string.Join(",", e.Months),
                e.MonthlyRecurrence, e.MonthlyRecurringDayIndex, e.MonthlyRecurringWorkdayIndex, e.MonthlyRecurringWeekday,
                e.MonthlyRecurringWeekdayOccurrence, e.StartTime, e.EndTime, e.HasStartTime, e.HasEndTime);
        }

        /// <summary>
        /// Canonical form for comparing markup: attributes with empty values are dropped and the
        /// "NAME=value" pairs are sorted. Attribute order, and empty lists that Save adds such as
        /// the EXCLUDE* attributes, then do not count as differences.
        /// </summary>
        private static string Settings(string markup)
        {
            return string.Join(" ", System.Xml.Linq.XElement.Parse(markup).Attributes().Where(a => a.Value != "")
                .Select(a => a.Name + "=" + a.Value).OrderBy(a => a));
        }

        /// <summary>
        /// Flattens the monthly part of a binder: measure, day index, workday index, weekday, week
        /// index, interval, then twelve month flags as x or . from January to December, then the
        /// Months list. For example, MONTHS='january,july' gives x.....x..... and 1,7, while no
        /// MONTHS gives all x and an empty list.
        /// </summary>
        private static string MonthFields(ScheduleBinder b)
        {
            var flags = new[] { b.January, b.February, b.March, b.April, b.May, b.June, b.July, b.August, b.September, b.October, b.November, b.December };
            return string.Join("|", b.MonthMeasure, b.DayIndex, b.WorkDayIndex, b.WeekDay, b.WeekIndex, b.Interval,
                string.Concat(flags.Select(f => f ? "x" : ".")), string.Join(",", b.Months));
        }

        /// <summary>
        /// Each row gives the monthly settings, the expected MonthFields, the construct's
        /// Frequency|MonthInterval|Measure|Month, and the rule part of the description. FREQUENCY
        /// 'last' with MEASURE 'day' becomes LastDay, and with 'workday' it becomes LastWorkDay. A
        /// weekday MEASURE switches to Custom, with FREQUENCY moving into WeekIndex. A missing
        /// MONTHINTERVAL reads as 1.
        /// </summary>
        [Theory]
        [InlineData("MEASURE='day' FREQUENCY='15'", "Day|15|1|Monday|First|1|xxxxxxxxxxxx|", "15|1|Day|",
            "Runs on Day 15 of every month at 09:00.")]
        [InlineData("MEASURE='day' FREQUENCY='last' MONTHINTERVAL='3'", "LastDay|1|1|Monday|First|3|xxxxxxxxxxxx|", "last|3|Day|",
            "Runs every 3 months on the LastDay at 09:00.")]
        [InlineData("MEASURE='workday' FREQUENCY='3' MONTHS='january,july'", "WorkDay|1|3|Monday|First|1|x.....x.....|1,7", "3|1|Workday|january,july",
            "Runs on WorkDay 3 of January, July at 09:00.")]
        [InlineData("MEASURE='workday' FREQUENCY='last' MONTHINTERVAL='3' MONTHS='january,july'", "LastWorkDay|1|1|Monday|First|3|x.....x.....|1,7",
            "last|3|Workday|january,july", "Runs every 3 months on the LastWorkDay of January, July at 09:00.")]
        [InlineData("MEASURE='friday' FREQUENCY='second' MONTHINTERVAL='3'", "Custom|1|1|Friday|Second|3|xxxxxxxxxxxx|", "second|3|Friday|",
            "Runs every 3 months on the Second Friday at 09:00.")]
        [InlineData("MEASURE='friday' FREQUENCY='last' MONTHS='july'", "Custom|1|1|Friday|Last|1|......x.....|7", "last|1|Friday|july",
            "Runs on the Last Friday of July at 09:00.")]
        public void MonthModeLoadsSavesAndDescribesEachRule(string settings, string fields, string stored, string description)
        {
            var markup = "<AMSCHEDULETRIGGER TYPE='monthly' " + settings + Next + " />";
            var host = Host.Play(markup);
            var construct = (ScheduleTriggerConstruct)host.Construct;

            // The binder loaded from markup and the one loaded from the construct must give
            // identical fields, so both Load paths read the monthly rule the same way.
            Assert.Equal(fields, MonthFields(Loaded<ScheduleBinder>(markup)));
            // The construct keeps FREQUENCY as text ('15', 'last', 'second') and Measure
            // capitalised, such as "Day", "Workday" or "Friday".
            Assert.Equal(stored, string.Join("|", construct.Frequency, construct.MonthInterval, construct.Measure, string.Join(",", construct.Month)));
            Assert.Equal(fields, MonthFields(Loaded<ScheduleBinder>(host.Construct)));
            // Save must write back every non-empty input attribute and no other non-empty one.
            Assert.Equal(Settings(markup), Settings(host.Markup.ToString()));
            Assert.Equal(description + " Next launch 15 January 2027 09:00.", host.Description);
        }

        [Fact]
        public void AllTwelveMonthsAreSavedAsEveryMonth()
        {
            var host = Host.Play("<AMSCHEDULETRIGGER TYPE='monthly' MEASURE='day' FREQUENCY='2'"
                + " MONTHS='january,february,march,april,may,june,july,august,september,october,november,december'" + Next + " />");

            // Choosing all twelve months is stored as no month at all: the construct's Month list
            // is empty and MONTHS is not written.
            Assert.Empty(((ScheduleTriggerConstruct)host.Construct).Month);
            Assert.Null(host.Markup.Element.Attribute("MONTHS"));
            // Describing from the construct-loaded binder then reads "every month", the same as
            // when no months are given.
            Assert.StartsWith("Runs on Day 2 of every month", host.Trigger.Describe(Loaded<ScheduleBinder>(host.Construct)));
        }

        [Fact]
        public void CustomDatesComeBackFromMarkupAndConstruct()
        {
            // TYPE='specific' keeps each run as a date plus time inside one DAYS list; this markup
            // has two entries.
            var markup = "<AMSCHEDULETRIGGER TYPE='specific' POSSIBLE='YES'"
                + " DAYS='%DateSerial(2027,01,04) + TimeSerial(09,00,00)%,%DateSerial(2027,02,01) + TimeSerial(18,30,00)%' />";
            var host = Host.Play(markup);
            var dates = new[] { "2027-01-04 09:00", "2027-02-01 18:30" };

            // Both load paths must keep the time of day of each run, not only its date.
            Assert.Equal(dates, Loaded<ScheduleBinder>(markup).CustomSchedules.Select(d => d.ToString("yyyy-MM-dd HH:mm")));
            Assert.Equal(dates, Loaded<ScheduleBinder>(host.Construct).CustomSchedules.Select(d => d.ToString("yyyy-MM-dd HH:mm")));
            Assert.Equal(AmlElement.Parse(markup).GetString("DAYS"), host.Markup.GetString("DAYS"));
            // The description lists the runs in month/day/year order with 24-hour times.
            Assert.StartsWith("Runs on 01/04/2027 09:00, 02/01/2027 18:30.", host.Description);
        }

        /// <summary>
        /// A row without TYPE describes as "every 3 day(s)", so a missing TYPE reads as daily. The
        /// 09:00 in that sentence comes from the Next stamp, and holiday lists print with a comma
        /// and a space.
        /// </summary>
        [Theory]
        [InlineData("TYPE='seconds' FREQUENCY='30'", "Runs every 30 seconds.")]
        [InlineData("TYPE='minutes' FREQUENCY='5'", "Runs every 5 minutes.")]
        [InlineData("TYPE='hours' FREQUENCY='2'", "Runs every 2 hours.")]
        [InlineData("FREQUENCY='3'", "Runs every 3 day(s) at 09:00.")]
        [InlineData("TYPE='holidays' HOLIDAYLIST='US,UK'", "Runs on the holidays of US, UK.")]
        public void IntervalAndHolidayModesKeepTheirSettings(string settings, string description)
        {
            var markup = "<AMSCHEDULETRIGGER " + settings + Next + " />";
            var host = Host.Play(markup);

            Assert.Equal(description + " Next launch 15 January 2027 09:00.", host.Description);
            Assert.Equal(Settings(markup), Settings(host.Markup.ToString()));
        }

        [Fact]
        public void EndDateLateTasksAndNextLaunchAddTheirNotes()
        {
            // END, ONTASKLATE='norun' and RESCHEDULE='launchtime' each add one sentence. They
            // appear after the rule in the order late task, reschedule, end date, and the next
            // launch comes last.
            var late = Host.Play("<AMSCHEDULETRIGGER END='%DateSerial(2027,12,31) + TimeSerial(23,00,00)%' ONTASKLATE='norun' RESCHEDULE='launchtime'" + Next + " />");
            Assert.Equal("Runs every 1 day(s) at 09:00. A late task does not run. Later runs count from the launch time."
                + " Ends on 31 December 2027 at 23:00. Next launch 15 January 2027 09:00.", late.Description);
            // The construct holds the end as month/day/year text with seconds, while the markup
            // keeps the DateSerial/TimeSerial expression.
            Assert.Equal("12/31/2027 23:00:00", ((ScheduleTriggerConstruct)late.Construct).End);
            Assert.Equal("%DateSerial(2027,12,31) + TimeSerial(23,00,00)%", late.Markup.Element.Attribute("END").Value);

            // Clearing HasEndDate and saving over a construct whose End is already set must empty
            // End and leave END out of the markup, so Save overwrites a stale value rather than
            // keeping it.
            var binder = Loaded<ScheduleBinder>(late.Markup.ToString());
            binder.HasEndDate = false;
            var construct = new ScheduleTriggerConstruct { End = "12/31/2027 23:00:00" };
            binder.Save(construct);
            Assert.Equal("", construct.End);
            Assert.DoesNotContain("END=", Saved(binder).ToString());

            // POSSIBLE='NO' gives "No next launch." even though NEXTLAUNCHDATE is present, and
            // 'disable' values for late tasks and rescheduling get their own sentences.
            var disabled = Host.Play("<AMSCHEDULETRIGGER ONTASKLATE='disable' RESCHEDULE='disable' POSSIBLE='NO'"
                + " NEXTLAUNCHDATE='%DateSerial(2027,01,15) + TimeSerial(09,00,00)%' />");
            Assert.Equal("Runs every 1 day(s) at 09:00. A late task disables the trigger. The task is not rescheduled. No next launch.", disabled.Description);
            // A load and save round trip must keep the disabled settings unchanged.
            Assert.Equal(Settings(disabled.Markup.ToString()), Settings(Saved(Loaded<ScheduleBinder>(disabled.Markup.ToString())).ToString()));

            // With POSSIBLE='YES' and no NEXTLAUNCHDATE, the loaded NextLaunchDate must fall
            // between one second before the call and the moment after it, which means the current
            // time.
            var before = DateTimeOffset.Now.AddSeconds(-1);
            Assert.InRange(Loaded<ScheduleBinder>("<AMSCHEDULETRIGGER POSSIBLE='YES' />").NextLaunchDate, before, DateTimeOffset.Now);
        }

        [Fact]
        public void ExclusionsStayAlignedThroughMarkupAndConstruct()
        {
            var host = Host.Play(Exclusions);
            // Expected lines come from the markup-loaded binder and are first pinned to the
            // literal table below, so the later checks compare other paths against a known result.
            var expected = Loaded<ScheduleBinder>(Exclusions).Exclusions.Select(Fields).ToArray();

            // The table shows how each column maps: specific becomes Date, weekly becomes Weekday,
            // a number with 'day' becomes DayN with day index 15, and 'last' with 'workday'
            // becomes LastWorkday. 'second' with 'friday' becomes WeekdayN Friday/Second, and
            // holiday fills HolidayCountry. Columns without times read 00:00:00 to 23:59:59 with
            // both has-time flags False. Unused monthly fields default to Sunday and First.
            Assert.Equal(new[]
            {
                "Date|2027-03-01||||DayN|0|0|Sunday|First|00:00:00|23:59:59|False|False",
                "Date|2027-03-02||||DayN|0|0|Sunday|First|08:00:00|12:00:00|True|True",
                "Weekday|0001-01-01||Monday,Tuesday||DayN|0|0|Sunday|First|00:00:00|23:59:59|False|False",
                "Weekday|0001-01-01||Monday,Tuesday||DayN|0|0|Sunday|First|08:00:00|12:00:00|True|True",
                "Month|0001-01-01|||1,7|DayN|15|0|Sunday|First|00:00:00|23:59:59|False|False",
                "Month|0001-01-01||||DayN|15|0|Sunday|First|08:00:00|12:00:00|True|True",
                "Month|0001-01-01|||3|LastWorkday|0|0|Sunday|First|00:00:00|23:59:59|False|False",
                "Month|0001-01-01||||LastWorkday|0|0|Sunday|First|08:00:00|12:00:00|True|True",
                "Month|0001-01-01||||WeekdayN|0|0|Friday|Second|00:00:00|23:59:59|False|False",
                "Month|0001-01-01|||8,9|WeekdayN|0|0|Friday|Second|08:00:00|12:00:00|True|True",
                "Holiday|0001-01-01|US|||DayN|0|0|Sunday|First|00:00:00|23:59:59|False|False",
                "Holiday|0001-01-01|UK|||DayN|0|0|Sunday|First|08:00:00|12:00:00|True|True",
            }, expected);
            Assert.Equal(Settings(Exclusions), Settings(host.Markup.ToString()));

            var construct = (ScheduleTriggerConstruct)host.Construct;
            // The construct stores every exclusion as an ExcludeSchedule.
            Assert.All(construct.ExclusionSchedules.Cast<object>(), item => Assert.IsType<ExcludeSchedule>(item));
            Assert.Equal(expected, Loaded<ScheduleBinder>(construct).Exclusions.Select(Fields));
            // Converting each ExcludeSchedule to an ExclusionPeriod in a fresh construct must load
            // the same exclusions, so Load accepts either item type in ExclusionSchedules.
            var periods = new ScheduleTriggerConstruct();
            foreach (ExcludeSchedule item in construct.ExclusionSchedules)
                periods.ExclusionSchedules.Add(ExclusionPeriod.FromExcludeSchedule(item));
            Assert.Equal(expected, Loaded<ScheduleBinder>(periods).Exclusions.Select(Fields));

            // One "Not on" sentence per exclusion in column order, a missing month list reading
            // "any month" and a time window adding "from 08:00 to 12:00".
            Assert.Equal("Runs every 1 day(s) at 09:00. Not on 2027-03-01. Not on 2027-03-02 from 08:00 to 12:00. Not on Monday, Tuesday."
                + " Not on Monday, Tuesday from 08:00 to 12:00. Not on day 15 of January, July. Not on day 15 of any month from 08:00 to 12:00."
                + " Not on the last workday of March. Not on the last workday of any month from 08:00 to 12:00. Not on the second Friday of any month."
                + " Not on the second Friday of August, September from 08:00 to 12:00. Not on the holidays of US. Not on the holidays of UK from 08:00 to 12:00."
                + " Next launch 04 January 2027 09:00.", host.Description);
        }

        [Fact]
        public void ExclusionBindingGivesTheSameExclusions()
        {
            var aml = AmlElement.Parse(Exclusions);
            var exclusions = ScheduleExclusion.FromAml(aml).ToArray();
            var expected = exclusions.Select(Fields).ToArray();

            // ScheduleExclusionBinding must read the same exclusions as ScheduleExclusion from
            // markup, from an ExcludeSchedule, and from an ExclusionPeriod built from one.
            Assert.Equal(expected, ScheduleExclusionBinding.FromAml(aml).Select(Fields));
            Assert.Equal(expected, exclusions.Select(e => ScheduleExclusionBinding.FromExcludeSchedule(e.ToExcludeSchedule())).Select(Fields));
            Assert.Equal(expected, exclusions.Select(e => ScheduleExclusionBinding.FromExclusionPeriod(ExclusionPeriod.FromExcludeSchedule(e.ToExcludeSchedule()))).Select(Fields));

            var written = new AmlElement(new System.Xml.Linq.XElement("AMSCHEDULETRIGGER"));
            var bound = new AmlElement(new System.Xml.Linq.XElement("AMSCHEDULETRIGGER"));
            // Both writers must produce identical markup, and reading that markup back must give
            // the same exclusions.
            ScheduleExclusion.ToAml(written, exclusions);
            ScheduleExclusionBinding.ToAml(bound, exclusions);
            Assert.Equal(written.ToString(), bound.ToString());
            Assert.Equal(expected, ScheduleExclusionBinding.FromAml(bound).Select(Fields));
        }
    }
}
