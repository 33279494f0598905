using Utility.Enums;

namespace Utility.Model
{
    /// <summary>
    /// A job handed to the service: its payload XML, kind, status and name.
    /// </summary>
    public class JobInfo
    {
        public string jobId { get; set; }
        public string jobXml { get; set; }
        public JobType jobType { get; set; }
        public JobStatus jobStatus { get; set; }
        public JobName jobName { get; set; }
    }
}
