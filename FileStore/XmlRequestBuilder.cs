/*
 * Builds the three XML request packets as UTF-8 strings. Each packet has a root XMLHEADERS element
 * holding CL_NO for the customer, DEV_NO for the device, USER_ID, form_name and act. The builders
 * differ only in the act value, and the update builder also adds a JSON_STR element after DEV_NO.
 * Each returns null when the device ID is blank or the writer throws; exceptions are logged.
 * Upload treats such a null packet as a request error.
 */
using System;
using System.IO;
using System.Xml;
using App.Controls;
using static FileStore.AppConsts;

/// <summary>
/// 資料收送站
/// </summary>
public sealed class XmlRequestBuilder
{
    /// <summary>
    /// 個人提出請求其麾下的所有存取政策通信封包集合
    /// </summary>
    /// <param name="userId">工號</param>
    public static string BuildRequestXml(string userId)
    {
        // Without a device ID no packet is built, and the caller receives null.
        string deviceId = MainWindow.DeviceSettings.DeviceID;

        if (string.IsNullOrWhiteSpace(deviceId))
        {
            return null;
        }

        string retPacket = null;

        try
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // The server receives indented text with newlines between elements.
            settings.Indent = true;
            // No byte order mark, so the string starts with the XML declaration.
            settings.Encoding = new System.Text.UTF8Encoding(false);

            MemoryStream memStm = new MemoryStream();
            // WriteStartDocument declares UTF-8, which matches the decoding below.
            XmlWriter xDoc = XmlWriter.Create(memStm, settings);

            xDoc.WriteStartDocument();
            xDoc.WriteStartElement(XMLHEADERS);
              xDoc.WriteStartElement("CL_NO");       //<CL_NO>
                // WriteString escapes &, < and >, so an ID containing them stays well-formed text;
                // a null value writes nothing and leaves an empty element.
                xDoc.WriteString(MainWindow.DeviceSettings.CustomerID);
              xDoc.WriteEndElement();                  //</CL_NO>
              xDoc.WriteStartElement("DEV_NO");      //<DEV_NO>      
                xDoc.WriteString(deviceId);
              xDoc.WriteEndElement();                  //</DEV_NO>
              xDoc.WriteStartElement("USER_ID");     //<USER_ID>
                xDoc.WriteString(userId);
              xDoc.WriteEndElement();                  //</USER_ID>
              xDoc.WriteStartElement("form_name");   //<form_name>
                xDoc.WriteString(FORMNAME);
              xDoc.WriteEndElement();                  //</form_name>
              xDoc.WriteStartElement("act");         //<act>
                // The act value selects the server operation and is the only difference from the
                // query packet.
                xDoc.WriteString(POLICYQRY);
              xDoc.WriteEndElement();                  //</act>
            xDoc.WriteEndElement();

            xDoc.WriteEndDocument();
            // Must run before ToArray, because any bytes still buffered in the writer would be
            // missing from the packet.
            xDoc.Flush();  //pushing data into stream 

            byte[] byteArr = memStm.ToArray();

            retPacket = System.Text.Encoding.UTF8.GetString(byteArr, 0, byteArr.Length);

            memStm.Close();
        }
        catch (Exception ex)
        {
            // On any writer failure retPacket stays null, so the method returns null.
            SharingPolicyHelper.LogError(ex);
        }

