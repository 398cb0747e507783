// Stands in for Outlook Redemption's MAPI property access (Fields[...] / set_Fields on items, attachments
// and recipients). Not the real library: every object is a bag of named and tagged properties that the
// items it belongs to keep on disk as plain XML (see RDOMail.Save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    public abstract class RDOProps
    {
        internal readonly Dictionary<string, object> m_props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Named or tagged property: an int tag (0x0042001E), a DASL name or the name of a property.</summary>
        public RDOFields Fields => new RDOFields(this);

        public void set_Fields(object PropTag, object Value) => Set(Value, Key(PropTag));

        internal object GetField(object propTag) => m_props.TryGetValue(Key(propTag), out object v) ? v : null;

        protected T Get<T>([CallerMemberName] string name = null)
        {
            if (!m_props.TryGetValue(name, out object v) || v == null) return default(T);
            if (v is T t) return t;
            try
            {
                if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), Convert.ToInt32(v, CultureInfo.InvariantCulture));
                return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception) { return default(T); }
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            if (value == null) m_props.Remove(name); else m_props[name] = value;
        }

        internal bool Has(string name) => m_props.ContainsKey(name);

        // "http://schemas.microsoft.com/mapi/proptag/0x0042001E" and 0x0042001E name the same property.
        internal static string Key(object propTag)
        {
            if (propTag is string s)
            {
                const string proptag = "http://schemas.microsoft.com/mapi/proptag/";
                return s.StartsWith(proptag, StringComparison.OrdinalIgnoreCase) ? "0x" + s.Substring(proptag.Length + 2).ToUpperInvariant() : s;
            }
            return "0x" + Convert.ToInt32(propTag, CultureInfo.InvariantCulture).ToString("X8");
        }

        internal static COMException MapiError(string code, int hr, string text) => new COMException(code + ": " + text, hr);

        #region XML form on disk
        internal void WriteProps(XElement e)
        {
            foreach (KeyValuePair<string, object> p in m_props)
            {
                object v = p.Value is Enum ? Convert.ToInt32(p.Value) : p.Value;
                string text;
                if (v is byte[] b) text = Convert.ToBase64String(b);
                else if (v is DateTime d) text = XmlConvert.ToString(d, XmlDateTimeSerializationMode.RoundtripKind);
                else if (v is bool || v is int || v is long || v is short || v is double || v is float || v is decimal) text = Convert.ToString(v, CultureInfo.InvariantCulture).ToLowerInvariant();
                else { v = v.ToString(); text = (string)v; }
                XElement prop = new XElement("property", new XAttribute("name", p.Key), new XAttribute("type", v.GetType().Name));
                if (v is string str && !IsXmlText(str))
                {
                    prop.Add(new XAttribute("encoding", "base64"));
                    text = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(str));
                }
                prop.Value = text;
                e.Add(prop);
            }
        }

        internal void ReadProps(XElement e)
        {
            foreach (XElement prop in e.Elements("property"))
            {
                string text = prop.Value;
                if ((string)prop.Attribute("encoding") == "base64") text = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(text));
                object v;
                switch ((string)prop.Attribute("type"))
                {
                    case "Byte[]": v = Convert.FromBase64String(text); break;
                    case "DateTime": v = XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind); break;
                    case "Boolean": v = XmlConvert.ToBoolean(text); break;
                    case "Int32": v = XmlConvert.ToInt32(text); break;
                    case "Int64": v = XmlConvert.ToInt64(text); break;
                    case "Int16": v = XmlConvert.ToInt16(text); break;
                    case "Double": v = XmlConvert.ToDouble(text); break;
                    case "Single": v = XmlConvert.ToSingle(text); break;
                    case "Decimal": v = XmlConvert.ToDecimal(text); break;
                    default: v = text; break;
                }
                m_props[(string)prop.Attribute("name")] = v;
            }
        }

        private static bool IsXmlText(string s)
        {
            try { XmlConvert.VerifyXmlChars(s); return true; }
            catch (XmlException) { return false; }
        }
        #endregion
    }

    public class RDOFields
    {
        private readonly RDOProps m_owner;
        internal RDOFields(RDOProps owner) { m_owner = owner; }
        public object this[object PropTag]
        {
            get => m_owner.GetField(PropTag);
            set => m_owner.set_Fields(PropTag, value);
        }
    }
}
