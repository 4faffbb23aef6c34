using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Mono's WinForms is not thread-safe: tests that create forms run one after another.
    /// </summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection
    {
    }
}
