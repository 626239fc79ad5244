// Stand-in for the EntityFramework6.Npgsql package (not served here), written for this project:
// the provider manifest, mapping EDM primitive types to PostgreSQL store types and back.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace Npgsql
{
    internal sealed class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const string Token = "PostgreSQL";
        internal static readonly NpgsqlProviderManifest Instance = new NpgsqlProviderManifest();

        private NpgsqlProviderManifest() : base(Load()) { }

        private static XmlReader Load() => XmlReader.Create(
            typeof(NpgsqlProviderManifest).Assembly.GetManifestResourceStream("Npgsql.NpgsqlProviderManifest.xml"));

        /// <summary>
        /// Database-first store schema information is not available in this stub, which throws for
        /// every information type; the real EntityFramework6.Npgsql manifest returns readers for
        /// the store schema definition and mapping.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) =>
            throw new ProviderIncompatibleException(
                "The Npgsql provider stand-in has no '" + informationType + "' (database-first is not supported).");

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument) =>
            argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");

        public override bool SupportsInExpression() => true;

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edm = PrimitiveType.GetEdmPrimitiveType(kind);
            var precision = ByteFacet(storeType, "Precision");
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    var maxLength = storeType.EdmType.Name == "text" ? null : MaxLength(storeType);
                    return maxLength == null
                        ? TypeUsage.CreateStringTypeUsage(edm, true, false)
                        : TypeUsage.CreateStringTypeUsage(edm, true, false, maxLength.Value);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(edm, precision);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitive = edmType.EdmType as PrimitiveType
                ?? throw new NotSupportedException("No PostgreSQL type for " + edmType.EdmType.FullName);
            var precision = ByteFacet(edmType, "Precision");
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return Default("bool");
                case PrimitiveTypeKind.Byte: return Default("int2");
                case PrimitiveTypeKind.Int32: return Default("int4");
                case PrimitiveTypeKind.Double: return Default("float8");
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(Store("bytea"), false);
                case PrimitiveTypeKind.String:
                    var maxLength = MaxLength(edmType);
                    if (maxLength == null)
                        return TypeUsage.CreateStringTypeUsage(Store("text"), true, false);
                    return TypeUsage.CreateStringTypeUsage(Store("varchar"), true, false, maxLength.Value);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(Store("timestamp"), precision);
                // Only Boolean, Byte, Int32, Double, Binary, String and DateTime get a store type
                // in this stub; the real provider also maps kinds such as Int64, Decimal and Guid
                // (to int8, numeric and uuid).
                default:
                    throw new NotSupportedException("No PostgreSQL type for " + primitive.PrimitiveTypeKind);
            }
        }

        private PrimitiveType Store(string name) => StoreTypeNameToStorePrimitiveType[name];

        private TypeUsage Default(string name) => TypeUsage.CreateDefaultTypeUsage(Store(name));

        internal static int? MaxLength(TypeUsage type) =>
            type.Facets.TryGetValue("MaxLength", false, out var f) && f.Value is int n && !f.IsUnbounded ? n : (int?)null;

        internal static byte? ByteFacet(TypeUsage type, string name) =>
            type.Facets.TryGetValue(name, false, out var f) && f.Value is byte n ? n : (byte?)null;
    }
}
