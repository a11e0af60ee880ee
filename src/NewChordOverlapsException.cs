/*
 * Public exception type that adds nothing to Exception, so callers in any assembly can catch this
 * specific failure by type.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class NewChordOverlapsException : Exception
{
    public NewChordOverlapsException()
    {
    }

    public NewChordOverlapsException(string message) : base(message)
    {
    }

    public NewChordOverlapsException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Lets formatter-based serialization rebuild the exception from stored data.
    /// </summary>
    protected NewChordOverlapsException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
