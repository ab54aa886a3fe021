// Stand-in for an EF6 provider for Mono.Data.Sqlite, which none serves: the joint between Entity
// Framework and SQLite on this machine. The SQL comes from System.Data.SQLite.EF6's provider
// services; each generated command is copied (text and parameters) onto a Mono.Data.Sqlite
// command, which runs on Debian's libsqlite3. Two functions that provider writes and plain
// libsqlite3 lacks are supplied: last_rows_affected() (SQLite's changes()) and CHARINDEX.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using Mono.Data.Sqlite;

namespace SchoolManagementSystem.Stubs
{
    public class MonoSqliteProviderServices : DbProviderServices
    {
        public static readonly MonoSqliteProviderServices Instance = new MonoSqliteProviderServices();

        static readonly DbProviderServices Sql = (DbProviderServices)((IServiceProvider)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        static MonoSqliteProviderServices()
        {
            SqliteFunction.RegisterFunction(typeof(CharIndex));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new Definition(Sql.CreateCommandDefinition(providerManifest, commandTree));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "ISO8601";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Sql.GetProviderManifest(manifestToken);
        }

        class Definition : DbCommandDefinition
        {
            readonly DbCommandDefinition generated;

            public Definition(DbCommandDefinition generated)
            {
                this.generated = generated;
            }

            public override DbCommand CreateCommand()
            {
                DbCommand source = generated.CreateCommand();
                var command = new SqliteCommand(source.CommandText.Replace("last_rows_affected()", "changes()"));
                command.CommandType = source.CommandType;
                foreach (DbParameter p in source.Parameters)
                {
                    var copy = new SqliteParameter(p.ParameterName, p.DbType);
                    copy.Direction = p.Direction;
                    copy.Size = p.Size;
                    copy.Value = p.Value;
                    command.Parameters.Add(copy);
                }
                return command;
            }
        }

        /// <summary>CHARINDEX(needle, haystack): 1-based position of needle in haystack, 0 if absent.</summary>
        [SqliteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[1] == null || args[0] is DBNull || args[1] is DBNull)
                    return null;
                return args[1].ToString().IndexOf(args[0].ToString(), StringComparison.Ordinal) + 1;
            }
        }
    }
}
