using System;
using System.Collections.Generic;
using System.ServiceModel;
using LoggerdotNET;
using Utility.Enums;
using Utility.Interfaces;
using Utility.Model;

namespace Utility.IPC
{
    /// <summary>
    /// Client of the background service's IService endpoint over a named pipe.
    /// </summary>
    public static class Pipe
    {
        private const string ServiceAddress = "net.pipe://localhost/";

        /// <summary>
        /// Hands a job to the service; false when the service can't be reached.
        /// </summary>
        public static bool AddJob(JobInfo job)
        {
            return Call(service => service.AddJob(job));
        }

        /// <summary>
        /// The device's connection status; STOPPED when the service can't be reached.
        /// </summary>
        public static ConnectionStatus GetDeviceStatus()
        {
            ConnectionStatus status = ConnectionStatus.STOPPED;
            Call(service => status = service.GetDeviceStatus());
            return status;
        }

        public static void RefreshSettings()
        {
            Call(service => service.RefreshSettings());
        }

        public static void SendUWPApps(List<ApplicationInfoModel> apps)
        {
            Call(service => service.UWPApplications(apps));
        }

        public static void RemoveUWPApps(bool result)
        {
            Call(service => service.RemoveUWPApps(result));
        }

        private static bool Call(Action<IService> action)
        {
            IService proxy = null;
            try
            {
                proxy = ChannelFactory<IService>.CreateChannel(
                    new NetNamedPipeBinding(NetNamedPipeSecurityMode.None), new EndpointAddress(ServiceAddress));
                action(proxy);
                ((ICommunicationObject)proxy).Close();
                return true;
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                (proxy as ICommunicationObject)?.Abort();
                return false;
            }
        }
    }
}
