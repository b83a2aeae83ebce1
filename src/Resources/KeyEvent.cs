/*
 * Holds the key trigger's texts and icon. Hot key and typed-text descriptions each come in three
 * scopes: any program, while program {1} runs, or while {1} is in the foreground. {0} is the key
 * or text in every case. The pass-through and no-erase fragments begin with a space so they can
 * follow a base sentence, as in: Fires when the hot key Ctrl+F5 is pressed in any program. The
 * keys are passed on to the program.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.KeyEvent
{
    /// <summary>
    /// The texts and icon of the key trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "Key";
        public const string TriggerTitle = "Key Trigger";
        public const string TriggerDescription1 = "Starts the task when keys are pressed or text is typed.";
        public const string VectorDrawingBrush = "";
        public const string AMCMKEYS_HOTKEY_SYSTEMWIDE_DESC_f = "Fires when the hot key {0} is pressed in any program.";
        /// <summary>
        /// The background and foreground variants differ only in their last words, and both need
        /// the program as {1}.
        /// </summary>
        public const string AMCMKEYS_HOTKEY_PROCESS_BACKGROUND_DESC_f = "Fires when the hot key {0} is pressed while {1} is running.";
        public const string AMCMKEYS_HOTKEY_PROCESS_FOREGROUND_DESC_f = "Fires when the hot key {0} is pressed while {1} is in the foreground.";
        public const string AMCMKEYS_HOTKEY_PASSTHROUGH = " The keys are passed on to the program.";
        public const string AMCMKEYS_AUTOKEY_SYSTEMWIDE_DESC_f = "Fires when the text {0} is typed in any program.";
        public const string AMCMKEYS_AUTOKEY_PROCESS_BACKGROUND_DESC_f = "Fires when the text {0} is typed while {1} is running.";
        public const string AMCMKEYS_AUTOKEY_PROCESS_FOREGROUND_DESC_f = "Fires when the text {0} is typed while {1} is in the foreground.";
        public const string AMCMKEYS_AUTOKEY_NOERASE_DESC = " The typed text is not erased.";

        /// <summary>
        /// Each read builds a new Icon through Art.Blank.
        /// </summary>
        public static Icon TriggerKeyboard
        {
            get { return Art.Blank(); }
        }
    }
}
