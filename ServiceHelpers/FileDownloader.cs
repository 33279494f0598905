using System;
using System.IO;
using System.Net;
using System.Threading;

using SQLiteUtility;

internal sealed class FileDownloader
{
    private static WebRequest CreateRequest(string URL)
    {
        WebRequest request = WebRequest.Create(URL);
        request.Timeout = 30000;
        return request;
    }

    /// <summary>
    /// ダウンロード処理
    /// </summary>
    /// <param name="URL">ダウンロードするアイテムのURL</param>
    /// <param name="FileName">保存する場所</param>
    internal static void StartDownload(string URL, string FileName, string GIDD, string nameEXT, bool debugMode, bool ignoreSSL, bool showDL, string token)
    {
        try
        {
            long existingLength = 0;
            if (File.Exists(FileName))
            {
                existingLength = new FileInfo(FileName).Length;
            }
            else
            {
                CreateImmediatelyFile(FileName, true);
            }
            HttpWebResponse response = (HttpWebResponse)CreateRequest(URL).GetResponse();
            long contentLength = response.ContentLength;
            bool acceptsRanges = String.Compare(response.Headers["Accept-Ranges"], "bytes", true) == 0;
            response.Close();
            HttpWebRequest request = (HttpWebRequest)CreateRequest(URL);
            request.ReadWriteTimeout = 30000;
            request.Method = "GET";
            var state = new { request, contentLength, URL, FileName, GIDD, nameEXT, debugMode, ignoreSSL, showDL, token };
            if (existingLength > 0 && existingLength < contentLength && acceptsRanges)
            {
                request.AddRange(existingLength);
            }
            request.BeginGetResponse(new AsyncCallback(OnResponseReceived), state);
        }
        catch (Exception ex)
        {
            if ((ex is WebException && (ex as WebException).Status == WebExceptionStatus.ProtocolError) || ex is IOException || ex is ArgumentException)
            {
                var state = new { FileName, GIDD, nameEXT, debugMode, ignoreSSL, showDL, token };
                FinishJob(false, state, ex.Message);
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
            }
            else
            {
                JobStatusTracker.Write(GIDD, Utility.Enums.JobStatus.InProgress, Utility.Enums.JobStatus.IrregularExitDueToNetworkError);
            }
        }
    }

    /// <summary>
    /// ダウンロード処理の核となるもの
    /// </summary>
    /// <param name="result"></param>
    public static void OnResponseReceived(IAsyncResult result)
    {
        bool completed = false;

        dynamic objectState = result.AsyncState;
        string GIDD = null;
        string FileName = null;

        try
        {
            HttpWebRequest request = objectState != null && objectState.request != null ? (HttpWebRequest)objectState.request : null;
            dynamic fileSize = objectState != null && objectState.contentLength != null ? objectState.contentLength : null;
            FileName = objectState != null && objectState.FileName != null ? objectState.FileName : null;
            GIDD = objectState != null && objectState.GIDD != null ? objectState.GIDD : null;
            dynamic nameEXT = objectState != null && objectState.nameEXT != null ? objectState.nameEXT : null;

            if (request != null && fileSize != null && fileSize != 0 && FileName != null && GIDD != null && nameEXT != null)
            {
                Stream stream = null;
                long downloaded = 0L;

                int lastPercent = 0;
                long lastReportTime = DateTime.Now.Ticks / 10000L;

                //ファイルを上書き可能なモードで開く
                using (FileStream fileStream = File.OpenWrite(FileName))
                {
                    //既存ファイルが出力しようとしているファイルより大きいか同じサイズの場合はファイルを空にする
                    if (fileStream.Length >= fileSize)
                    {
                        fileStream.SetLength(0L);
                    }

                    downloaded = fileStream.Length;
                    fileStream.Seek(downloaded, SeekOrigin.Begin);

                    // レスポンスを取得(ここで404になるとExceptionが起こる)
                    HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);

                    var buffer = new byte[1024];

                    // レスポンスからストリームを取得
                    using (stream = response.GetResponseStream())
                    {
                        int read = stream.Read(buffer, 0, buffer.Length);
                        while (0 < read)
                        {
                            fileStream.Write(buffer, 0, read);
                            downloaded += read;
                            read = stream.Read(buffer, 0, buffer.Length);

                            int percent = (int)(downloaded * 100L / fileSize);
                            long now = DateTime.Now.Ticks / 10000L;

                            if (percent % 20 == 0 && downloaded != 0L && lastPercent != percent && now - lastReportTime >= 5000L)
                            {
                                string progressMessage = CommandFactory.CreateProgressCommand(GIDD, nameEXT, percent.ToString());
                                ProgressReporter.ReportProgress(progressMessage);
                                lastPercent = percent;
                                lastReportTime = now;
                            }
                        }

                        response.Close();
                        completed = true;
                    }
                }
            }

            FinishJob(completed, objectState);
        }
        catch (Exception ex)
        {
            if ((ex is WebException && (ex as WebException).Status == WebExceptionStatus.ProtocolError) || ex is IOException || ex is ArgumentException)
            {
                FinishJob(completed, objectState, ex.Message);
                if (FileName != null && File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
            }
            else
            {
                JobStatusTracker.Write(GIDD, Utility.Enums.JobStatus.InProgress, Utility.Enums.JobStatus.IrregularExitDueToNetworkError);
            }
        }
    }

