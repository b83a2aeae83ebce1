/*
 * Gives the event-log trigger its display text, icons and help topic, and summarizes an
 * EventLogBinder's filter into a StringBuilder. The log name is written unconditionally. Source,
 * type and category are added only when the source is not the "all" marker, and the description
 * filter comes last when one is set.
 */
using System;
using System.Text;
using AutoMate.Constructs.v11;
using AutoMate.Resources.Triggers.EventLog;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    [Trigger("ameventlogtrigger",
        Construct = typeof(EventLogTriggerConstruct),
        Binder = typeof(EventLogBinder),
        LicenseId = "48A7DD51-5587-4190-AF7D-B01D705A3295")]
    public class EventLogTrigger : Trigger
    {
        /// <summary>
        /// This Source value means no narrowing by source; Describe compares it case-insensitively,
        /// so "ALL" or "All" match too.
        /// </summary>
        public const string AllEvents = "all";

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
            get { return R.TriggerEventLog.GetSize16(); }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get { return R.TriggerEventLog.GetSize24(); }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get { return R.TriggerEventLog.GetSize32(); }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get { return R.TriggerEventLog.GetSize48(); }
        }

        public override System.Drawing.Icon TriggerIcon64
        {
            get { return R.TriggerEventLog.GetSize64(); }
        }

        public override HelpTopics HelpTopic
        {
            get
            {
                // Enterprise hosts get ART020, and any other suite gets CMS1003.
                if (Library.Suite == HostSuite.Enterprise)
                    return HelpTopics.ART020;
                return HelpTopics.CMS1003;
            }
        }

        protected override void Describe(IBinder binder, StringBuilder sb)
        {
            var b = (EventLogBinder)binder;

            //Build the description
            sb.AppendFormat(R.AMCMEVENTLOG_DESC_f, b.Log);
            // When Source equals "all" in any case, the type and category lines are skipped. Any
            // other Source, including null or empty, writes them, and the source itself is named
            // only when it is non-empty.
            if (!string.Equals(b.Source, AllEvents, StringComparison.InvariantCultureIgnoreCase))
            {
                if (!string.IsNullOrEmpty(b.Source))
                    sb.AppendFormat(R.AMCMEVENTLOG_SOURCE_DESC_f, b.Source);

                sb.AppendFormat(R.AMCMEVENTLOG_TYPE_DESC_f, b.Type.GetLabel());
                sb.AppendFormat(R.AMCMEVENTLOG_CATEG_DESC_f, b.Category);
            }
            // This check is independent of the source check, so a description filter is shown even
            // when all sources are watched.
            if (!string.IsNullOrEmpty(b.Description))
                sb.AppendFormat(R.AMCMEVENTLOG_DESCRIPTION_DESC_f, b.Description);
        }
    }
}
