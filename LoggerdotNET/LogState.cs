using System.Threading;

namespace LoggerdotNET
{
    /// <summary>
    /// Holds the log queue and the file it is written to; a background thread drains the queue.
    /// </summary>
    public static class LogState
    {
        public static string LogFilePath;
        public static BlockingQueue<LogEntry> logQueue = new BlockingQueue<LogEntry>(100);

        static LogState()
        {
            Thread writer = new Thread(WriteEntries);
            writer.IsBackground = true;
            writer.Start();
        }

        private static void WriteEntries()
        {
            while (true)
            {
                LogEntry entry = logQueue.Dequeue();
                string path = LogFilePath;
                if (!string.IsNullOrWhiteSpace(path))
                {
                    Logger.LogToFile(path, entry.Message);
                }
            }
        }
    }
}
