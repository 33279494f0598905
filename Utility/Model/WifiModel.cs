using System.Collections.Generic;
using System.Xml.Serialization;

namespace Utility.Model
{
    /// <summary>
    /// WifiModel conatins all the settings of wifi details
    /// </summary>
    [XmlRoot("WifiDetails")]
    public class WifiModel
    {
        /// <summary>
        /// Get/Set for Wifi Settings Model
        /// </summary>
        [XmlElement("WifiDetail")]
        public List<WifiConfigurationModel> wifiSettingsModel { get; set; }
    }
}
