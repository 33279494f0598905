/*
 * Builds the text payloads the program sends. GetAckXML, GetServerPathXml, GetSendMessageXml and
 * GetFenceJobsXml each write one message element through an indented XmlWriter over a MemoryStream
 * from GetXmlWriter, add each child with WriteElementString, then flush and decode the bytes as
 * UTF-8. GetWlanXml, GetWPA2SecurityXml and GetEAPXml instead join fixed PayloadKeyConstant
 * fragments line by line, escaping the few caller-supplied values before formatting them in.
 * GetWlanXml calls GetWPA2SecurityXml for enterprise networks, and GetSendMessageXml embeds a
 * Base64 document from GetMessageContent. Failures are logged rather than thrown: the XmlWriter
 * methods then return null, and the StringBuilder methods return whatever was appended before the
 * failure.
 */
using System.IO;
using System.Text;
using System.Xml;
using Utility.Enums;
using Utility.Model;
using LoggerdotNET;
using System;
using System.Security;

namespace Utility.Payload
{
    /// <summary>
    /// Helper class for forming xml payload
    /// </summary>
    public class PayloadHelper
    {
        /// <summary>
        /// Get the xml for payload response
        /// </summary>
        /// <param name="jobID">jobID</param>
        /// <param name="jobQueueID">jobQueueID</param>
        /// <param name="deviceID">deviceID</param>
        /// <param name="isSuccess">isSuccess</param>
        /// <param name="message">message</param>
        /// <returns></returns>
        public static string GetAckXML(string jobID, string jobQueueID, string deviceID, bool isSuccess, string message)
        {
            MemoryStream memStream = null;

            byte[] byteArray;
            XmlWriter xmlWriter;
            string retXml = null;
            int errorCode;
            string tempMessage;

            try
            {
                // Reads the error code left by the last P/Invoke call on this thread that set the
                // last error. It is read at entry, before any other work here can change it.
                errorCode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                // Starts empty so later steps can fill it, extend it, or leave it blank, in which
                // case the message text element is suppressed.
                tempMessage = string.Empty;

                // Get XML Writer with the memory stream object.
                xmlWriter = GetXmlWriter(out memStream);
                // The XML declaration and the single root message element come first, and every
                // following WriteElementString call adds a child of that root until
                // WriteEndElement.
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement(PayloadKeys.MessageElement);
                WriteElementString(xmlWriter, PayloadKeys.MessageTypeNode, PayloadKeys.MsgType_Response);
                WriteElementString(xmlWriter, PayloadKeys.ResponseTypeNode, PayloadKeys.ResponseType_Ack);
                // Written unconditionally, so even a successful acknowledgement carries whatever
                // code was read at entry.
                WriteElementString(xmlWriter, PayloadKeys.ErrorCodeNode, errorCode.ToString());

                // Job and queue identifiers are optional. A null, empty or whitespace-only value
                // omits the element entirely instead of writing an empty one.
                if (!string.IsNullOrWhiteSpace(jobID))
                {
                    WriteElementString(xmlWriter, PayloadKeys.JobIDNode, jobID);
                }

                if (!string.IsNullOrWhiteSpace(jobQueueID))
                {
                    WriteElementString(xmlWriter, PayloadKeys.JobQueueIDNode, jobQueueID);
                }

                // Device ID and the success flag are always present; bool.ToString gives True or
                // False.
                WriteElementString(xmlWriter, PayloadKeys.DeviceIDNode, deviceID);
                WriteElementString(xmlWriter, PayloadKeys.IsSuccessNode, isSuccess.ToString());

                // A description is produced only for a failed ack with a non-zero code. A success,
                // or a failure with code 0, leaves tempMessage empty.
                if (errorCode != 0 && !isSuccess)
                {                   
                    tempMessage = string.Format(CommonConstants.ErrorDescription, errorCode);
                }
                
                if (!string.IsNullOrWhiteSpace(message))
                {
                    // The caller's message wraps the description. With code 5, isSuccess false and
                    // message "x", tempMessage first becomes ErrorDescription formatted with 5,
                    // then ErrorAdditionInfo formatted with "x" and that text. With code 0, the
                    // second argument is the empty string.
                    tempMessage = string.Format(CommonConstants.ErrorAdditionInfo, message, tempMessage);
                }

                // Omits the message text element when neither a description nor a caller message
                // was produced.
                if (!string.IsNullOrWhiteSpace(tempMessage))
                {
                    WriteElementString(xmlWriter, PayloadKeys.MessageTextNode, tempMessage);
                }

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                // Flush must come before ToArray because the XmlWriter buffers its output; reading
                // the stream earlier could miss the closing tags.
                xmlWriter.Flush();
                byteArray = memStream.ToArray();
                // Decodes with UTF-8, the default encoding of XmlWriterSettings used by
                // GetXmlWriter.
                retXml = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
                memStream.Close();
                memStream = null;
                byteArray = null;
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so retXml stays null and callers receive
                // a null payload.
                Logger.LogException(ex);
            }

            return retXml;
        }

