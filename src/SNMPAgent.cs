/*
 * Any-or-specific host choice; AnyHost is value 0 and therefore the default.
 */
using AutoMate.Resources.Triggers.SNMP;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum SNMPAgent
    {
        [EnumMarkup(ResourceClass = typeof(R))]
        AnyHost, 

        [EnumMarkup(ResourceClass = typeof(R))]
        SpecificHost
    }
}
