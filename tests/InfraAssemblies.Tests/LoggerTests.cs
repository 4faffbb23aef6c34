using System;
using System.IO;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using Xunit;

namespace InfraAssemblies.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void GetLogger_WritesEachLineToTheFileOfItsLogTypeUnderTheWorkFolder()
        {
            // Mono keeps the registry in files; a temporary one holds the WorkFolder the setup
            // would write.
            var root = Path.Combine(Path.GetTempPath(), "infra-assemblies-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            var workFolder = Path.Combine(root, "work");
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalvaTec"))
            {
                key.SetValue("WorkFolder", workFolder);
            }

            Logger.GetLogger(LogType.File).InfoFormat("Arquivo {0} enviado.", "a.nsl");
            Logger.GetLogger(LogType.Sync).ErrorFormat("Falha {0}");

            var fileLog = File.ReadAllText(Path.Combine(workFolder, "Traces", "File.log"));
            var syncLog = File.ReadAllText(Path.Combine(workFolder, "Traces", "Sync.log"));
            Assert.Contains("INFO  - Arquivo a.nsl enviado.", fileLog);
            Assert.DoesNotContain("Falha", fileLog);
            // A message with braces but no arguments (as in HostServicesManager) is still written.
            Assert.Contains("ERROR - ", syncLog);
            Assert.Contains("Falha {0}", syncLog);
            Directory.Delete(root, true);
        }
    }
}
