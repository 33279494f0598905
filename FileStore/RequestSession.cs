/*
 * Plain holder grouping an HTTP web request, a content string, a start time and the callback
 * that hears the request's outcome.
 */
using System;
using System.Net;

public sealed class RequestSession
{
    public HttpWebRequest Request;
    public string Content;
    public DateTime StartedAt;
    public Action<string> Callback;
}
