using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Annotations
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default refers to Itself before that member is declared, which C# allows for enum
        /// members, so Default equals 1.
        /// </summary>
        Default = Itself,
        Itself = 1,

        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 1 << 1,

        /// <summary>Entity marked with attribute and all its members are considered used</summary>
        WithMembers = Itself | Members
    }
}
