/*
 * Static helpers for windows, the service, the local cache and the server. FindWindowByName
 * filters the application's open windows by type and, optionally, by exact name. SetServiceRunning
 * starts or stops the service named by Constants.NixService and blocks for up to 30 seconds until
 * the new state is reached. ClearCachedTables empties five tables in turn. SendServerPathAsync
 * posts a server-list XML payload and returns the response body. The service and HTTP helpers log
 * and swallow errors, while ClearCachedTables lets them reach the caller.
 */
using System;
using System.Linq;
using LoggerdotNET;
using SQLiteUtility;
using System.Windows;
using UIUtility.Models;
using Utility.Payload;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;
using System.ServiceProcess;
using Utility.Common;

/// <summary>
/// Class has major set of standard functions
/// </summary>
public sealed class SystemHelper
{
    /// <summary>
    /// Get WPF window instance based on a name.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="windowName"></param>
    /// <returns></returns>
    public static T FindWindowByName<T>(string windowName) where T : Window
    {
        // OfType keeps only open windows of type T.
        var windows = Application.Current.Windows.OfType<T>();

        // With a blank name, the first window of type T is returned, or null if none is open.
        if (string.IsNullOrWhiteSpace(windowName))
            return windows.FirstOrDefault();

        // Name matching is exact and case-sensitive; no match gives null.
        var window = windows.FirstOrDefault(it => it.Name.Equals(windowName));

        return window;
    }

    /// <summary>
    /// Start or stop the NiX service.
    /// </summary>
    public static void SetServiceRunning(bool enable)
    {
        try
        {
            // Errors from Start or Stop, and the System.ServiceProcess.TimeoutException thrown by
            // WaitForStatus when 30 seconds pass, are caught below and logged.
            using (var service = new ServiceController(Constants.NixService))
            if (service != null)
            {
                if (enable)
                {
                    service.Start();
                    // The caller's thread is blocked until the service is Running or the wait
                    // times out.
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
                else
                {
                    // enable is false.
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
        }
        catch(Exception Ex)
        {
            Logger.LogException(Ex);
        }
    }

    /// <summary>
    /// Erase database
    /// </summary>
    public static void ClearCachedTables()
    {
        // Each delete is a separate call; if one throws, the later ones do not run and the
        // exception reaches the caller.
        DBUtility.ExecuteQueryForUpdate(Queries.EraseFocusJobRecords, null, null);
        DBUtility.ExecuteQueryForUpdate(Queries.EraseMessageRecords, null, null);
        DBUtility.ExecuteQueryForUpdate(Queries.EraseMyDevices, null, null);
        DBUtility.ExecuteQueryForUpdate(Queries.EraseValidDevices, null, null);
        DBUtility.ExecuteQueryForUpdate(Queries.ErasePSMessage, null, null);
    }

    /// <summary>
    /// Post the server list to the server and return its response.
    /// </summary>
    /// <param name="serverList"></param>
    /// <returns></returns>
    public static async Task<string> SendServerPathAsync(string serverList)
    {
        try
        {
            using (var client = new HttpClient())
            {
                var serverPathXml = PayloadHelper.GetServerPathXml(serverList);
                var serverPathContent = new StringContent(serverPathXml, Encoding.UTF8, "application/xml");
                // The response status is not checked, so the body of a non-success response is
                // returned like any other.
                var response = await client.PostAsync($"{Constants.BraroNixServerApi}/packet/pingservers", serverPathContent);
                var responseString = await response.Content.ReadAsStringAsync();

                return responseString;
            }
        }
        catch (Exception Ex)
        {
            Logger.LogException(Ex);
        }

        // Null is returned only when an exception was caught, so callers can tell a failure apart
        // from an empty response body.
        return null;
    }
}
