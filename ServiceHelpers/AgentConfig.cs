using Utility.Settings;

/// <summary>
/// The agent's settings, as the service keeps them.
/// </summary>
internal static class AgentConfig
{
    internal static NixSettings Settings
    {
        get
        {
            return SettingsHelper.Load();
        }
    }
}
