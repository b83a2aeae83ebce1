/*
 * Lists three rescheduling choices, each bound through EnumMarkup to a lowercase parameter name
 * and no resource class.
 */
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum ReschedulingTime
    {
        [EnumMarkup(Parameter = "settime")]
        SetTime,

        [EnumMarkup(Parameter = "launchtime")]
        LaunchTime,

        [EnumMarkup(Parameter = "disable")]
        Disable
    }
}
