/*
 * Exercises DataBaseHelper against a fresh SQL CE file for each test. The constructor creates the
 * file, a provider for it and an SnmpEntries table, and Dispose releases the connection and
 * deletes the file. The tests check that a parameterised insert and @@Identity share a connection
 * the caller opened. They also check that the helper closes any connection it opened itself, after
 * a read or after a failure.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using JalvaTec.Core.DataAccess;
using Xunit;

namespace Core.Tests
{
    public class DataBaseHelperTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly DataBaseProvider _provider;

        public DataBaseHelperTests()
        {
            string connectionString = "Data Source=" + _file;
            new SqlCeEngine(connectionString).CreateDatabase();
            _provider = DataBaseProvider.CreateProvider(DataBaseProviders.SqlServerCe, connectionString);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text,
                "CREATE TABLE [SnmpEntries] ([SnmpEntryID] int IDENTITY(1,1) PRIMARY KEY, [Name] nvarchar(100), [TimeOut] int)");
        }

        public void Dispose()
        {
            _provider.Connection.Dispose();
            File.Delete(_file);
        }

        [Fact]
        public void ParameterisedInsertAndQueryShareTheCallersSession()
        {
            // Parameters are added by name without the @ that the statements use, and their values
            // are set afterwards by index.
            DataBaseParameters p = new DataBaseParameters(_provider);
            p.Add("Name", SqlDbType.NVarChar);
            p.Add("TimeOut", SqlDbType.Int);
            p[0].Value = "public";
            p[1].Value = 3000;

            // As the callers do: insert and @@Identity on one connection they opened themselves.
            _provider.Connection.Open();
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "INSERT INTO [SnmpEntries] ([Name], [TimeOut]) VALUES (@Name, @TimeOut)", p);
            // @@Identity reports the identity of the last insert on the same connection, so both
            // calls must run on the connection the test opened; the assert after it shows the
            // helper left that connection open.
            object id = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [SnmpEntries]");
            Assert.Equal(ConnectionState.Open, _provider.Connection.State);
            _provider.Connection.Close();

            DataBaseParameters query = new DataBaseParameters(_provider);
            query.Add("xName", "public");
            using (IDataReader reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, "SELECT [SnmpEntryID], [TimeOut] FROM [SnmpEntries] WHERE [Name] = @xName", query))
            {
                Assert.True(reader.Read());
                Assert.Equal(Convert.ToInt32(id), Convert.ToInt32(reader["SnmpEntryID"]));
                Assert.Equal(3000, Convert.ToInt32(reader["TimeOut"]));
            }
            // Here the helper opened the connection for the reader, and the connection is closed
            // again once the reader is disposed.
            Assert.Equal(ConnectionState.Closed, _provider.Connection.State);
        }

        [Fact]
        public void FailingStatementThrowsAndClosesTheConnectionItOpened()
        {
            Assert.ThrowsAny<Exception>(() => DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "INSERT INTO [NoSuchTable] ([Name]) VALUES ('x')"));

            Assert.Equal(ConnectionState.Closed, _provider.Connection.State);
        }
    }
}
