// Stands in for the host: task markup, one trigger element whose attributes hold the settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace AutoMate.Triggers
{
    public interface IAmlReader
    {
        bool Has(string key);
        string GetString(string key);
        bool GetBoolean(string key);
        string GetStringDefault(string key, string defaultValue);
        bool GetBooleanDefault(string key, bool defaultValue);
        int GetIntegerDefault(string key, int defaultValue);
        long GetLongDefault(string key, long defaultValue);
        uint GetUIntegerDefault(string key, uint defaultValue);
        T GetEnumDefault<T>(string key, T defaultValue) where T : struct;
        string[] GetStringArray(string key, char separator);
        string[] GetStringArrayDefault(string key, char separator, string[] defaultValue);
        string[] GetStringDateTimeArray(string key, char separator);
    }

    /// <summary>
    /// The bool of SetString and the array setters changes nothing here: no caller shows what it
    /// is for.
    /// </summary>
    public interface IAmlWriter
    {
        void SetString(string key, string value, bool flag = false);
        void SetStringDefault(string key, string value, string defaultValue);
        void SetBoolean(string key, bool value);
        void SetBooleanDefault(string key, bool value, bool defaultValue);
        void SetIntegerDefault(string key, int value, int defaultValue);
        void SetLongDefault(string key, long value, long defaultValue);
        void SetUIntegerDefault(string key, uint value, uint defaultValue);
        void SetEnum<T>(string key, T value) where T : struct;
        void SetEnumDefault<T>(string key, T value, T defaultValue) where T : struct;
        void SetStringArray(string key, string[] values, char separator, bool flag = false);
        void SetStringDateTimeArray(string key, string[] values, char separator, bool flag = false);
    }

    /// <summary>
    /// Reads and writes one trigger element such as &lt;AMFILETRIGGER FOLDER="/data/in" /&gt;.
    /// Booleans are YES/NO, enums their EnumMarkup parameter, and a value that does not parse
    /// reads as the default.
    /// </summary>
    public class AmlElement : IAmlReader, IAmlWriter
    {
        public AmlElement(XElement element)
        {
            Element = element;
        }

        public XElement Element { get; private set; }

        public static AmlElement Parse(string markup)
        {
            return new AmlElement(XElement.Parse(markup));
        }

        public override string ToString()
        {
            return Element.ToString();
        }

        public bool Has(string key)
        {
            return Element.Attribute(key) != null;
        }

        public string GetString(string key)
        {
            return GetStringDefault(key, string.Empty);
        }

        public bool GetBoolean(string key)
        {
            return GetBooleanDefault(key, false);
        }

        public string GetStringDefault(string key, string defaultValue)
        {
            var attribute = Element.Attribute(key);
            return attribute == null ? defaultValue : attribute.Value;
        }

        public bool GetBooleanDefault(string key, bool defaultValue)
        {
            return Has(key) ? string.Equals(GetString(key), "YES", StringComparison.OrdinalIgnoreCase) : defaultValue;
        }

        public int GetIntegerDefault(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(key), out value) ? value : defaultValue;
        }

        public long GetLongDefault(string key, long defaultValue)
        {
            long value;
            return long.TryParse(GetString(key), out value) ? value : defaultValue;
        }

        public uint GetUIntegerDefault(string key, uint defaultValue)
        {
            uint value;
            return uint.TryParse(GetString(key), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Matches the member's parameter or its name, ignoring case.
        /// </summary>
        public T GetEnumDefault<T>(string key, T defaultValue) where T : struct
        {
            var text = GetString(key);
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(((Enum)(object)value).GetParameter(), text, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(value.ToString(), text, StringComparison.OrdinalIgnoreCase))
                    return value;
            }
            return defaultValue;
        }

        public string[] GetStringArray(string key, char separator)
        {
            return Split(GetString(key), separator);
        }

        public string[] GetStringArrayDefault(string key, char separator, string[] defaultValue)
        {
            return Has(key) ? GetStringArray(key, separator) : defaultValue;
        }

        public string[] GetStringDateTimeArray(string key, char separator)
        {
            return Split(GetString(key), separator);
        }

        /// <summary>
        /// A null value writes nothing; an empty one writes the key.
        /// </summary>
        public void SetString(string key, string value, bool flag = false)
        {
            Element.SetAttributeValue(key, value);
        }

        public void SetStringDefault(string key, string value, string defaultValue)
        {
            SetString(key, value == defaultValue ? null : value);
        }

        public void SetBoolean(string key, bool value)
        {
            SetString(key, value ? "YES" : "NO");
        }

        public void SetBooleanDefault(string key, bool value, bool defaultValue)
        {
            SetString(key, value == defaultValue ? null : value ? "YES" : "NO");
        }

        public void SetIntegerDefault(string key, int value, int defaultValue)
        {
            SetString(key, value == defaultValue ? null : value.ToString());
        }

        public void SetLongDefault(string key, long value, long defaultValue)
        {
            SetString(key, value == defaultValue ? null : value.ToString());
        }

        public void SetUIntegerDefault(string key, uint value, uint defaultValue)
        {
            SetString(key, value == defaultValue ? null : value.ToString());
        }

        public void SetEnum<T>(string key, T value) where T : struct
        {
            SetString(key, ((Enum)(object)value).GetParameter());
        }

        public void SetEnumDefault<T>(string key, T value, T defaultValue) where T : struct
        {
            SetString(key, value.Equals(defaultValue) ? null : ((Enum)(object)value).GetParameter());
        }

        public void SetStringArray(string key, string[] values, char separator, bool flag = false)
        {
            SetString(key, Join(values, separator));
        }

        public void SetStringDateTimeArray(string key, string[] values, char separator, bool flag = false)
        {
            SetString(key, Join(values, separator));
        }

        /// <summary>
        /// An item that would not come back whole from Split is put in quotes, with its own quotes
        /// doubled; a lone empty item is quoted so that it is not read as no items.
        /// </summary>
        private static string Join(string[] values, char separator)
        {
            return string.Join(separator.ToString(), values.Select(value => value ?? string.Empty).Select(value =>
                value.Length == 0 && values.Length > 1
                || value.Length > 0 && value.IndexOf('"') < 0 && value.Count(c => c == '%') % 2 == 0 && Split(value, separator).Length == 1
                    ? value
                    : "\"" + value.Replace("\"", "\"\"") + "\""));
        }

        /// <summary>
        /// Splits at the separator, but not inside quotes or inside a %...% expression such as
        /// %DateSerial(2027,01,04)%. Empty text is no items.
        /// </summary>
        private static string[] Split(string text, char separator)
        {
            var items = new List<string>();
            if (string.IsNullOrEmpty(text))
                return items.ToArray();
            var item = new StringBuilder();
            bool quoted = false, expression = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    item.Append(text[++i]);
                else if (c == '"')
                    quoted = !quoted;
                else if (c == separator && !quoted && !expression)
                {
                    items.Add(item.ToString());
                    item.Clear();
                }
                else
                {
                    if (c == '%' && !quoted)
                        expression = !expression;
                    item.Append(c);
                }
            }
            items.Add(item.ToString());
            return items.ToArray();
        }
    }
}
