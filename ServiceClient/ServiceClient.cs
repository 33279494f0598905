/*
 * Hands work to a local service process over a WCF named-pipe channel. JobDispatcher builds an
 * SMS-transfer job from the loaded settings and message payload and passes it to Pipe.AddJob. When
 * that returns false, it writes the job into the NIXSM_JOBS table. ServiceClient makes a fresh
 * proxy through GetIService for each request, makes one call, then closes the proxy, or aborts it
 * if anything throws.
 */
using System;
using Utility.IPC;
using Utility.Model;
using Utility.Enums;
using Utility.Settings;
using Utility.Interfaces;
using System.ServiceModel;
using SQLiteUtility;
using Utility.Payload;

public sealed class JobDispatcher
{
    /// <summary>
    /// Queues a message to be sent to another device.
    /// If the job cannot be handed over to the service, it is stored in the database.
    /// </summary>   
    public static void SendJob(string subject, string text)
    {
        var setting = SettingsHelper.Load();

        if (setting != null)
        {
            var from = setting.DeviceID;
            var name = setting.DeviceName;
            // Both the device ID and the name must be non-blank; otherwise the method returns
            // without queuing or storing anything.
            if (!String.IsNullOrWhiteSpace(from) && !String.IsNullOrWhiteSpace(name))
            {
                string messageXml = PayloadHelper.GetSendMessageXml(text, subject, from, name);
                if (!String.IsNullOrWhiteSpace(messageXml))
                {
                    JobInfo job = new JobInfo();
                    job.jobXml = messageXml;
                    job.jobType = JobType.SMSTRANSFER;
                    job.jobStatus = JobStatus.CREATED;
                    job.jobName = JobName.SEND_SMS;

                    if (!Pipe.AddJob(job))
                    {
                        // Column names double as parameter names, giving VALUES (@JOB_NAME,
                        // @JOB_TYPE, ...), so both arrays must keep the same order.
                        string[] columns = new string[]
                        {
                            "JOB_NAME", "JOB_TYPE", "JOB_XML", "JOB_STATUS", "ROWID", "TRY_COUNT"
                        };

                        string[] values = new string[]
                        {
                            job.jobName.ToString(), job.jobType.ToString(), job.jobXml, job.jobStatus.ToString(), job.jobId, "0"
                        };

                        // A null ROWID lets SQLite number the row itself.
                        DBUtility.ExecuteQueryForUpdate("INSERT INTO NIXSM_JOBS (" + String.Join(", ", columns) + ") VALUES (@" + String.Join(", @", columns) + ")", columns, values);
                    }
                }
            }
        }
    }
}

public sealed class ServiceClient
{
    public static void SendRSupportRequest(string applicationName, RSPermission permission)
    {
        IService proxy = GetIService();

        if (proxy != null)
        {
            // Abort in the catch tears down a faulted channel, which Close cannot end cleanly.
            try
            {
                // Inform windows plugin to open the windows
                proxy.HandleRSupportRequest(applicationName, permission);
                ((ICommunicationObject)proxy).Close();
            }
            catch (Exception) { ((ICommunicationObject)proxy).Abort(); }
        }
    }

    public static ConnectionStatus GetConnectionStatus()
    {
        IService proxy = GetIService();
        // DISCONNECTED is what callers get when no proxy exists or the call fails.
        ConnectionStatus status = ConnectionStatus.DISCONNECTED;

        if (proxy != null)
        {
            try
            {
                status = proxy.GetDeviceStatus();
                ((ICommunicationObject)proxy).Close();
            }
            catch (Exception) { ((ICommunicationObject)proxy).Abort(); }
        }

        return status;
    }

    private static IService GetIService()
    {
        IService proxy = null;
        try
        {
            var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
            var epa = new EndpointAddress("net.pipe://localhost/");
            // CreateChannel does not connect yet; a missing service shows up at the first call,
            // inside the callers' try blocks.
            proxy = ChannelFactory<IService>.CreateChannel(binding, epa);
        }
        catch (Exception) { }

        // This is null only if building the channel threw, which is why the callers check for
        // null.
        return proxy;
    }
}
