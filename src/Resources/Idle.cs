/*
 * Holds the idle trigger's texts and icon. Its one description formats {0} with "g", which for a
 * TimeSpan gives the short general form, so one hour five minutes prints as 1:05:00.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Idle
{
    /// <summary>
    /// The texts and icon of the idle trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Idle";
        public const string TriggerTitle = "Idle Trigger";
        public const string TriggerDescription1 = "Starts the task when the computer has been idle for a while.";
        public const string VectorDrawingBrush = "";
        public const string AMCMIDLE_DESC_f = "Fires when the computer has been idle for {0:g} (h:mm:ss).";

        public static Icon TriggerIdle
        {
            get { return Art.Blank(); }
        }
    }
}
