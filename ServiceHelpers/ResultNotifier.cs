using System.IO;
using LoggerdotNET;

/// <summary>
/// Tells how a download ended: whether the saved file is there, and the message for the log.
/// </summary>
internal static class ResultNotifier
{
    internal static bool NotifyResult(bool debugMode, string fileName, bool ignoreSSL, bool showDL, string token)
    {
        bool saved = File.Exists(fileName);
        if (debugMode)
        {
            Logger.LogMessage(string.Format("Download of {0}: saved {1}", fileName, saved));
        }
        return saved;
    }

    internal static void WriteMessage(string message, bool succeeded)
    {
        Logger.LogMessage((succeeded ? string.Empty : "Error: ") + message);
    }
}
