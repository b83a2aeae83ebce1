// Stands in for the host: the resource-backed property attributes and the host's trigger resources.
using System;
using System.ComponentModel;
using AutoMate.Triggers;

namespace AutoMate.Common.ComponentModel
{
    public class ResourceDisplayNameAttribute : DisplayNameAttribute
    {
        public ResourceDisplayNameAttribute(Type resourceClass, string key)
            : base(EnumExtension.ResourceText(resourceClass, key))
        {
        }
    }

    public class ResourceDescriptionAttribute : DescriptionAttribute
    {
        public ResourceDescriptionAttribute(Type resourceClass, string key)
            : base(EnumExtension.ResourceText(resourceClass, key))
        {
        }

        public Type DesignerType { get; set; }
    }

    /// <summary>
    /// The editor the host's property grid uses for a list of choices; nothing here shows one.
    /// </summary>
    public class StringConverterListEditor
    {
    }
}

namespace AutoMate.Resources.v11.Triggers
{
    public static class TriggersResources
    {
        public const string FilePerformanceComputerTypeDescription = "Whether the counter is read on this computer or on a remote one.";
        public const string FilePerformanceComputerTypeDisplay = "Computer type";
        public const string FilePerformanceComputerDescription = "The remote computer that the counter is read on.";
        public const string FilePerformanceComputerDisplay = "Computer";
        public const string FilePerformanceCategoryDescription = "The performance object that holds the counter.";
        public const string FilePerformanceCategoryDisplay = "Category";
        public const string FilePerformanceCounterDescription = "The performance counter to watch.";
        public const string FilePerformanceCounterDisplay = "Counter";
        public const string TriggersFilePerformanceThresholdValueDescription = "The value the counter is compared with.";
        public const string TriggersFilePerformanceThresholdValueDisplay = "Threshold";
        public const string TriggersFilePerformanceThresholdOperatorDescription = "Whether the counter must rise above or fall below the threshold.";
        public const string TriggersFilePerformanceThresholdOperatorDisplay = "Operator";
        public const string TriggersFilePerformanceThresholdLengthDescription = "How long the counter must stay past the threshold.";
        public const string TriggersFilePerformanceThresholdLengthDisplay = "Duration";
        public const string TriggersFilePerformanceThresholdUnitsDescription = "The unit of the duration.";
        public const string TriggersFilePerformanceThresholdUnitsDisplay = "Duration unit";
    }
}
