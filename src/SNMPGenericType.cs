/*
 * Lists the SNMP generic trap types plus an AnyType wildcard, each tied to a resource class for
 * its label and to a lowercase parameter name.
 */
using AutoMate.Resources.Triggers.SNMP;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum SNMPGenericType
    {
        /// <summary>
        /// Because AnyType takes value 0, each trap member sits one above its SNMPv1 generic-trap
        /// number (ColdStart is 1 here but 0 in the protocol, EnterpriseSpecific 7 versus 6), so a
        /// direct cast between the two is off by one.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "any")]
        AnyType, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "coldstart")] 
        ColdStart,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "warmstart")]
        WarmStart, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "linkdown")]
        LinkDown,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "linkup")]
        LinkUp, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "auhtenticationfailure")]
        AuthenticationFailure, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "egpneighborloss")]
        EGPNeighborLoss, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "enterprisespecific")]
        EnterpriseSpecific
    }
}
