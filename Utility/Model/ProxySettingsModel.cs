/*
 * Proxy settings serialized under the XML root ProxySettings.
 */
using System;
using System.Xml.Serialization;

namespace Utility.Model
{
    [Serializable]
    [XmlRootAttribute("ProxySettings")]
    public class ProxySettingsModel
    {
        /// <summary>
        /// ProxyEnabled is written to XML as this string element; on read, the text is lowercased
        /// and parsed, and text that is not a boolean leaves ProxyEnabled unchanged.
        /// </summary>
        [XmlElement("ProxyEnabled")]
        public string ProxyEnabledString
        {
            get { return this.ProxyEnabled.ToString(); }
            set 
            {
                bool result = false;
                if (bool.TryParse(value.ToLower(), out result))
                    this.ProxyEnabled = result;
            }
        }

        [XmlIgnore]
        public bool ProxyEnabled { get; set; }

        public string ProxyType { get; set; }

        public string ProxyServer { get; set; }

        public string ProxyPort { get; set; }
    }
}