    private static void FinishJob(bool succeeded, dynamic state, string message = "")
    {
        string resultMessage;
        string detail = "Download failed: " + message;

        dynamic GIDD = state != null && state.GIDD != null ? state.GIDD : null;
        dynamic nameEXT = state != null && state.nameEXT != null ? state.nameEXT : null;
        dynamic debugMode = state != null && state.debugMode != null ? state.debugMode : null;
        dynamic FileName = state != null && state.FileName != null ? state.FileName : null;
        dynamic ignoreSSL = state != null && state.ignoreSSL != null ? state.ignoreSSL : null;
        dynamic showDL = state != null && state.showDL != null ? state.showDL : null;
        dynamic token = state != null && state.token != null ? state.token : null;

        if (GIDD != null && nameEXT != null && debugMode != null && FileName != null && ignoreSSL != null && showDL != null && token != null)
        {
            if (succeeded)
            {
                detail = string.Format("File saved: {0}", FileName);
                succeeded = ResultNotifier.NotifyResult(debugMode, FileName, ignoreSSL, showDL, token);
            }

            string[] parameterNames = new string[] { "@gid", "@status", "@progress" };
            string[] values = new string[] { GIDD, Utility.Enums.JobStatus.IrregularExitDueToNetworkError.ToString(), "100" };
            DBUtility.ExecuteQueryForUpdate("UPDATE JobBase SET download_progress = @progress WHERE GIDD = @gid AND status <> @status", parameterNames, values);

            string resultCommand = CommandFactory.CreateResultCommand(GIDD, nameEXT, succeeded, detail);

            resultMessage = string.Empty;
            if (succeeded)
            {
                resultMessage = string.Format("Download completed: {0}", FileName);
            }
            else
            {
                resultMessage = string.Format("Download failed: {0}", FileName);
            }

            ResultNotifier.WriteMessage(resultMessage, succeeded);
            ProgressReporter.ReportResult(resultCommand);
        }
    }

    private static FileStream CreateImmediatelyFile(string path, bool close)
    {
        FileStream fileStream = null;
        if (!string.IsNullOrWhiteSpace(path))
        {
            try
            {
                path = Environment.ExpandEnvironmentVariables(path);
                fileStream = File.Create(path);
            }
            catch (DirectoryNotFoundException ex)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                fileStream = File.Create(path);
                LoggerdotNET.Logger.LogException(ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                fileStream = File.Create(path);
                LoggerdotNET.Logger.LogException(ex);
            }
            finally
            {
                if (close && fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        return fileStream;
    }

    internal static bool DownloadWithRetries(string URL, string FileName, out string message)
    {
        message = "Download failed. ";
        bool ret = true;
        int index = 0;
        bool hasMore = true;
        int maxRetries = 22;
        int retryCount = 0;
        string urlTemplate = SoapTransport.BuildDownloadUrl(URL);

        try
        {
            FileStream fileStream = CreateImmediatelyFile(FileName, false);
            if (fileStream != null)
            {
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    while (hasMore)
                    {
                        try
                        {
                            using (Stream stream = WebRequest.Create(urlTemplate.Replace("{index}", (index++).ToString())).GetResponse().GetResponseStream())
                            using (MemoryStream memoryStream = new MemoryStream(1048576))
                            {
                                if (stream != null)
                                {
                                    int total = 0;
                                    int read = 0;
                                    byte[] buffer = new byte[4096];
                                    do
                                    {
                                        read = stream.Read(buffer, 0, buffer.Length);
                                        if (read > 0)
                                        {
                                            memoryStream.Write(buffer, 0, read);
                                            total += read;
                                        }
                                    } while (read != 0);

                                    try
                                    {
                                        writer.Write(memoryStream.ToArray());
                                    }
                                    catch (Exception ex)
                                    {
                                        LoggerdotNET.Logger.LogException(ex);
                                        hasMore = false;
                                        ret = false;
                                    }

                                    retryCount = 0;
                                    if (total < 8192)
                                    {
                                        hasMore = false;
                                    }
                                }
                            }
                        }
                        catch (IOException ex)
                        {
                            LoggerdotNET.Logger.LogException(ex);
                            index--;
                            retryCount++;
                            if (retryCount > maxRetries)
                            {
                                hasMore = false;
                                ret = false;
                            }
                            else
                            {
                                Thread.Sleep(3000);
                            }
                        }
                    }

                    fileStream.Close();
                    if (ret)
                    {
                        message = string.Format("File saved: {0}", FileName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ret = false;
            message = message + ex.Message;
            LoggerdotNET.Logger.LogException(ex);
        }
        return ret;
    }
}