        /// <summary>
        /// Get the xml for Server Path
        /// </summary>
        /// <param name="CustomerID">CustomerID</param>
        /// <returns>ServerPathXml</returns>
        public static string GetServerPathXml(string CustomerID)
        {
            string retXml = null;
            try
            {
                MemoryStream memStream;
                // Get XML Writer with the memory stream object.
                XmlWriter xmlWriter = GetXmlWriter(out memStream);
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement(PayloadKeys.MessageElement);
                // The message type is the concatenation of the request key and the server key, not
                // two separate elements.
                WriteElementString(xmlWriter, PayloadKeys.MessageTypeNode,
                    PayloadKeys.MsgType_Request + PayloadKeys.MsgType_Server);
                // CustomerID is the only data field; a null value leaves the element empty.
                WriteElementString(xmlWriter, PayloadKeys.CustomerIDNode, CustomerID);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                byte[] byteArray = memStream.ToArray();
                retXml = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
                memStream.Close();
                memStream = null;
                byteArray = null;
            }
            catch (Exception ex)
            {
                // retXml is assigned only once the document is complete, so a failure at any step
                // returns null.
                Logger.LogException(ex);
            }

            return retXml;
        }


        /// <summary>
        /// Get the xml for message
        /// </summary>
        /// <param name="body">messageBody</param>
        /// <param name="sub">messageSubject</param>
        /// <param name="deviceID">deviceID</param>
        /// <param name="deviceName">deviceName</param>
        /// <returns>Xml</returns>
        public static string GetSendMessageXml(string body, string sub, string deviceID, string deviceName)
        {
            string retXml = null;
            try
            {
                MemoryStream memStream;
                // Get XML Writer with the memory stream object.
                XmlWriter xmlWriter = GetXmlWriter(out memStream);
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement(PayloadKeys.MessageElement);
                // As in the server-path request, the type joins the request key with the message
                // key.
                WriteElementString(xmlWriter, PayloadKeys.MessageTypeNode,
                    PayloadKeys.MsgType_Request + PayloadKeys.MsgType_Message);
                // The response type carries the dialog key and the message type the info key, both
                // fixed regardless of input.
                WriteElementString(xmlWriter, PayloadKeys.ResponseTypeNode, PayloadKeys.MsgType_Dialog);
                WriteElementString(xmlWriter, PayloadKeys.MessageType, PayloadKeys.Message_Type_Info);
                // GetMessageContent runs while the outer writer is mid-element. It uses its own
                // writer and stream, so the two documents do not interleave. The arguments go
                // subject first, so sub becomes the header and body becomes the text of the inner
                // document.
                WriteElementString(xmlWriter, PayloadKeys.MessageContentNode,
                    GetMessageContent(sub, body, deviceName));
                WriteElementString(xmlWriter, PayloadKeys.DeviceIDNode, deviceID);
                // Every message request is marked with the start-notification status.
                WriteElementString(xmlWriter, PayloadKeys.NotificationStatusNode, PayloadKeys.Start_Notification);

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                byte[] byteArray = memStream.ToArray();
                retXml = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
                memStream.Close();
                memStream = null;
                byteArray = null;
            }
            catch (Exception ex)
            {
                // Also catches exceptions from GetMessageContent, which has no handler of its own,
                // so such a failure returns null here.
                Logger.LogException(ex);
            }

            return retXml;
        }


