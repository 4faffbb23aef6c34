using System.Runtime.CompilerServices;

// The readers of recorded walks (MibProvider) are internal; their tests read them directly.
[assembly: InternalsVisibleTo("PrintersMonitorTest.Tests")]
