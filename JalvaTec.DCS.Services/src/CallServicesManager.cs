using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace JalvaTec.DCS.Services
{
    /// <summary>
    /// Runs a .NET DCS service: finds the static <see cref="DCSServiceMethodAttribute"/> method of a
    /// <see cref="DCSServiceClassAttribute"/> class named "Namespace.Class.Method" and calls it with
    /// the text values the DCS server received.
    /// </summary>
    public static class CallServicesManager
    {
        /// <summary>
        /// Calls <paramref name="service"/> ("Namespace.Class.Method", without the "NET:" prefix)
        /// with one entry of <paramref name="values"/> per parameter (a one-element array for a
        /// single value, the elements for an array parameter). The class is looked up in the loaded
        /// assemblies, then in the assembly named after its namespace (or a shorter prefix of it);
        /// among overloads the one with as many parameters as values is taken.
        /// On success <paramref name="returnValues"/> holds, per parameter, the value of each
        /// ref/out parameter after the call (null for the others) and <paramref name="returnObjects"/>
        /// the return value as text (null for a void method). On failure it returns false with the
        /// reason in <paramref name="errorOut"/>.
        /// </summary>
        public static bool CallServiceNET(string service, string[][] values, ref string[][] returnValues, ref string[] returnObjects, ref string errorOut)
        {
            try
            {
                values = values ?? new string[0][];
                int dot = service == null ? -1 : service.LastIndexOf('.');
                if (dot <= 0 || dot == service.Length - 1)
                {
                    errorOut = "Invalid service name: " + service;
                    return false;
                }
                string typeName = service.Substring(0, dot);
                string methodName = service.Substring(dot + 1);

                Type type = FindType(typeName);
                if (type == null || !type.IsDefined(typeof(DCSServiceClassAttribute), false))
                {
                    errorOut = "Service class not found: " + typeName;
                    return false;
                }

                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(m => m.Name == methodName
                        && m.IsDefined(typeof(DCSServiceMethodAttribute), false)
                        && m.GetParameters().Length == values.Length);
                if (method == null)
                {
                    errorOut = "Service method not found: " + service + " with " + values.Length + " parameter(s)";
                    return false;
                }

                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    if (!parameters[i].IsOut)
                    {
                        arguments[i] = FromText(values[i], ValueType(parameters[i]));
                    }
                }

                object result;
                try
                {
                    result = method.Invoke(null, arguments);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    errorOut = ex.InnerException.Message;
                    return false;
                }

                returnValues = new string[parameters.Length][];
                for (int i = 0; i < parameters.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef)
                    {
                        returnValues[i] = ToText(arguments[i]);
                    }
                }
                returnObjects = method.ReturnType == typeof(void) ? null : ToText(result);
                return true;
            }
            catch (Exception ex)
            {
                errorOut = ex.Message;
                return false;
            }
        }

        private static Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                {
                    return type;
                }
            }
            // "A.B.C.Class" is looked for in assembly "A.B.C", then "A.B", then "A".
            string assemblyName = typeName;
            int dot;
            while ((dot = assemblyName.LastIndexOf('.')) > 0)
            {
                assemblyName = assemblyName.Substring(0, dot);
                Assembly assembly;
                try
                {
                    assembly = Assembly.Load(assemblyName);
                }
                catch (Exception)
                {
                    continue;
                }
                Type type = assembly.GetType(typeName, false);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        private static Type ValueType(ParameterInfo parameter)
        {
            Type type = parameter.ParameterType;
            return type.IsByRef ? type.GetElementType() : type;
        }

        private static object FromText(string[] text, Type type)
        {
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, text == null ? 0 : text.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(FromText(text[i], elementType), i);
                }
                return array;
            }
            return FromText(text == null || text.Length == 0 ? null : text[0], type);
        }

        private static object FromText(string text, Type type)
        {
            if (text == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string) || type == typeof(object))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text form of a value sent back: a null becomes "", since the DCS data carries text
        /// only; an array gives one text per element.
        /// </summary>
        private static string[] ToText(object value)
        {
            Array array = value as Array;
            if (array != null)
            {
                string[] texts = new string[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    texts[i] = ToText(array.GetValue(i))[0];
                }
                return texts;
            }
            return new[] { value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture) };
        }
    }
}
