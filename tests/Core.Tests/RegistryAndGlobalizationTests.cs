/*
 * Checks the registry wrapper against Mono's file-backed registry, which TestRegistry.Init points
 * at the test output before any access, and checks that GlobalizationSettings applies the language
 * stored there.
 */
using System.Globalization;
using System.Threading;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using Xunit;

namespace Core.Tests
{
    public class RegistryAndGlobalizationTests
    {
        public RegistryAndGlobalizationTests()
        {
            TestRegistry.Init();
        }

        [Fact]
        public void ValueWrittenIsReadBack()
        {
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", "/opt/tormetro");

            Assert.Equal("/opt/tormetro", Registry.Read(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", ""));
        }

        [Fact]
        public void MissingKeyReadsAsDefault()
        {
            // A key that does not exist gives back the default passed in rather than failing.
            Assert.Equal("pt-BR", Registry.Read64(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\NoSuchKey", "LocalizeLanguage", "pt-BR"));
        }

        [Fact]
        public void InitializeCultureAppliesTheStoredLanguage()
        {
            Registry.Write64(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\Framework\Globalization", "LocalizeLanguage", "es-ES");
            string uiCulture = null;
            // Runs on a thread of its own so the culture it sets does not stay on the test
            // runner's thread; Join makes the captured name visible before the assert.
            Thread thread = new Thread(() =>
            {
                GlobalizationSettings.InitializeCulture();
                uiCulture = CultureInfo.CurrentUICulture.Name;
            });
            thread.Start();
            thread.Join();

            Assert.Equal("es-ES", uiCulture);
        }
    }
}
