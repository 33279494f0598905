namespace Utility.Payload
{
    /// <summary>
    /// Message formats used in payload replies.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>{0}: the Win32 error code.</summary>
        public const string ErrorDescription = "Error code {0}";

        /// <summary>{0}: the caller's message, {1}: the error description, if any.</summary>
        public const string ErrorAdditionInfo = "{0} {1}";
    }
}
