/*
 * Gives the performance-counter trigger its display text, icons and help topic, and describes a
 * PerformanceBinder as the watched counter followed by its threshold. The counter part picks one
 * of four formats, depending on local versus remote and whether an instance is set. The threshold
 * part is left out for one exact setting, and otherwise picks above or below wording, with or
 * without an interval.
 */
using System.Text;
using AutoMate.Constructs.v11;
using AutoMate.Resources.Triggers.Performance;
using AutoMate.Triggers.Stock.Binders;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers.Stock
{
    [Trigger("amperformancetrigger",
        Construct = typeof(PerformanceTriggerConstruct),
        Binder = typeof(PerformanceBinder),
        LicenseId = "A9271235-048C-4543-AC72-B9BF16564C55")]
    public class PerformanceTrigger : Trigger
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
            get { return R.TriggerPerformance.GetSize16(); }
        }

        public override System.Drawing.Icon TriggerIcon24
        {
            get { return R.TriggerPerformance.GetSize24(); }
        }

        public override System.Drawing.Icon TriggerIcon32
        {
            get { return R.TriggerPerformance.GetSize32(); }
        }

        public override System.Drawing.Icon TriggerIcon48
        {
            get { return R.TriggerPerformance.GetSize48(); }
        }

        public override System.Drawing.Icon TriggerIcon64
        {
            get { return R.TriggerPerformance.GetSize64(); }
        }

        public override HelpTopics HelpTopic
        {
            get
            {
                // Enterprise hosts get ART024, and any other suite gets CMS1007.
                if (Library.Suite == HostSuite.Enterprise)
                    return HelpTopics.ART024;
                return HelpTopics.CMS1007;
            }
        }

        protected override void Describe(IBinder binder, StringBuilder sb)
        {
            // The cast requires a PerformanceBinder; any other binder type throws.
            var b = (PerformanceBinder)binder;

            //Simple Description = '{counter}' of {category} > {instance} > {computer}
            if (b.ComputerType == ComputerType.Local)
            {
                // A null or empty instance selects the shorter format, which has no instance
                // argument.
                if (string.IsNullOrEmpty(b.Instance))
                {
                    sb.AppendFormat(R.AMCMPERF_COUNTERCATEG_DESC,
                        b.Counter,
                        b.Category);
                }
                else
                {
                    sb.AppendFormat(R.AMCMPERF_COUNTERCATEGINSTANCE_DESC,
                        b.Counter,
                        b.Category,
                        b.Instance);
                }
            }
            else
            {
                // Every ComputerType other than Local is treated as remote and passes the computer
                // name as the last format argument.
                if (string.IsNullOrEmpty(b.Instance))
                {
                    sb.AppendFormat(R.AMCMPERF_COUNTERCATEG_REMOTE_DESC,
                        b.Counter,
                        b.Category,
                        b.Computer);
                }
                else
                {
                    sb.AppendFormat(R.AMCMPERF_COUNTERCATEGINSTANCE_REMOTE_DESC,
                        b.Counter,
                        b.Category,
                        b.Instance,
                        b.Computer);
                }
            }

            //     > threshold
            if (!(b.ThresholdOperator == ThresholdOperator.Above && b.ThresholdValue == 10 && b.ThresholdLength == 3 &&
                  b.ThresholdUnits == TimeUnit.Seconds))
            {
                // The enclosing check skips all threshold text only for exactly Above, value 10,
                // length 3 and seconds. Changing any one of these, for example the value to 12,
                // writes the above wording with 12.
                if (b.ThresholdOperator == ThresholdOperator.Below)
                {
                    // A 3-second interval omits length and unit. For example, Below with value 5,
                    // length 3 and seconds gives the short below text with 5, while length 10 in
                    // seconds gives the interval text with 5, 10 and the seconds label.
                    if (b.ThresholdLength == 3 && b.ThresholdUnits == TimeUnit.Seconds)
                    {
                        sb.AppendFormat(R.AMCMPERF_THRESHOLD_BELOW_DESC,
                            b.ThresholdValue);
                    }
                    else
                    {
                        sb.AppendFormat(R.AMCMPERF_THRESHOLD_BELOW_INTERVAL_DESC,
                            b.ThresholdValue,
                            b.ThresholdLength,
                            b.ThresholdUnits.GetLabel());
                    }
                }
                else
                {
                    // Every operator other than Below lands here and uses the above wording. The
                    // short form is reached only with a value other than 10, because Above with
                    // 10, 3 and seconds was excluded earlier.
                    if (b.ThresholdLength == 3 && b.ThresholdUnits == TimeUnit.Seconds)
                    {
                        sb.AppendFormat(R.AMCMPERF_THRESHOLD_ABOVE_DESC,
                            b.ThresholdValue);
                    }
                    else
                    {
                        sb.AppendFormat(R.AMCMPERF_THRESHOLD_ABOVE_INTERVAL_DESC,
                            b.ThresholdValue,
                            b.ThresholdLength,
                            b.ThresholdUnits.GetLabel());
                    }
                }
            }
        }
    }
}
