/*
 * Plain holder grouping an HTTP web request, a content string and a start time.
 */
using System;
using System.Net;

public sealed class DownloadSession
{
    public HttpWebRequest Request;
    public string Content;
    public DateTime StartedAt;
}
