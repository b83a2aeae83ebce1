// Stands in for the host: the stored trigger constructs, plain data the binders copy to and from.
using System.Collections;
using System.Collections.Generic;
using System.Net;
using AutoMate.Triggers.Stock;

namespace AutoMate.Constructs.v11
{
    public enum TimeUnit
    {
        Seconds,
        Minutes
    }

    public enum ScheduleType
    {
        Day,
        Hour,
        Minute,
        Second,
        Week,
        Month,
        Custom,
        Holiday,
        Date,
        Weekly,
        Monthly
    }

    public enum MonthlyScheduleDay
    {
        Day,
        Workday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday
    }

    public class TriggerConstruct
    {
    }

    public class FileTriggerConstruct : TriggerConstruct
    {
        public string Folder { get; set; }
        public bool SubFolders { get; set; }
        public bool WaitForAccess { get; set; }
        public int PollingInterval { get; set; }
        public bool IsIntegratedFileSystem { get; set; }
        public bool FileAdded { get; set; }
        public bool FileRemoved { get; set; }
        public bool FileModified { get; set; }
        public bool FileRenamed { get; set; }
        public bool FolderAdded { get; set; }
        public bool FolderRemoved { get; set; }
        public bool FolderRenamed { get; set; }
        public bool FolderModified { get; set; }
        public int FileCount { get; set; }
        public int FolderCount { get; set; }
        public int FileSize { get; set; }
        public int FolderSize { get; set; }
        public string Domain { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Include { get; set; }
        public string Exclude { get; set; }
        public FileUserMode UserMode { get; set; }
    }

    public class IdleTriggerConstruct : TriggerConstruct
    {
        public int Delay { get; set; }
        public TimeUnit Measure { get; set; }
    }

    public class KeyTriggerConstruct : TriggerConstruct
    {
        public KeySequenceType KeyType { get; set; }
        public string Keys { get; set; }
        public bool PassThrough { get; set; }
        public bool EraseText { get; set; }
        public string Process { get; set; }
        public bool Foreground { get; set; }
    }

    public class PerformanceTriggerConstruct : TriggerConstruct
    {
        public string MachineName { get; set; }
        public string CategoryName { get; set; }
        public string CounterName { get; set; }
        public string InstanceName { get; set; }
        public ulong Amount { get; set; }
        public ThresholdOperator Operator { get; set; }
        public uint TimePeriod { get; set; }
        public TimeUnit TimePeriodUnit { get; set; }
    }

    public class ProcessTriggerConstruct : TriggerConstruct
    {
        public ProcessState Action { get; set; }
        public string ProcessName { get; set; }
        public bool Started { get; set; }
        public bool TriggerOnce { get; set; }
    }

    public class DatabaseTriggerConstruct : TriggerConstruct
    {
        public DatabaseType DatabaseType { get; set; }
        public string Server { get; set; }
        public bool UseWindowsAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Database { get; set; }
        public int NotificationPort { get; set; }
        public string Table { get; set; }
        public bool Insert { get; set; }
        public bool Delete { get; set; }
        public bool Update { get; set; }
        public bool Drop { get; set; }
        public bool Alter { get; set; }
    }

    public class EventLogTriggerConstruct : TriggerConstruct
    {
        public string LogType { get; set; }
        public string EventSource { get; set; }
        public EventType EventType { get; set; }
        public string EventCategory { get; set; }
        public string EventDescription { get; set; }
    }

    public class ServiceTriggerConstruct : TriggerConstruct
    {
        public ServiceState Action { get; set; }
        public string ServiceName { get; set; }
        public bool Started { get; set; }
    }

    public class StartupTriggerConstruct : TriggerConstruct
    {
        private ArrayList user = new ArrayList();

        public bool ServiceStarts { get; set; }

        public ArrayList User
        {
            get { return user; }
        }
    }

    public class SharePointTriggerConstruct : TriggerConstruct
    {
        public string SiteURL { get; set; }
        public ScopeType Scope { get; set; }
        public string List { get; set; }
        public bool ItemAdded { get; set; }
        public bool ItemUpdated { get; set; }
        public bool ItemDeleted { get; set; }
        public bool ItemCheckedIn { get; set; }
        public bool ItemCheckedOut { get; set; }
        public bool ItemUncheckedOut { get; set; }
        public bool ItemFileMoved { get; set; }
        public bool ItemAttachmentAdded { get; set; }
        public bool ItemAttachmentDeleted { get; set; }
        public bool FieldAdded { get; set; }
        public bool FieldUpdated { get; set; }
        public bool FieldDeleted { get; set; }
        public bool EmailReceived { get; set; }
        public bool WorkflowStarted { get; set; }
        public bool WorkflowPostponed { get; set; }
        public bool WorkflowCompleted { get; set; }
        public bool ListAdded { get; set; }
        public bool ListDeleted { get; set; }
        public bool GroupAdded { get; set; }
        public bool GroupUpdated { get; set; }
        public bool GroupDeleted { get; set; }
        public bool GroupUserAdded { get; set; }
        public bool GroupUserDeleted { get; set; }
        public bool RoleDefinitionAdded { get; set; }
        public bool RoleDefinitionUpdated { get; set; }
        public bool RoleDefinitionDeleted { get; set; }
        public bool RoleAssignmentAdded { get; set; }
        public bool RoleAssignmentDeleted { get; set; }
        public string Domain { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public FileUserMode UserMode { get; set; }
    }

