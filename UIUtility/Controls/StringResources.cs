namespace UIUtility.Controls
{
    /// <summary>
    /// Texts shown by the agent's windows.
    /// </summary>
    public static class StringResources
    {
        /// <summary>
        /// Title of the agent's main window, by which a second start finds it.
        /// </summary>
        public const string WindowName = "Nix Agent";
        public const string NewVoiceMail = "You have a new voice mail.";
    }
}
