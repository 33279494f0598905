#region Using directives

using System;

#endregion

public sealed class ContextualException : Exception
{
    public ContextualException(string message, ErrorContext context) : base(message)
    {
        SetErrorContext(context);
    }

    public ErrorContext GetErrorContext()
    {
        return errorContext;
    }

    public void SetErrorContext(ErrorContext context)
    {
        errorContext = context;
    }
    ErrorContext errorContext;
}
