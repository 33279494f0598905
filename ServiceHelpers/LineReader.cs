/// <summary>
/// The type of TransferSession.job; the sources call none of its members.
/// </summary>
public sealed class LineReader
{
}
