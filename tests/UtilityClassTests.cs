using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Utility;
using Utility.Enums;
using Utility.Settings;
using Xunit;

public class UtilityClassTests
{
    [Fact]
    public void ParseTokenReadsFiveFieldsAndRejectsOthers()
    {
        var credentials = UtilityClass.ParseToken(UtilityClass.Base64Encode("user:User Name:user@example.com:C1:D1"));
        Assert.Equal("user", credentials.Username);
        Assert.Equal("User Name", credentials.DisplayName);
        Assert.Equal("user@example.com", credentials.Email);
        Assert.Equal("C1", credentials.CustomerID);
        Assert.Equal("D1", credentials.DeviceID);

        Assert.Null(UtilityClass.ParseToken(UtilityClass.Base64Encode("user:name:mail:C1")));
        Assert.Null(UtilityClass.ParseToken("not base64!"));
        Assert.Null(UtilityClass.ParseToken(" "));
    }

    [Fact]
    public void ConvertToBytesUsesBinaryUnits()
    {
        Assert.Equal(1572864L, UtilityClass.ConvertToBytes(1.5, DataUnit.MB));
        Assert.Equal(2147483648L, UtilityClass.ConvertToBytes(2, DataUnit.GB));
    }

    [Fact]
    public void DomViewCollectsValuesByElementPath()
    {
        var values = new Dictionary<string, List<string>>();
        UtilityClass.DomView(values, "junk<Message><JobID>7</JobID><JobID>8</JobID><Empty/><Open></Open></Message>");

        Assert.Equal(new List<string> { "7", "8" }, UtilityClass.GetKeyValue(values, "MessageJobID"));
        Assert.Equal("8", UtilityClass.GetKeyValue(values, "MessageJobID", 1));
        Assert.Equal(string.Empty, UtilityClass.GetKeyValue(values, "MessageJobID", 2));
        Assert.Equal(new List<string> { null }, UtilityClass.GetKeyValue(values, "MessageEmpty"));
        Assert.Equal(new List<string> { null }, UtilityClass.GetKeyValue(values, "MessageOpen"));
        Assert.Null(UtilityClass.GetKeyValue(values, "MessageMissing"));
    }

    [Fact]
    public void CompressDataGivesGzipOfTheInput()
    {
        byte[] input = Encoding.UTF8.GetBytes(new string('x', 100000));
        byte[] compressed = UtilityClass.CompressData(input);

        using (var gzip = new GZipStream(new MemoryStream(compressed), CompressionMode.Decompress))
        using (var output = new MemoryStream())
        {
            gzip.CopyTo(output);
            Assert.Equal(input, output.ToArray());
        }
        Assert.True(compressed.Length < input.Length);
    }

    [Fact]
    public void ComputeHashIsLowerCaseMd5Hex()
    {
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", UtilityClass.ComputeHash("abc"));
    }

    [Fact]
    public void GetServerPathAddsSchemeSlashAndVerifyPath()
    {
        var settings = new NixSettings { ServerPath = "mdm.example.com" };
        Assert.Equal("https://mdm.example.com/", UtilityClass.GetServerPath(settings));

        settings.ServerPath = "mdm.example.com/";
        settings.UseHttps = false;
        Assert.Equal("http://mdm.example.com/keos", UtilityClass.GetServerPath(settings, true));
    }

    [Fact]
    public void EnumValueOfMatchesDescriptionOrName()
    {
        Assert.Equal(WifiSecurityType.WPA2, UtilityClass.EnumValueOf<WifiSecurityType>("WPA/WPA2 PSK"));
        Assert.Equal(ScreenQuality.HIGH, UtilityClass.EnumValueOf<ScreenQuality>("HIGH"));
        Assert.Throws<ArgumentException>(() => UtilityClass.EnumValueOf<WifiSecurityType>("WPA2"));
        Assert.Throws<InvalidOperationException>(() => UtilityClass.EnumValueOf<string>("x"));
    }

    [Fact]
    public void PreferredScreenSizeScalesThePrimaryScreen()
    {
        var bounds = Screen.PrimaryScreen.Bounds;
        Assert.Equal(new[] { bounds.Width / 2, bounds.Height / 2 }, UtilityClass.GetPreferredDefaultScreenSize(ScreenQuality.LOW));
        Assert.Equal(new[] { (int)(bounds.Width * 0.75), (int)(bounds.Height * 0.75) }, UtilityClass.GetPreferredDefaultScreenSize(ScreenQuality.MEDIUM));
        Assert.Equal(new[] { bounds.Width, bounds.Height }, UtilityClass.GetPreferredDefaultScreenSize(ScreenQuality.HIGH));
    }

    [Fact]
    public void CertificateIsInstalledAndDeletedBySerialNumber()
    {
        const string serial = "5FB78DED95C61A30595D6C4ADAA6590229CC68C2";
        UtilityClass.InstallCertificate(TestPfx, "test", StoreLocation.CurrentUser);
        Assert.Equal(1, StoredCount(serial));

        Assert.True(UtilityClass.DeleteCertificate(serial, StoreLocation.CurrentUser));
        Assert.Equal(0, StoredCount(serial));
        Assert.False(UtilityClass.DeleteCertificate(serial, StoreLocation.CurrentUser));
    }

