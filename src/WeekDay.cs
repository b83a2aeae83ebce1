/*
 * Lists weekdays, each labelled from the schedule resource class and given a lowercase parameter
 * name.
 */
using AutoMate.Resources.Triggers.Schedule;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum WeekDay
    {
        /// <summary>
        /// Monday is value 0 and Sunday 6, unlike System.DayOfWeek where Sunday is 0, so casting
        /// between the two shifts every day.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "monday")]
        Monday,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "tuesday")]
        Tuesday,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "wednesday")]
        Wednesday,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "thursday")]
        Thursday,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "friday")]
        Friday,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "saturday")]
        Saturday,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "sunday")]
        Sunday
    }
}
