/*
 * PerformanceBinder holds the settings of a performance-counter trigger as named values in the
 * GenericBinder store, and each property reads and writes its value under its own name. Two Load
 * and Save pairs move these settings to and from either a PerformanceTriggerConstruct or AML
 * key/value text. Both loaders fall back to the processor-time counter when the category or
 * counter comes back blank or missing. The AML loader also accepts an older set of key names,
 * which take precedence over the current ones when present.
 */
using System;
using System.ComponentModel;
using AutoMate.Common.ComponentModel;
using AutoMate.Constructs.v11;
using AutoMate.Resources.v11.Triggers;

namespace AutoMate.Triggers.Stock.Binders
{
    public class PerformanceBinder : GenericBinder
    {
        /// <summary>
        /// AML key names of the current format, used by both AML Load and AML Save.
        /// </summary>
        const string PMachine = "MACHINENAME";
        const string PCategory = "CATEGORYNAME";
        const string PCounter = "COUNTERNAME";
        const string PInstance = "INSTANCENAME";
        const string PAmount = "AMOUNT";
        const string PTimePeriod = "TIMEPERIOD";
        const string PTimePeriodUnit = "TIMEPERIODUNIT";
        const string POperator = "OPERATOR";

        /// <summary>
        /// Older AML key names, which are only read by AML Load and never written, so a trigger
        /// loaded with them is saved back under the current names.
        /// </summary>
        const string PCategoryV6 = "OBJECT";
        const string PCounterV6 = "COUNTER";
        const string PInstanceV6 = "INSTANCE";
        const string PTimePeriodUnitV6 = "MEASURE";

        /// <summary>
        /// These defaults fill in missing AML keys on load and are passed to the Set*Default
        /// writers on save.
        /// </summary>
        public const ThresholdOperator DefaultThresholdOperator = ThresholdOperator.Below;
        public const TimeUnit DefaultThresholdUnits = TimeUnit.Minutes;
        public const uint DefaultThresholdLength = 3;
        public const long DefaultThresholdValue = 10;

        /// <summary>
        /// Fallback category and counter used whenever the loaded category or counter is blank or
        /// absent.
        /// </summary>
        const string DCategory = "Processor";
        const string DCounter = "% Processor Time";

        /// <summary>
        /// Combines length and unit through GetTimeSpan; with the defaults, 3 and Minutes are
        /// passed.
        /// </summary>
        public TimeSpan ThresholdSpan { get { return GenericBinder.GetTimeSpan((int)ThresholdLength, ThresholdUnits); } }

