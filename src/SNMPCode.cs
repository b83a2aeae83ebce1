/*
 * Any-or-specific code choice; members carry a resource class but no Parameter name.
 */
using AutoMate.Resources.Triggers.SNMP;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum SNMPCode
    {
        [EnumMarkup(ResourceClass = typeof(R))]
        AnyCode, 

        [EnumMarkup(ResourceClass = typeof(R))]
        SpecificCode
    }
}
