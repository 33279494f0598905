/// <summary>
/// The context of a ContextualException; the sources set and read it whole.
/// </summary>
public sealed class ErrorContext
{
}
