using System;
using System.Globalization;
using System.Xml;

namespace DG.Utils.Net.DGServer
{
    /// <summary>
    /// The named values that go to and come back from the DGServer licence server, as one XML text:
    /// each value is an element named after its key under a "msg" root.
    /// </summary>
    public class DGXMLMessage
    {
        private XmlDocument _xdoc = new XmlDocument();

        public DGXMLMessage(string sKey, object value)
        {
            _xdoc.AppendChild(_xdoc.CreateElement("msg"));
            AddValue(sKey, value);
        }

        /// <summary>
        /// Reads a reply text from the server.
        /// </summary>
        public DGXMLMessage(string sXML)
        {
            _xdoc.XmlResolver = null;
            _xdoc.LoadXml(sXML);
        }

        /// <summary>
        /// Sets the value of a key; a key that is already there gets the new value.
        /// </summary>
        public void AddValue(string sKey, object value)
        {
            XmlElement xe = _xdoc.DocumentElement[sKey];
            if (xe == null)
                xe = (XmlElement)_xdoc.DocumentElement.AppendChild(_xdoc.CreateElement(sKey));
            xe.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value of a key, or "" when the message does not hold it.
        /// </summary>
        public string GetValue(string sKey)
        {
            XmlElement xe = _xdoc.DocumentElement[sKey];
            return xe == null ? "" : xe.InnerText;
        }

        public int GetValueInt(string sKey)
        {
            int i;
            return int.TryParse(GetValue(sKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
        }

        public bool GetValueBool(string sKey)
        {
            string s = GetValue(sKey);
            return s == "1" || string.Equals(s, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        public DateTime GetValueDateTime(string sKey)
        {
            DateTime dt;
            return DateTime.TryParse(GetValue(sKey), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? dt : DateTime.MinValue;
        }

        /// <summary>
        /// The message as the XML text that the service operations take.
        /// </summary>
        public string ToStream()
        {
            return _xdoc.OuterXml;
        }
    }
}
