/// <summary>
/// Download addresses of files that the server hands out in numbered pieces.
/// </summary>
internal static class SoapTransport
{
    /// <summary>
    /// The URL of the pieces, with "{index}" where the piece's number goes.
    /// </summary>
    internal static string BuildDownloadUrl(string URL)
    {
        return URL + (URL.IndexOf('?') < 0 ? "?" : "&") + "index={index}";
    }
}
