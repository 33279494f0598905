/*
 * Certificate selection kinds and Wi-Fi security types.
 */
using System.ComponentModel;

namespace Utility.Enums
{
    public enum CertificateType
    {
        CERT_ALL,
        CERT_SCEP,
        CERT_GUID,
        UPLOAD,
        DELETE,
        UPDATE
    }

    public enum WifiSecurityType
    {
        /// <summary>
        /// The Description text, not the member name, is the display label, so WPA2 shows as
        /// WPA/WPA2 PSK.
        /// </summary>
        [Description("Open")]
        OPEN,
        [Description("WEP")]
        WEP,
        [Description("WPA/WPA2 PSK")]
        WPA2,
        [Description("WPA2 Enterprise")]
        WPA2_ENTERPRISE
    }
}
