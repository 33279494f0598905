using Utility.Payload;

/// <summary>
/// Builds the ack payloads that report a download job's progress and result to the server.
/// </summary>
internal static class CommandFactory
{
    internal static string CreateProgressCommand(string GIDD, string nameEXT, string percent)
    {
        return PayloadHelper.GetAckXML(GIDD, nameEXT, AgentConfig.Settings?.DeviceID, true, percent);
    }

    internal static string CreateResultCommand(string GIDD, string nameEXT, bool succeeded, string detail)
    {
        return PayloadHelper.GetAckXML(GIDD, nameEXT, AgentConfig.Settings?.DeviceID, succeeded, detail);
    }
}
