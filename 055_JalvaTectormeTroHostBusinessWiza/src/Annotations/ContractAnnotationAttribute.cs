/*
 * Declares a method attribute that holds a contract string and a flag, may be applied more than
 * once, and is inherited by overriding methods.
 */
using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Annotations
{
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
  public sealed class ContractAnnotationAttribute : Attribute
  {
    /// <summary>
    /// Delegates to the two-argument constructor with ForceFullStates set to false.
    /// </summary>
    public ContractAnnotationAttribute([NotNull] string contract)
      : this(contract, false)
    {
    }

    public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
    {
      Contract = contract;
      ForceFullStates = forceFullStates;
    }

    /// <summary>
    /// Contract value.
    /// </summary>
    public string Contract { get; private set; }

    public bool ForceFullStates { get; private set; }
  }
}
