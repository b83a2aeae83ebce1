// Stands in for the host: the trigger base class, its registration attribute and the enum helpers.
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using AutoMate.Utilities.UI.Attributes;
using AutoMate.Utilities.v11;

namespace AutoMate.Triggers
{
    /// <summary>
    /// The suites the host ships as; the running one is Library.Installed.
    /// </summary>
    public enum HostSuite
    {
        Enterprise,
        ObraNix,
        SimpleOla,
        TaskService,
        Windows
    }

    public enum LicenseType
    {
        ProductionLicense
    }

    /// <summary>
    /// Marks a trigger class; the host finds triggers by this attribute and creates the binder and
    /// construct types it names. The licence fields are data only: this stand-in decides nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TriggerAttribute : Attribute
    {
        public TriggerAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public Type Construct { get; set; }
        public Type Binder { get; set; }
        public string LicenseId { get; set; }
        public LicenseType LicenseNeeded { get; set; }
    }

    public abstract class Trigger
    {
        private readonly Library library = new Library();

        public abstract string VectorDrawingBrush { get; }
        public abstract string Label { get; }
        public abstract string Title { get; }
        public abstract string Description { get; }
        public abstract Icon TriggerIcon16 { get; }
        public abstract Icon TriggerIcon24 { get; }
        public abstract Icon TriggerIcon32 { get; }
        public abstract Icon TriggerIcon48 { get; }
        public abstract Icon TriggerIcon64 { get; }
        public abstract HelpTopics HelpTopic { get; }

        public Library Library
        {
            get { return library; }
        }

        /// <summary>
        /// The text the host shows for a trigger's settings.
        /// </summary>
        public string Describe(IBinder binder)
        {
            var sb = new StringBuilder();
            Describe(binder, sb);
            return sb.ToString();
        }

        protected virtual void Describe(IBinder binder, StringBuilder sb)
        {
        }
    }

    public static class EnumExtension
    {
        private static EnumMarkupAttribute Markup(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttribute<EnumMarkupAttribute>();
        }

        /// <summary>
        /// The word stored in markup: the member's Parameter, else its lower-cased name.
        /// </summary>
        public static string GetParameter(this Enum value)
        {
            var markup = Markup(value);
            return markup != null && markup.Parameter != null ? markup.Parameter : value.ToString().ToLower();
        }

        public static string GetLabel(this Enum value)
        {
            var markup = Markup(value);
            if (markup == null)
                return value.ToString();
            return ResourceText(markup.ResourceClass, markup.LabelResource ?? value.ToString()) ?? value.ToString();
        }

        /// <summary>
        /// The text under a key of a resource class, or null when it has none.
        /// </summary>
        internal static string ResourceText(Type resourceClass, string key)
        {
            var field = resourceClass == null ? null : resourceClass.GetField(key, BindingFlags.Public | BindingFlags.Static);
            return field == null ? null : field.GetValue(null) as string;
        }
    }
}
