using System;
using System.Collections.Generic;
using SQLiteUtility;
using Xunit;

/// <summary>
/// The agent window's mailbox and cached tables, through MessageService and SystemHelper as MainWindow
/// and ImportExportView call them. The tests of one class run one after another, so deleting all
/// messages does not race the others.
/// </summary>
public class MessageServiceTests
{
    private static readonly Random random = new Random();

    private static long AddMessage(int unread)
    {
        long id = random.Next(1000000, int.MaxValue);
        DBUtility.ExecuteQueryForUpdate("INSERT INTO NIXSM_MAILBOX (ID, TIME, SUBJECT, MESSAGE, UNREAD) VALUES (@id, @time, @subject, @message, @unread)",
            new[] { "id", "time", "subject", "message", "unread" }, new[] { id.ToString(), "2026-01-01 10:00", "Desk", "Hello", unread.ToString() });
        return id;
    }

    private static long Scalar(string query, long id = 0)
    {
        return (long)DBUtility.ExecuteQuery(query, new[] { "id" }, new[] { id.ToString() }, reader => { reader.Read(); return reader.GetInt64(0); });
    }

    [Fact]
    public void ReadingAMessageStoresItsReadState()
    {
        long id = AddMessage(1);
        MessageService.UpdateStatusRecord(id, 0);
        Assert.Equal(0, Scalar("SELECT UNREAD FROM NIXSM_MAILBOX WHERE ID = @id", id));
    }

    [Fact]
    public void OnlyTheChosenMessagesAreDeleted()
    {
        long first = AddMessage(1), second = AddMessage(0), kept = AddMessage(1);
        MessageService.DeleteMessagesByIds(new List<ChatMessage> { new ChatMessage(first, "Desk", "Hello", "10:00", 1), new ChatMessage(second, "Desk", "Hi", "10:01", 0) });

        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM NIXSM_MAILBOX WHERE ID = @id", first));
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM NIXSM_MAILBOX WHERE ID = @id", second));
        Assert.Equal(1, Scalar("SELECT COUNT(*) FROM NIXSM_MAILBOX WHERE ID = @id", kept));
    }

    [Fact]
    public void NoListDeletesAllMessages()
    {
        AddMessage(1);
        AddMessage(0);
        MessageService.DeleteMessagesByIds(null);
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM NIXSM_MAILBOX"));
    }

    [Fact]
    public void ResettingTheConfigurationClearsTheCachedTables()
    {
        AddMessage(1);
        string id = random.Next().ToString();
        DBUtility.ExecuteQueryForUpdate(Queries.InsertIntoFocusJobState, new[] { DBConstants.FocusJobName, DBConstants.FocusJobType, DBConstants.FocusJobXml, DBConstants.FocusJobStatus, DBConstants.FocusJobId, DBConstants.FocusIsSynced },
            new[] { "None", "SMSTRANSFER", "<Message/>", "CREATED", null, "False" });
        DBUtility.ExecuteQueryForUpdate("INSERT INTO NIXSM_MY_DEVICES (DEVICE_ID, DEVICE_NAME) VALUES (@id, 'Desk')", new[] { "id" }, new[] { id });
        DBUtility.ExecuteQueryForUpdate("INSERT INTO NIXSM_VALID_DEVICES (DEVICE_ID, DEVICE_NAME) VALUES (@id, 'Desk')", new[] { "id" }, new[] { id });
        DBUtility.ExecuteQueryForUpdate("INSERT INTO NIXSM_PS_MESSAGES (MESSAGE) VALUES ('Hello')", null, null);
        Assert.True(Scalar("SELECT COUNT(*) FROM NIXSM_FOCUS_JOBS") > 0);

        SystemHelper.ClearCachedTables();

        foreach (string table in new[] { "NIXSM_MAILBOX", "NIXSM_FOCUS_JOBS", "NIXSM_MY_DEVICES", "NIXSM_VALID_DEVICES", "NIXSM_PS_MESSAGES" })
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM " + table));
    }
}
