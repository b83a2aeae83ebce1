/*
 * Ordinal week positions, each naming its own label resource key as well as a lowercase parameter
 * name.
 */
using AutoMate.Resources.Triggers.Schedule;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum WeekIndex
    {
        /// <summary>
        /// First through Fourth take values 0 to 3 and Last takes 4; the comma after Last adds no
        /// member.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R),
            LabelResource   = "EnumLabelFirst2",
            Parameter       = "first")]
        First,

        [EnumMarkup(ResourceClass = typeof(R),
            LabelResource   = "EnumLabelSecond2",
            Parameter       = "second")]
        Second,

        [EnumMarkup(ResourceClass = typeof(R),
            LabelResource   = "EnumLabelThird2",
            Parameter       = "third")]
        Third,

        [EnumMarkup(ResourceClass = typeof(R),
            LabelResource   = "EnumLabelFourth2",
            Parameter       = "fourth")]
        Fourth,

        [EnumMarkup(ResourceClass = typeof(R),
            LabelResource   = "EnumLabelLast2",
            Parameter       = "last")]
        Last,
    }
}