        [ResourceDescription(typeof(TriggersResources), "FilePerformanceComputerTypeDescription", DesignerType = typeof(StringConverterListEditor))]
        [ResourceDisplayName(typeof(TriggersResources), "FilePerformanceComputerTypeDisplay")]
        public ComputerType ComputerType
        {
            // Decides whether Computer is persisted at all: when Local, both Save methods ignore
            // Computer's value.
            get { return GetValue<ComputerType>(nameof(ComputerType)); }
            set { SetValue(nameof(ComputerType), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "FilePerformanceComputerDescription")]
        [ResourceDisplayName(typeof(TriggersResources), "FilePerformanceComputerDisplay")]
        public string Computer
        {
            get { return GetString(nameof(Computer)); }
            set { SetValue(nameof(Computer), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "FilePerformanceCategoryDescription")]
        [ResourceDisplayName(typeof(TriggersResources), "FilePerformanceCategoryDisplay")]
        public string Category
        {
            get { return GetString(nameof(Category)); }
            set { SetValue(nameof(Category), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "FilePerformanceCounterDescription")]
        [ResourceDisplayName(typeof(TriggersResources), "FilePerformanceCounterDisplay")]
        public string Counter
        {
            get { return GetString(nameof(Counter)); }
            set { SetValue(nameof(Counter), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "FilePerformanceCounterDescription")]
        [ResourceDisplayName(typeof(TriggersResources), "FilePerformanceCounterDisplay")]
        public string Instance
        {
            get { return GetString(nameof(Instance)); }
            set { SetValue(nameof(Instance), value); }
        }


        [ResourceDescription(typeof(TriggersResources), "TriggersFilePerformanceThresholdValueDescription")]
        [ResourceDisplayName(typeof(TriggersResources), "TriggersFilePerformanceThresholdValueDisplay")]
        public long ThresholdValue
        {
            get { return GetValue<long>(nameof(ThresholdValue)); }
            set { SetValue(nameof(ThresholdValue), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "TriggersFilePerformanceThresholdOperatorDescription", DesignerType = typeof(StringConverterListEditor))]
        [ResourceDisplayName(typeof(TriggersResources), "TriggersFilePerformanceThresholdOperatorDisplay")]
        public ThresholdOperator ThresholdOperator
        {
            get { return GetValue<ThresholdOperator>(nameof(ThresholdOperator)); }
            set { SetValue(nameof(ThresholdOperator), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "TriggersFilePerformanceThresholdLengthDescription")]
        [ResourceDisplayName(typeof(TriggersResources), "TriggersFilePerformanceThresholdLengthDisplay")]
        public uint ThresholdLength
        {
            get { return GetValue<uint>(nameof(ThresholdLength)); }
            set { SetValue(nameof(ThresholdLength), value); }
        }

        [ResourceDescription(typeof(TriggersResources), "TriggersFilePerformanceThresholdUnitsDescription", DesignerType = typeof(StringConverterListEditor))]
        [ResourceDisplayName(typeof(TriggersResources), "TriggersFilePerformanceThresholdUnitsDisplay")]
        public TimeUnit ThresholdUnits
        {
            get { return GetValue<TimeUnit>(nameof(ThresholdUnits)); }
            set { SetValue(nameof(ThresholdUnits), value); }
        }

        /// <summary>
        /// Hidden from property browsing; neither this flag nor CounterHelp is read or written by
        /// the Load and Save methods below.
        /// </summary>
        [Browsable(false)]
        public bool ShowCounterHelp
        {
            get { return GetBoolean(nameof(ShowCounterHelp)); }
            set { SetValue(nameof(ShowCounterHelp), value); }
        }

        public string CounterHelp
        {
            get { return GetString(nameof(CounterHelp)); }
            set { SetValue(nameof(CounterHelp), value); }
        }

        #region Construct Persistence

        /// <summary>
        /// The cast below throws InvalidCastException if the construct is not a
        /// PerformanceTriggerConstruct.
        /// </summary>
        public override void Load(TriggerConstruct construct)
        {
            base.Load(construct);

            PerformanceTriggerConstruct pc = (PerformanceTriggerConstruct)construct;

            // A null or empty machine name means Local, and Computer is then left holding whatever
            // value it had before.
            ComputerType = string.IsNullOrEmpty(pc.MachineName) ? ComputerType.Local : ComputerType.Remote;
            if (ComputerType == ComputerType.Remote)
                Computer = pc.MachineName;

            Category = pc.CategoryName;
            Instance = pc.InstanceName;
            Counter = pc.CounterName;
            ThresholdValue = (long)pc.Amount;
            ThresholdOperator = pc.Operator;
            ThresholdLength = pc.TimePeriod;
            ThresholdUnits = pc.TimePeriodUnit;

            /// detect default value
            if (string.IsNullOrWhiteSpace(Category))
                Category = DCategory;

            // IsNullOrWhiteSpace also replaces a whitespace-only counter, e.g. " " becomes "%
            // Processor Time".
            if (string.IsNullOrWhiteSpace(Counter))
                Counter = DCounter;
        }

        /// <summary>
        /// Mirrors the construct Load so that a save followed by a load keeps the same settings.
        /// </summary>
        public override void Save(TriggerConstruct construct)
        {
            base.Save(construct);

            PerformanceTriggerConstruct pc = (PerformanceTriggerConstruct)construct;

            // Local is written as an empty string, which construct Load reads back as Local
            // through its IsNullOrEmpty check.
            pc.MachineName = ComputerType == ComputerType.Remote ? Computer : String.Empty;
            pc.CategoryName = Category;

            // An empty Instance is stored as null rather than an empty string.
            if (!string.IsNullOrEmpty(Instance))
                pc.InstanceName = Instance;
            else pc.InstanceName = null;

            pc.CounterName = Counter;
            pc.Amount = (UInt64)ThresholdValue;
            pc.Operator = ThresholdOperator;
            pc.TimePeriod = ThresholdLength;
            pc.TimePeriodUnit = ThresholdUnits;
        }

        #endregion
        #region AML Persistence

        /// <summary>
        /// Reads current keys first with defaults, then lets any older keys present overwrite them.
        /// </summary>
        public override void Load(IAmlReader aml)
        {
            base.Load(aml);

            // A missing machine key yields null, which selects Local on the next line.
            Computer = aml.GetStringDefault(PMachine, null);
            ComputerType = string.IsNullOrEmpty(Computer) ? ComputerType.Local : ComputerType.Remote;

            Category = aml.GetStringDefault(PCategory, DCategory);
            // Unlike the neighbouring keys, the instance has no fallback value.
            Instance = aml.GetString(PInstance);
            Counter = aml.GetStringDefault(PCounter, DCounter);
            ThresholdValue = aml.GetLongDefault(PAmount, DefaultThresholdValue);
            ThresholdOperator = aml.GetEnumDefault<ThresholdOperator>(POperator, DefaultThresholdOperator);
            ThresholdLength = aml.GetUIntegerDefault(PTimePeriod, DefaultThresholdLength);
            ThresholdUnits = aml.GetEnumDefault<TimeUnit>(PTimePeriodUnit, DefaultThresholdUnits);

            // Because the older keys are checked last, they win when both forms are present:
            // OBJECT="Memory" with CATEGORYNAME="Processor" loads Category as "Memory".
            if (aml.Has(PCategoryV6))
            {
                Category = aml.GetString(PCategoryV6);
            }

            if (aml.Has(PCounterV6))
            {
                Counter = aml.GetString(PCounterV6);
            }

            if (aml.Has(PInstanceV6))
            {
                Instance = aml.GetString(PInstanceV6);
            }

            if (aml.Has(PTimePeriodUnitV6))
            {
                // Passes the unit already read from TIMEPERIODUNIT (or its default) as the
                // fallback for the older MEASURE key.
                ThresholdUnits = aml.GetEnumDefault<TimeUnit>(PTimePeriodUnitV6, ThresholdUnits);
            }
        }

        /// <summary>
        /// Writes only the current key names, never the older ones read by AML Load.
        /// </summary>
        public override void Save(IAmlWriter aml)
        {
            base.Save(aml);

            // For Local no machine key is written, which AML Load reads back as null and therefore
            // Local.
            if (ComputerType == ComputerType.Remote)
                aml.SetString(PMachine, Computer, true);

            aml.SetString(PCategory, Category, false);

            // An empty Instance is omitted, leaving the key absent from the written AML.
            if (Instance != string.Empty)
                aml.SetString(PInstance, Instance, false);

            aml.SetString(PCounter, Counter, false);
            // The threshold settings go through the Set*Default writers together with the same
            // defaults AML Load uses for absent keys.
            aml.SetLongDefault(PAmount, ThresholdValue, DefaultThresholdValue);
            aml.SetEnumDefault(POperator, ThresholdOperator, DefaultThresholdOperator);
            aml.SetUIntegerDefault(PTimePeriod, ThresholdLength, DefaultThresholdLength);
            aml.SetEnumDefault(PTimePeriodUnit, ThresholdUnits, DefaultThresholdUnits);
        }

        #endregion
    }
}
