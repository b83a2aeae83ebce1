using System.Drawing;

namespace AutoMate.Resources.Triggers.SNMP
{
    /// <summary>
    /// The texts and icon of the SNMP trap trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "SNMP Trap";
        public const string TriggerTitle = "SNMP Trap Trigger";
        public const string TriggerDescription1 = "Starts the task when an SNMP trap is received.";
        public const string VectorDrawingBrush = "";
        public const string TriggerSDSNMP = "Fires on SNMP traps from any host";
        public const string TriggerSDSNMP_IpRange = "Fires on SNMP traps from the addresses {0} to {1}";
        public const string TriggerSDSNMP_Community = ", community {0}";
        public const string TriggerSDSNMP_Enterprise = ", enterprise {0}";
        public const string TriggerSDSNMP_GenericType = ", generic type {0}";
        public const string TriggerSDSNMP_SpecificType = ", specific type {0}";
        public const string TriggerSDSNMP_OID = ". Object identifiers are kept as numbers";
        public const string TriggerSDSNMP_TimeValues = ". Time values are kept as numbers";

        /// <summary>
        /// Each read builds a new Icon through Art.Blank.
        /// </summary>
        public static Icon TriggerSNMP
        {
            get { return Art.Blank(); }
        }
    }
}
