/*
 * Window state changes, each labelled from the window resource class and given a parameter name.
 */
using AutoMate.Resources.Triggers.Window;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum WindowState
    {

        /// <summary>
        /// Parameter names differ from members: Closed is "close", Focused "focus" and NotFocused
        /// "background".
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "open")]
        Open,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "close")]
        Closed,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "focus")]
        Focused,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "background")]
        NotFocused
    }
}
