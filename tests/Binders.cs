using AutoMate.Constructs.v11;
using AutoMate.Triggers;

namespace Tests
{
    /// <summary>
    /// A binder loaded from markup or from a construct alone, and a binder saved to markup alone.
    /// </summary>
    internal static class Binders
    {
        internal static T Loaded<T>(string markup) where T : IBinder, new()
        {
            var binder = new T();
            binder.Load(AmlElement.Parse(markup));
            return binder;
        }

        internal static T Loaded<T>(TriggerConstruct construct) where T : IBinder, new()
        {
            var binder = new T();
            binder.Load(construct);
            return binder;
        }

        internal static AmlElement Saved(IBinder binder)
        {
            var aml = new AmlElement(new System.Xml.Linq.XElement("TRIGGER"));
            binder.Save(aml);
            return aml;
        }
    }
}
