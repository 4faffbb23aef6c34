using System;

namespace JalvaTec.DCS.Services
{
    /// <summary>
    /// Marks a class whose <see cref="DCSServiceMethodAttribute"/> methods the DCS server may call
    /// as "NET:Namespace.Class.Method".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class DCSServiceClassAttribute : Attribute
    {
    }
}
