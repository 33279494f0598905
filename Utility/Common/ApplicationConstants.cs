namespace Utility.Common
{
    /// <summary>
    /// Store apps that are part of Windows: the start-up helper reports them as not to be removed.
    /// Entries are package names, the AppID that the helper selects for each package.
    /// </summary>
    public static class ApplicationConstants
    {
        public static readonly string[] SystemApps =
        {
            "Microsoft.AAD.BrokerPlugin",
            "Microsoft.AccountsControl",
            "Microsoft.LockApp",
            "Microsoft.MicrosoftEdge",
            "Microsoft.Windows.CloudExperienceHost",
            "Microsoft.Windows.ContentDeliveryManager",
            "Microsoft.Windows.Cortana",
            "Microsoft.Windows.SecHealthUI",
            "Microsoft.Windows.ShellExperienceHost",
            "Microsoft.Windows.StartMenuExperienceHost"
        };
    }
}
