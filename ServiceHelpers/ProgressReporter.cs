using SQLiteUtility;
using Utility.Enums;
using Utility.IPC;
using Utility.Model;

/// <summary>
/// Hands the progress and result payloads to the service as jobs; while the service can't be
/// reached they are kept in NIXSM_JOBS.
/// </summary>
internal static class ProgressReporter
{
    internal static void ReportProgress(string progressCommand)
    {
        Send(JobName.JOBDOWNLOADPROGRESSACK, progressCommand);
    }

    internal static void ReportResult(string resultCommand)
    {
        Send(JobName.JOBACK, resultCommand);
    }

    private static void Send(JobName name, string xml)
    {
        JobInfo job = new JobInfo { jobXml = xml, jobStatus = JobStatus.CREATED, jobName = name };
        if (!Pipe.AddJob(job))
        {
            string[] columns = new string[] { "JOB_NAME", "JOB_TYPE", "JOB_XML", "JOB_STATUS" };
            string[] values = new string[] { job.jobName.ToString(), job.jobType.ToString(), job.jobXml, job.jobStatus.ToString() };
            DBUtility.ExecuteQueryForUpdate("INSERT INTO NIXSM_JOBS (JOB_NAME, JOB_TYPE, JOB_XML, JOB_STATUS) VALUES (@JOB_NAME, @JOB_TYPE, @JOB_XML, @JOB_STATUS)", columns, values);
        }
    }
}
