using SQLiteUtility;
using Utility.Enums;

/// <summary>
/// Moves a job's status in JobBase from one value to another.
/// </summary>
internal static class JobStatusTracker
{
    internal static void Write(string GIDD, JobStatus current, JobStatus status)
    {
        string[] parameterNames = new string[] { "@gid", "@current", "@status" };
        string[] values = new string[] { GIDD, current.ToString(), status.ToString() };
        DBUtility.ExecuteQueryForUpdate("UPDATE JobBase SET status = @status WHERE GIDD = @gid AND status = @current", parameterNames, values);
    }
}
