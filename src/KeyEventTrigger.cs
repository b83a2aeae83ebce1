/*
 * Gives the keyboard trigger its display text, icons and help topic, and describes a
 * KeyEventBinder as either a hotkey or an auto-keys sequence. Both branches share one pattern. The
 * trigger is described as system-wide when no process is required, and otherwise as tied to a
 * named process in the background or foreground depending on focus. One optional trailing note
 * follows.
 */
using AutoMate.Constructs.v11;
using AutoMate.Resources.Triggers.KeyEvent;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    [Trigger("amkeytrigger",
        Construct = typeof(KeyTriggerConstruct),
        Binder = typeof(KeyEventBinder),
        LicenseId = "87EF6DE9-FA06-4EDB-A1D0-C8A81855CB1A")]
    public class KeyEventTrigger : Trigger
    {
        public override string VectorDrawingBrush
        {
            get { return R.VectorDrawingBrush; }
        }

        public override string Label
        {
            get { return R.TriggerLabel; }
        }

        public override string Title
        {
            get { return R.TriggerTitle; }
        }

        public override string Description
        {
            get { return R.TriggerDescription1; }
        }

        public override System.Drawing.Icon TriggerIcon16
        {
            get { return R.TriggerKeyboard.GetSize16(); }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get { return R.TriggerKeyboard.GetSize24(); }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get { return R.TriggerKeyboard.GetSize32(); }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get { return R.TriggerKeyboard.GetSize48(); }
        }

        public override System.Drawing.Icon TriggerIcon64
        {
            get { return R.TriggerKeyboard.GetSize64(); }
        }

        public override HelpTopics HelpTopic
        {
            get
            {
                // Enterprise hosts get ART023, and any other suite gets CMS1006.
                if (Library.Suite == HostSuite.Enterprise)
                    return HelpTopics.ART023;
                return HelpTopics.CMS1006;
            }
        }

        protected override void Describe(IBinder binder, System.Text.StringBuilder sb)
        {
            var b = (KeyEventBinder)binder;

            // Any SequenceType other than HotKey or AutoKeys appends nothing at all.
            if (b.SequenceType == KeySequenceType.HotKey)
            {
                // Process and focus pick one of three formats. No process gives the system-wide
                // format, a process without focus gives the background format, and a process with
                // focus gives the foreground format. IsFocusRequired is not read when no process
                // is required.
                if (!b.IsProcessRequired)
                {
                    sb.AppendFormat(R.AMCMKEYS_HOTKEY_SYSTEMWIDE_DESC_f, b.HotKey);
                }
                else
                {
                    if (!b.IsFocusRequired)
                        sb.AppendFormat(R.AMCMKEYS_HOTKEY_PROCESS_BACKGROUND_DESC_f, b.HotKey, b.ProcessName);
                    else
                        sb.AppendFormat(R.AMCMKEYS_HOTKEY_PROCESS_FOREGROUND_DESC_f, b.HotKey, b.ProcessName);
                }

                // The pass-through note is added when the flag is set, which is the opposite of
                // the auto-keys branch, where the note appears only when a flag is off.
                if (b.PassthroughHotKey)
                    sb.Append(R.AMCMKEYS_HOTKEY_PASSTHROUGH);

            }
            else if (b.SequenceType == KeySequenceType.AutoKeys)
            {
                if (!b.IsProcessRequired)
                {
                    sb.AppendFormat(R.AMCMKEYS_AUTOKEY_SYSTEMWIDE_DESC_f, b.AutoKeys);
                }
                else
                {
                    if (!b.IsFocusRequired)
                        sb.AppendFormat(R.AMCMKEYS_AUTOKEY_PROCESS_BACKGROUND_DESC_f, b.AutoKeys, b.ProcessName);
                    else
                        sb.AppendFormat(R.AMCMKEYS_AUTOKEY_PROCESS_FOREGROUND_DESC_f, b.AutoKeys, b.ProcessName);
                }

                // The note appears only when EraseText is false; with erasing on, the description
                // ends after the process part.
                if (!b.EraseText)
                    sb.Append(R.AMCMKEYS_AUTOKEY_NOERASE_DESC);

            }
        }
    }
}
