// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: maps the
// SQL CE column types to CLR types and converts values between them and SQLite's storage classes.

using System.Globalization;
using System.Text;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeTypes
    {
        /// <summary>
        /// How dates are stored: sortable text, trailing zero fractions left out, so text order is
        /// time order and literals written as 'yyyy/MM/dd HH:mm:ss' compare with parameters.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        private static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK",
            "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd",
            "yyyy/M/d H:mm:ss", "yyyy/M/d", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFFK"
        };

        /// <summary>The type name without brackets, size or trailing words, lower case.</summary>
        public static string BaseName(string declaredType)
        {
            if (string.IsNullOrEmpty(declaredType))
                return string.Empty;
            string s = declaredType.Replace("[", "").Replace("]", "").Trim();
            int paren = s.IndexOf('(');
            if (paren >= 0)
                s = s.Substring(0, paren);
            return s.Trim().ToLowerInvariant();
        }

        /// <summary>The CLR type SQL CE gives for a column of this declared type, or null.</summary>
        public static Type ClrType(string declaredType)
        {
            switch (BaseName(declaredType))
            {
                case "int":
                case "integer":
                case "int32":
                    return typeof(int);
                case "bigint":
                case "int64":
                    return typeof(long);
                case "smallint":
                    return typeof(short);
                case "tinyint":
                    return typeof(byte);
                case "bit":
                case "bool":
                case "boolean":
                    return typeof(bool);
                case "float":
                case "double":
                case "double precision":
                    return typeof(double);
                case "real":
                    return typeof(float);
                case "money":
                case "smallmoney":
                case "numeric":
                case "decimal":
                    return typeof(decimal);
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                case "date":
                    return typeof(DateTime);
                case "datetimeoffset":
                    return typeof(DateTimeOffset);
                case "uniqueidentifier":
                case "guid":
                    return typeof(Guid);
                case "nvarchar":
                case "nchar":
                case "ntext":
                case "varchar":
                case "char":
                case "text":
                case "national character varying":
                case "national character":
                case "national char varying":
                case "national char":
                case "national text":
                case "xml":
                    return typeof(string);
                case "image":
                case "varbinary":
                case "binary":
                case "rowversion":
                case "timestamp":
                case "blob":
                    return typeof(byte[]);
                default:
                    return null;
            }
        }

        public static bool IsTextType(string declaredType)
        {
            var t = ClrType(declaredType);
            return t == typeof(string) || t == typeof(Guid);
        }

        public static bool IsBitType(string declaredType) => ClrType(declaredType) == typeof(bool);

        public static bool IsDateType(string declaredType) => ClrType(declaredType) == typeof(DateTime);

        /// <summary>
        /// SQL CE's datetime keeps only 1753 to 9999 at one three-hundredth of a second; this stub
        /// stores up to seven fraction digits and sets no range, so a value can read back more
        /// precisely than SQL CE would give it.
        /// </summary>
        public static string FormatDate(DateTime value) => value.ToString(DateFormat, CultureInfo.InvariantCulture);

        public static bool TryParseDate(string text, out DateTime value)
        {
            text = text.Trim();
            if (DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value))
                return true;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out value);
        }

        public static DbType DbTypeOf(SqlDbType type)
        {
            switch (type)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Binary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                case SqlDbType.VarBinary: return DbType.Binary;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.Char:
                case SqlDbType.VarChar:
                case SqlDbType.Text: return DbType.AnsiString;
                case SqlDbType.Date:
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime: return DbType.DateTime;
                case SqlDbType.DateTimeOffset: return DbType.DateTimeOffset;
                case SqlDbType.Decimal: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return DbType.Currency;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                case SqlDbType.Time: return DbType.Time;
                default: return DbType.String;
            }
        }

        public static SqlDbType SqlDbTypeOf(DbType type)
        {
            switch (type)
            {
                case DbType.Int64: return SqlDbType.BigInt;
                case DbType.Binary: return SqlDbType.VarBinary;
                case DbType.Boolean: return SqlDbType.Bit;
                case DbType.AnsiString: return SqlDbType.VarChar;
                case DbType.AnsiStringFixedLength: return SqlDbType.Char;
                case DbType.StringFixedLength: return SqlDbType.NChar;
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2: return SqlDbType.DateTime;
                case DbType.DateTimeOffset: return SqlDbType.DateTimeOffset;
                case DbType.Decimal:
                case DbType.VarNumeric: return SqlDbType.Decimal;
                case DbType.Currency: return SqlDbType.Money;
                case DbType.Double: return SqlDbType.Float;
                case DbType.Int32:
                case DbType.UInt16: return SqlDbType.Int;
                case DbType.UInt32:
                case DbType.UInt64: return SqlDbType.BigInt;
                case DbType.Single: return SqlDbType.Real;
                case DbType.Int16:
                case DbType.SByte: return SqlDbType.SmallInt;
                case DbType.Byte: return SqlDbType.TinyInt;
                case DbType.Guid: return SqlDbType.UniqueIdentifier;
                case DbType.Time: return SqlDbType.Time;
                default: return SqlDbType.NVarChar;
            }
        }

        public static DbType DbTypeOfValue(object value)
        {
            if (value == null || value is DBNull) return DbType.String;
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return DbType.Boolean;
                case TypeCode.Byte: return DbType.Byte;
                case TypeCode.SByte: return DbType.SByte;
                case TypeCode.Int16: return DbType.Int16;
                case TypeCode.UInt16: return DbType.UInt16;
                case TypeCode.Int32: return value is Enum ? DbType.Int32 : DbType.Int32;
                case TypeCode.UInt32: return DbType.UInt32;
                case TypeCode.Int64: return DbType.Int64;
                case TypeCode.UInt64: return DbType.UInt64;
                case TypeCode.Single: return DbType.Single;
                case TypeCode.Double: return DbType.Double;
                case TypeCode.Decimal: return DbType.Decimal;
                case TypeCode.DateTime: return DbType.DateTime;
                case TypeCode.Char:
                case TypeCode.String: return DbType.String;
            }
            if (value is Guid) return DbType.Guid;
            if (value is byte[]) return DbType.Binary;
            if (value is TimeSpan) return DbType.Time;
            if (value is DateTimeOffset) return DbType.DateTimeOffset;
            return DbType.Object;
        }

        /// <summary>
        /// The value as SQLite stores it: integers as long, booleans as 1/0, reals as double,
        /// dates as sortable text, GUIDs as text, bytes as blobs. With a declared parameter type the
        /// value is first brought to that type, as SQL CE does.
        /// </summary>
        public static object ToStorage(object value, DbType? declared)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            if (declared.HasValue && !(value is byte[]))
                value = CoerceToDbType(value, declared.Value);
            if (value is Enum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return (bool)value ? 1L : 0L;
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64: return Convert.ToInt64(value, CultureInfo.InvariantCulture);
                case TypeCode.UInt64: return unchecked((long)(ulong)value);
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal: return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case TypeCode.DateTime: return FormatDate((DateTime)value);
                case TypeCode.Char: return value.ToString();
                case TypeCode.String: return value;
            }
            if (value is Guid guid) return guid.ToString("D");
            if (value is byte[]) return value;
            if (value is TimeSpan span) return span.ToString("c", CultureInfo.InvariantCulture);
            if (value is DateTimeOffset dto) return dto.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
            if (value is char[] chars) return new string(chars);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object CoerceToDbType(object value, DbType type)
        {
            try
            {
                switch (type)
                {
                    case DbType.Boolean:
                        return ToClr(value, typeof(bool));
                    case DbType.Byte:
                    case DbType.SByte:
                    case DbType.Int16:
                    case DbType.UInt16:
                    case DbType.Int32:
                    case DbType.UInt32:
                    case DbType.Int64:
                    case DbType.UInt64:
                        return value is bool || value is string || value is Enum ? ToClr(value, typeof(long)) : value;
                    case DbType.Decimal:
                    case DbType.Currency:
                    case DbType.VarNumeric:
                    case DbType.Double:
                    case DbType.Single:
                        return value is string ? ToClr(value, typeof(double)) : value;
                    case DbType.Date:
                    case DbType.DateTime:
                    case DbType.DateTime2:
                        return value is string ? ToClr(value, typeof(DateTime)) : value;
                    case DbType.Guid:
                        return value is string ? ToClr(value, typeof(Guid)) : value;
                    case DbType.String:
                    case DbType.AnsiString:
                    case DbType.StringFixedLength:
                    case DbType.AnsiStringFixedLength:
                        if (value is Guid || value is DateTime || value is byte[])
                            return value;
                        return value is string ? value : Convert.ToString(value, CultureInfo.InvariantCulture);
                    default:
                        return value;
                }
            }
            catch (FormatException ex)
            {
                throw new SqlCeException("Data conversion failed. [ OLE DB status value (if known) = 2 ] " + ex.Message, 25547);
            }
        }

        /// <summary>Brings a stored value (long, double, string or bytes) to the given CLR type.</summary>
        public static object ToClr(object raw, Type target)
        {
            if (raw == null || raw is DBNull)
                return DBNull.Value;
            if (target == null || target == typeof(object))
                return raw;
            target = Nullable.GetUnderlyingType(target) ?? target;
            if (target.IsInstanceOfType(raw))
                return raw;
            if (target.IsEnum)
                return Enum.ToObject(target, ToClr(raw, Enum.GetUnderlyingType(target)));

            var inv = CultureInfo.InvariantCulture;
            if (target == typeof(string))
            {
                if (raw is byte[] bytes) return Encoding.UTF8.GetString(bytes);
                if (raw is double d) return d.ToString("R", inv);
                if (raw is DateTime dt) return FormatDate(dt);
                return Convert.ToString(raw, inv);
            }
            if (target == typeof(bool))
            {
                if (raw is string s)
                {
                    s = s.Trim();
                    if (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                    if (s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) || s.Length == 0) return false;
                    return Convert.ToDouble(s, inv) != 0;
                }
                return Convert.ToDouble(raw, inv) != 0;
            }
            if (target == typeof(DateTime))
            {
                if (raw is string s)
                {
                    if (TryParseDate(s, out var parsed)) return parsed;
                    throw new InvalidCastException("The stored text '" + s + "' is not a date.");
                }
                if (raw is long ticks) return new DateTime(ticks);
                if (raw is double julian) return DateTime.FromOADate(julian - 2415018.5);
                return Convert.ToDateTime(raw, inv);
            }
            if (target == typeof(Guid))
            {
                if (raw is byte[] b && b.Length == 16) return new Guid(b);
                return Guid.Parse(Convert.ToString(raw, inv).Trim());
            }
            if (target == typeof(byte[]))
            {
                if (raw is string s) return Encoding.UTF8.GetBytes(s);
                if (raw is Guid g) return g.ToByteArray();
                throw new InvalidCastException("Cannot read a " + raw.GetType().Name + " as bytes.");
            }
            if (target == typeof(TimeSpan))
            {
                if (raw is string s) return TimeSpan.Parse(s, inv);
                return new TimeSpan(Convert.ToInt64(raw, inv));
            }
            if (target == typeof(DateTimeOffset))
            {
                if (raw is string s) return DateTimeOffset.Parse(s, inv);
                return new DateTimeOffset((DateTime)ToClr(raw, typeof(DateTime)));
            }
            if (target == typeof(char))
            {
                string s = Convert.ToString(raw, inv);
                return s.Length > 0 ? s[0] : '\0';
            }
            if (raw is string text)
            {
                text = text.Trim();
                if (target == typeof(decimal))
                    return decimal.Parse(text, NumberStyles.Float, inv);
                if (target == typeof(double) || target == typeof(float))
                    return Convert.ChangeType(double.Parse(text, NumberStyles.Float, inv), target, inv);
                if (text.Equals("true", StringComparison.OrdinalIgnoreCase)) raw = 1L;
                else if (text.Equals("false", StringComparison.OrdinalIgnoreCase)) raw = 0L;
                else if (long.TryParse(text, NumberStyles.Integer, inv, out var whole)) raw = whole;
                else raw = decimal.Parse(text, NumberStyles.Float, inv);
            }
            if (raw is bool flag)
                raw = flag ? 1L : 0L;
            if (raw is double real && target == typeof(decimal))
                return (decimal)real;
            return Convert.ChangeType(raw, target, inv);
        }
    }
}
