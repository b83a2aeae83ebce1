/*
 * Any-or-specific community choice; AnyCommunity is value 0, the value an unset field holds.
 */
using AutoMate.Resources.Triggers.SNMP;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum SNMPCommunity
    {
        [EnumMarkup(ResourceClass = typeof(R))]
        AnyCommunity, 

        [EnumMarkup(ResourceClass = typeof(R))]
        SpecificCommunity
    }
}
