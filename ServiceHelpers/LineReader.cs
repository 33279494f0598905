/// <summary>
/// The type of TransferSession.job; it has no members of its own.
/// </summary>
public sealed class LineReader
{
}
