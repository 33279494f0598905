/*
 * WCF contract offering device actions: locking the device, finding a window by class or title,
 * launching or shell-executing programs, signalling an application and notifying the user.
 */
using System;
using System.ServiceModel;
using Utility.Enums;
using System.Windows.Forms;

namespace Utility.Interfaces
{
    [ServiceContract]
    public interface IJob
    {
        [OperationContract]
        bool LockDevice();
        [OperationContract]
        IntPtr FindWindow(string lpClassName, string lpWindowName);
        [OperationContract]
        bool LaunchProcess(string filePath, string args, bool useStartInfo);
        [OperationContract]
        void ShellExecute(string fileName, string args);
        [OperationContract]
        void SignalApplication(ApplicationType application);
        [OperationContract]
        void NotifyUser(NotificationType notificationType);
    }
}
