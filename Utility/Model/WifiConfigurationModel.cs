using Utility.Enums;

namespace Utility.Model
{
    /// <summary>
    /// WifiConfigurationModel class for wifi credentials
    /// </summary>
    public class WifiConfigurationModel
    {
        //member variabes
        private string m_SSID;
        private string m_UserName;
        private WifiSecurityType m_SecurityType;
        private string m_Password;
        private bool m_AutoConnect;
        private bool m_HiddenNetwork;

        /// <summary>
        /// Constructor: WifiConfigurationModel
        /// </summary>
        /// <param name="ssid">ssid</param>
        /// <param name="userName">userName</param>
        /// <param name="password">password</param>
        /// <param name="autoConnect">autoConnect</param>
        /// <param name="hiddenNetwork">hiddenNetwork</param>
        /// <param name="securityType">securityType</param>
        public WifiConfigurationModel(string ssid, string userName, string password, WifiSecurityType securityType, bool autoConnect,
            bool hiddenNetwork)
        {
            SSID = ssid;
            UserName = userName;
            Password = password;
            SecurityType = securityType;
            AutoConnect = autoConnect;
            HiddenNetwork = hiddenNetwork;               
        }

        /// <summary>
        /// wifi ssid
        /// </summary>
        public string SSID
        {
            get { return m_SSID; }
            set { m_SSID = value; }
        }
        /// <summary>
        /// wifi userName
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }
        /// <summary>
        /// wifi securityType
        /// </summary>
        public WifiSecurityType SecurityType
        {
            get { return m_SecurityType; }
            set { m_SecurityType = value; }
        }
        /// <summary>
        /// wifi password
        /// </summary>
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        /// <summary>
        /// wifi autoConnect
        /// </summary>
        public bool AutoConnect
        {
            get { return m_AutoConnect; }
            set { m_AutoConnect = value; }
        }
        /// <summary>
        /// wifi hiddenNetwork
        /// </summary>
        public bool HiddenNetwork
        {
            get { return m_HiddenNetwork; }
            set { m_HiddenNetwork = value; }
        }
    }
}