    [Fact]
    public void ChangeServiceModeSetsTheWiredAutoConfigStartType()
    {
        const string keyPath = @"SYSTEM\CurrentControlSet\Services\dot3svc";
        Registry.LocalMachine.CreateSubKey(keyPath).Close();

        UtilityClass.ChangeServiceMode(true);
        Assert.Equal(2, Registry.LocalMachine.OpenSubKey(keyPath).GetValue("Start"));
        UtilityClass.ChangeServiceMode(false);
        Assert.Equal(3, Registry.LocalMachine.OpenSubKey(keyPath).GetValue("Start"));
    }

    private static int StoredCount(string serial)
    {
        var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadOnly);
        int count = store.Certificates.Find(X509FindType.FindBySerialNumber, serial, false).Count;
        store.Close();
        return count;
    }

    // A self-signed test certificate with its key, PKCS#12, password "test".
    private const string TestPfx = "MIIGAQIBAzCCBccGCSqGSIb3DQEHAaCCBbgEggW0MIIFsDCCAq8GCSqGSIb3DQEHBqCCAqAwggKcAgEAMIIClQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIRWA/c4RfycYCAggAgIICaME9XZu2v/ovmaZvmoibMfNmbUW6hPXOT5OXdO77A8dGKKPybc5uz241sqnqIeAo1fOQkWtG5nroWQ45JsgJz59HblzgZPGoYf/jlPbA18ZGLo9wwX2FK0jAPpOL9d9O0uBLhWEQPdAgT7UmFS4A0Zz0g0t6R7bbzxeowhtssWwuWChu6aAxx0yjhIQ+o0uMid+X/WP1JSx4Oomvs+1I732BhDtozbe/asqhtoTy0EyO9t9Mn5fregwxYEAF41QwqdaPqC2MgWZI8R1KYfSUyHegA0yfe4HshRYN10FxcRthqI8SsxNvT/xxqqkVmYutjNWtAtUIv4BtMEPJKzzsyqnMrtRvgWtRaIGxmCSG14QU2t6wm8yh0Hi1Qq+Vvztd72aYt5i3W18MZhvlL+zUQBnu4x9rkjEvylpiYi3TVhtLM4xFMxh5sxbZBYQJuuPDNYnyx0yM/d0qI97jjdgtIhUTgkc8h+5E4xmOEp4AIyygofLOjGuHTtcq5OMYKR71+dcmoNnKxbOpjDPQAt+yUIXqz6AtNg6gmLnBve1nof250WM1vjOPmhW6plRjCo56/jO8r467snlNk/zJlIEgqHIlZERahM22dB7ZHOt6QdIS9KGQOcGiByUGLJhG28BMM3zwfadptBuV80JF3xrvMCU3hCr62WIAA4L6JUnmivzuK1K6O5nStGTTI0VQV6UEHvKNRI4jIiWvoBeO+O8U5iWN3Rui/F6o5X0bYbRNmi3+4RKSzP1sHLpa6MCF8Tg9QWe77h9slZgvL9/7+BzLAWSATQfDKKEywJnNEmgkI5DYLDVF1A63XH0wggL5BgkqhkiG9w0BBwGgggLqBIIC5jCCAuIwggLeBgsqhkiG9w0BDAoBAqCCAqYwggKiMBwGCiqGSIb3DQEMAQMwDgQIq26enzkMSZgCAggABIICgOFLXOqYCwT8bTRu0IN/SA4LwrdjFC8NzVkfCA0JxUMQd7bn/n5E9r5Olkoq0ZMnwbQ2DgHl3Il8PQ5VxKSjKg/X9vPCRHi7OTaTnKhlCopTlTNRqjDvqNd2ul64WsmEhSdD42AElni3tPvxVIbAIpUUFNMW+AFmlapkVy7hy+rRfE3PL5Uh2CewVVcx7eYJaCRrN7hhFqk9NCmYrhGhVBDPg7vIYnfm9TBgPAUVf7f5IS7jkZArokz+m4EzplO6v0AdiUA1p8kDq+hz0O4lNlS81EPktbi7xIbeoGbiK2D9VQNO95a4rKPCC42ICCo4FZDQh22XPBaeGZXHPrEos0nbYrWaT7zxYhO2y0stbrxrWp78Bf8oj0muQQy+Db+Dl0/VbWjlVZ7hXA36lTJR3z4fII6sFZaQAu1mGCdvwAkcP/YtJzkKFtvvcRXU7n453tyUg/e4e99Ard2qeZ1iKC7UuLLHQ4d8HDKTMnrMCbOgiwyXAQo5EThSw0ronfWTZ/l32vP6QWwAja+nTw0YLf4flettDWI8gf4jagPL4IUNLLlU/0kaWZXFSS+i8FHnulsL1t643477Z6PRScUgCawObg7okhPuYprBLSb7/dZzUp6ZTpXrhqBihqsLHc6bn4p4pZJAFQH0w3xMKlkrZMFiTFrl1FuLzj1Pv8E8V1ielneuADF2SpecD0CSy4SA8B92dRu6hHLW/rmEot9aooWMLUP0eYrkkKmZctz6LRx0RVcozK9vx/uN+X10Cuu9Q7QLRrdcv92nhDVP89aiuwqlSTgEfHXoQv4DhY6lmgkuC6uJsqPPCDuGX5CmfnTJ1lnHPTZ1Ehvqpl8CqKaVrs8xJTAjBgkqhkiG9w0BCRUxFgQUIbKZwbS9CrJNCkhFklWpPTS78vcwMTAhMAkGBSsOAwIaBQAEFD774LXGAOARJJKgy46zos6rr2GYBAg2m2pmuDgVjwICCAA=";
}
