using System;
using System.Collections.Concurrent;
using System.IO;

namespace LoggerdotNET
{
    public class Logger
    {
        /// <summary>
        /// Set full file path where log messages should be stored.
        /// Please make sure path exists.
        /// </summary>
        /// <param name="logPath"></param>
        public static void SetFileStoreLogPath (string logPath)
        {
            LogState.LogFilePath = logPath;
        }
        /// <summary>
        /// Log message
        /// </summary>
        /// <param name="message">Message to be logged,</param>
        public static void LogMessage(string message)
        {
            LogState.logQueue.Enqueue(new LogEntry(message));
        }

        public static void LogException(Exception exp)
        {
            LogState.logQueue.Enqueue(new LogEntry(exp.Message));
            LogState.logQueue.Enqueue(new LogEntry(exp.StackTrace));
        }

        public static void LogToFile(string path, string message)
        {
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
                using (StreamWriter streamWriter = new StreamWriter(fs))
                {
                    streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                    streamWriter.WriteLine(DateTime.Now + " :: " + message);
                    streamWriter.Flush();
                }
            } catch (Exception)
            {

            }
        }
    }
}
