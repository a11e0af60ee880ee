/*
 * Internal exception type with no extra state, distinguishing this failure by type from other
 * exceptions.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class NonExistentChordException : Exception
{
    public NonExistentChordException()
    {
    }

    public NonExistentChordException(string message) : base(message)
    {
    }

    public NonExistentChordException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Required alongside Serializable so the runtime can deserialize an instance.
    /// </summary>
    protected NonExistentChordException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
