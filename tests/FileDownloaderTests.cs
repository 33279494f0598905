using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SQLiteUtility;
using Utility.Enums;
using Xunit;

// The tests share the agent's settings file and database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// FileDownloader against a server on 127.0.0.1 that serves one file, with ranges, and the same
/// file in numbered pieces. Under Mono the service can't be reached, so the result payload is kept
/// in NIXSM_JOBS.
/// </summary>
public class FileDownloaderTests : IDisposable
{
    private static readonly byte[] Content = Enumerable.Range(0, 50000).Select(i => (byte)(i % 251)).ToArray();
    private readonly HttpListener listener = new HttpListener();
    private readonly string baseUrl;
    private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");

    public FileDownloaderTests()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        listener.BeginGetContext(Serve, null);
    }

    private void Serve(IAsyncResult result)
    {
        HttpListenerContext context;
        try
        {
            context = listener.EndGetContext(result);
            listener.BeginGetContext(Serve, null);
        }
        catch (Exception)
        {
            return;
        }
        HttpListenerResponse response = context.Response;
        int start = 0, end = Content.Length;
        if (context.Request.Url.AbsolutePath == "/piece")
        {
            start = Math.Min(int.Parse(context.Request.QueryString["index"]) * 8192, Content.Length);
            end = Math.Min(start + 8192, Content.Length);
        }
        else if (context.Request.Url.AbsolutePath != "/file")
        {
            response.StatusCode = 404;
            response.Close();
            return;
        }
        else if (context.Request.Headers["Range"] != null)
        {
            start = int.Parse(context.Request.Headers["Range"].Split('=', '-')[1]);
            response.StatusCode = 206;
        }
        response.AddHeader("Accept-Ranges", "bytes");
        response.ContentLength64 = end - start;
        try
        {
            response.OutputStream.Write(Content, start, end - start);
            response.Close();
        }
        catch (Exception)
        {
            response.Abort();
        }
    }

    public void Dispose()
    {
        listener.Close();
        File.Delete(path);
    }

    private static string NewJob()
    {
        string gidd = Guid.NewGuid().ToString();
        DBUtility.ExecuteQueryForUpdate("INSERT INTO JobBase (GIDD, status) VALUES (@gid, @status)",
            new[] { "gid", "status" }, new[] { gidd, JobStatus.InProgress.ToString() });
        return gidd;
    }

    /// <summary>
    /// The JobBase row and the result job of the download, once its progress is 100.
    /// </summary>
    private static string WaitForResult(string gidd)
    {
        for (int i = 0; i < 100; i++)
        {
            string row = DBUtility.ExecuteQuery("SELECT b.status, b.download_progress, j.JOB_NAME, instr(j.JOB_XML, '<IsSuccess>True</IsSuccess>') > 0 FROM JobBase b JOIN NIXSM_JOBS j ON instr(j.JOB_XML, '<JobID>' || b.GIDD || '</JobID>') > 0 WHERE b.GIDD = @gid",
                new[] { "gid" }, new[] { gidd },
                reader => reader.Read() ? string.Join("|", reader.GetValue(0), reader.GetValue(1), reader.GetValue(2), reader.GetInt64(3)) : null) as string;
            if (row != null)
                return row;
            Thread.Sleep(100);
        }
        return null;
    }

    [Theory]
    [InlineData(0)]
    [InlineData(20000)]
    public void AFileIsDownloadedOrItsPartIsResumed(int alreadySaved)
    {
        if (alreadySaved > 0)
            File.WriteAllBytes(path, Content.Take(alreadySaved).ToArray());
        string gidd = NewJob();

        FileDownloader.StartDownload(baseUrl + "file", path, gidd, "queue", false, false, false, "token");

        Assert.Equal(string.Join("|", JobStatus.InProgress, 100, JobName.JOBACK, 1), WaitForResult(gidd));
        Assert.Equal(Content, File.ReadAllBytes(path));
    }

    [Fact]
    public void AMissingFileFailsAndItsPartIsRemoved()
    {
        File.WriteAllBytes(path, Content.Take(100).ToArray());
        string gidd = NewJob();

        FileDownloader.StartDownload(baseUrl + "missing", path, gidd, "queue", false, false, false, "token");

        Assert.Equal(string.Join("|", JobStatus.InProgress, 100, JobName.JOBACK, 0), WaitForResult(gidd));
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void NumberedPiecesAreJoinedUntilAShortOne()
    {
        Assert.True(FileDownloader.DownloadWithRetries(baseUrl + "piece", path, out string message));
        Assert.Equal(Content, File.ReadAllBytes(path));
        Assert.Contains(path, message);
    }
}
