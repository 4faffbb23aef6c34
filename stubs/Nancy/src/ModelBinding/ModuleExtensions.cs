// Stand-in for Nancy 2.x (Nancy.ModelBinding): this.Bind<T>() builds a model from the request: a
// JSON body when the content type is JSON, else the form, query and route values by property name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Nancy.Extensions;
using Newtonsoft.Json;

namespace Nancy.ModelBinding
{
    public static class ModuleExtensions
    {
        public static TModel Bind<TModel>(this INancyModule module)
        {
            var request = module.Request;
            var contentType = request.Headers.ContentType;
            if (contentType != null && (((string)contentType.Subtype) == "json" || ((string)contentType.Subtype).EndsWith("+json")))
            {
                // The JSON body is deserialized with Newtonsoft's JsonConvert directly, and no
                // form, query or route value is added to the result. Nancy's binder goes through
                // its registered body deserializers instead.
                var json = request.Body.AsString();
                return string.IsNullOrWhiteSpace(json) ? default(TModel) : JsonConvert.DeserializeObject<TModel>(json);
            }

            var values = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
            Collect(values, (DynamicDictionary)module.Context.Parameters);
            Collect(values, (DynamicDictionary)request.Query);
            Collect(values, (DynamicDictionary)request.Form);

            var model = Activator.CreateInstance<TModel>();
            foreach (var property in typeof(TModel).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                object value;
                if (!values.TryGetValue(property.Name, out value) || value == null)
                    continue;
                var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                try
                {
                    if (target.IsInstanceOfType(value))
                        property.SetValue(model, value, null);
                    else if (target.IsEnum)
                        property.SetValue(model, Enum.Parse(target, value.ToString(), true), null);
                    else if (target == typeof(Guid))
                        property.SetValue(model, Guid.Parse(value.ToString()), null);
                    else
                        property.SetValue(model, Convert.ChangeType(value, target, CultureInfo.InvariantCulture), null);
                }
                catch (Exception ex)
                {
                    throw new ModelBindingException(typeof(TModel), property.Name, ex);
                }
            }
            return model;
        }

        private static void Collect(IDictionary<string, object> values, DynamicDictionary source)
        {
            if (source == null)
                return;
            foreach (var pair in source.ToDictionary())
                values[pair.Key] = pair.Value;
        }
    }

    public class ModelBindingException : Exception
    {
        public ModelBindingException(Type boundType, string propertyName, Exception innerException)
            : base("Unable to bind property '" + propertyName + "' of " + boundType.Name + ".", innerException)
        {
            BoundType = boundType;
            PropertyName = propertyName;
        }

        public Type BoundType { get; private set; }

        public string PropertyName { get; private set; }
    }
}
