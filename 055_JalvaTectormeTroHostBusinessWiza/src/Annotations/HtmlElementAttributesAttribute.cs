/*
 * Declares two attributes that tag properties, fields or parameters, each holding a name string
 * that is fixed at construction and stays readonly from outside.
 */
using System;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.Annotations
{
  [AttributeUsage(
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Parameter,
    Inherited = true)]
  public sealed class HtmlElementAttributesAttribute : Attribute
  {
    /// <summary>
    /// Leaves Name at its default, since only the other constructor assigns it.
    /// </summary>
    public HtmlElementAttributesAttribute()
    {
    }

    public HtmlElementAttributesAttribute([NotNull] string name)
    {
      Name = name;
    }

    [NotNull] public string Name { get; private set; }
  }

  [AttributeUsage(
    AttributeTargets.Property |
    AttributeTargets.Field |
    AttributeTargets.Parameter,
    Inherited = true)]
  public sealed class HtmlAttributeValueAttribute : Attribute
  {
    /// <summary>
    /// Takes the name as its only input and has no parameterless form, unlike the attribute above.
    /// </summary>
    public HtmlAttributeValueAttribute([NotNull] string name)
    {
      Name = name;
    }

    [NotNull] public string Name { get; private set; }
  }
}
