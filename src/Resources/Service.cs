/*
 * Holds the service trigger's texts and icon. Each of the seven state changes has two forms: any
 * service, with no values, and a named service in {0}. The one extra fragment, which begins with a
 * space, adds the condition that the service is already running. For example: Fires when the
 * service Spooler stops. The service must be running when the trigger is enabled.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Service
{
    /// <summary>
    /// The texts and icon of the service trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Service";
        public const string TriggerTitle = "Service Trigger";
        public const string TriggerDescription1 = "Starts the task when a service changes state.";
        public const string VectorDrawingBrush = "";
        /// <summary>
        /// The forms without a name take no values, so they can be used directly without
        /// formatting.
        /// </summary>
        public const string AMCMSERVICETRIGGER_STARTNONAME_DESC = "Fires when any service starts.";
        public const string AMCMSERVICETRIGGER_STOPNONAME_DESC = "Fires when any service stops.";
        public const string AMCMSERVICETRIGGER_RESUMENONAME_DESC = "Fires when any service resumes.";
        public const string AMCMSERVICETRIGGER_PAUSENONAME_DESC = "Fires when any service pauses.";
        public const string AMCMSERVICETRIGGER_HUNGNONAME_DESC = "Fires when any service stops responding.";
        public const string AMCMSERVICETRIGGER_INSTALLEDNONAME_DESC = "Fires when any service is installed.";
        public const string AMCMSERVICETRIGGER_REMOVEDNONAME_DESC = "Fires when any service is removed.";
        /// <summary>
        /// Each named form takes only the service name, which is inserted as given.
        /// </summary>
        public const string AMCMSERVICETRIGGER_STARTNAME_DESC_f = "Fires when the service {0} starts.";
        public const string AMCMSERVICETRIGGER_STOPNAME_DESC_f = "Fires when the service {0} stops.";
        public const string AMCMSERVICETRIGGER_RESUMENAME_DESC_f = "Fires when the service {0} resumes.";
        public const string AMCMSERVICETRIGGER_PAUSENAME_DESC_f = "Fires when the service {0} pauses.";
        public const string AMCMSERVICETRIGGER_HUNGNAME_DESC_f = "Fires when the service {0} stops responding.";
        public const string AMCMSERVICETRIGGER_INSTALLEDNAME_DESC_f = "Fires when the service {0} is installed.";
        public const string AMCMSERVICETRIGGER_REMOVEDNAME_DESC_f = "Fires when the service {0} is removed.";
        /// <summary>
        /// The leading space lets this follow any of the base sentences above.
        /// </summary>
        public const string AMCMSERVICETRIGGER_ALREADYSTARTED_DESC = " The service must be running when the trigger is enabled.";

        /// <summary>
        /// Each read returns a new Icon from Art.Blank.
        /// </summary>
        public static Icon TriggerService
        {
            get { return Art.Blank(); }
        }
    }
}