        /// <summary>
        /// Get the wlan xml for wifi credentials
        /// </summary>
        /// <param name="wifiProfile">Wifi profile</param>
        /// <returns></returns>
        public static string GetWlanXml(WifiConfigurationModel wifiProfile)
        {
            // Created outside the try so the text appended before any exception is still returned.
            StringBuilder builder = new StringBuilder();

            try
            {
                // The profile is assembled from fixed fragments in document order, so each opening
                // fragment here needs its matching closing fragment further down.
                builder.AppendLine(PayloadKeyConstant.HeaderXmlNode);
                builder.AppendLine(PayloadKeyConstant.WifiprofileXmlNode);
                // The SSID is escaped because it is formatted into markup. A null profile throws
                // here, after which only the first two lines are returned.
                builder.AppendLine(string.Format(PayloadKeyConstant.WifiprofilessidXmlNode, SecurityElement.Escape(wifiProfile.SSID)));
                builder.AppendLine(PayloadKeyConstant.SsidConfigXmlNode);
                builder.AppendLine(PayloadKeyConstant.SsidXmlNode);
                // The same fragment is reused inside the SSID configuration block, so both places
                // hold the identical escaped name.
                builder.AppendLine(string.Format(PayloadKeyConstant.WifiprofilessidXmlNode, SecurityElement.Escape(wifiProfile.SSID)));
                builder.AppendLine(PayloadKeyConstant.SsidClosenodeXmlNode);

                // Only hidden networks get the non-broadcast fragment; otherwise it is left out.
                if (wifiProfile.HiddenNetwork)
                {
                    builder.AppendLine(PayloadKeyConstant.NonBroadcastXmlNode);
                }

                builder.AppendLine(PayloadKeyConstant.WifiprofilessidEndXmlNode);
                builder.AppendLine(PayloadKeyConstant.ConnectionTypeXmlNode);

                // AutoConnect selects exactly one of the two connection-mode fragments.
                if (wifiProfile.AutoConnect)
                {
                    builder.AppendLine(PayloadKeyConstant.ConnectionmodeautoXmlNode);
                }
                else
                {
                    builder.AppendLine(PayloadKeyConstant.ConnectionmodemanualXmlNode);
                }

                builder.AppendLine(PayloadKeyConstant.AutoSwitchXmlNode);
                builder.AppendLine(PayloadKeyConstant.MSMXmlNode);
                builder.AppendLine(PayloadKeyConstant.SecurityXmlNode);

                // Each of the four security types writes its own authentication and encryption
                // block. A value outside these cases writes no such block, and the security
                // element stays without one.
                switch (wifiProfile.SecurityType)
                {
                    case WifiSecurityType.OPEN:
                        builder.AppendLine(PayloadKeyConstant.AuthEncryptXmlNode);
                        builder.AppendLine(PayloadKeyConstant.OpenSecurityXmlNode);
                        builder.AppendLine(PayloadKeyConstant.OneXDisabledXmlNode);
                        builder.AppendLine(PayloadKeyConstant.AuthEncryptClosenodeXmlNode);
                        break;
                    case WifiSecurityType.WEP:
                        builder.AppendLine(PayloadKeyConstant.AuthEncryptXmlNode);
                        builder.AppendLine(PayloadKeyConstant.WEPSecurityXMLNode);
                        builder.AppendLine(PayloadKeyConstant.OneXDisabledXmlNode);
                        builder.AppendLine(PayloadKeyConstant.AuthEncryptClosenodeXmlNode);
                        break;
                    case WifiSecurityType.WPA2:
                        builder.AppendLine(PayloadKeyConstant.WPA2AuthEncryptXmlNode);
                        builder.AppendLine(PayloadKeyConstant.WPA2SecurityXmlNode);
                        builder.AppendLine(PayloadKeyConstant.OneXDisabledXmlNode);
                        builder.AppendLine(PayloadKeyConstant.AuthEncryptClosenodeXmlNode);
                        break;
                    // Enterprise networks use the 1X-enabled fragment and append the whole EAP
                    // configuration from GetWPA2SecurityXml after the block closes. No shared key
                    // is written for them.
                    case WifiSecurityType.WPA2_ENTERPRISE:
                        builder.AppendLine(PayloadKeyConstant.WPA2ENTAuthEncryptXmlNode);
                        builder.AppendLine(PayloadKeyConstant.WPA2SecurityXmlNode);
                        builder.AppendLine(PayloadKeyConstant.OneXEnabledXmlNode);
                        builder.AppendLine(PayloadKeyConstant.AuthEncryptClosenodeXmlNode);
                        builder.AppendLine(GetWPA2SecurityXml());
                        break;
                }

                // Only WEP and WPA2 carry a shared key, and only when the password is not null,
                // empty or whitespace. An open network or a blank password writes none.
                if (wifiProfile.SecurityType == WifiSecurityType.WEP || wifiProfile.SecurityType == WifiSecurityType.WPA2)
                {
                    if (!string.IsNullOrWhiteSpace(wifiProfile.Password))
                    {
                        builder.AppendLine(PayloadKeyConstant.SharedKeyXmlNode);
                        

                        // WEP keys use the network-key type and WPA2 keys the passphrase type.
                        if (wifiProfile.SecurityType == WifiSecurityType.WEP)
                        {
                            builder.AppendLine(PayloadKeyConstant.KeyTypenetworkKey);
                        }
                        else
                        {
                            builder.AppendLine(PayloadKeyConstant.KeyTypePassphrase);
                        }
                        builder.AppendLine(PayloadKeyConstant.ProtectedNode);
                        // The password is escaped before formatting, so characters such as < or &
                        // cannot break the surrounding markup.
                        builder.AppendLine(string.Format(PayloadKeyConstant.KeyMaterial, SecurityElement.Escape(wifiProfile.Password)));
                        builder.AppendLine(PayloadKeyConstant.KeyClosenodeSharedkey);
                    }
                }
                
                // These fragments close the security, MSM and profile elements opened above, in
                // reverse order of opening.
                builder.AppendLine(PayloadKeyConstant.SecurityClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.MSMClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.WifiprofileendXmlNode);
            }
            catch (Exception ex)
            {
                // Logged only; the partial text built up to the failing step is returned.
                Logger.LogException(ex);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Get the xml for WPA2 network
        /// </summary>
        /// <returns></returns>
        public static string GetWPA2SecurityXml()
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                // Emits a fixed sequence with no inputs, so every call returns the same text.
                // GetWlanXml appends it after the enterprise authentication block.
                builder.AppendLine(PayloadKeyConstant.PMKCacheModeXmlNode);
                builder.AppendLine(PayloadKeyConstant.PMKCacheTTLXmlNode);
                builder.AppendLine(PayloadKeyConstant.PMKCacheSizeXmlNode);
                builder.AppendLine(PayloadKeyConstant.PreAuthModeXmlNode);
                builder.AppendLine(PayloadKeyConstant.OneXXmlNode);
                builder.AppendLine(PayloadKeyConstant.EapCommonNameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.CacheUserDataXmlNode);
                builder.AppendLine(PayloadKeyConstant.HeldPeriodXmlNode);
                builder.AppendLine(PayloadKeyConstant.AuthPeriodXmlNode);
                builder.AppendLine(PayloadKeyConstant.StartPeriodXmlNode);
                builder.AppendLine(PayloadKeyConstant.VendorTypeXMLNode);
                builder.AppendLine(PayloadKeyConstant.MaxStartXmlNode);
                builder.AppendLine(PayloadKeyConstant.OneXCommentXmlNode);
                builder.AppendLine(PayloadKeyConstant.AuthModeXmlNode);
                builder.AppendLine(PayloadKeyConstant.EapConfigXmlNode);
                builder.AppendLine(PayloadKeyConstant.EapHostConfigXmlNode);
                builder.AppendLine(PayloadKeyConstant.EapMethodXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPMethodTypeSrcXMLNode);
                builder.AppendLine(PayloadKeyConstant.VendordIDSrcXMLNode);
                builder.AppendLine(PayloadKeyConstant.VendorTypeSrcXMLNode);
                builder.AppendLine(PayloadKeyConstant.AuthorIDSrcXMLNode);
                builder.AppendLine(PayloadKeyConstant.OneXCommentXmlNode);
                // Closing fragments follow the nesting order, so moving a line changes which
                // element a fragment lands in.
                builder.AppendLine(PayloadKeyConstant.EapMethodClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.ConfigXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPConfigNameSpaceXMLNode);
                // The PEAP and MSCHAPv2 namespace fragments appear again in the inner EAP section
                // below; each copy belongs to its own nesting level.
                builder.AppendLine(PayloadKeyConstant.MsPeapNameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.MsChapV2NameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPTypeConfigXMLNode);
                builder.AppendLine(PayloadKeyConstant.ServerValidationXMLNode);
                builder.AppendLine(PayloadKeyConstant.DisableUserPromptXmlNode);
                builder.AppendLine(PayloadKeyConstant.ServerNamesXmlNode);
                builder.AppendLine(PayloadKeyConstant.ServerValidationCloseNodeXMLNode);
                builder.AppendLine(PayloadKeyConstant.FastReconnectXMLNode);
                builder.AppendLine(PayloadKeyConstant.InnerEapOptionalXMLNode);
                builder.AppendLine(PayloadKeyConstant.InnerEapXMLNode);
                builder.AppendLine(PayloadKeyConstant.InnerEapNameSpaceXMLNode);
                builder.AppendLine(PayloadKeyConstant.MsPeapNameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.MsChapV2NameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.MsChapV2XMLNode);
                builder.AppendLine(PayloadKeyConstant.WinLogonCredentialsXMLNode);
                builder.AppendLine(PayloadKeyConstant.InnerEapCloseNodeXMLNode);
                builder.AppendLine(PayloadKeyConstant.OneXClosenodeXmlNode);

            }
            catch (Exception ex)
            {
                // Logged only; the caller receives whatever lines were appended before the
                // failure.
                Logger.LogException(ex);
            }

            return builder.ToString();
        }


