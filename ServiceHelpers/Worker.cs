using LoggerdotNET;

/// <summary>
/// The transfer worker: notes that a running transfer is being stopped.
/// </summary>
internal static class Worker
{
    internal static void zj()
    {
        Logger.LogMessage("Transfer aborted");
    }
}
