using System;
using System.IO;
using System.Runtime.Serialization;
using Utility;
using Utility.Common;
using Utility.Enums;
using Utility.Model;
using Utility.Serializer;
using Utility.Settings;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsAreSavedAndLoadedBack()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        var settings = new NixSettings { ServerPath = "mdm.example.com", DeviceID = "D1", Quality = ScreenQuality.LOW, DeviceName = "Front desk" };
        SettingsHelper.Save(settings, path);

        var loaded = SettingsHelper.Load(path);
        Assert.Equal("mdm.example.com", loaded.ServerPath);
        Assert.Equal("D1", loaded.DeviceID);
        Assert.Equal(ScreenQuality.LOW, loaded.Quality);
        Assert.Equal("Front desk", loaded.DeviceName);
        Assert.Equal(DeviceNameType.Manual, loaded.NameType);
        Assert.Equal(65000, loaded.HeartBeatInterval);
        Assert.True(loaded.UseHttps);
        Assert.NotNull(loaded.DataUsagePolicy);

        Assert.Null(SettingsHelper.Load(path + ".missing"));
    }

    [Fact]
    public void BinarySettingsLoadBackAndAFileOfAnotherTypeIsRefused()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
        var binary = ObjectXMLSerializer<NixSettings>.SerializedFormat.Binary;
        ObjectXMLSerializer<NixSettings>.Save(new NixSettings { DeviceID = "D1" }, path, binary);
        Assert.Equal("D1", ObjectXMLSerializer<NixSettings>.Load(path, binary).DeviceID);

        ObjectXMLSerializer<Version>.Save(new Version(1, 2), path, ObjectXMLSerializer<Version>.SerializedFormat.Binary);
        Assert.Throws<SerializationException>(() => ObjectXMLSerializer<NixSettings>.Load(path, binary));
    }

    [Fact]
    public void CheckSettingsTellsHowTheDeviceNameWasChosen()
    {
        var settings = new NixSettings();
        settings.CheckSettings();
        Assert.Equal(DeviceNameType.MachineName, settings.NameType);

        string mac = ModelDeserializer.ToModel<MacDetailsModel>(AssetTrackingInfo.GetMacAddresses()).MacAddress;
        if (!string.IsNullOrEmpty(mac))
        {
            settings = new NixSettings { DeviceName = mac };
            settings.CheckSettings();
            Assert.Equal(DeviceNameType.MacAddress, settings.NameType);
        }
    }

    [Fact]
    public void PasswordsSurviveEncryption()
    {
        string encrypted = MD5.EncryptString("s3cret Ü", Constants.KeyResource);
        Assert.NotEqual("s3cret Ü", encrypted);
        Assert.Equal("s3cret Ü", MD5.DecryptString(encrypted, Constants.KeyResource));
        Assert.Equal(string.Empty, MD5.DecryptString(string.Empty, Constants.KeyResource));
    }
}
