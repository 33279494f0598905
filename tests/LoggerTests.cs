using System;
using System.IO;
using System.Threading;
using LoggerdotNET;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void QueuedMessagesAreWrittenToTheLogFile()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
        Logger.SetFileStoreLogPath(path);
        Logger.LogMessage("first message");
        Logger.LogException(new InvalidOperationException("broken job"));

        string text = string.Empty;
        for (int i = 0; i < 100 && !text.Contains("broken job"); i++)
        {
            Thread.Sleep(50);
            try { text = File.Exists(path) ? File.ReadAllText(path) : string.Empty; }
            catch (IOException) { }   // the writer has the file open: read again
        }

        Assert.Contains(" :: first message", text);
        Assert.True(text.IndexOf("first message") < text.IndexOf("broken job"));
    }
}
