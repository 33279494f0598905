/*
 * Small device-state enumerations: how a device name is chosen, power and connection state, data
 * units, lock state, identifier kinds, import or export, interface type and notification kinds.
 */
using Microsoft.VisualBasic;

namespace Utility.Enums
{
    public enum DeviceNameType
    {
        MachineName,
        MacAddress,
        Manual
    }
    /// <summary>
    /// The byte base keeps 255 in range, so Unknown sits apart from 0 and 1.
    /// </summary>
    public enum ACLineStatus : byte
    {
        Offline = 00,
        Online = 01,
        Unknown = 255
    }
    public enum ConnectionStatus
    {
        ONLINE,
        OFFLINE,
        STOPPED,
        AccessDenied,
        Connected = ONLINE,
        Disconnected = OFFLINE,
        DISCONNECTED = STOPPED
    }
    public enum DataUnit
    {
        KB,
        MB,
        GB
    }
    public enum DeviceAppStatus
    {
        LOCKED,
        UNLOCKED
    }
    public enum IDType
    {
        NONE,
        IMEI,
        UUID,
        SYSTEMID
    }
    public enum ImportExportEnum
    {
        Import,
        Export
    }
    public enum InterfaceType
    {
        Unknown,
        Ethernet,
        Wireless
    }
    public enum NotificationType
    {
        MESSAGE_RECEIVED,
        MESSAGE_SENT,
        SHOW_TOAST,
        VoiceMailNotification,
        PhoneLockNotification
    }
}
