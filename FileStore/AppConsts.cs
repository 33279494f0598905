/*
 * Constants of the request packets (XmlRequestBuilder) and of the HTTP exchange (SyncUploader),
 * both of which read them through "using static". Tokens of the server protocol carry their own
 * names as values. The request-error message is the table string that MainWindow's sync callback
 * answers with a popup, and the policy file is the one SharingPolicyHelper.GetPoliciesPath names.
 */
namespace FileStore
{
    public static class AppConsts
    {
        // Packet elements and act values
        public const string XMLHEADERS = "XMLHEADERS";
        public const string FORMNAME = "FORMNAME";
        public const string POLICYQRY = "POLICYQRY";
        public const string DELCLSELECT = "DELCLSELECT";
        public const string DELSAVECLSELECT = "DELSAVECLSELECT";

        // IS_RESULT values of the replies
        public const string OBJNULL = "OBJNULL";
        public const string 條案共有資訊鎖有人正使用YN = "條案共有資訊鎖有人正使用YN";
        public const string SYSISLOCKARRAYBYONEHOWHOPROGYN = "SYSISLOCKARRAYBYONEHOWHOPROGYN";

        // HTTP
        public const string DELIMITERSLASH = "/";
        public const string TEXTPLAIN = "text/plain";
        public const string CONTENTENCODING = "Content-Encoding";
        public const string ACCEPTENCODING = "Accept-Encoding";
        public const string GZIP = "gzip";

        // Log lines and outcomes handed to the callback
        public const string REQUESTEMPTYMSG = "Request packet is empty";
        public const string SERVERPATHUNSETMSG = "Server path is not set";
        public static readonly string REQUESTERRORMSG = StringTable.Get(465518738);
        public const string SAVESUCCESS = "SAVESUCCESS";

        public static readonly string FSPOLICYJSONFILE = StringTable.bp(465519377);
    }
}
