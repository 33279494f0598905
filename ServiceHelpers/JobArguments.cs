#region Using directives

using System;
using System.Collections.Generic;
using Utility.Enums;
using Utility.Model;

#endregion

internal sealed class JobArguments<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>
{
    public JobArguments(T0 request, T1 fileLength, T2 jobUrl, T3 devicePath, T4 jobId, T5 jobQueueId, T6 jobInstall, T7 jobSilent, T8 jobCurrentUser, T9 jobExecutePath)
    {
        Request = request;
        FileLength = fileLength;
        JobUrl = jobUrl;
        DevicePath = devicePath;
        JobID = jobId;
        JobQueueID = jobQueueId;
        JobInstall = jobInstall;
        JobSilent = jobSilent;
        JobCurrentUser = jobCurrentUser;
        JobExecutePath = jobExecutePath;
    }

    public T0 Request { get; }
    public T1 FileLength { get; }
    public T2 JobUrl { get; }
    public T3 DevicePath { get; }
    public T4 JobID { get; }
    public T5 JobQueueID { get; }
    public T6 JobInstall { get; }
    public T7 JobSilent { get; }
    public T8 JobCurrentUser { get; }
    public T9 JobExecutePath { get; }

    public override bool Equals(object obj)
    {
        var other = obj as JobArguments<T0, T1, T2, T3, T4, T5, T6, T7, T8, T9>;
        return other != null &&
               EqualityComparer<T0>.Default.Equals(Request, other.Request) &&
               EqualityComparer<T1>.Default.Equals(FileLength, other.FileLength) &&
               EqualityComparer<T2>.Default.Equals(JobUrl, other.JobUrl) &&
               EqualityComparer<T3>.Default.Equals(DevicePath, other.DevicePath) &&
               EqualityComparer<T4>.Default.Equals(JobID, other.JobID) &&
               EqualityComparer<T5>.Default.Equals(JobQueueID, other.JobQueueID) &&
               EqualityComparer<T6>.Default.Equals(JobInstall, other.JobInstall) &&
               EqualityComparer<T7>.Default.Equals(JobSilent, other.JobSilent) &&
               EqualityComparer<T8>.Default.Equals(JobCurrentUser, other.JobCurrentUser) &&
               EqualityComparer<T9>.Default.Equals(JobExecutePath, other.JobExecutePath);
    }

    public override int GetHashCode()
    {
        var hash = -1792754151;
        hash = hash + EqualityComparer<T0>.Default.GetHashCode(Request);
        hash = hash * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(FileLength);
        hash = hash * -1521134295 + EqualityComparer<T2>.Default.GetHashCode(JobUrl);
        hash = hash * -1521134295 + EqualityComparer<T3>.Default.GetHashCode(DevicePath);
        hash = hash * -1521134295 + EqualityComparer<T4>.Default.GetHashCode(JobID);
        hash = hash * -1521134295 + EqualityComparer<T5>.Default.GetHashCode(JobQueueID);
        hash = hash * -1521134295 + EqualityComparer<T6>.Default.GetHashCode(JobInstall);
        hash = hash * -1521134295 + EqualityComparer<T7>.Default.GetHashCode(JobSilent);
        hash = hash * -1521134295 + EqualityComparer<T8>.Default.GetHashCode(JobCurrentUser);
        hash = hash * -1521134295 + EqualityComparer<T9>.Default.GetHashCode(JobExecutePath);
        return hash;
    }
    public override string ToString()
    {
        return string.Format(StringTable.gl(-1613627344), Request?.ToString(), FileLength?.ToString(), JobUrl?.ToString(), DevicePath?.ToString(), JobID?.ToString(), JobQueueID?.ToString(), JobInstall?.ToString(), JobSilent?.ToString(), JobCurrentUser?.ToString(), JobExecutePath?.ToString());
    }
}
