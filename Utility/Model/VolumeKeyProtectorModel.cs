/*
 * Carries a protector identifier and a numerical password as plain strings for XML serialization,
 * where the XmlType attribute names the type VolumeKeyProtector.
 */
using System;
using System.Xml.Serialization;

namespace Utility.Model
{
    /// <summary>
    /// Volume Key Protector Model
    /// </summary>

    [Serializable]
    [XmlType("VolumeKeyProtector")]
    public class VolumeKeyProtectorModel
    {
        /// <summary>
        /// Both fields stay null until set; the properties store values unchecked.
        /// </summary>
        private string m_ProtectorID;
        private string m_NumericalPassword;

        /// <summary>
        /// VolumeKeyProtector ProtectorID
        /// </summary>
        public string ProtectorID
        {
            get { return m_ProtectorID; }
            set { m_ProtectorID = value; }
        }
        /// <summary>
        /// VolumeKeyProtector NumericalPassword
        /// </summary>
        public string NumericalPassword
        {
            get { return m_NumericalPassword; }
            set { m_NumericalPassword = value; }
        }
    }
}
