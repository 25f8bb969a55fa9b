// Stands in for the DbProviderServices of an Entity Framework 6 provider for PostgreSQL
// (invariant name "Npgsql"): turns EF command trees into PostgreSQL commands over Npgsql.
// No migrations and no database creation.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Npgsql;
using NpgsqlTypes;

namespace NpgsqlEF6
{
    public sealed class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        private NpgsqlServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return CreateCommandDefinition(CreateCommand(commandTree));
        }

        internal static NpgsqlCommand CreateCommand(DbCommandTree commandTree)
        {
            if (commandTree == null) throw new ArgumentNullException("commandTree");
            var gen = new SqlGenerator();
            var command = new NpgsqlCommand();
            command.CommandText = gen.Generate(commandTree);
            foreach (var p in commandTree.Parameters)
            {
                var parameter = new NpgsqlParameter(p.Key, DbTypeFor(p.Value));
                parameter.Value = DBNull.Value;
                command.Parameters.Add(parameter);
            }
            foreach (var p in gen.Parameters)
                command.Parameters.Add(p);
            return command;
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Returns a fixed token without touching the connection, whereas the
            // EntityFramework6.Npgsql provider opens the connection and returns the server version
            // it reports.
            return "15";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlProviderManifest(manifestToken);
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = ToParameterValue(value);
        }

        internal static object ToParameterValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is byte) return (short)(byte)value;
            if (value is sbyte) return (short)(sbyte)value;
            return value;
        }

        internal static NpgsqlDbType DbTypeFor(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null)
                throw new NotSupportedException("NpgsqlEF6: parameter of non-primitive type " + type.EdmType.Name + ".");
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.DateTime: return primitive.Name == "date" ? NpgsqlDbType.Date : NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Time;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default:
                    throw new NotSupportedException("NpgsqlEF6: parameter of type " + primitive.PrimitiveTypeKind + ".");
            }
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Reports every database as existing, whereas the EntityFramework6.Npgsql provider
            // looks the database name up in pg_database.
            return true;
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Throws, whereas the EntityFramework6.Npgsql provider connects to the server and
            // issues CREATE DATABASE.
            throw new NotSupportedException("NpgsqlEF6 does not create databases; load the schema SQL instead.");
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("NpgsqlEF6 does not script databases; load the schema SQL instead.");
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Throws, whereas the EntityFramework6.Npgsql provider connects to the server and
            // drops the database.
            throw new NotSupportedException("NpgsqlEF6 does not delete databases.");
        }
    }
}
