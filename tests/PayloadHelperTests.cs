using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Utility.Enums;
using Utility.Model;
using Utility.Payload;
using Xunit;

public class PayloadHelperTests
{
    [Fact]
    public void AckXmlCarriesTheJobAndTheMessage()
    {
        var root = Parse(PayloadHelper.GetAckXML("J1", "Q1", "D1", false, "disk full")).Root;

        Assert.Equal(PayloadKeys.MessageElement, root.Name.LocalName);
        Assert.Equal(PayloadKeys.MsgType_Response, Value(root, PayloadKeys.MessageTypeNode));
        Assert.Equal(PayloadKeys.ResponseType_Ack, Value(root, PayloadKeys.ResponseTypeNode));
        Assert.Equal("J1", Value(root, PayloadKeys.JobIDNode));
        Assert.Equal("Q1", Value(root, PayloadKeys.JobQueueIDNode));
        Assert.Equal("D1", Value(root, PayloadKeys.DeviceIDNode));
        Assert.Equal("False", Value(root, PayloadKeys.IsSuccessNode));
        Assert.StartsWith("disk full", Value(root, PayloadKeys.MessageTextNode));

        var bare = Parse(PayloadHelper.GetAckXML(null, "", "D1", true, null)).Root;
        Assert.Null(bare.Element(PayloadKeys.JobIDNode));
        Assert.Null(bare.Element(PayloadKeys.JobQueueIDNode));
    }

    [Fact]
    public void ServerPathXmlAsksForTheCustomersServer()
    {
        var root = Parse(PayloadHelper.GetServerPathXml("C42")).Root;
        Assert.Equal(PayloadKeys.MsgType_Request + PayloadKeys.MsgType_Server, Value(root, PayloadKeys.MessageTypeNode));
        Assert.Equal("C42", Value(root, PayloadKeys.CustomerIDNode));
    }

    [Fact]
    public void SendMessageXmlEmbedsTheMessageAsBase64Xml()
    {
        var root = Parse(PayloadHelper.GetSendMessageXml("body <b>", "subject", "D1", "PC-1")).Root;
        Assert.Equal("D1", Value(root, PayloadKeys.DeviceIDNode));
        Assert.Equal(PayloadKeys.Start_Notification, Value(root, PayloadKeys.NotificationStatusNode));

        string content = Encoding.UTF8.GetString(Convert.FromBase64String(Value(root, PayloadKeys.MessageContentNode)));
        var message = Parse(content).Root;
        Assert.Equal("subject", Value(message, PayloadKeys.MessageHeaderNode));
        Assert.Equal("body <b>", Value(message, PayloadKeys.MessageTextNode));
        Assert.Equal("PC-1", Value(message, PayloadKeys.MessageTypeOwnerName));
    }

    [Fact]
    public void FenceJobsXmlStartsTheSubJobs()
    {
        var root = Parse(PayloadHelper.GetFenceJobsXml("D1", "J1", "S1,S2", "Q1", "FenceEntered")).Root;
        Assert.Equal("FenceEntered", Value(root, PayloadKeys.ResponseTypeNode));
        Assert.Equal("Start", Value(root, PayloadKeys.JobStatusNode));
        Assert.Equal("S1,S2", Value(root, PayloadKeys.SubJobIDsNode));
        Assert.Equal("Q1", Value(root, PayloadKeys.JobQueueIDNode));
    }

    [Theory]
    [InlineData(WifiSecurityType.OPEN, "open", "none", null, null)]
    [InlineData(WifiSecurityType.WEP, "open", "WEP", "networkKey", "12345")]
    [InlineData(WifiSecurityType.WPA2, "WPA2PSK", "AES", "passPhrase", "secret&<pass")]
    [InlineData(WifiSecurityType.WPA2_ENTERPRISE, "WPA2", "AES", null, null)]
    public void WlanProfileIsValidForEachSecurityType(WifiSecurityType type, string authentication, string encryption, string keyType, string key)
    {
        var wifi = new WifiConfigurationModel("R&D Office", "user", key, type, false, true);
        XNamespace ns = "http://www.microsoft.com/networking/WLAN/profile/v1";
        var profile = XDocument.Parse(PayloadHelper.GetWlanXml(wifi)).Root;

        Assert.Equal("R&D Office", profile.Element(ns + "name").Value);
        Assert.Equal("R&D Office", profile.Descendants(ns + "SSID").Single().Element(ns + "name").Value);
        Assert.Equal("true", profile.Descendants(ns + "nonBroadcast").Single().Value);
        Assert.Equal("manual", profile.Element(ns + "connectionMode").Value);
        var security = profile.Element(ns + "MSM").Element(ns + "security");
        Assert.Equal(authentication, security.Descendants(ns + "authentication").Single().Value);
        Assert.Equal(encryption, security.Descendants(ns + "encryption").Single().Value);
        Assert.Equal(keyType, security.Descendants(ns + "keyType").SingleOrDefault()?.Value);
        Assert.Equal(key, security.Descendants(ns + "keyMaterial").SingleOrDefault()?.Value);

        var oneX = security.Element((XNamespace)"http://www.microsoft.com/networking/OneX/v1" + "OneX");
        Assert.Equal(type == WifiSecurityType.WPA2_ENTERPRISE, oneX != null);
        if (oneX != null)
        {
            XNamespace common = "http://www.microsoft.com/provisioning/EapCommon";
            XNamespace baseEap = "http://www.microsoft.com/provisioning/BaseEapConnectionPropertiesV1";
            Assert.Equal("25", oneX.Descendants(common + "Type").Single().Value);
            Assert.Equal(new[] { "25", "26" }, oneX.Descendants(baseEap + "Type").Select(t => t.Value));
        }
    }

    [Fact]
    public void EapXmlHoldsTheUserCredentials()
    {
        var root = XDocument.Parse(PayloadHelper.GetEAPXml("R&D", "alice<x>", "pa55&")).Root;
        XNamespace chap = "http://www.microsoft.com/provisioning/MsChapV2UserPropertiesV1";
        XNamespace peap = "http://www.microsoft.com/provisioning/MsPeapUserPropertiesV1";

        Assert.Equal("EapHostUserCredentials", root.Name.LocalName);
        Assert.Equal("R&D", root.Descendants(peap + "RoutingIdentity").Single().Value);
        Assert.Equal("alice<x>", root.Descendants(chap + "Username").Single().Value);
        Assert.Equal("pa55&", root.Descendants(chap + "Password").Single().Value);
    }

    // The writer's UTF-8 byte order mark leads the string; it is a proper BOM once sent as UTF-8.
    private static XDocument Parse(string xml)
    {
        return XDocument.Parse(xml.TrimStart('\uFEFF'));
    }

    private static string Value(XElement parent, string name)
    {
        return parent.Element(name)?.Value;
    }
}
