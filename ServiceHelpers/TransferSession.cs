using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

internal sealed class TransferSession
{
    public TransferSession(string address, int timeoutMilliseconds)
    {
        buffer = new byte[1024];
        responseText = new StringBuilder();
        request = null;
        requestStream = null;
        url = address;
        timeout = timeoutMilliseconds;
        stopped = false;
    }

    void WaitForData()
    {
        try
        {
            while (!stopped)
            {
                if (!dataReceived.WaitOne(timeout, false))
                {
                    stopped = true;
                }
                dataReceived.Reset();
            }
        }
        catch (Exception ex)
        {
            LoggerdotNET.Logger.LogException(ex);
        }
    }
    internal void Abort()
    {
        AbortAfterDelay(true);
    }

    internal void AbortAfterDelay(bool delay)
    {
        try
        {
            if (delay)
            {
                Worker.LogAbort();
                Thread.Sleep(1000);
            }
            if (request != null)
            {
                request.Abort();
                request = null;
                stopped = true;
                if (dataReceived != null)
                {
                    dataReceived.Set();
                }
            }
        }
        catch (Exception ex)
        {
            LoggerdotNET.Logger.LogException(ex);
        }
    }

    internal void SignalDataReceived()
    {
        if (dataReceived != null)
        {
            dataReceived.Set();
        }
    }

    int timeout = 0;
    public LineReader job;
    public StringBuilder responseText;
    public HttpWebRequest request;
    public HttpWebResponse response;
    public ManualResetEvent transferComplete;
    public ManualResetEvent dataReceived;
    public LongPollClient responseReader;
    public Stream requestStream;
    public string url;
    public bool stopped;
    public byte[] buffer;
}
