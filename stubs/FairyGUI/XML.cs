// Stands in for FairyGUI's runtime (FairyGUI.Utils.XML): a parsed XML element, the form in which
// the views under Assets/UI are read and handed to ConstructFromXML.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace FairyGUI.Utils
{
    public class XML
    {
        internal readonly XElement element;

        public XML(string text)
        {
            element = XElement.Parse(text);
        }

        internal XML(XElement element)
        {
            this.element = element;
        }

        internal string name
        {
            get { return element.Name.LocalName; }
        }

        internal string GetAttribute(string attrName)
        {
            XAttribute a = element.Attribute(attrName);
            return a == null ? null : a.Value;
        }

        internal string GetAttribute(string attrName, string defValue)
        {
            string v = GetAttribute(attrName);
            return v ?? defValue;
        }

        internal int GetAttributeInt(string attrName, int defValue)
        {
            int i;
            string v = GetAttribute(attrName);
            return v != null && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defValue;
        }

        internal float GetAttributeFloat(string attrName, float defValue)
        {
            float f;
            string v = GetAttribute(attrName);
            return v != null && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defValue;
        }

        internal bool GetAttributeBool(string attrName, bool defValue)
        {
            string v = GetAttribute(attrName);
            // Only the exact text "true" gives true here, so "True", an empty value or any other
            // text gives false. FairyGUI's XML parses the value as a bool, which accepts "True",
            // and falls back to the default when the value is empty or cannot be parsed.
            return v == null ? defValue : v == "true";
        }

        /// <summary>"a,b" split on commas; null when the attribute is absent.</summary>
        internal string[] GetAttributeArray(string attrName)
        {
            string v = GetAttribute(attrName);
            return v == null ? null : (v.Length == 0 ? new string[0] : v.Split(','));
        }

        internal float[] GetAttributeFloats(string attrName)
        {
            string[] arr = GetAttributeArray(attrName);
            if (arr == null)
                return null;
            float[] r = new float[arr.Length];
            for (int i = 0; i < arr.Length; i++)
                float.TryParse(arr[i], NumberStyles.Float, CultureInfo.InvariantCulture, out r[i]);
            return r;
        }

        internal string text
        {
            get { return element.Value; }
        }

        internal XML GetNode(string selector)
        {
            XElement e = element.Element(selector);
            return e == null ? null : new XML(e);
        }

        internal List<XML> Elements()
        {
            List<XML> list = new List<XML>();
            foreach (XElement e in element.Elements())
                list.Add(new XML(e));
            return list;
        }

        internal List<XML> Elements(string selector)
        {
            List<XML> list = new List<XML>();
            foreach (XElement e in element.Elements(selector))
                list.Add(new XML(e));
            return list;
        }
    }
}