        /// <summary>
        /// Get the xml specific for PEAP or EAP-MSChap authentication.
        /// </summary>
        /// <param name="profileName"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public static string GetEAPXml(string profileName, string userName, string password)
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                // Builds user credentials for PEAP with MSCHAPv2 from fixed fragments; only the
                // profile name, user name and password vary.
                builder.AppendLine(PayloadKeyConstant.HeaderXmlNode);
                builder.AppendLine(PayloadKeyConstant.EapHostUserCredentialsXmlNode);
                builder.AppendLine(PayloadKeyConstant.BaseEapMethodNameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPMethodPersonalConfigXmlNode);
                builder.AppendLine(PayloadKeyConstant.EapCommonNameSpaceXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPMethodTypeXMLNode);
                builder.AppendLine(PayloadKeyConstant.VendordIDXMLNode);
                builder.AppendLine(PayloadKeyConstant.VendorTypeXMLNode);
                builder.AppendLine(PayloadKeyConstant.AuthorIDXMLNode);
                builder.AppendLine(PayloadKeyConstant.EAPCloseNodeXMLNode);
                builder.AppendLine(PayloadKeyConstant.EAPUserInformationXMLNode);
                builder.AppendLine(PayloadKeyConstant.EAPUserInformationVersionXMLNode);
                builder.AppendLine(PayloadKeyConstant.EAPConfigUserEapMethodXMLNode);
                builder.AppendLine(PayloadKeyConstant.BaseEapXmlNode);
                builder.AppendLine(PayloadKeyConstant.PeapTypeXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPConfigUserPropertiesXMLNode);
                // The profile name is escaped and formatted in as the routing identity.
                builder.AppendLine(string.Format(PayloadKeyConstant.RoutingIdentityXmlNode, SecurityElement.Escape(profileName)));
                // A second base EAP element opens for the inner method, nested in the first. The
                // two BaseEap closing fragments below close them innermost first.
                builder.AppendLine(PayloadKeyConstant.BaseEapXmlNode);
                builder.AppendLine(PayloadKeyConstant.MsChapV2TypeXmlNode);
                builder.AppendLine(PayloadKeyConstant.MsChapV2EapTypeXmlNode);
                // User name and password are escaped before formatting into their attribute
                // fragments, so quotes, apostrophes, angle brackets and ampersands stay inside the
                // values.
                builder.AppendLine(string.Format(PayloadKeyConstant.EAPConfigEmbeddedUserNameAttrXMLNode, SecurityElement.Escape(userName)));
                builder.AppendLine(string.Format(PayloadKeyConstant.EAPConfigEmbeddedPasswordAttrXMLNode, SecurityElement.Escape(password)));
                builder.AppendLine(PayloadKeyConstant.MsChapV2EapTypeClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.BaseEapClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.MsPeapEapTypeClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.BaseEapClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.CredentialsClosenodeXmlNode);
                builder.AppendLine(PayloadKeyConstant.EAPConfigEndNodeXMLNode);

            }
            catch (Exception ex)
            {
                // Logged only; the partially built credentials text is returned.
                Logger.LogException(ex);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Get the xml for Fence Job
        /// </summary>
        /// <param name="deviceID">deviceID</param>
        /// <param name="jobID">jobID</param>
        /// <param name="subJobIDs">subJobIDs</param>
        /// <param name="JobQueueID">JobQueueID</param>
        /// <param name="subMsgType">subMsgType</param>
        /// <returns>XML</returns>
        public static string GetFenceJobsXml(string deviceID, string jobID, string subJobIDs, string JobQueueID, string subMsgType)
        {
            string retXml = null;
            try
            {
                MemoryStream memStream;
                // Get XML Writer with the memory stream object.
                XmlWriter xmlWriter = GetXmlWriter(out memStream);
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement(PayloadKeys.MessageElement);
                // Unlike the ack, the response type here comes from the caller through subMsgType.
                WriteElementString(xmlWriter, PayloadKeys.MessageTypeNode, PayloadKeys.MsgType_Response);
                WriteElementString(xmlWriter, PayloadKeys.ResponseTypeNode, subMsgType);
                // nameof yields the literal member name Start, so the status text is fixed and
                // does not depend on the enum's numeric value.
                WriteElementString(xmlWriter, PayloadKeys.JobStatusNode, nameof(JobStatusType.Start));
                // All identifiers are written even when null or empty, producing empty elements.
                // subJobIDs is written as one string, just as given.
                WriteElementString(xmlWriter, PayloadKeys.DeviceIDNode, deviceID);
                WriteElementString(xmlWriter, PayloadKeys.JobIDNode, jobID);
                WriteElementString(xmlWriter, PayloadKeys.SubJobIDsNode, subJobIDs);
                WriteElementString(xmlWriter, PayloadKeys.JobQueueIDNode, JobQueueID);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
                byte[] byteArray = memStream.ToArray();
                retXml = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
                memStream.Close();
                memStream = null;
                byteArray = null;
            }
            catch (Exception ex)
            {
                // Logged only; retXml stays null, so the caller receives null.
                Logger.LogException(ex);
            }

            return retXml;
        }

        /// <summary>
        /// Returns a memory stream associated xml writer for write purpose.
        /// </summary>
        /// <param name="memStream">out parameter, Created mem Stream which associated with xmlwriter.</param>
        /// <returns>xmlwriter to write xml to memory stream.</returns>
        private static XmlWriter GetXmlWriter(out MemoryStream memStream)
        {
            // Indentation makes the output multi-line. The caller owns the returned stream, must
            // Flush the writer before reading it, and closes the stream afterwards.
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = true;
            // Handed out through the out parameter so callers can read the bytes with ToArray
            // after flushing.
            memStream = new MemoryStream();
            return (XmlWriter.Create(memStream, xmlWriterSettings));
        }

        /// <summary>
        /// Write message content as XML element
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="text">Text String</param>
        /// <param name="deviceName">Device name</param>
        /// <returns>message content</returns>
        private static string GetMessageContent(string title, string text, string deviceName)
        {
            // The time is taken in UTC but formatted by DateTime.ToString with the current
            // culture, so its text layout depends on the machine's settings.
            DateTime timeStamp = DateTime.UtcNow;

            // Get XML Writer with the memory stream object.
            XmlWriter xmlWriter = GetXmlWriter(out MemoryStream memStream);
            xmlWriter.WriteStartDocument();

            // A separate document under the support message element, holding header, text,
            // timestamp and owner name.
            xmlWriter.WriteStartElement(PayloadKeys.MessageElement_Support);
            WriteElementString(xmlWriter, PayloadKeys.MessageHeaderNode, title);
            WriteElementString(xmlWriter, PayloadKeys.MessageTextNode, text);
            WriteElementString(xmlWriter, PayloadKeys.MessageTimeStamp, timeStamp.ToString());
            WriteElementString(xmlWriter, PayloadKeys.MessageTypeOwnerName, deviceName);

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();

            // Base64 of the raw writer bytes lets the whole nested document travel as plain text
            // inside one element of the outer message, with no escaping needed.
            string retStr = Convert.ToBase64String(memStream.ToArray());
            memStream.Close();
            memStream = null;

            return retStr;
        }

        /// <summary>
        /// Write Element string
        /// </summary>
        /// <param name="xmlWriter">xml writer</param>
        /// <param name="nodeName">node name</param>
        /// <param name="nodeValue">node value</param>
        private static void WriteElementString(XmlWriter xmlWriter, string nodeName, string nodeValue)
        {
            try
            {
                // A null nodeValue writes no text, leaving the element empty.
                xmlWriter.WriteStartElement(nodeName);
                xmlWriter.WriteString(nodeValue);
                xmlWriter.WriteEndElement();
            }
            catch (Exception ex)
            {
                // Failures are logged per element and not rethrown. The calling method continues
                // with the next element, and its own handler never sees the exception.
                Logger.LogException(ex);
            }
        }
    }
}
