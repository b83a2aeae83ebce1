// Stands in for the host: the window and control property sets the window trigger filters on.
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoMate.Accessibility.Bindings
{
    public class WindowPropertySetBinding
    {
        public string WindowTitle { get; set; }
        public string WindowClass { get; set; }
        public string WindowHandle { get; set; }
        public bool IsFilteredByWindowTitle { get; set; }
        public bool IsFilteredByWindowClass { get; set; }
        public bool IsFilteredByWindowHandle { get; set; }
    }

    public class ObjectPropertyBinding
    {
        public ObjectPropertyBinding()
        {
        }

        public ObjectPropertyBinding(string name, string value, bool isEnabled)
        {
            Name = name;
            Value = value;
            IsEnabled = isEnabled;
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// One control the window must contain, told by its properties; a new set filters.
    /// </summary>
    public class ObjectPropertySetBinding
    {
        public ObjectPropertySetBinding()
        {
            ObjectProperties = new ObservableCollection<ObjectPropertyBinding>();
            IsFilteringEnabled = true;
        }

        public ObservableCollection<ObjectPropertyBinding> ObjectProperties { get; private set; }
        public bool IsFilteringEnabled { get; set; }

        public string Description
        {
            get { return string.Join(", ", ObjectProperties.Where(p => p.IsEnabled).Select(p => p.Name + "=" + p.Value)); }
        }
    }
}
