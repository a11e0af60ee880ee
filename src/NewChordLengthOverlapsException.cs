/*
 * Exception type with no logic of its own, carrying only a message and optional inner exception;
 * being internal, it can be caught by type only inside this assembly.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class NewChordLengthOverlapsException : Exception
{
    public NewChordLengthOverlapsException()
    {
    }

    public NewChordLengthOverlapsException(string message) : base(message)
    {
    }

    public NewChordLengthOverlapsException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Used by formatter-based serialization to rebuild the exception, matching the Serializable
    /// attribute.
    /// </summary>
    protected NewChordLengthOverlapsException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
