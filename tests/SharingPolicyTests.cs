using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using App.Controls;
using FileStore.Model;
using Utility.Settings;
using Xunit;
using static FileStore.AppConsts;

// The file browser's WPF-free code. Under Mono, stubs/PresentationFramework lets MainWindow's static
// settings load, so the token builders and the sync replies that read them run here too.
public class SharingPolicyTests
{
    const string PolicyJson = @"[
      { ""GUID"": ""sp-root"", ""fileName"": ""Shared"", ""isRecursive"": true, ""s3BaseUrl"": ""root/C1/"", ""subItemsJsonArray"": [
        { ""GUID"": ""sp-docs"", ""fileName"": ""docs"", ""s3BaseUrl"": ""root/C1/docs/"", ""subItemsJsonArray"": [
          { ""GUID"": ""sp-a"", ""fileName"": ""a.txt"", ""fileExtension"": ""txt"", ""fileSize"": 1536, ""isFile"": true, ""isFileDownloaded"": true } ] },
        { ""GUID"": ""sp-b"", ""fileName"": ""b.pdf"", ""fileExtension"": ""pdf"", ""fileSize"": 10, ""isFile"": true,
          ""subItemsJsonArray"": [ { ""GUID"": ""sp-inside-file"" } ] } ] }
    ]";

    [Fact]
    public void PolicyJsonIsReadIntoATreeAndSearchedByGuid()
    {
        FileSharingPolicyModel root = SharingPolicyHelper.LoadPolicies(false, PolicyJson);

        FileSharingPolicyModel a = SharingPolicyHelper.FindByGuid("sp-a", root);
        Assert.Equal("a.txt", a.fileName);
        Assert.Equal(1536, a.fileSize);
        Assert.True(a.isFile && a.isFileDownloaded);
        Assert.Same(root, SharingPolicyHelper.FindByGuid("", root));
        Assert.Equal("root/C1/docs/", SharingPolicyHelper.FindByGuid("sp-docs", root).s3BaseUrl);
        // File entries are not searched into, and an unknown GUID gives null.
        Assert.Null(SharingPolicyHelper.FindByGuid("sp-inside-file", root));
        Assert.Null(SharingPolicyHelper.FindByGuid("sp-none", root));

        // Broken JSON leaves no child list; blank JSON with no policy file an empty one.
        Assert.Null(SharingPolicyHelper.LoadPolicies(false, "[{").subItemsJsonArray);
        Assert.Null(SharingPolicyHelper.DeserializePolicies(" "));
    }

    [Fact]
    public void PoliciesAreWrittenBackAndReadFromTheSettingsFile()
    {
        string path = SharingPolicyHelper.GetPoliciesPath();
        Directory.CreateDirectory(AppPaths.DataFolder);
        try
        {
            File.Delete(path);
            Assert.Empty(SharingPolicyHelper.LoadPolicies(false, null).subItemsJsonArray);

            ObservableCollection<FileSharingPolicyModel> items = SharingPolicyHelper.LoadPolicies(false, PolicyJson).subItemsJsonArray;
            FileSharingPolicyModel b = SharingPolicyHelper.FindByGuid("sp-b", items[0]);
            b.UpdateUploadStatus(true, true);
            b.UpdateFileSize(5d, 10d);
            SharingPolicyHelper.WriteTextFile(SharingPolicyHelper.SerializePolicies(items), path);
            // Blank content keeps the file that is there.
            SharingPolicyHelper.WriteTextFile(null, path);

            FileSharingPolicyModel root = SharingPolicyHelper.LoadPolicies(false, null);
            Assert.Equal("Shared", Assert.Single(root.subItemsJsonArray).fileName);
            Assert.True(SharingPolicyHelper.FindByGuid("sp-a", root).isFileDownloaded);
            FileSharingPolicyModel readB = SharingPolicyHelper.FindByGuid("sp-b", root);
            Assert.Equal("pdf", readB.fileExtension);
            // The transfer state stays out of the policy JSON.
            Assert.False(readB.isUploaded);
            Assert.Equal(-1d, readB.totalSize);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void IndexPoliciesMapsEveryEntryByGuidAndKeepsTheFirst()
    {
        FileSharingPolicyModel root = SharingPolicyHelper.LoadPolicies(false, PolicyJson).subItemsJsonArray[0];
        var index = SharingPolicyHelper.IndexPolicies(root);
        Assert.Same(root, index["sp-root"]);
        foreach (string guid in new[] { "sp-docs", "sp-a", "sp-b" })
            Assert.Same(SharingPolicyHelper.FindByGuid(guid, root), index[guid]);

        FileSharingPolicyModel reloaded = SharingPolicyHelper.LoadPolicies(false, PolicyJson).subItemsJsonArray[0];
        Assert.NotSame(SharingPolicyHelper.FindByGuid("sp-a", reloaded), SharingPolicyHelper.IndexPolicies(reloaded)["sp-a"]);

        // A node without a child list is indexed, and the map stays for later calls.
        var loose = new FileSharingPolicyModel { GUID = "sp-loose" };
        Assert.Same(loose, SharingPolicyHelper.IndexPolicies(loose)["sp-loose"]);
        Assert.Same(root, SharingPolicyHelper.IndexPolicies(root)["sp-root"]);
    }

    [Fact]
    public void ClientConfigIsReadFromTheServicesFile()
    {
        string path = Path.Combine(AppPaths.DataFolder, StringTable.bp(465519396));
        Directory.CreateDirectory(AppPaths.DataFolder);
        try
        {
            File.Delete(path);
            ClientConfig none = SharingPolicyHelper.LoadClientConfig();
            Assert.False(none.UploadPermission || none.DeletePermission);

            File.WriteAllText(path, "{\"UploadPermission\":true,\"DeletePermission\":false,\"DeviceID\":\"D1\"}");
            ClientConfig config = SharingPolicyHelper.LoadClientConfig();
            Assert.True(config.UploadPermission);
            Assert.False(config.DeletePermission);
            Assert.Equal("D1", config.DeviceID);

            // Blank or broken content gives null, not a new config.
            File.WriteAllText(path, " ");
            Assert.Null(SharingPolicyHelper.LoadClientConfig());
            File.WriteAllText(path, "{\"UploadPermission\":");
            Assert.Null(SharingPolicyHelper.LoadClientConfig());
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void NixSettingsFallBackToDeviceIdForTheDeviceUser()
    {
        string path = Path.GetDirectoryName(typeof(SharingPolicyHelper).Assembly.Location) + StringTable.bp(465519327);
        try
        {
            File.Delete(path);
            Assert.Equal(string.Empty, SharingPolicyHelper.LoadNixSettings().DeviceID);

            SettingsHelper.Save(new NixSettings { DeviceID = "D7", CustomerID = "C7" }, path);
            NixSettings settings = SharingPolicyHelper.LoadNixSettings();
            Assert.Equal("C7", settings.CustomerID);
            Assert.Equal("D7", settings.DeviceUserID);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void FormatBytesScalesBy1024UpToTheLastSuffix()
    {
        string[] suffixes = { StringTable.bp(465519219), StringTable.bp(465519227), StringTable.bp(465519106), StringTable.bp(465519117), StringTable.bp(465519124) };
        string format = StringTable.bp(465519614);
        Assert.Equal(string.Format(format, 500d, suffixes[0]), SharingPolicyHelper.FormatBytes(500));
        Assert.Equal(string.Format(format, 1.5d, suffixes[1]), SharingPolicyHelper.FormatBytes(1536));
        Assert.Equal(string.Format(format, 1024d * 1024d, suffixes[4]), SharingPolicyHelper.FormatBytes(Math.Pow(1024, 6)));
    }

    [Fact]
    public void EncodeBase64UsesUtf8()
    {
        Assert.Equal("YWJj", SharingPolicyHelper.EncodeBase64("abc"));
        Assert.Equal("w6k=", SharingPolicyHelper.EncodeBase64("\u00e9"));
    }

    [Fact]
    public void SubItemsComparerMatchesEntriesHoldingTheSameChildren()
    {
        var child = new FileSharingPolicyModel();
        var a = new FileSharingPolicyModel { subItemsJsonArray = new ObservableCollection<FileSharingPolicyModel> { child } };
        var b = new FileSharingPolicyModel { subItemsJsonArray = new ObservableCollection<FileSharingPolicyModel> { child } };
        var c = new FileSharingPolicyModel { subItemsJsonArray = new ObservableCollection<FileSharingPolicyModel> { new FileSharingPolicyModel() } };
        var comparer = new SubItemsComparer();

        Assert.True(comparer.Equals(a, b));
        Assert.False(comparer.Equals(a, c));
        Assert.Equal(new[] { a, c }, new[] { a, b, c }.Distinct(comparer));
        // An entry without a child list, or none at all, equals only itself.
        Assert.False(comparer.Equals(child, a));
        Assert.True(comparer.Equals(null, null));
    }

    [Fact]
    public void XmlRepliesAreFlattenedByElementPath()
    {
        var values = new Dictionary<string, List<string>>();
        SharingPolicyHelper.ParseXmlValues(values, new MemoryStream(Encoding.UTF8.GetBytes("<a><b><![CDATA[x]]></b><b><![CDATA[y]]></b><c>z</c><d/></a>")));
        Assert.Equal(new[] { "x", "y" }, values["ab"]);
        Assert.Equal(new[] { "z" }, values["ac"]);
        Assert.Equal(new string[] { null }, values["ad"]);
    }

    [Fact]
    public void SyncRepliesOfSiblingElementsMergeTheServerListOrPassItsMessageOn()
    {
        MainWindow.DeviceSettings = new NixSettings { CustomerID = "C1", DeviceUserID = "U1" };
        string Reply(string xml)
        {
            string outcome = null;
            SyncUploader.ProcessResponse(new MemoryStream(Encoding.UTF8.GetBytes(xml)), new RequestSession { Callback = message => outcome = message });
            return outcome;
        }
        string path = SharingPolicyHelper.GetPoliciesPath();
        Directory.CreateDirectory(AppPaths.DataFolder);
        try
        {
            File.Delete(path);
            string list = "[{\"GUID\":\"" + SharingPolicyHelper.BuildDeviceToken() + "\",\"fileName\":\"dev\",\"isRecursive\":true,"
                + "\"subItemsJsonArray\":[{\"GUID\":\"G-new\",\"fileName\":\"new.doc\",\"isFile\":true}]}]";
            Assert.Equal(SAVESUCCESS, Reply("<IS_RESULT>" + SYSISLOCKARRAYBYONEHOWHOPROGYN + "</IS_RESULT><FNC_METHOD>" + list + "</FNC_METHOD>"));
            Assert.Equal("new.doc", SharingPolicyHelper.FindByGuid("G-new", SharingPolicyHelper.LoadPolicies(false, null)).fileName);
            Assert.Equal("Locked by ann", Reply("<IS_RESULT>" + OBJNULL + "</IS_RESULT><ERR_MSG>Locked by ann</ERR_MSG>"));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
