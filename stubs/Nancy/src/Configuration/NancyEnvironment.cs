// Stand-in for Nancy 2.x (Nancy.Configuration): the environment, a keyed store of configuration
// objects that Configure(INancyEnvironment) fills in, and the configurator that builds it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Nancy.Configuration
{
    public interface INancyEnvironment : IReadOnlyDictionary<string, object>
    {
        void AddValue<T>(string key, T value);

        T GetValue<T>(string key);

        bool TryGetValue<T>(string key, out T value);
    }

    public class DefaultNancyEnvironment : INancyEnvironment
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public void AddValue<T>(string key, T value)
        {
            _values[key] = value;
        }

        public T GetValue<T>(string key)
        {
            T value;
            if (!TryGetValue(key, out value))
                throw new KeyNotFoundException("No environment value named '" + key + "' of type " + typeof(T).Name + ".");
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            if (_values.TryGetValue(key, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }
            value = default(T);
            return false;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return _values.TryGetValue(key, out value);
        }

        public object this[string key]
        {
            get { return _values[key]; }
        }

        public IEnumerable<string> Keys
        {
            get { return _values.Keys; }
        }

        public IEnumerable<object> Values
        {
            get { return _values.Values; }
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class NancyEnvironmentExtensions
    {
        /// <summary>
        /// Stores a value under its type's full name.
        /// </summary>
        public static void AddValue<T>(this INancyEnvironment environment, T value)
        {
            environment.AddValue(typeof(T).FullName, value);
        }

        public static T GetValue<T>(this INancyEnvironment environment)
        {
            return environment.GetValue<T>(typeof(T).FullName);
        }

        /// <summary>
        /// The value stored under the type's full name, or <paramref name="defaultValue"/>.
        /// </summary>
        public static T GetValueWithDefault<T>(this INancyEnvironment environment, T defaultValue)
        {
            T value;
            return environment.TryGetValue(typeof(T).FullName, out value) ? value : defaultValue;
        }
    }

    public interface INancyEnvironmentFactory
    {
        INancyEnvironment CreateEnvironment();
    }

    public class DefaultNancyEnvironmentFactory : INancyEnvironmentFactory
    {
        public INancyEnvironment CreateEnvironment()
        {
            return new DefaultNancyEnvironment();
        }
    }

    public interface INancyEnvironmentConfigurator
    {
        /// <summary>
        /// A new environment, filled in by the bootstrapper's Configure.
        /// </summary>
        INancyEnvironment ConfigureEnvironment(Action<INancyEnvironment> configuration);
    }

    public class DefaultNancyEnvironmentConfigurator : INancyEnvironmentConfigurator
    {
        private readonly INancyEnvironmentFactory _factory;

        public DefaultNancyEnvironmentConfigurator(INancyEnvironmentFactory factory)
        {
            _factory = factory;
        }

        public INancyEnvironment ConfigureEnvironment(Action<INancyEnvironment> configuration)
        {
            var environment = _factory.CreateEnvironment();
            if (configuration != null)
                configuration.Invoke(environment);
            return environment;
        }
    }
}
