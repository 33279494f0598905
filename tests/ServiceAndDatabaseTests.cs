using System;
using System.Collections.Generic;
using SQLiteUtility;
using Utility.Enums;
using Utility.IPC;
using Utility.Model;
using Xunit;

public class ServiceAndDatabaseTests
{
    [Fact]
    public void JobsStayWithTheCallerWhenTheServiceIsUnreachable()
    {
        Assert.False(Pipe.AddJob(new JobInfo { jobXml = "<Message/>", jobName = JobName.NIXMESSAGE }));
        Assert.Equal(ConnectionStatus.STOPPED, Pipe.GetDeviceStatus());
    }

    [Fact]
    public void RowsAreInsertedUpdatedAndReadBack()
    {
        string gid = Guid.NewGuid().ToString();
        Assert.Equal(1, DBUtility.ExecuteQueryForUpdate("INSERT INTO JobBase (GIDD, status, download_progress) VALUES (@gid, @status, @progress)",
            new[] { "gid", "@status", "progress" }, new[] { gid, "INPROGRESS", "10" }));
        Assert.Equal(1, DBUtility.ExecuteQueryForUpdate("UPDATE JobBase SET download_progress = @progress WHERE GIDD = @gid AND status <> @status",
            new[] { "@gid", "@status", "@progress" }, new[] { gid, "FAILED", "100" }));

        var rows = (List<string>)DBUtility.ExecuteQuery("SELECT status, download_progress FROM JobBase WHERE GIDD = @gid", new[] { "@gid" }, new[] { gid },
            reader =>
            {
                var read = new List<string>();
                while (reader.Read())
                    read.Add(reader.GetString(0) + "/" + reader.GetString(1));
                return read;
            });
        Assert.Equal(new List<string> { "INPROGRESS/100" }, rows);

        Assert.Equal(-1, DBUtility.ExecuteQueryForUpdate("INSERT INTO Missing VALUES (1)", null, null));
        Assert.Null(DBUtility.ExecuteQuery("SELECT * FROM Missing", null, null, reader => true));
    }
}
