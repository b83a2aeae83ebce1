/*
 * Holds the WMI trigger's texts and icon. The base sentence is local, with just the query, or
 * remote, with the query and a computer in {1}. The namespace and user fragments begin with a
 * space so they can follow it. For example: Runs the query SELECT * FROM Win32_Process on this
 * computer. Namespace root\cimv2.
 */
using System.Drawing;

namespace AutoMate.Resources.Triggers.WMI
{
    /// <summary>
    /// The texts and icon of the WMI trigger.
    /// </summary>
    public static class R
    {
        public const string TriggerLabel = "WMI";
        public const string TriggerTitle = "WMI Trigger";
        public const string TriggerDescription1 = "Starts the task when a WMI query returns results.";
        public const string VectorDrawingBrush = "";
        public const string TriggerSDWMILocal = "Runs the query {0} on this computer.";
        public const string TriggerSDWMIRemote = "Runs the query {0} on the computer {1}.";
        public const string TriggerSDWMINamespace = " Namespace {0}.";
        public const string TriggerSDWMIUsername = " Connects as user {0}.";

        /// <summary>
        /// Each read builds a new Icon through Art.Blank.
        /// </summary>
        public static Icon TriggerWMI
        {
            get { return Art.Blank(); }
        }
    }
}
