/*
 * Lists the schedule recurrence modes, each labelled from the schedule resource class and
 * serialized under a parameter name.
 */
using AutoMate.Resources.Triggers.Schedule;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum ScheduleMode
    {
        /// <summary>
        /// Parameter names do not follow member names: Day is "daily", Week "weekly", Month
        /// "monthly", Custom "specific" and Holiday "holidays", so lookups must use the attribute
        /// text.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "daily")]
        Day, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "hours")]
        Hour,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "minutes")]
        Minute, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "seconds")]
        Second,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "weekly")]
        Week,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "monthly")]
        Month,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "specific")]
        Custom,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "holidays")]
        Holiday
    }
}
