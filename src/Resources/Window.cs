/*
 * Holds the window trigger's texts and icon. The base sentences cover opening, closing, focus and
 * background, each for any window or a window titled {0}. Only opening and closing have once
 * forms. The fragments that follow begin with a space and add the focus, class, handle, delay,
 * child-window and object conditions.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.Window
{
    /// <summary>
    /// The texts and icon of the window trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Window";
        public const string TriggerTitle = "Window Trigger";
        public const string TriggerDescription1 = "Starts the task when a window opens, closes or changes focus.";
        public const string VectorDrawingBrush = "";
        public const string AMCMWINDOWTRIGGER_APPEARNOTITLE_DESC = "Fires when any window opens.";
        public const string AMCMWINDOWTRIGGER_APPEARONCENOTITLE_DESC = "Fires once when any window opens.";
        public const string AMCMWINDOWTRIGGER_APPEARTITLE_DESC_f = "Fires when the window {0} opens.";
        public const string AMCMWINDOWTRIGGER_APPEARONCETITLE_DESC_f = "Fires once when the window {0} opens.";
        public const string AMCMWINDOWTRIGGER_DISAPPEARNOTITLE_DESC = "Fires when any window closes.";
        public const string AMCMWINDOWTRIGGER_DISAPPEARONCENOTITLE_DESC = "Fires once when any window closes.";
        public const string AMCMWINDOWTRIGGER_DISAPPEARTITLE_DESC_f = "Fires when the window {0} closes.";
        public const string AMCMWINDOWTRIGGER_DISAPPEARONCETITLE_DESC_f = "Fires once when the window {0} closes.";
        public const string AMCMWINDOWTRIGGER_FOCUSNOTITLE_DESC = "Fires when any window is focused.";
        public const string AMCMWINDOWTRIGGER_FOCUSTITLE_DESC_f = "Fires when the window {0} is focused.";
        /// <summary>
        /// This fragment takes no values and follows a focus sentence, as in: Fires when the window
        /// Report is focused. The window need not keep the focus.
        /// </summary>
        public const string NotHoldFocus = " The window need not keep the focus.";
        public const string AMCMWINDOWTRIGGER_BACKGROUNDNOTITLE_DESC = "Fires when any window goes to the background.";
        public const string AMCMWINDOWTRIGGER_BACKGROUNDTITLE_DESC_f = "Fires when the window {0} goes to the background.";
        /// <summary>
        /// The class and handle fragments each insert their value as given.
        /// </summary>
        public const string AMWINDOW_CLASS_f = " Window class {0}.";
        public const string AMWINDOW_HANDLE_f = " Window handle {0}.";
        /// <summary>
        /// The "g" format of a TimeSpan prints 30 seconds as 0:00:30.
        /// </summary>
        public const string AMCMWINDOWTRIGGER_DELAY_DESC_f = " Waits {0:g} (h:mm:ss) before firing.";
        public const string AMFOCUSEDWINDOW_GETCHILDFOCUSED_DESC = " Child windows count too.";
        /// <summary>
        /// {0} takes the objects as one string, for example text of the form Name=OK, Role=button.
        /// </summary>
        public const string AMWINDOW_OBJECTS_f = " The window must hold the objects {0}.";

        /// <summary>
        /// Each read returns a new Icon from Art.Blank.
        /// </summary>
        public static Icon TriggerWindow
        {
            get { return Art.Blank(); }
        }
    }
}
