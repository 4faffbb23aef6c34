// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: command
// parameters (@name) and their collection.

using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : DbParameter, ICloneable
    {
        private string _name = string.Empty;
        private object _value;
        private DbType? _dbType;
        private SqlDbType? _sqlDbType;
        private ParameterDirection _direction = ParameterDirection.Input;
        private string _sourceColumn = string.Empty;

        public SqlCeParameter()
        {
        }

        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public SqlCeParameter(string name, SqlDbType dataType)
        {
            ParameterName = name;
            SqlDbType = dataType;
        }

        public SqlCeParameter(string name, SqlDbType dataType, int size)
            : this(name, dataType)
        {
            Size = size;
        }

        public SqlCeParameter(string name, SqlDbType dataType, int size, string sourceColumn)
            : this(name, dataType, size)
        {
            SourceColumn = sourceColumn;
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
            : this(parameterName, dbType, size, sourceColumn)
        {
            Direction = direction;
            IsNullable = isNullable;
            Precision = precision;
            Scale = scale;
            SourceVersion = sourceVersion;
            Value = value;
        }

        public override DbType DbType
        {
            get => _dbType ?? (_sqlDbType.HasValue ? SqlCeTypes.DbTypeOf(_sqlDbType.Value) : SqlCeTypes.DbTypeOfValue(_value));
            set
            {
                _dbType = value;
                _sqlDbType = SqlCeTypes.SqlDbTypeOf(value);
            }
        }

        public SqlDbType SqlDbType
        {
            get => _sqlDbType ?? SqlCeTypes.SqlDbTypeOf(DbType);
            set
            {
                _sqlDbType = value;
                _dbType = SqlCeTypes.DbTypeOf(value);
            }
        }

        /// <summary>The type set by the caller, if any; values are brought to it before binding.</summary>
        internal DbType? DeclaredDbType => _dbType;

        public override void ResetDbType()
        {
            _dbType = null;
            _sqlDbType = null;
        }

        public override ParameterDirection Direction
        {
            get => _direction;
            set => _direction = value;
        }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get => _name;
            set => _name = value ?? string.Empty;
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get => _sourceColumn;
            set => _sourceColumn = value ?? string.Empty;
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value
        {
            get => _value;
            set => _value = value;
        }

        public override byte Precision { get; set; }

        public override byte Scale { get; set; }

        internal SqlCeParameterCollection Parent { get; set; }

        /// <summary>The name as written in SQL text, with its @.</summary>
        internal string SqlName => string.IsNullOrEmpty(_name) || _name[0] == '@' ? _name : "@" + _name;

        public object Clone()
        {
            var copy = (SqlCeParameter)MemberwiseClone();
            copy.Parent = null;
            return copy;
        }

        public override string ToString() => ParameterName;
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> _items = new List<SqlCeParameter>();

        internal SqlCeParameterCollection()
        {
        }

        public new SqlCeParameter this[int index]
        {
            get => _items[index];
            set => SetParameter(index, value);
        }

        public new SqlCeParameter this[string parameterName]
        {
            get => (SqlCeParameter)GetParameter(parameterName);
            set => SetParameter(parameterName, value);
        }

        public override int Count => _items.Count;

        public override object SyncRoot => ((ICollection)_items).SyncRoot;

        public SqlCeParameter Add(SqlCeParameter value)
        {
            Add((object)value);
            return value;
        }

        public override int Add(object value)
        {
            var p = Check(value);
            p.Parent = this;
            _items.Add(p);
            return _items.Count - 1;
        }

        public SqlCeParameter Add(string parameterName, object value) => Add(new SqlCeParameter(parameterName, value));

        public SqlCeParameter Add(string parameterName, SqlDbType type) => Add(new SqlCeParameter(parameterName, type));

        public SqlCeParameter Add(string parameterName, SqlDbType type, int size) => Add(new SqlCeParameter(parameterName, type, size));

        public SqlCeParameter Add(string parameterName, SqlDbType type, int size, string sourceColumn) => Add(new SqlCeParameter(parameterName, type, size, sourceColumn));

        public SqlCeParameter AddWithValue(string parameterName, object value) => Add(new SqlCeParameter(parameterName, value));

        public override void AddRange(Array values)
        {
            foreach (var v in values)
                Add(v);
        }

        public override void Clear()
        {
            foreach (var p in _items)
                p.Parent = null;
            _items.Clear();
        }

        public override bool Contains(object value) => value is SqlCeParameter p && _items.Contains(p);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => _items.GetEnumerator();

        public override int IndexOf(object value) => value is SqlCeParameter p ? _items.IndexOf(p) : -1;

        public override int IndexOf(string parameterName)
        {
            string wanted = Normalize(parameterName);
            return _items.FindIndex(p => string.Equals(Normalize(p.ParameterName), wanted, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            var p = Check(value);
            p.Parent = this;
            _items.Insert(index, p);
        }

        public override void Remove(object value)
        {
            if (value is SqlCeParameter p && _items.Remove(p))
                p.Parent = null;
        }

        public override void RemoveAt(int index)
        {
            _items[index].Parent = null;
            _items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("An SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
            RemoveAt(index);
        }

        protected override DbParameter GetParameter(int index) => _items[index];

        protected override DbParameter GetParameter(string parameterName)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("An SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
            return _items[index];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            var p = Check(value);
            _items[index].Parent = null;
            p.Parent = this;
            _items[index] = p;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("An SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
            SetParameter(index, value);
        }

        internal SqlCeParameter Find(string sqlName)
        {
            int index = IndexOf(sqlName);
            return index < 0 ? null : _items[index];
        }

        internal IEnumerable<SqlCeParameter> Items => _items;

        private static string Normalize(string name) => string.IsNullOrEmpty(name) ? string.Empty : name.TrimStart('@');

        private SqlCeParameter Check(object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value), "The SqlCeParameterCollection only accepts non-null SqlCeParameter type objects.");
            if (!(value is SqlCeParameter p))
                throw new InvalidCastException("The SqlCeParameterCollection only accepts non-null SqlCeParameter type objects, not " + value.GetType().Name + " objects.");
            if (p.Parent != null && p.Parent != this)
                throw new ArgumentException("The SqlCeParameter is already contained by another SqlCeParameterCollection.");
            return p;
        }
    }
}
