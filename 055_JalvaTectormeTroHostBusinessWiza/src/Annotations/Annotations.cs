/*
 * Declares three attributes that carry no run-time behavior. Two mark a method result, property,
 * field, parameter or delegate as possibly null or never null. The third, for methods and
 * constructors, records the name of the parameter that holds a format string.
 */
using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Annotations
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate,
                    AllowMultiple = false, Inherited = true)]
    public sealed class CanBeNullAttribute : Attribute
    {
        public CanBeNullAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate,
                AllowMultiple = false, Inherited = true)]
    public sealed class NotNullAttribute : Attribute
    {
        public NotNullAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        public StringFormatMethodAttribute(string formatParameterName)
        {
            // The name is stored as given, with no check that such a parameter exists.
            FormatParameterName = formatParameterName;
        }

        public string FormatParameterName { get; private set; }
    }
}
