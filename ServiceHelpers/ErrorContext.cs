/// <summary>
/// The context of a ContextualException; it is set and read whole.
/// </summary>
public sealed class ErrorContext
{
}
