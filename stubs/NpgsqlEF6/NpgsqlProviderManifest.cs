// Stands in for the provider manifest of an Entity Framework 6 provider for PostgreSQL:
// which store types the model's properties map to and back.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;

namespace NpgsqlEF6
{
    internal sealed class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        private readonly string _token;

        public NpgsqlProviderManifest(string token)
            : base(LoadManifest())
        {
            _token = token;
        }

        public string Token { get { return _token; } }

        private static XmlReader LoadManifest()
        {
            var stream = typeof(NpgsqlProviderManifest).Assembly.GetManifestResourceStream("NpgsqlEF6.ProviderManifest.xml");
            if (stream == null)
                throw new InvalidOperationException("ProviderManifest.xml resource is missing from NpgsqlEF6.");
            return XmlReader.Create(stream);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws here, whereas the EntityFramework6.Npgsql manifest
            // returns its store schema definition and store schema mapping XML when EF asks for
            // them.
            throw new NotSupportedException("NpgsqlEF6 does not provide store schema information (" + informationType + ").");
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            if (argument == null) return null;
            return argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
        }

        public override bool SupportsInExpression()
        {
            return true;
        }

        private PrimitiveType StoreType(string name)
        {
            foreach (var t in GetStoreTypes())
                if (t.Name == name) return t;
            throw new InvalidOperationException("Store type " + name + " is not in the NpgsqlEF6 manifest.");
        }

        private static bool TryFacet(TypeUsage type, string name, out Facet facet)
        {
            return type.Facets.TryGetValue(name, false, out facet) && facet != null && facet.Value != null;
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            if (storeType == null) throw new ArgumentNullException("storeType");
            var store = storeType.EdmType as PrimitiveType;
            if (store == null)
                throw new NotSupportedException("NpgsqlEF6: store type " + storeType.EdmType.Name + " is not a primitive type.");
            var edm = PrimitiveType.GetEdmPrimitiveType(store.PrimitiveTypeKind);
            Facet f;
            switch (store.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    {
                        bool unicode = !TryFacet(storeType, "Unicode", out f) || (bool)f.Value;
                        bool fixedLength = store.Name == "char";
                        if (store.Name != "text" && TryFacet(storeType, "MaxLength", out f) && !f.IsUnbounded)
                            return TypeUsage.CreateStringTypeUsage(edm, unicode, fixedLength, (int)f.Value);
                        return TypeUsage.CreateStringTypeUsage(edm, unicode, fixedLength);
                    }
                case PrimitiveTypeKind.Decimal:
                    {
                        Facet s;
                        if (TryFacet(storeType, "Precision", out f) && TryFacet(storeType, "Scale", out s))
                            return TypeUsage.CreateDecimalTypeUsage(edm, (byte)f.Value, (byte)s.Value);
                        return TypeUsage.CreateDecimalTypeUsage(edm);
                    }
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(edm, null);
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(edm, null);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(edm, null);
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            if (edmType == null) throw new ArgumentNullException("edmType");
            var edm = edmType.EdmType as PrimitiveType;
            if (edm == null)
                throw new NotSupportedException("NpgsqlEF6: type " + edmType.EdmType.Name + " has no store type.");
            Facet f;
            switch (edm.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(StoreType("boolean"));
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(StoreType("tinyint"));
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(StoreType("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(StoreType("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(StoreType("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(StoreType("real"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(StoreType("float"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(StoreType("uuid"));
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(StoreType("bytea"), false);
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDateTimeTypeUsage(StoreType("timestamp"), null);
                case PrimitiveTypeKind.DateTimeOffset: return TypeUsage.CreateDateTimeOffsetTypeUsage(StoreType("timestamptz"), null);
                case PrimitiveTypeKind.Time: return TypeUsage.CreateTimeTypeUsage(StoreType("time"), null);
                case PrimitiveTypeKind.Decimal:
                    {
                        byte precision = 18, scale = 2;
                        Facet s;
                        if (TryFacet(edmType, "Precision", out f)) precision = (byte)f.Value;
                        if (TryFacet(edmType, "Scale", out s)) scale = (byte)s.Value;
                        return TypeUsage.CreateDecimalTypeUsage(StoreType("numeric"), precision, scale);
                    }
                case PrimitiveTypeKind.String:
                    {
                        bool unicode = !TryFacet(edmType, "Unicode", out f) || (bool)f.Value;
                        bool fixedLength = TryFacet(edmType, "FixedLength", out f) && (bool)f.Value;
                        int? maxLength = null;
                        if (TryFacet(edmType, "MaxLength", out f) && !f.IsUnbounded) maxLength = (int)f.Value;
                        if (fixedLength)
                            return TypeUsage.CreateStringTypeUsage(StoreType("char"), unicode, true, maxLength ?? 1);
                        if (maxLength.HasValue)
                            return TypeUsage.CreateStringTypeUsage(StoreType("varchar"), unicode, false, maxLength.Value);
                        return TypeUsage.CreateStringTypeUsage(StoreType("text"), unicode, false);
                    }
                default:
                    throw new NotSupportedException("NpgsqlEF6: no store type for " + edm.PrimitiveTypeKind + ".");
            }
        }
    }
}
