/*
 * Implements IAgent by relaying callbacks to the static MainWindow instance, and does nothing when
 * that instance is null. New text messages and settings syncs are queued onto the window's
 * dispatcher, while device status and the service flag are set directly on the calling thread.
 * Notifications become toasts, and ShowNixAgent brings a window found by its title to the front.
 */
using System;

using UIUtility.Controls;
using Utility.Common;
using Utility.Enums;
using Utility.Interfaces;
using Utility.Settings;
using Views;

/// <summary>
/// Receives agent callbacks and forwards them to the main window.
/// </summary>
internal sealed class NotificationAgent : IAgent
{
    #region Constructor
    public NotificationAgent()
    {
    }
    #endregion

    #region IAgent Implementation
    public void AddTextMessage(long id, string subject, string message, string time, bool read)
    {
        // Both windows are read once here, before the delegate is queued, so the delegate uses
        // these captured references.
        MainWindow app = MainWindow.mainWindow;
        MailboxWindow userControl = MainWindow.mailboxView;
        try
        {
            if (null != app)
            {
                app.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A read message gets Unread 0 and LargeFont, and an unread one gets Unread 1
                    // and LargeFont2. Inserting at index 0 keeps the newest message first.
                    ChatMessage chatMessage = new ChatMessage() { Subject = subject, Message = message, Unread = read ? 0 : 1, FontProp = read ? "LargeFont" : "LargeFont2", Time = time, Id = id };
                    app.Messages.Insert(0, chatMessage);
                    if (null != userControl)
                    {
                        userControl.UpdateVisibility();
                    }

                    MessageService.RefreshUnreadCount();

                }));
            }
        }
        catch (Exception ex)
        {
            LoggerdotNET.Logger.LogException(ex);
        }
    }

    public void ShowNixAgent()
    {
        // FindWindow with a null class name matches on the window title alone.
        var handle = Win32.FindWindow(null, UIUtility.Controls.StringResources.WindowName);
        if (handle != IntPtr.Zero)
        {
            Win32.SwitchToThisWindow(handle, true);
        }
    }

    public void NotifyUser(NotificationType notification, string msg = "")
    {
        // Voice mail ignores msg. A phone lock toast shows msg, which is empty when omitted. Any
        // other type shows nothing.
        switch (notification)
        {
            case NotificationType.VoiceMailNotification:
                Toast.ShowToast(StringResources.NewVoiceMail);
                break;

            case NotificationType.PhoneLockNotification:
                Toast.ShowToast(msg);
                break;

            default:
                return;
        }
    }

    public void Ping()
    {
    }

    public void RefreshSettings(NixSettings settings)
    {
        MainWindow win = MainWindow.mainWindow;
        if (null != win)
        {
            // Settings are assigned on the calling thread, but the sync runs later on the UI
            // thread.
            win.AppSettings = settings;
            win.Dispatcher.BeginInvoke(new Action(() =>
            {
                win.ScheduleSettingsSync();
            }));
        }
    }

    public void SetDeviceStatus(bool connected, bool longpollStarted)
    {
        MainWindow win = MainWindow.mainWindow;
        if (null != win)
        {
            win.SetOnlineStatus(connected, longpollStarted);
        }
    }

    public void StopService()
    {
        MainWindow win = MainWindow.mainWindow;
        if (null != win && null != win.ConnectionSettings)
        {
            win.ConnectionSettings.NixService = false;
        }
    }
    #endregion
}
