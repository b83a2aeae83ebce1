/*
 * Defines the enumerations the stock triggers use for schedules, exclusions, SNMP security,
 * databases, event logs, file users, key sequences, processes and rescheduling. Twelve of the
 * sixteen carry EnumMarkup attributes with a resource class, a lowercase Parameter string or both;
 * ExclusionMode, MonthlyRecurrenceMode, MonthlyRecurringWeekdayOccurrence and ComputerType have
 * none. ScheduleExclusion keeps its exclusion state in ExclusionMode and the two monthly
 * recurrence enums.
 */
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
	/// <summary>
	/// List of Authentication algorithms used by snmp.
	/// </summary>
	public enum AuthenticationAlgorithms
	{
		/// <summary>
		/// The any algorithms supported by snmp (hmac-sha-2|hmac-sha|md5)
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "any")]
		Any,
		/// <summary>
		/// The md5 algorithm.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "md5")]
		MD5,
		/// <summary>
		/// The sha1 algorithm.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "hmac-sha")]
		SHA,
		/// <summary>
		/// The sha2 algorithm.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "hmac-sha-2")]
		SHA2
	}

    /// <summary>
    /// Members carry lowercase Parameter strings but no resource class. Custom maps to "specific",
    /// the same text ScheduleExclusion writes as its date exclusion type.
    /// </summary>
    public enum Recurrence
    {
        [EnumMarkup(Parameter="specific")]
        Custom,
        [EnumMarkup(Parameter="seconds")]
        Second,
        [EnumMarkup(Parameter="minutes")]
        Minute,
        [EnumMarkup(Parameter="hours")]
        Hourly,
        [EnumMarkup(Parameter="daily")]
        Daily,
        [EnumMarkup(Parameter="weekly")]
        Weekly,
        [EnumMarkup(Parameter="monthly")]
        Monthly,
        [EnumMarkup(Parameter = "holidays")]
        Holiday,
    }

    /// <summary>
    /// Day and workday each have a separate member for the last one, and Custom covers every other
    /// measure.
    /// </summary>
    public enum MonthMeasure
    {
        [EnumMarkup(Parameter="day")]
        Day,
        [EnumMarkup(Parameter = "lastday")]
        LastDay,
        [EnumMarkup(Parameter="workday")]
        WorkDay,
        [EnumMarkup(Parameter = "lastworkday")]
        LastWorkDay,
        [EnumMarkup(Parameter="custom")]
        Custom
    }

    /// <summary>
    /// The type of ScheduleExclusion.Mode. Date is the first member and so has the value 0, which
    /// is why a new ScheduleExclusion, or an unrecognized stored type, ends up in Date mode.
    /// </summary>
    public enum ExclusionMode
    {
        Date,
        Weekday,
        Month,
        Holiday
    }

    /// <summary>
    /// Numbered and last forms for day, workday and weekday. ScheduleExclusion writes each Last
    /// member as the frequency "last", and each numbered member as its index or occurrence.
    /// </summary>
    public enum MonthlyRecurrenceMode
    {
        DayN,
        LastDay,
        WorkdayN,
        LastWorkday,
        WeekdayN,
        LastWeekday
    }

    /// <summary>
    /// Has only four occurrences; the last occurrence is expressed by
    /// MonthlyRecurrenceMode.LastWeekday instead.
    /// </summary>
    public enum MonthlyRecurringWeekdayOccurrence
    {
        First,
        Second,
        Third,
        Fourth
    }

    /// <summary>
    /// Its members carry a resource class but no Parameter. ExclusionModeSlim below has the same
    /// members minus TimeRange.
    /// </summary>
    public enum ExclusionModeAll
    {
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Days,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        TimeRange,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Weeks,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Months,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Holiday
    }

    public enum ExclusionModeSlim
    {
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Days,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Weeks,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Months,
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Schedule.R))]
        Holiday
    }

	/// <summary>
	/// Has no markup, so members are known only by their names.
	/// </summary>
	public enum ComputerType
    {
        Local,

        Remote
    }

	/// <summary>
	/// Both members carry the database resource class and a lowercase Parameter.
	/// </summary>
	public enum DatabaseType
	{
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Database.R), Parameter = "sql")]
		SQL,

		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Database.R), Parameter = "oracle")]
		Oracle
	}

	/// <summary>
	/// List of Encryption algorithms.
	/// </summary>
	public enum EncryptionAlgorithms
	{
		/// <summary>
		/// No Encryption.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "none")]
		NoEncryption,
		/// <summary>
		/// DES.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "des")]
		DES,
		/// <summary>
		/// AES.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "aes")]
		AES,
		/// <summary>
		/// TripleDES.
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "3des")]
		TripleDES,
		/// <summary>
		/// AES192
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "aes192")]
		AES192,
		/// <summary>
		/// AES256
		/// </summary>
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.SNMP.R), Parameter = "aes256")]
		AES256
	}

	/// <summary>
	/// Any comes after the five specific event kinds.
	/// </summary>
	public enum EventType
	{
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.EventLog.R), Parameter = "information")]
		Information,
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.EventLog.R), Parameter = "warning")]
		Warning,
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.EventLog.R), Parameter = "error")]
		Error,
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.EventLog.R), Parameter = "successaudit")]
		SuccessAudit,
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.EventLog.R), Parameter = "failureaudit")]
		FailureAudit,
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.EventLog.R), Parameter = "any")]
		Any
	}

    /// <summary>
    /// Undefined is the first member and so the value of an unset field.
    /// </summary>
    public enum FileUserMode
    {
        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.File.R), Parameter = "undefined")]
        Undefined,

        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.File.R), Parameter = "nouser")]
        NoUser,

        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.File.R), Parameter = "agentdefault")]
        AgentDefault,

        [EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.File.R), Parameter = "specified")]
        Specified
    }

    /// <summary>
    /// The explicit values 1 and 2 mean that 0, the value of an unset field, matches no member.
    /// </summary>
    public enum KeySequenceType
    {
        [EnumMarkup(Parameter="hotkey")]
        HotKey=1,

        [EnumMarkup(Parameter="autokey")]
        AutoKeys=2
    }

    /// <summary>
    /// Numbering starts at 1, so 0 matches no process state.
    /// </summary>
    public enum ProcessState
	{
		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Process.R), Parameter = "start")]
		Started = 1,

		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Process.R), Parameter = "end")]
		Ended = 2,

		[EnumMarkup(ResourceClass = typeof(AutoMate.Resources.Triggers.Process.R), Parameter = "hung")]
		Hung = 3,
	}

	/// <summary>
	/// The Reschedule member maps to the Parameter string "norun" rather than its own name.
	/// </summary>
	public enum ReschedulingAction
    {
        [EnumMarkup(Parameter="run")]
        Run,

        [EnumMarkup(Parameter="norun")]
        Reschedule,

        [EnumMarkup(Parameter="prompt")]
        Prompt,

        [EnumMarkup(Parameter="disable")]
        Disable
    }
}
