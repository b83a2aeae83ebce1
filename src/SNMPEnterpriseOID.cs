/*
 * Any-or-specific enterprise OID choice; labels come from the SNMP resource class R.
 */
using AutoMate.Resources.Triggers.SNMP;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum SNMPEnterpriseOID
    {
        [EnumMarkup(ResourceClass = typeof(R))]
        AnyEnterpriseOID, 

        [EnumMarkup(ResourceClass = typeof(R))]
        SpecificEnterpriseOID
    }
}
