namespace LoggerdotNET
{
    /// <summary>
    /// One message waiting in the log queue.
    /// </summary>
    public class LogEntry
    {
        public LogEntry(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
