using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Annotations
{
    /// <summary>
    /// Specify how symbol (class, property, method or assembly) is used.
    /// <para>Bit flags version</para>
    /// </summary>

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines the three lowest bits, so its value is 1 | 2 | 4 = 7.
        /// InstantiatedNoFixedConstructorSignature (8) is left out of it. The flags are distinct
        /// powers of two, so any combination of them stays unambiguous.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,

        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 1 << 1,

        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 1 << 2,

        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 1 << 3
    }
}
