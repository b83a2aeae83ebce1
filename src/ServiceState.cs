/*
 * Lists service state changes, each labelled from the service resource class and given a parameter
 * name.
 */
using AutoMate.Resources.Triggers.Service;
using AutoMate.Utilities.UI.Attributes;

namespace AutoMate.Triggers.Stock
{
    public enum ServiceState
    {
        /// <summary>
        /// Hung is value 0 and the default; several parameter names are verb forms unlike the
        /// members, such as Started as "start", Stopped as "stop" and Paused as "pause".
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "hung")]
        Hung, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "start")]
        Started,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "stop")] 
        Stopped,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "resume")]
        Resumed, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "pause")]
        Paused,

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "installed")]
        Installed, 

        [EnumMarkup(ResourceClass = typeof(R),
            Parameter   = "removed")]
        Removed
    }
}
