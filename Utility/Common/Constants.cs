namespace Utility.Common
{
    /// <summary>
    /// Names shared by the agent's parts: firewall rules, folders and the service.
    /// </summary>
    public static class Constants
    {
        public const string KEOSFolderName = "KEOS";
        public const string SureVideoFolder = "SureVideo";
        public const string NixService = "NixService";
        public const string KeyResource = "NixAgentKey";

        public const string FirewallProgIdPolicy = "HNetCfg.FwPolicy2";
        public const string FirewallProgIdRule = "HNetCfg.FWRule";
        public const string FirewallInterfaceName = "Lan,Wireless";
        public const string AllFirewallInterfaces = "All";
        public const string WhitelistRuleName = "KEOS Domain Rule";
        public const string InterfaceRuleName = "KEOS Interface Rule";
        public const string MobileRuleName = "KEOS Mobile";
        public const string RestrictWebRuleDescription = "Allows outbound traffic only to the listed addresses";
        public const string BlacklistRuleDescription = "Blocks outbound traffic to the listed addresses";
        public const string MobileRuleDescription = "Allows outbound traffic on LAN and wireless interfaces only";

        /// <summary>
        /// Base address of the server that answers server-path requests: the BraroNixServerApi app setting.
        /// </summary>
        public static string BraroNixServerApi => System.Configuration.ConfigurationManager.AppSettings["BraroNixServerApi"];
    }
}
