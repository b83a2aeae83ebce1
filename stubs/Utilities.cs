// Stands in for the host: help topics, the host library's suite setting and the enum markup attribute.
using System;
using AutoMate.Triggers;

namespace AutoMate.Utilities.v11
{
    public enum HelpTopics
    {
        AMP_Overview_Trigger_Schedule,
        AMP_Overview_Trigger_Service,
        ART018,
        ART020,
        ART021,
        ART023,
        ART024,
        CMS1002,
        CMS1003,
        CMS1004,
        CMS1006,
        CMS1007,
        HelpP4DTriggerIdle,
        HelpP4DTriggerProcess,
        HelpP4DTriggerSNMP,
        HelpP4DTriggerSharePoint,
        HelpP4DTriggerStartup,
        HelpP4DTriggerWindow,
        HelpTriggerIdle,
        HelpTriggerProcess,
        HelpTriggerSNMP,
        HelpTriggerSharePoint,
        HelpTriggerStartup,
        HelpTriggerWindow,
        SimpleOla_Trigger_Schedule,
        SimpleOla_Trigger_Service,
        TriggerWMILinux,
        TriggerWMIWindows
    }

    public class Library
    {
        /// <summary>
        /// The host setting for the suite it runs as; triggers and binders read it.
        /// </summary>
        public static HostSuite Installed { get; set; }

        public HostSuite Suite
        {
            get { return Installed; }
        }
    }
}

namespace AutoMate.Utilities.UI.Attributes
{
    /// <summary>
    /// Parameter is the word stored in markup; ResourceClass and LabelResource give the label.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMarkupAttribute : Attribute
    {
        public Type ResourceClass { get; set; }
        public string Parameter { get; set; }
        public string LabelResource { get; set; }
    }
}
