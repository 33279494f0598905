/*
 * Posts an XML packet to the configured server asynchronously and reports every outcome as a
 * message through one callback. Upload builds the HttpWebRequest from the protocol, the server
 * path and the API name, and stores the packet on a RequestSession. It then starts
 * BeginGetRequestStream. OnRequestStreamReady writes the body, gzip-compressed when the
 * Content-Encoding header was set, and starts BeginGetResponse. OnResponseReady decompresses the
 * reply if needed, buffers it in memory and hands it to ProcessResponse, which dispatches on the
 * IS_RESULT value. Every result, success or failure, ends in ReportOutcome, which invokes the
 * callback of its own Upload call, carried on the session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using App.Controls;
using FileStore.Model;
using static FileStore.AppConsts;

/// <summary>
/// Request Handler
/// </summary>
public sealed class SyncUploader
{
    private static DateTime lastRequestTime = default(DateTime);

    /// <summary>
    /// Read once when the class is first used; Upload appends a trailing slash to this field in
    /// place, so later calls see the slashed value.
    /// </summary>
    private static string serverPath = MainWindow.DeviceSettings.ServerPath;

    /// <summary>
    /// Sends uncompressed to a fixed API name taken from StringTable and discards the returned
    /// session.
    /// </summary>
    internal static void Upload(string commPacket, Action<string> callback)
    {
        Upload(commPacket, StringTable.bp(465519775), false, callback);
    }

    /// <summary>
    /// Returns null when the packet or the server path is blank or request setup throws, and the
    /// callback then receives the request-error message; a non-null session only means sending has
    /// started, and the result arrives later through the callback.
    /// </summary>
    internal static RequestSession Upload(string commPacket, string apiName, bool compress, Action<string> callback)
    {
        if (string.IsNullOrWhiteSpace(commPacket))
        {
            SharingPolicyHelper.LogInfo(REQUESTEMPTYMSG);
            ReportOutcome(callback, REQUESTERRORMSG);
            return null;
        }

        RequestSession reqData = null;

        if (string.IsNullOrWhiteSpace(serverPath))
        {
            SharingPolicyHelper.LogInfo(SERVERPATHUNSETMSG);
            ReportOutcome(callback, REQUESTERRORMSG);
            return null;
        }

        try
        {
            lastRequestTime = DateTime.Now;
            reqData = new RequestSession();
            reqData.Callback = callback;

            if (serverPath.EndsWith(DELIMITERSLASH) == false)
            {
                serverPath += DELIMITERSLASH;
            }

            // UriKind.Absolute makes a malformed combination throw here, and the catch below
            // reports it.
            reqData.Request = (HttpWebRequest)WebRequest.Create(new Uri($"{GetBaseUrl()}{serverPath}{apiName}", UriKind.Absolute));

            reqData.Request.AllowWriteStreamBuffering = true;
            reqData.Request.Timeout = -1;             
            reqData.Request.Method = WebRequestMethods.Http.Post;
            reqData.Request.ContentType = TEXTPLAIN;
            // The empty proxy sends the request directly and ignores any system proxy setting.
            reqData.Request.Proxy = GlobalProxySelection.GetEmptyWebProxy();

            // OnRequestStreamReady checks the Content-Encoding header to decide whether to gzip
            // the body; Accept-Encoding is sent in both cases, so the reply may come back
            // compressed.
            if (compress)
            {
                reqData.Request.Headers.Add(CONTENTENCODING, GZIP);
                reqData.Request.Headers.Add(ACCEPTENCODING, GZIP);
            }
            else
            {
                reqData.Request.Headers.Add(ACCEPTENCODING, GZIP);
            }

            reqData.Content = commPacket;
            reqData.StartedAt = DateTime.Now;

            // Passes the session as the async state, which is how both callbacks reach the request
            // and the content.
            reqData.Request.BeginGetRequestStream(new AsyncCallback(OnRequestStreamReady), reqData);
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
            ReportOutcome(callback, REQUESTERRORMSG);

            return null;
        }

        return reqData;
    }

    static void OnRequestStreamReady(IAsyncResult asyncResult)
    {
        RequestSession reqData = asyncResult.AsyncState as RequestSession;
        try
        {
            Stream inputStream = reqData.Request.EndGetRequestStream(asyncResult);
            StreamWriter wrStream;

            try
            {
                // Reads back the header set in Upload; this header is the only signal that carries
                // the compress flag into this callback.
                if (reqData.Request.Headers[CONTENTENCODING] == GZIP)
                {
                    wrStream = new StreamWriter(new GZipStream(inputStream, CompressionMode.Compress));
                }
                else
                {
                    wrStream = new StreamWriter(inputStream);
                }
            }
            catch (Exception cex)
            {
                // If the gzip wrapper cannot be created, the body is written plain and the error
                // is logged.
                wrStream = new StreamWriter(inputStream);
                SharingPolicyHelper.LogError(cex);
            }

            wrStream.Write(reqData.Content);
            wrStream.Flush();
            // Closing the writer also closes the GZipStream beneath it, which writes the gzip
            // trailer; until then the compressed body is incomplete.
            wrStream.Close();

            inputStream.Close();
            // The response is requested only after the body stream is closed, because the request
            // does not complete before that.
            reqData.Request.BeginGetResponse(new AsyncCallback(OnResponseReady), reqData);
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
            ReportOutcome(reqData.Callback, REQUESTERRORMSG);

            return;
        }
    }

    static void OnResponseReady(IAsyncResult asyncResult)
    {
        MemoryStream memStm = null;
        RequestSession reqData = asyncResult.AsyncState as RequestSession;
        HttpWebResponse httpResponse = null;

        try
        {
            httpResponse = (HttpWebResponse)reqData.Request.EndGetResponse(asyncResult);

            Stream responseStream = null;

            // The comparison ignores case, so "gzip" and "GZIP" both trigger decompression.
            if (string.Compare(httpResponse.ContentEncoding, GZIP, true) == 0)
            {
                responseStream = new GZipStream(httpResponse.GetResponseStream(), CompressionMode.Decompress);
            }
            else
            {
                responseStream = httpResponse.GetResponseStream();
            }

            // The whole body is buffered so it can be parsed after the response stream is closed.
            memStm = ToMemoryStream(responseStream);

            if (memStm.Length == 0)
            {
                using (StreamReader reader = new StreamReader(responseStream, System.Text.Encoding.UTF8))
                {
                    reader.ReadToEnd();
                }
            }

            responseStream.Close();
            responseStream = null;

            ProcessResponse(memStm, reqData);
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
            ReportOutcome(reqData.Callback, REQUESTERRORMSG);

            return;
        }
        finally
        {
            // Runs on success and on failure alike, releasing the buffer and the response.
            if (memStm != null)
            {
                memStm.Close();
                memStm = null;
            }
            if (httpResponse != null)
            {
                httpResponse.Close();
                httpResponse = null;
            }

            reqData = null;
        }
    }

    /// <summary>
    /// Returns only the scheme prefix; host and path come from serverPath.
    /// </summary>
    public static string GetBaseUrl()
    {
        string prot = "http://";

        if (MainWindow.DeviceSettings.UseHttps)
        {
            prot = "https://";
        }

        return prot;
    }

    /// <summary>
    /// Copies in chunks of at most 4096 bytes until Read returns 0, and that last pass writes
    /// nothing; for example, a 10000-byte body can take reads of 4096, 4096, 1808 and 0.
    /// </summary>
    static MemoryStream ToMemoryStream(Stream inStream)
    {
        MemoryStream memStm = new MemoryStream();
        byte[] buffer = new byte[4096];
        int readCount = 0;

        do
        {
            readCount = inStream.Read(buffer, 0, buffer.Length);
            memStm.Write(buffer, 0, readCount);
        } while (readCount != 0);

        return memStm;
    }

    /// <summary>
    /// An empty parse, an IS_RESULT value matching none of the three branches and a failure are
    /// reported to the callback as the request error.
    /// </summary>
    public static void ProcessResponse(MemoryStream memStm, RequestSession reqData)
    {
        try
        {
            Dictionary<string, List<string>> xnReqRes = new Dictionary<string, List<string>>();
            SharingPolicyHelper.ParseXmlValues(xnReqRes, memStm);

            if (xnReqRes.Count <= 0)
            {
                ReportOutcome(reqData.Callback, REQUESTERRORMSG);
                return;
            }

            string result = SharingPolicyHelper.GetXmlValue(xnReqRes, "IS_RESULT", 0);
            if (result == null)
            {
                result = SharingPolicyHelper.GetXmlValue(xnReqRes, "IS_RESULT", 0);
            }

            if (result == OBJNULL)
            {
                ReportSaveResult(xnReqRes, reqData.Callback);
            }
            else if (result == 條案共有資訊鎖有人正使用YN)
            {
                ReportFolderPolicy(xnReqRes, reqData.Callback);
            }
            else if (result == SYSISLOCKARRAYBYONEHOWHOPROGYN)
            {
                ProcFolderPolicyData(xnReqRes, reqData.Callback);
            }
            else
            {
                ReportOutcome(reqData.Callback, REQUESTERRORMSG);
            }
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
            ReportOutcome(reqData.Callback, REQUESTERRORMSG);
        }
    }

    /// <summary>
    /// Forwards the server's ERR_MSG text to the callback as the outcome.
    /// </summary>
    static void ReportSaveResult(Dictionary<string, List<string>> xnReqRes, Action<string> ackAction)
    {
        ReportOutcome(ackAction, SharingPolicyHelper.GetXmlValue(xnReqRes, "ERR_MSG", 0));
    }

    static void ReportFolderPolicy(Dictionary<string, List<string>> xnReqRes, Action<string> ackAction)
    {
        ReportOutcome(ackAction, SharingPolicyHelper.GetXmlValue(xnReqRes, "ERR_MSG", 0));
    }

    /// <summary>
    /// Uses the FNC_METHOD value to load a policy subset and merges its items into the root policy
    /// list. It rewrites the JSON policy file in the data folder and then reports SAVESUCCESS. A
    /// blank value, a null load, a missing root list or an exception falls through to the error
    /// message at the end.
    /// </summary>
    static void ProcFolderPolicyData(Dictionary<string, List<string>> xnReqRes, Action<string> ackAction)
    {
        try
        {
            string strValue = SharingPolicyHelper.GetXmlValue(xnReqRes, "FNC_METHOD", 0);
            FileSharingPolicyModel fsPlcyObj;
            ObservableCollection<FileSharingPolicyModel> subSubJsonArray;
            FileSharingPolicyModel fsRootPlcyObj;

            if (string.IsNullOrWhiteSpace(strValue) == false)
            {
                fsPlcyObj = SharingPolicyHelper.LoadPolicies(false, strValue);
                if (fsPlcyObj != null)
                {
                    subSubJsonArray = fsPlcyObj.subItemsJsonArray;
                    fsRootPlcyObj = SharingPolicyHelper.LoadPolicies(false, null);
                    if (fsRootPlcyObj != null && fsRootPlcyObj.subItemsJsonArray != null)
                    {
                        ObservableCollection<FileSharingPolicyModel> subJsonArray = fsRootPlcyObj.subItemsJsonArray;

                        // The root list is passed by ref, so the reference serialized next is
                        // whatever the merge leaves in it.
                        SharingPolicyHelper.MergePolicies(ref subJsonArray, subSubJsonArray);   //將條案傳管政策更新
                        SharingPolicyHelper.WriteTextFile(SharingPolicyHelper.SerializePolicies(subJsonArray), Path.Combine(AppPaths.DataFolder, FSPOLICYJSONFILE));

                        ReportOutcome(ackAction, SAVESUCCESS);
                        return;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
        }

        ReportOutcome(ackAction, REQUESTERRORMSG);  //wrong return data logging
    }

    /// <summary>
    /// Every outcome path ends here; when no callback is set, the message is dropped.
    /// </summary>
    static void ReportOutcome(Action<string> ackAction, string outcome)
    {
        if (ackAction != null)
        {
            ackAction(outcome);
        }
    }
}
