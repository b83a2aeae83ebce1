/*
 * Selects a web or a list scope; Web is value 0, so it is what an unset field holds.
 */
using AutoMate.Resources.Triggers.SharePoint;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum ScopeType
    {
        [EnumMarkup(ResourceClass = typeof(R),
           Parameter    = "web")]
        Web,

        [EnumMarkup(ResourceClass = typeof(R),
           Parameter    = "list")]
        List
    }
}
