// Makes the installation the Sync API (027) reads, for a run from the README: the registry values
// the setup writes (kept in files under MONO_REGISTRY_PATH) and the SQL CE databases made by the
// setup stand-in (stubs/Setup, built), with the server set to Local at 127.0.0.1 so nothing is
// called outside this machine. Run from the repository root:
//   csharp -r:stubs/Setup/bin/Debug/net48/Setup.exe -r:stubs/System.Data.SqlServerCe/bin/Debug/net48/System.Data.SqlServerCe.dll -r:/usr/lib/mono/4.5/Mono.Data.Sqlite.dll tests/SyncApi.Tests/host-setup.csx
// The folder is TORMETRO_HOME (default /tmp/tormetro).
using System.IO;
using System.Data.SqlServerCe;
using Microsoft.Win32;

var home = Environment.GetEnvironmentVariable("TORMETRO_HOME") ?? "/tmp/tormetro";
var homeFolder = Directory.CreateDirectory(home);
Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalvaTec").SetValue("WorkFolder", Path.Combine(home, "work"));
var hostKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalvaTec\tormeTro\Host");
hostKey.SetValue("PathInstall", home);
hostKey.SetValue("DataProviderType", "1");

var connectionString = "Data Source=" + Path.Combine(home, "tormeTroHost.sdf") + ";Password=";
if (!File.Exists(Path.Combine(home, "tormeTroHost.sdf")))
{
    Setup.Installation.Install(home, Path.Combine(home, "work"), "tormeTroHost.sdf");
    using (var connection = new SqlCeConnection(connectionString))
    {
        connection.Open();
        foreach (var parameter in new[] { new[] { "ServerType", "1" }, new[] { "LocalTormeTroServerAddress", "127.0.0.1" } })
        {
            var command = new SqlCeCommand("INSERT INTO Parameters (ParameterName, ParameterValue) VALUES (@name, @value)", connection);
            command.Parameters.AddWithValue("@name", parameter[0]);
            command.Parameters.AddWithValue("@value", parameter[1]);
            command.ExecuteNonQuery();
        }
    }
}
// Then the cache, 360 and LDAP-sync cache databases the service also opens (the 360 update reads
// the server settings set above).
Setup.Installation.Install(home, Path.Combine(home, "work"));
Console.WriteLine("Host installation in " + home);
