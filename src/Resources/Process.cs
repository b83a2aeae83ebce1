/*
 * Holds the process trigger's texts and icon. Start and end each have four forms, from combining
 * any-process or a named {0} with every time or once. The hung case has no once form. The only
 * appended fragment is the already-running condition, which begins with a space.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Process
{
    /// <summary>
    /// The texts and icon of the process trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Process";
        public const string TriggerTitle = "Process Trigger";
        public const string TriggerDescription1 = "Starts the task when a process starts, ends or stops responding.";
        public const string VectorDrawingBrush = "";
        public const string AMCMPROCESSTRIGGER_STARTNONAME_DESC = "Fires when any process starts.";
        public const string AMCMPROCESSTRIGGER_STARTONCENONAME_DESC = "Fires once when any process starts.";
        public const string AMCMPROCESSTRIGGER_STARTNAME_DESC_f = "Fires when the process {0} starts.";
        /// <summary>
        /// For example, "notepad.exe" reads: Fires once when the process notepad.exe starts.
        /// </summary>
        public const string AMCMPROCESSTRIGGER_STARTONCENAME_DESC_f = "Fires once when the process {0} starts.";
        public const string AMCMPROCESSTRIGGER_ENDNONAME_DESC = "Fires when any process ends.";
        public const string AMCMPROCESSTRIGGER_ENDONCENONAME_DESC = "Fires once when any process ends.";
        public const string AMCMPROCESSTRIGGER_ENDNAME_DESC_f = "Fires when the process {0} ends.";
        public const string AMCMPROCESSTRIGGER_ENDONCENAME_DESC_f = "Fires once when the process {0} ends.";
        public const string AMCMPROCESSTRIGGER_HUNGNONAME_DESC = "Fires when any process stops responding.";
        public const string AMCMPROCESSTRIGGER_HUNGNAME_DESC_f = "Fires when the process {0} stops responding.";
        /// <summary>
        /// The leading space lets this follow any base sentence, as in: Fires when the process
        /// app.exe ends. The process must already be running when the trigger is enabled.
        /// </summary>
        public const string AMCMPROCESSTRIGGER_ALREADYSTARTED_DESC = " The process must already be running when the trigger is enabled.";

        /// <summary>
        /// Each read returns a new Icon from Art.Blank.
        /// </summary>
        public static Icon TriggerProcess
        {
            get { return Art.Blank(); }
        }
    }
}
