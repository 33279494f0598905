/*
 * Enumerations for the remote-support protocol: screen quality levels, the message kinds exchanged
 * during a session, a flag set for EAP user data and the permission choice for a session request.
 */
using System;

namespace Utility.Enums
{
    public enum ScreenQuality
    {
        LOW,
        MEDIUM,
        HIGH
    }
    /// <summary>
    /// Members take values by position from 0, so ProtocolVersion_VersionNumber is 0 and
    /// Command_Stop is 1; adding or moving a member anywhere but the end renumbers every member
    /// after it.
    /// </summary>
    public enum RSMessage
    {
        ProtocolVersion_VersionNumber,
        Command_Stop,
        Command_HeartBeat,
        Command_Restart,
        Command_CtrlAltDel,
        Security_AcceptenceMessage,
        Security_Passcode,
        RemoteScreen_AsyncUpdate,
        RemoteScreen_SyncUpdate,
        RemoteScreen_H264_SyncUpdate,
        RemoteScreen_StopSending,
        RemoteScreen_ScreenAck,
        RemoteScreen_CompressPercent,
        RemoteScreen_UpdateDelay,
        RemoteScreen_Compression,
        RemoteScreen_H264Compression,
        RemoteScreen_MaxSize,
        RemoteScreen_Rotate,
        RemoteScreen_Scale,
        RemoteScreen_KeyModifier,
        RemoteScreen_Skew,
        RemoteScreen_ImageType,
        RemoteScreen_Play,
        RemoteScreen_Pause,
        CameraPrimary_AsyncUpdate,
        CameraPrimary_SyncUpdate,
        CameraPrimary_StopSending,
        CameraPrimary_ScreenAck,
        CameraPrimary_CompressPercent,
        CameraPrimary_UpdateDelay,
        CameraPrimary_JpegCompression,
        Keyboard_Key,
        FileSystem_List,
        FileSystem_Download,
        FileSystem_Upload,
        FileSystem_ResumeUpload,
        FileSystem_Open,
        ClipBoard_SetCipboard,
        ClipBoard_GetCipboard,
        ClipBoard_ClearClipBoard,
        Touch_Down,
        Touch_Up,
        Touch_Move,
        Touch_Click,
        Touch_LongPress,
        Touch_SwipeLeft,
        Touch_SwipeDown,
        Touch_SwipeUp,
        Touch_SwipeRight,
        Swipe,
        /// <summary>
        /// The _H264 kinds repeat the touch and swipe kinds above for H.264 sessions, matching the
        /// separate H264 input calls on ISupport.
        /// </summary>
        Touch_Up_H264,
        Touch_Down_H264,
        Touch_Move_H264,
        Touch_Click_H264,
        Touch_LongPress_H264,
        Swipe_H264,
        Process_List,
        Process_Kill,
        Process_KillAll,
        Process_Restart,
        Process_RestartAll,
        Shell_Start,
        Shell_Command,
        Shell_Exit,
        None
    }
    /// <summary>
    /// As [Flags], values combine with OR; None is 0, meaning no options set.
    /// </summary>
    [Flags]
    public enum SetEapUserDataMode : uint
    {
        None = 0,
        WlanSetEaphostDataAllUsers = 0x1
    }
    public enum RSPermission
    {
        Allow,
        Deny,
        Prompt,
        Public = Allow,
        OnlyMe = Prompt,
        Nobody = Deny
    }
}
