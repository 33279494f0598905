using LoggerdotNET;

/// <summary>
/// The transfer worker: notes that a running transfer is being stopped.
/// </summary>
internal static class Worker
{
    internal static void LogAbort()
    {
        Logger.LogMessage("Transfer aborted");
    }
}
