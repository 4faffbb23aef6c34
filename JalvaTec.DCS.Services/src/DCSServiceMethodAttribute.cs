using System;

namespace JalvaTec.DCS.Services
{
    /// <summary>
    /// Marks a static method of a <see cref="DCSServiceClassAttribute"/> class as callable through
    /// the DCS server. Its parameters are the call's inputs, its out parameters the outputs
    /// and its return value the call's result.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public sealed class DCSServiceMethodAttribute : Attribute
    {
    }
}
