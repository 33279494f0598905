namespace Utility.Payload
{
    /// <summary>
    /// Element names and values of the XML messages exchanged with the server.
    /// </summary>
    public static class PayloadKeys
    {
        public const string MessageElement = "Message";
        public const string MessageElement_Support = "SupportMessage";

        public const string MessageTypeNode = "MessageType";
        public const string ResponseTypeNode = "ResponseType";
        public const string MessageType = "Type";
        public const string ErrorCodeNode = "ErrorCode";
        public const string JobIDNode = "JobID";
        public const string JobQueueIDNode = "JobQueueID";
        public const string SubJobIDsNode = "SubJobIDs";
        public const string JobStatusNode = "JobStatus";
        public const string DeviceIDNode = "DeviceID";
        public const string CustomerIDNode = "CustomerID";
        public const string IsSuccessNode = "IsSuccess";
        public const string MessageContentNode = "MessageContent";
        public const string MessageHeaderNode = "MessageHeader";
        public const string MessageTextNode = "MessageText";
        public const string MessageTimeStamp = "MessageTimeStamp";
        public const string MessageTypeOwnerName = "OwnerName";
        public const string NotificationStatusNode = "NotificationStatus";

        public const string MsgType_Request = "Request";
        public const string MsgType_Response = "Response";
        public const string MsgType_Server = "ServerPath";
        public const string MsgType_Message = "Message";
        public const string MsgType_Dialog = "Dialog";
        public const string ResponseType_Ack = "Ack";
        public const string Message_Type_Info = "Info";
        public const string Start_Notification = "Start";
    }
}