        return retPacket;
    }

    /// <summary>
    /// 個人取消請求其麾下的所有存取政策通信封包集合
    /// </summary>
    public static string BuildQueryXml(string userId)
    {
        // Same blank-device rule as the request builder: no packet is built and null is returned.
        string deviceId = MainWindow.DeviceSettings.DeviceID;

        if (string.IsNullOrWhiteSpace(deviceId))
        {
            return null;
        }

        string retPacket = null;

        try
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new System.Text.UTF8Encoding(false);

            MemoryStream memStm = new MemoryStream();
            XmlWriter xDoc = XmlWriter.Create(memStm, settings);

            xDoc.WriteStartDocument();
            xDoc.WriteStartElement(XMLHEADERS);
              xDoc.WriteStartElement("CL_NO");       //<CL_NO>
                xDoc.WriteString(MainWindow.DeviceSettings.CustomerID);
              xDoc.WriteEndElement();                  //</CL_NO>
              xDoc.WriteStartElement("DEV_NO");      //<DEV_NO>      
                xDoc.WriteString(deviceId);
              xDoc.WriteEndElement();                  //</DEV_NO>
              xDoc.WriteStartElement("USER_ID");     //<USER_ID>
                xDoc.WriteString(userId);
              xDoc.WriteEndElement();                  //</USER_ID>
              xDoc.WriteStartElement("form_name");   //<form_name>
                xDoc.WriteString(FORMNAME);
              xDoc.WriteEndElement();                  //</form_name>
              xDoc.WriteStartElement("act");         //<act>
                // The act value here is the only difference from BuildRequestXml.
                xDoc.WriteString(DELCLSELECT);
              xDoc.WriteEndElement();                  //</act>
            xDoc.WriteEndElement();

            xDoc.WriteEndDocument();
            xDoc.Flush();  //pushing data into stream 

            byte[] byteArr = memStm.ToArray();

            retPacket = System.Text.Encoding.UTF8.GetString(byteArr, 0, byteArr.Length);

            memStm.Close();
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
        }

        return retPacket;
    }

    /// <summary>
    /// 將條案傳送控制政策轉換為存檔作業之通訊封包
    /// </summary>
    public static string BuildUpdateXml(string fsPolicyJson, string userId)
    {
        // The device ID is checked before fsPolicyJson is written, so a blank ID returns null
        // whatever JSON is passed.
        string deviceId = MainWindow.DeviceSettings.DeviceID;
        if (string.IsNullOrWhiteSpace(deviceId))
        {
            return null;
        }

        string retPacket = null;

        try
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new System.Text.UTF8Encoding(false);

            MemoryStream memStm = new MemoryStream();
            XmlWriter xDoc = XmlWriter.Create(memStm, settings);

            xDoc.WriteStartDocument();
            xDoc.WriteStartElement(XMLHEADERS);
              xDoc.WriteStartElement("CL_NO");       //<CL_NO>
                xDoc.WriteString(MainWindow.DeviceSettings.CustomerID);
              xDoc.WriteEndElement();                  //</CL_NO>
              xDoc.WriteStartElement("DEV_NO");      //<DEV_NO>      
                xDoc.WriteString(deviceId);
              xDoc.WriteEndElement();                  //</DEV_NO>
              xDoc.WriteStartElement("JSON_STR");     //<JSON_STR>
                // The policy JSON travels as escaped element text; for example, {"a":"<b>"} is
                // written as {"a":"&lt;b&gt;"}, and the XML parser restores it.
                xDoc.WriteString(fsPolicyJson);
              xDoc.WriteEndElement();                  //</JSON_STR>
              xDoc.WriteStartElement("USER_ID");     //<USER_ID>
                xDoc.WriteString(userId);
              xDoc.WriteEndElement();                  //</USER_ID>
              xDoc.WriteStartElement("form_name");   //<form_name>
                xDoc.WriteString(FORMNAME);
              xDoc.WriteEndElement();                  //</form_name>
              xDoc.WriteStartElement("act");         //<act>
                // This act value, together with the extra JSON_STR element, marks the packet as
                // the save operation.
                xDoc.WriteString(DELSAVECLSELECT);
              xDoc.WriteEndElement();                  //</act>
            xDoc.WriteEndElement();

            xDoc.WriteEndDocument();
            xDoc.Flush();  //pushing data into stream 

            byte[] byteArr = memStm.ToArray();

            retPacket = System.Text.Encoding.UTF8.GetString(byteArr, 0, byteArr.Length);

            memStm.Close();
        }
        catch (Exception ex)
        {
            SharingPolicyHelper.LogError(ex);
        }

        return retPacket;
    }
}
