using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using ndd.EntityFramework.Extensions;
using Xunit;

namespace InfraAssemblies.Tests
{
    public class EFBatchOperationTests
    {
        public class Credential { public string Password { get; set; } }
        public class User { public int UserID { get; set; } public string Name { get; set; } public Credential Credential { get; set; } = new Credential(); }
        public abstract class QuotaBalance { public int QuotaBalanceID { get; set; } public int QuotaID { get; set; } }
        public class ColorQuotaBalance : QuotaBalance { public int ColorPages { get; set; } public int MonoPages { get; set; } }

        public class TestContext : DbContext
        {
            public TestContext(DbConnection connection, DbCompiledModel model) : base(connection, model, true)
            {
                Database.SetInitializer<TestContext>(null);
            }

            public DbSet<User> Users { get; set; }
            public DbSet<QuotaBalance> QuotaBalances { get; set; }
        }

        [Fact]
        public void InsertAllAndUpdateAll_WriteTheMappedColumnsThroughTheConnection()
        {
            // The model is built as the repositories' contexts are (a table per hierarchy with a
            // discriminator, complex-type columns, database-generated keys); the rows go to SQLite.
            var builder = new DbModelBuilder();
            builder.Entity<User>().ToTable("Users").Property(u => u.UserID).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            builder.Entity<User>().Property(u => u.Credential.Password).HasColumnName("Password");
            builder.Entity<QuotaBalance>().ToTable("QuotaBalances");
            builder.Entity<ColorQuotaBalance>().Map(m => m.Requires("BalanceType").HasValue(2));
            var model = builder.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).Compile();

            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            using (var connection = new SqliteConnection("Data Source=" + file))
            using (var context = new TestContext(new SqlConnection(), model))
            {
                connection.Open();
                Execute(connection, "CREATE TABLE Users (UserID INTEGER PRIMARY KEY, Name TEXT, Password TEXT)");
                Execute(connection, "CREATE TABLE QuotaBalances (QuotaBalanceID INTEGER PRIMARY KEY AUTOINCREMENT, QuotaID INTEGER, ColorPages INTEGER, MonoPages INTEGER, BalanceType INTEGER)");

                var users = new List<User> { new User { UserID = 7, Name = "ana", Credential = { Password = "p1" } } };
                EFBatchOperation.For(context, context.Users).InsertAll(users, connection, 1);
                users[0].Name = "not written";
                users[0].Credential.Password = "p2";
                EFBatchOperation.For(context, context.Users).UpdateAll(users, spec => spec.ColumnsToUpdate(u => u.Credential.Password), connection);

                var balances = new List<QuotaBalance> { new ColorQuotaBalance { QuotaBalanceID = 99, QuotaID = 3, ColorPages = 10, MonoPages = 20 } };
                EFBatchOperation.For(context, context.QuotaBalances).InsertAll(balances.Cast<ColorQuotaBalance>(), connection);

                Assert.Equal("7|ana|p2", Query(connection, "SELECT UserID, Name, Password FROM Users"));
                Assert.Equal("1|3|10|20|2", Query(connection, "SELECT * FROM QuotaBalances"));
            }
            File.Delete(file);
        }

        private static void Execute(DbConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string Query(DbConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    var rows = new List<string>();
                    while (reader.Read())
                    {
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i))));
                    }
                    return string.Join(";", rows);
                }
            }
        }
    }
}
