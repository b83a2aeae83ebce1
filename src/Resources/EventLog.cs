/*
 * Holds the event log trigger's texts and icon. The base sentence names the log. The source, type,
 * category and description fragments each begin with a space and carry no period. Chaining
 * "System", then source "Disk", then type "Error" reads: Watches the System event log for events
 * from source Disk of type Error.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.EventLog
{
    /// <summary>
    /// The texts and icon of the event log trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Event Log";
        public const string TriggerTitle = "Event Log Trigger";
        public const string TriggerDescription1 = "Starts the task when an event is written to an event log.";
        public const string VectorDrawingBrush = "";
        public const string AMCMEVENTLOG_DESC_f = "Watches the {0} event log";
        public const string AMCMEVENTLOG_SOURCE_DESC_f = " for events from source {0}";
        public const string AMCMEVENTLOG_TYPE_DESC_f = " of type {0}";
        public const string AMCMEVENTLOG_CATEG_DESC_f = " in category {0}";
        public const string AMCMEVENTLOG_DESCRIPTION_DESC_f = " whose description matches {0}";
        public const string ApplicationEnumlabel = "Application";
        /// <summary>
        /// The all-sources and all-categories labels hold the same text but are separate constants.
        /// </summary>
        public const string TriggersEventGeneralAllSources = "All";
        public const string TriggersEventGeneralCategoryAll = "All";

        /// <summary>
        /// Every read builds a new Icon through Art.Blank, so callers get a distinct object each
        /// time.
        /// </summary>
        public static Icon TriggerEventLog
        {
            get { return Art.Blank(); }
        }
    }
}