    public class SNMPCredential
    {
        public string ID { get; set; }
        public string User { get; set; }
        public AuthenticationAlgorithms AuthenticationAlgorithm { get; set; }
        public string AuthenticationPassword { get; set; }
        public EncryptionAlgorithms EncryptionAlgorithm { get; set; }
        public string PrivacyPassword { get; set; }
    }

    public class SNMPTriggerConstruct : TriggerConstruct
    {
        public SNMPTriggerConstruct()
        {
            Credentials = new ArrayList();
        }

        public string IPStart { get; set; }
        public string IPEnd { get; set; }
        public string Community { get; set; }
        public string Enterprise { get; set; }
        public SNMPGenericType GenericType { get; set; }
        public string SpecificType { get; set; }
        public ArrayList Credentials { get; set; }
        public bool AcceptUnathenticatedTrap { get; set; }
        public bool OIDStringNotation { get; set; }
        public bool TimetickStringNotation { get; set; }
    }

    public class WMITriggerConstruct : TriggerConstruct
    {
        public string MachineName { get; set; }
        public string Namespace { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string WQLQuery { get; set; }
        public int IntervalInSeconds { get; set; }
    }

    public class WindowControl
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Class { get; set; }
        public string Xpos { get; set; }
        public string Ypos { get; set; }
        public string Type { get; set; }
        public bool CheckName { get; set; }
        public bool CheckValue { get; set; }
        public bool CheckClass { get; set; }
        public bool CheckPosition { get; set; }
        public bool CheckType { get; set; }
    }

    public class WindowTriggerConstruct : TriggerConstruct
    {
        private readonly List<WindowControl> windowControl = new List<WindowControl>();

        public WindowState Action { get; set; }
        public bool TriggerOnce { get; set; }
        public bool HoldFocus { get; set; }
        public bool CheckTitle { get; set; }
        public bool CheckClass { get; set; }
        public bool CheckHandle { get; set; }
        public string Title { get; set; }
        public string Class { get; set; }
        public int Handle { get; set; }
        public bool ChildWindow { get; set; }
        public bool ContainsControls { get; set; }
        public int Delay { get; set; }

        public List<WindowControl> WindowControl
        {
            get { return windowControl; }
        }

        /// <summary>
        /// The stored text is HTML-escaped; this turns it back into plain text.
        /// </summary>
        public void ConvertHTMLToEsc()
        {
            Convert(WebUtility.HtmlDecode);
        }

        public void ConvertEscToHTML()
        {
            Convert(WebUtility.HtmlEncode);
        }

        private void Convert(System.Func<string, string> convert)
        {
            Title = convert(Title);
            Class = convert(Class);
            foreach (var control in windowControl)
            {
                control.ID = convert(control.ID);
                control.Name = convert(control.Name);
                control.Value = convert(control.Value);
                control.Class = convert(control.Class);
                control.Xpos = convert(control.Xpos);
                control.Ypos = convert(control.Ypos);
                control.Type = convert(control.Type);
            }
        }
    }

    /// <summary>
    /// The fields the two stored forms of a schedule exclusion share.
    /// </summary>
    public abstract class ScheduleExclusionFields
    {
        protected ScheduleExclusionFields()
        {
            Weeks = new List<string>();
            Months = new List<string>();
        }

        public string Day { get; set; }
        public string HolidayCountry { get; set; }
        public List<string> Weeks { get; private set; }
        public List<string> Months { get; private set; }
        public MonthlyScheduleDay Scalar { get; set; }
        public string Frequency { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }

    public class ExcludeSchedule : ScheduleExclusionFields
    {
        public ScheduleType Type { get; set; }
    }

    public class ExclusionPeriod : ScheduleExclusionFields
    {
        public ScheduleType ScheduleType { get; set; }

        public static ExclusionPeriod FromExcludeSchedule(ExcludeSchedule schedule)
        {
            var period = new ExclusionPeriod
            {
                ScheduleType = schedule.Type,
                Day = schedule.Day,
                HolidayCountry = schedule.HolidayCountry,
                Scalar = schedule.Scalar,
                Frequency = schedule.Frequency,
                StartTime = schedule.StartTime,
                EndTime = schedule.EndTime
            };
            period.Weeks.AddRange(schedule.Weeks);
            period.Months.AddRange(schedule.Months);
            return period;
        }
    }

    public class ScheduleTriggerConstruct : TriggerConstruct
    {
        public ScheduleTriggerConstruct()
        {
            Day = new List<string>();
            Month = new List<string>();
            HolidayList = new List<string>();
            ExclusionSchedules = new ArrayList();
        }

        public ScheduleType ScheduleType { get; set; }
        public string Frequency { get; set; }
        public List<string> Day { get; private set; }
        public List<string> Month { get; private set; }
        public List<string> HolidayList { get; private set; }
        public int MonthInterval { get; set; }
        public MonthlyScheduleDay Measure { get; set; }
        public string LastLaunchDate { get; set; }
        public string NextLaunchDate { get; set; }
        public ArrayList ExclusionSchedules { get; private set; }
        public string End { get; set; }
        public bool Possible { get; set; }
        public ReschedulingAction OnTaskLate { get; set; }
        public ReschedulingTime Reschedule { get; set; }
    }
}
