/*
 * Holds the performance trigger's texts and icon. Four base sentences cover the choices of an
 * instance and a remote computer, and the extra values shift the placeholder numbers; these
 * strings take values even without the _f suffix. Threshold fragments begin with a space. For
 * example, "% Processor Time", "Processor", instance "_Total", then above 90 for 5 seconds reads:
 * Watches the counter '% Processor Time' of Processor, instance _Total. Fires when it stays above
 * 90 for 5 seconds.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Performance
{
    /// <summary>
    /// The texts and icon of the performance trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Performance";
        public const string TriggerTitle = "Performance Trigger";
        public const string TriggerDescription1 = "Starts the task when a performance counter passes a threshold.";
        public const string VectorDrawingBrush = "";
        public const string AMCMPERF_COUNTERCATEG_DESC = "Watches the counter '{0}' of {1}.";
        public const string AMCMPERF_COUNTERCATEGINSTANCE_DESC = "Watches the counter '{0}' of {1}, instance {2}.";
        public const string AMCMPERF_COUNTERCATEG_REMOTE_DESC = "Watches the counter '{0}' of {1} on computer {2}.";
        /// <summary>
        /// This string has four values: the computer is {3} here but {2} in the remote form without
        /// an instance.
        /// </summary>
        public const string AMCMPERF_COUNTERCATEGINSTANCE_REMOTE_DESC = "Watches the counter '{0}' of {1}, instance {2}, on computer {3}.";
        public const string AMCMPERF_THRESHOLD_ABOVE_DESC = " Fires when it rises above {0}.";
        /// <summary>
        /// The interval forms add {1} as a count and {2} as a unit word.
        /// </summary>
        public const string AMCMPERF_THRESHOLD_ABOVE_INTERVAL_DESC = " Fires when it stays above {0} for {1} {2}.";
        public const string AMCMPERF_THRESHOLD_BELOW_DESC = " Fires when it falls below {0}.";
        public const string AMCMPERF_THRESHOLD_BELOW_INTERVAL_DESC = " Fires when it stays below {0} for {1} {2}.";

        public static Icon TriggerPerformance
        {
            get { return Art.Blank(); }
        }
    }
}
