// Namespaces of this library that the parts import without using any of their types. Each holds
// one empty type so that the namespace exists and those using directives compile.

namespace JalvaTec.tormeTro.Host.Application.Contract
{
    /// <summary>Application contracts.</summary>
    public static class NamespaceDoc { }
}

namespace JalvaTec.tormeTro.Host.Application.Helpers
{
    /// <summary>Application helpers.</summary>
    public static class NamespaceDoc { }
}
