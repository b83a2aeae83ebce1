/*
 * Holds the startup trigger's texts and icon. It has two sets of label, title and short
 * description: the plain set and a Bpa set that covers only user logon. Three description
 * sentences cover the service starting, any user logging in, or a listed user logging in.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Startup
{
    /// <summary>
    /// The texts and icon of the startup trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Startup";
        public const string TriggerTitle = "Startup Trigger";
        public const string TriggerDescription1 = "Starts the task when the task service starts or a user logs in.";
        public const string VectorDrawingBrush = "";
        /// <summary>
        /// The Bpa texts mirror the three plain ones above.
        /// </summary>
        public const string TriggerLabelBpa = "Logon";
        public const string TriggerTitleBpa = "Logon Trigger";
        public const string TriggerDescriptionBpa1 = "Starts the task when a user logs in.";
        public const string AMCMSTARTUPTRIGGER_SERVICESTARTS_DESC = "Fires when the task service starts.";
        public const string AMCMSTARTUPTRIGGER_USERLOGSIN_NOUSER_DESC = "Fires when any user logs in.";
        /// <summary>
        /// {0} takes the user list as one ready-made string, for example "alice, bob".
        /// </summary>
        public const string AMCMSTARTUPTRIGGER_USERLOGSIN_USERS_DESC_f = "Fires when one of these users logs in: {0}.";

        /// <summary>
        /// Each read returns a new Icon from Art.Blank.
        /// </summary>
        public static Icon TriggerStartup
        {
            get { return Art.Blank(); }
        }
    }
}
