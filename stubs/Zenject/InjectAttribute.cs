// Small working replacement for the Zenject dependency-injection library, written from this project's calls.
using System;

namespace Zenject
{
    /// <summary>
    /// Marks a method, of any visibility, that a context calls with its resolved parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
    }
}
