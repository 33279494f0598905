/// <summary>
/// The type of TransferSession.responseReader; the sources call none of its members.
/// </summary>
public sealed class LongPollClient
{
}
