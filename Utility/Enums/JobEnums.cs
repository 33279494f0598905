/*
 * Job-related enumerations: job kinds, scheduling status, update status, app list change state and
 * detected Windows version.
 */
namespace Utility.Enums
{
    public enum JobName
    {
        DEVICEINFO,
        LOCATIONINFO,
        NIXMESSAGE,
        DATAUSAGE,
        SENDMAIL,
        SENDMAILALERT,
        ANALYTICS,
        JOBACK,
        JOBPROGRESSACK,
        JOBDOWNLOADPROGRESSACK,
        INSTALL,
        OSUPDATESINFO,
        None,
        SEND_SMS
    }
    public enum JobStatus
    {
        SCHEDULED,
        DISPATCHED,
        INPROGRESS,
        CREATED,
        IrregularExitDueToNetworkError,
        InProgress = INPROGRESS,
        Created = CREATED
    }
    public enum UpdateStatusEnum
    {
        Installed,
        Available,
        PendingReboot,
        Failed
    }
    public enum AppListType
    {
        NEW,
        UNCHANGED,
        CHANGED
    }
    /// <summary>
    /// The state the start-up helper reports for a Store app: HasNofocrceignoreRemoved for system and
    /// non-removable apps, hasNonIgnoreRemoved for the rest.
    /// </summary>
    public enum State
    {
        HasNofocrceignoreRemoved,
        hasNonIgnoreRemoved
    }
    public enum JobType
    {
        WINE,
        MILK,
        SMSTRANSFER,
        Send = SMSTRANSFER
    }
    public enum WindowsVersionType
    {
        /// <summary>
        /// Unknown comes first, so it is 0 and the value an unset WindowsVersionType field holds.
        /// </summary>
        Unknown,
        Windows_10,
        Windows_8,
        Windows_7
    }
    public enum JobStatusType
    {
        Start
    }
}
