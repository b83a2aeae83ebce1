/*
 * Threshold comparison direction with explicit values: Below is 0 and Above is 1, though Above is
 * declared first.
 */
using AutoMate.Resources.Triggers.Performance;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum ThresholdOperator
    {
        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "above")]
        Above     = 1,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "below")] 
        Below     = 0
    }
}
