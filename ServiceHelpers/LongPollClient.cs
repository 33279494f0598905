/// <summary>
/// The type of TransferSession.responseReader; it has no members of its own.
/// </summary>
public sealed class LongPollClient
{
}
