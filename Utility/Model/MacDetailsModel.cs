using System;
using System.Xml.Serialization;

namespace Utility.Model
{
    [Serializable]
    [XmlRoot("MacDetails")]
    public class MacDetailsModel
    {
        public string MacAddress { get; set; }
    }
}
