/*
 * XML type RecoveryKey: a drive letter together with the key protectors of its volume.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Utility.Model
{
    [Serializable]
    [XmlType("RecoveryKey")]
    public class RecoveryKeyModel
    {
        public string DriveLetter { get; set; }

        public List<VolumeKeyProtectorModel> VolumeKeyProtectors { get; set; }
    }
}
