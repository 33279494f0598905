/*
 * WCF contract for the background service: it takes tokens, jobs, settings refreshes,
 * remote-support and analytics requests, certificate serial numbers, H.264 data, app lists and
 * platform details, and reports device status.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Utility.Enums;
using Utility.Model;
using Utility.Settings;

namespace Utility.Interfaces
{
    [ServiceContract]
    public interface IService
    {
        [OperationContract]
        void HandleToken(string token);
        [OperationContract]
        ConnectionStatus GetDeviceStatus();
        [OperationContract]
        void AddJob(JobInfo job);
        [OperationContract]
        void RefreshSettings();
        /// <summary>
        /// The session id travels with the user's Allow, Deny or Prompt choice.
        /// </summary>
        [OperationContract]
        void HandleRSupportRequest(string rsSessionID, RSPermission _userPermission);
        [OperationContract]
        void HandleAnalyticsRequest(string path, string secretKey);
        [OperationContract]
        void HandleCertificateResponse(List<string> serialNumbers);
        /// <summary>
        /// Video bytes carry their session id so data from separate sessions can be told apart.
        /// </summary>
        [OperationContract]
        void HandleH264Data(byte[] data, string rsSessionID);
        [OperationContract]
        void UWPApplications(List<ApplicationInfoModel> apps);
        [OperationContract]
        void RemoveUWPApps(bool result);
        [OperationContract]
        void GetPlatformGUID(string platformGUID);
        [OperationContract]
        void GetIntelHostname(string hostname);
        [OperationContract]
        void SendDeviceInfo();
    }
}
