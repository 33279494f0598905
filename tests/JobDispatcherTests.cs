using System;
using System.IO;
using SQLiteUtility;
using Utility;
using Utility.Enums;
using Utility.Settings;
using Xunit;

/// <summary>
/// JobDispatcher.SendJob under Mono, where the service's named pipe can't be reached: the job is kept
/// in NIXSM_JOBS. It reads the device from the default settings file, which the test sets and restores.
/// </summary>
public class JobDispatcherTests
{
    private static object ReadJob(string deviceId)
    {
        return DBUtility.ExecuteQuery("SELECT JOB_NAME, JOB_TYPE, JOB_STATUS, TRY_COUNT, ROWID FROM NIXSM_JOBS WHERE instr(JOB_XML, @device) > 0",
            new[] { "device" }, new[] { "<DeviceID>" + deviceId + "</DeviceID>" },
            reader => reader.Read() ? string.Join("|", reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetInt64(3), reader.IsDBNull(4)) : null);
    }

    private static void WithDevice(string deviceId, Action action)
    {
        string path = Path.Combine(UtilityClass.GetProgramDataFolder(), "NixSettings.xml");
        byte[] saved = File.Exists(path) ? File.ReadAllBytes(path) : null;
        try
        {
            SettingsHelper.Save(new NixSettings { DeviceID = deviceId, DeviceName = "Front desk" });
            action();
        }
        finally
        {
            if (saved != null)
                File.WriteAllBytes(path, saved);
            else
                File.Delete(path);
        }
    }

    [Fact]
    public void AJobTheServiceCannotTakeIsStoredInTheDatabase()
    {
        string deviceId = Guid.NewGuid().ToString();
        WithDevice(deviceId, () => JobDispatcher.SendJob("Subject", "Hello"));

        Assert.Equal(string.Join("|", JobName.SEND_SMS, JobType.SMSTRANSFER, JobStatus.CREATED, 0, false), ReadJob(deviceId));
    }

    [Fact]
    public void NothingIsSentWithoutADeviceId()
    {
        Func<object> countJobs = () => DBUtility.ExecuteQuery("SELECT COUNT(*) FROM NIXSM_JOBS", null, null, reader => reader.Read() ? reader.GetInt64(0) : -1);
        object before = countJobs();
        WithDevice("", () => JobDispatcher.SendJob("Subject", "Hello"));

        Assert.Equal(before, countJobs());
    }
}
