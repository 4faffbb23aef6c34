using CachePolicies.Tests;
using Xunit;

namespace Tools.Tests
{
    /// <summary>
    /// The tools that work on an installed host share one: the cache policies tests' host, its
    /// registry set for this process, its databases and 059 running on port 56562.
    /// </summary>
    [CollectionDefinition("InstalledHost")]
    public class InstalledHost : ICollectionFixture<CacheServiceHost>
    {
    }
}
