namespace SQLiteUtility
{
    /// <summary>
    /// SQL of the agent window's mailbox, device and job tables (see Utility's Schema.sql).
    /// </summary>
    public static class Queries
    {
        public const string UpdateMessageUnread = "UPDATE NIXSM_MAILBOX SET UNREAD = @UNREAD WHERE ID = @ID";
        public const string DeleteAllMessages = "DELETE FROM NIXSM_MAILBOX";
        public const string DeleteMessages = "DELETE FROM NIXSM_MAILBOX WHERE {0}";
        public const string InsertIntoFocusJobState = "INSERT INTO NIXSM_FOCUS_JOBS (JOB_NAME, JOB_TYPE, JOB_XML, JOB_STATUS, JOB_ID, IS_SYNCED) " +
            "VALUES (@JOB_NAME, @JOB_TYPE, @JOB_XML, @JOB_STATUS, @JOB_ID, @IS_SYNCED)";
        public const string EraseFocusJobRecords = "DELETE FROM NIXSM_FOCUS_JOBS";
        public const string EraseMessageRecords = "DELETE FROM NIXSM_MAILBOX";
        public const string EraseMyDevices = "DELETE FROM NIXSM_MY_DEVICES";
        public const string EraseValidDevices = "DELETE FROM NIXSM_VALID_DEVICES";
        public const string ErasePSMessage = "DELETE FROM NIXSM_PS_MESSAGES";
    }

    /// <summary>
    /// Column names that Queries take as parameters.
    /// </summary>
    public static class DBConstants
    {
        public const string Id = "ID";
        public const string UnreadColumn = "UNREAD";
        public const string Or = " OR ";
        public const string FocusJobName = "JOB_NAME";
        public const string FocusJobType = "JOB_TYPE";
        public const string FocusJobXml = "JOB_XML";
        public const string FocusJobStatus = "JOB_STATUS";
        public const string FocusJobId = "JOB_ID";
        public const string FocusIsSynced = "IS_SYNCED";
    }
}

namespace QueryLanguage
{
    /// <summary>
    /// The mailbox table and the order its messages are listed in, newest first.
    /// </summary>
    public static class SQLQueryString
    {
        public const string MailBoxString = "NIXSM_MAILBOX";
        public const string NewestFirstOrder = " ORDER BY ID DESC";
    }
}
