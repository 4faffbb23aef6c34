// Stand-in for the SQL Server Compact EF6 provider (System.Data.Entity.SqlServerCompact), written for
// this project: maps EF's primitive types to SQL CE store types (nvarchar, ntext, int, bit, datetime,
// uniqueidentifier, numeric, ...) and back.

using System.Collections.ObjectModel;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Xml;

namespace System.Data.Entity.SqlServerCompact
{
    internal sealed class SqlCeProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "4.0";

        private const int MaxNvarcharLength = 4000;
        private const int MaxVarbinaryLength = 8000;

        public SqlCeProviderManifest()
            : base(Manifest())
        {
        }

        private static XmlReader Manifest()
        {
            var stream = typeof(SqlCeProviderManifest).Assembly.GetManifestResourceStream("System.Data.Entity.SqlServerCompact.SqlCeProviderManifest.xml");
            return XmlReader.Create(stream);
        }

        public override string NamespaceName => "SqlServerCe";

        /// <summary>
        /// Every request for store schema information throws in this stub. The SQL Server Compact
        /// provider answers such requests with its store schema definition and mapping readers, so
        /// anything that asks this stub for them gets a ProviderIncompatibleException instead.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) =>
            throw new ProviderIncompatibleException("The SQL Server Compact stand-in provides no store schema information (" + informationType + ").");

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = SqlCeSqlGenerator.LikeEscape;
            return true;
        }

        public override string EscapeLikeArgument(string argument) => SqlCeSqlGenerator.EscapeLike(argument);

        public override bool SupportsInExpression() => true;

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            string name = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (name)
            {
                case "nvarchar":
                case "nchar":
                    return Facet(storeType, "MaxLength", out int length)
                        ? TypeUsage.CreateStringTypeUsage(edm, true, name == "nchar", length)
                        : TypeUsage.CreateStringTypeUsage(edm, true, name == "nchar", MaxNvarcharLength);
                case "ntext":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "varbinary":
                case "binary":
                    return Facet(storeType, "MaxLength", out int size)
                        ? TypeUsage.CreateBinaryTypeUsage(edm, name == "binary", size)
                        : TypeUsage.CreateBinaryTypeUsage(edm, name == "binary", MaxVarbinaryLength);
                case "image":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "rowversion":
                    return TypeUsage.CreateBinaryTypeUsage(edm, true, 8);
                case "numeric":
                case "decimal":
                    byte precision = Facet(storeType, "Precision", out byte p) ? p : (byte)18;
                    byte scale = Facet(storeType, "Scale", out byte s) ? s : (byte)0;
                    return TypeUsage.CreateDecimalTypeUsage(edm, precision, scale);
                case "money":
                    return TypeUsage.CreateDecimalTypeUsage(edm, 19, 4);
                case "datetime":
                    return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            if (!(edmType.EdmType is PrimitiveType primitive))
                throw new ArgumentException("SQL Server Compact has no store type for " + edmType.EdmType.FullName + ".");
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(Store("bit"));
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(Store("tinyint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(Store("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(Store("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(Store("bigint"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(Store("float"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(Store("real"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(Store("uniqueidentifier"));
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDefaultTypeUsage(Store("datetime"));
                case PrimitiveTypeKind.Decimal:
                {
                    byte precision = Facet(edmType, "Precision", out byte p) ? p : (byte)18;
                    byte scale = Facet(edmType, "Scale", out byte s) ? s : (byte)0;
                    return TypeUsage.CreateDecimalTypeUsage(Store("numeric"), precision, scale);
                }
                case PrimitiveTypeKind.String:
                {
                    bool fixedLength = Facet(edmType, "FixedLength", out bool f) && f;
                    bool bounded = Facet(edmType, "MaxLength", out int maxLength);
                    if (!bounded || maxLength > MaxNvarcharLength)
                        return TypeUsage.CreateStringTypeUsage(Store("ntext"), true, false);
                    return TypeUsage.CreateStringTypeUsage(Store(fixedLength ? "nchar" : "nvarchar"), true, fixedLength, maxLength);
                }
                case PrimitiveTypeKind.Binary:
                {
                    bool fixedLength = Facet(edmType, "FixedLength", out bool f) && f;
                    bool bounded = Facet(edmType, "MaxLength", out int maxLength);
                    if (!bounded || maxLength > MaxVarbinaryLength)
                        return TypeUsage.CreateBinaryTypeUsage(Store("image"), false);
                    return TypeUsage.CreateBinaryTypeUsage(Store(fixedLength ? "binary" : "varbinary"), fixedLength, maxLength);
                }
                default:
                    throw new NotSupportedException("SQL Server Compact does not support the type " + primitive.Name + ".");
            }
        }

        private PrimitiveType Store(string name) => StoreTypeNameToStorePrimitiveType[name];

        /// <summary>Reads a facet that is set and bounded.</summary>
        private static bool Facet<T>(TypeUsage usage, string name, out T value)
        {
            value = default(T);
            if (!usage.Facets.TryGetValue(name, false, out Facet facet) || facet.Value == null || facet.IsUnbounded)
                return false;
            value = (T)Convert.ChangeType(facet.Value, typeof(T), Globalization.CultureInfo.InvariantCulture);
            return true;
        }
    }
}
