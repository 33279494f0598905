/*
 * WCF contract for the user-session agent: it can be shown, told device status, sent new settings
 * and text messages, asked to notify the user or stop, and pinged.
 */
using System.ServiceModel;
using Utility.Enums;
using Utility.Settings;

namespace Utility.Interfaces
{
    [ServiceContract]
    public interface IAgent
    {
        [OperationContract]
        void ShowNixAgent();
        [OperationContract]
        void SetDeviceStatus(bool online, bool longpollStarted);
        [OperationContract]
        void RefreshSettings(NixSettings settings);
        [OperationContract]
        void AddTextMessage(long id, string subject, string message, string time, bool forceRead);
        /// <summary>
        /// msg defaults to an empty string at C# call sites that omit it.
        /// </summary>
        [OperationContract]
        void NotifyUser(NotificationType notificationType, string msg = "");
        [OperationContract]
        void StopService();
        [OperationContract]
        void Ping();
    }
}
