using System;
using Newtonsoft.Json;

namespace dalvaLin.Agent.SDK.Modules.Agent.Api.Options
{
    /// <summary>
    /// A named value the agent adds to its host, hardware or monitoring data. A value given by a
    /// function is read when the data is made and again on every GetFunctionValue, so monitoring
    /// sends the value of the moment.
    /// </summary>
    public class DynamicData
    {
        private readonly Func<string> _function;

        public DynamicData(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public DynamicData(string name, Func<string> function)
        {
            Name = name;
            _function = function;
            GetFunctionValue();
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        /// <summary>
        /// Reads the function again and keeps its value; a fixed value stays as it is.
        /// </summary>
        public string GetFunctionValue()
        {
            if (_function != null)
            {
                Value = _function();
            }
            return Value;
        }
    }
}
