using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using Utility.Model;

namespace Utility.Common
{
    /// <summary>
    /// Reads hardware details of the device for asset tracking.
    /// </summary>
    public static class AssetTrackingInfo
    {
        /// <summary>
        /// Returns the MAC address of the first working network adapter as MacDetailsModel XML.
        /// </summary>
        public static string GetMacAddresses()
        {
            NetworkInterface adapter = NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && nic.GetPhysicalAddress().GetAddressBytes().Length > 0)
                .OrderBy(nic => nic.OperationalStatus == OperationalStatus.Up ? 0 : 1)
                .FirstOrDefault();

            var details = new MacDetailsModel { MacAddress = adapter?.GetPhysicalAddress().ToString() ?? string.Empty };
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(MacDetailsModel)).Serialize(writer, details);
                return writer.ToString();
            }
        }
    }
}
