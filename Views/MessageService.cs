/*
 * Static helpers that keep the message store and the UI in step and hand outgoing messages to the
 * background job pipeline. UpdateStatusRecord and DeleteMessagesByIds write to the database
 * through DBUtility. QueueSendMessage turns the device identity from the app settings into an XML
 * send job and offers it to Pipe; if Pipe refuses it, the job is written to the focus job table
 * instead. RefreshUnreadCount recounts unread messages from MainWindow's list and rewrites the
 * mailbox button text. All but QueueSendMessage log exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoggerdotNET;
using SQLiteUtility;
using Utility.Enums;
using Utility.Model;
using Utility.Payload;
using Utility.Settings;
using UIUtility.Models;
using Views;
using Utility.IPC;

/// <summary>
/// Has different tools like database update, send message etc.
/// </summary>
public sealed class MessageService
{
    /// <summary>
    /// Update a message's read state in database.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="unread"></param>
    public static void UpdateStatusRecord(long id, int unread)
    {
        try
        {
            // The two arrays are paired by index, so each column name gets the value at the same
            // position; reordering one without the other mismatches them.
            var cols = new[] { DBConstants.UnreadColumn, DBConstants.Id }; // 0 Unread, 1 Id
            var vals = new[] { unread.ToString(), id.ToString() };

            DBUtility.ExecuteQueryForUpdate(Queries.UpdateMessageUnread, cols, vals);
        }
        catch (Exception Ex)
        {
            Logger.LogException(Ex);
        }
    }

    /// <summary>
    /// Delete message(s) from database.
    /// </summary>
    /// <param name="messages"></param>
    public static void DeleteMessagesByIds(List<ChatMessage> messages)
    {
        try
        {
            // A null list deletes every message, not none.
            if (messages == null)
            {
                DBUtility.ExecuteQueryForUpdate(Queries.DeleteAllMessages, null, null);
            }
            else
            {
                // For messages with Ids 5 and 9 this yields "{Id column} = '5'" and "{Id column} =
                // '9'", which are then joined with DBConstants.Or; an empty list yields an empty
                // condition string.
                var idList = messages.Select(s => $"{DBConstants.Id} = '{s.Id}'");
                var idString = string.Join(DBConstants.Or, idList.ToArray());

                // The joined condition is placed into the query text by string.Format, so no
                // column or value arrays are passed.
                DBUtility.ExecuteQueryForUpdate(string.Format(Queries.DeleteMessages, idString), null, null);
            }
        }
        catch (Exception Ex)
        {
            Logger.LogException(Ex);
        }
    }


    /// <summary>
    /// Send a message to the specific device.
    /// </summary>
    /// <param name="subject"></param>
    /// <param name="content"></param>
    public static void QueueSendMessage(string subject, string content)
    {
        var settings = MainWindow.mainWindow.AppSettings;
        // With null settings both values become null, and the check below returns without sending
        // anything.
        var deviceId = settings?.DeviceID;
        var deviceName = settings?.DeviceName;

        if (string.IsNullOrWhiteSpace(deviceId) || string.IsNullOrWhiteSpace(deviceName))
            return;

        var sendMessageXml = PayloadHelper.GetSendMessageXml(content, subject, deviceId, deviceName);

        // An empty payload is dropped silently, with no job created.
        if (string.IsNullOrWhiteSpace(sendMessageXml))
            return;

        var jobInfo = new JobInfo
        {
            jobXml = sendMessageXml,
            jobType = JobType.Send,
            jobStatus = JobStatus.Created,
            jobName = JobName.None
        };

        // When Pipe.AddJob returns false, the job is inserted into the focus job state table with
        // IsSynced written as false.
        if (!Pipe.AddJob(jobInfo))
        {
            var cols = new[]
            {
                DBConstants.FocusJobName, DBConstants.FocusJobType, DBConstants.FocusJobXml,
                DBConstants.FocusJobStatus, DBConstants.FocusJobId, DBConstants.FocusIsSynced
            };

            // The values follow the same order as the column names above; jobId is written as it
            // stands, since it is not set in this method.
            var vals = new[] { jobInfo.jobName.ToString(), jobInfo.jobType.ToString(), jobInfo.jobXml, jobInfo.jobStatus.ToString(), jobInfo.jobId, false.ToString() };

            DBUtility.ExecuteQueryForUpdate(Queries.InsertIntoFocusJobState, cols, vals);
        }
    }

    /// <summary>
    /// Update message status i.e. Unread messages.
    /// </summary>
    public static void RefreshUnreadCount()
    {
        try
        {
            var unreadMessages = 0;
            // Dispatcher.Invoke runs the count and the button update synchronously on the UI
            // thread that owns Messages and MailboxButton, so this method can be called from a
            // background thread.
            MainWindow.mainWindow.Dispatcher.Invoke(() =>
            {
                foreach (var message in MainWindow.mainWindow.Messages)
                {
                    if (message.Unread == (int)YesNo.Yes)
                        unreadMessages++;
                }

                // With 3 unread messages the text is DispConstants.You + "3" +
                // DispConstants.unreadMessages; zero uses a separate fixed text.
                if (unreadMessages > 0)
                    MainWindow.mainWindow.MailboxButton.Content = DispConstants.You + unreadMessages + DispConstants.unreadMessages;
                else
                    MainWindow.mainWindow.MailboxButton.Content = DispConstants.zeroUnreadMessage;
            });
        }
        catch (Exception Ex)
        {
            Logger.LogException(Ex);
        }
    }
}
