using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace JalvaTec.Core.DataAccess
{
    /// <summary>
    /// Parameters of one statement, made for the provider that runs it. Names are given without
    /// "@"; values are set by position after the Add calls or given to Add directly.
    /// </summary>
    public class DataBaseParameters : IEnumerable<DbParameter>
    {
        private readonly DataBaseProvider _provider;
        private readonly List<DbParameter> _parameters = new List<DbParameter>();

        public DataBaseParameters(DataBaseProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Adds a typed parameter with no value yet.
        /// </summary>
        public DbParameter Add(string name, SqlDbType type)
        {
            DbParameter parameter = _provider.CreateParameter(name, type);
            _parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Adds a parameter with its value; a null value is sent as NULL.
        /// </summary>
        public DbParameter Add(string name, object value)
        {
            DbParameter parameter = _provider.CreateParameter(name, value);
            _parameters.Add(parameter);
            return parameter;
        }

        public DbParameter this[int index]
        {
            get { return _parameters[index]; }
        }

        public int Count
        {
            get { return _parameters.Count; }
        }

        public IEnumerator<DbParameter> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
