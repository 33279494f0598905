using Ionic.Zip;
using LoggerdotNET;
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using SQLiteUtility;
using Utility;

public sealed class FileTransfer
{

    public static long GetRecordedFileLength(string path, long length, long ticks)
    {
        long recordedLength = 0;
        if (File.Exists(path))
        {
            try
            {
                var info = new FileInfo(path);
                string[] key = new string[] { StringTable.gl(-1613611725), StringTable.gl(-1613611741), StringTable.gl(-1613611729) };
                string[] value = new string[] { path, length.ToString(), ticks.ToString() };
                if ((bool)DBUtility.ExecuteQuery(StringTable.gl(-1613611686), key, value, HasRecord))
                {
                    recordedLength = info.Length;
                }
            }
            catch (Exception)
            {
            }
        }
        return recordedLength;
    }

    public static void UploadPath(string target, string paths, string rangeHeader, bool forceZip)
    {
        var items = paths.Split(',');
        if (forceZip || items.Length > 1 || System.IO.Directory.Exists(items.First()))
        {
            var zip = CreateZip(items);
            Upload(target, zip);
        }
        else if (File.Exists(items.First()))
        {
            var file = new FileInfo(items.First());
            Upload(target, file, rangeHeader);
        }
    }

    private static long[] GetRange(string rangeHeader, long length)
    {
        if (!string.IsNullOrWhiteSpace(rangeHeader))
        {
            long start = 0;
            long end = length - 1;
            long requestedStart = start;
            long requestedEnd = end;
            var parts = rangeHeader.Split('=');
            var spec = parts[1];
            if (spec.IndexOf(StringTable.gl(-1613626608)) > -1)
            {
                return new long[] { start, end, 416 };
            }
            else if (spec.StartsWith(StringTable.gl(-1613611594)))
            {
                requestedStart = length - long.Parse(spec.Substring(1));
            }
            else
            {
                parts = spec.Split('-');
                requestedStart = long.Parse(parts[0]);
                if (parts.Length > 1)
                {
                    try
                    {
                        requestedEnd = long.Parse(parts[1]);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                    }
                }
            }
            requestedEnd = requestedEnd > end ? end : requestedEnd;
            if (requestedStart > requestedEnd || requestedStart > length - 1 || requestedEnd >= length)
            {
                return new long[] { start, end, 416 };
            }
            else
            {
                start = requestedStart;
                end = requestedEnd;
                return new long[] { start, end, 206 };
            }
        }
        return new long[] { 0, length - 1, 200 };
    }

    private static void Upload(string target, ZipFile zip)
    {
        HttpWebRequest request;
        Stream stream;
        var url = string.Format(StringTable.gl(-1613611586), UtilityClass.GetServerPath(AgentConfig.Settings, false), target);
        var fileName = string.Format(StringTable.gl(-1613611554), DateTime.Now.ToString(StringTable.gl(-1613611572)).Replace(':', '_'));
        try
        {
            request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = StringTable.gl(-1613625993);
            request.SendChunked = true;
            request.Timeout = -1;
            request.ContentType = StringTable.gl(-1613611532);
            request.KeepAlive = true;
            request.AllowWriteStreamBuffering = false;
            request.Headers.Add(StringTable.gl(-1613611538), StringTable.gl(-1613611518));
            request.Headers.Add(StringTable.gl(-1613611469), string.Format(StringTable.gl(-1613611435), fileName));
            using (stream = request.GetRequestStream())
            {
                zip.Save(stream);
                stream.Flush();
                stream.Close();
                request.GetResponse().Close();
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
        }
    }

    private static void Upload(string target, FileInfo file, string rangeHeader)
    {
        try
        {
            var range = GetRange(rangeHeader, file.Length);
            HttpWebRequest request;
            Stream requestStream;
            long start = range[0];
            long end = range[1];
            int status = -1;
            if (int.TryParse(range[2].ToString(), out status))
            {
                var length = file.Length;
                var accessDate = file.LastAccessTime.ToShortDateString();
                var fileTag = string.Format(StringTable.gl(-1613611403), file.Name, length, file.LastAccessTime.Ticks);
                using (var fileStream = file.OpenRead())
                {
                    if (start > 0)
                    {
                        fileStream.Seek(start, SeekOrigin.Current);
                    }
                    long contentLength = end - start + 1;
                    request = (HttpWebRequest)WebRequest.Create(string.Format(StringTable.gl(-1613611586), UtilityClass.GetServerPath(AgentConfig.Settings, false), target));
                    request.Method = StringTable.gl(-1613625993);
                    request.ContentType = StringTable.gl(-1613611532);
                    request.Timeout = -1;
                    request.KeepAlive = true;
                    request.SendChunked = true;
                    request.AllowWriteStreamBuffering = false;
                    request.Headers.Add(StringTable.gl(-1613611538), StringTable.gl(-1613611518));
                    request.Headers.Add(StringTable.gl(-1613611417), string.Format(StringTable.gl(-1613611389), length));
                    request.Headers.Add(StringTable.gl(-1613611377), string.Format(StringTable.gl(-1613611349), start, end, length));
                    request.Headers.Add(StringTable.gl(-1613611325), length.ToString());
                    request.Headers.Add(StringTable.gl(-1613611268), contentLength.ToString());
                    request.Headers.Add(StringTable.gl(-1613611469), string.Format(StringTable.gl(-1613611435), file.Name));
                    request.Headers.Add(StringTable.gl(-1613611237), accessDate);
                    request.Headers.Add(StringTable.gl(-1613611209), status.ToString());
                    request.Headers.Add(StringTable.gl(-1613611181), string.Format(StringTable.gl(-1613611196), fileTag));
                    using (requestStream = request.GetRequestStream())
                    {
                        var buffer = new byte[1024];
                        int read = 0;
                        while ((read = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            requestStream.Write(buffer, 0, read);
                        }
                        requestStream.Flush();
                        requestStream.Close();
                        request.GetResponse().Close();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
        }
    }

    private static ZipFile CreateZip(string[] paths)
    {
        var zip = new ZipFile() { UseZip64WhenSaving = Zip64Option.AsNecessary };
        try
        {
            for (int i = 0; i < paths.Length; i++)
            {
                var path = paths[i];
                if (File.Exists(path))
                {
                    zip.AddFile(path);
                }
                else if (System.IO.Directory.Exists(path))
                {
                    var directory = new DirectoryInfo(path);
                    zip.AddDirectory(path, directory.Name);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
        }
        return zip;
    }

    private static object HasRecord(SQLiteDataReader reader)
    {
        bool found = false;
        if (reader != null)
        {
            try
            {
                found = reader.Read();
            }
            catch (Exception)
            {

            }
            finally
            {
                reader.Close();
            }
        }
        return found;
    }
}
