/*
 * Maps unit text (pgs, m2, ml) to Types, ignoring case.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
  public class UnitTypes
  {
    public enum Types
    {
      pgs = 1,
      m2 = 2,
      ml = 3
    }

    public static Types GetUnitType(string unitValue)
    {
      switch (unitValue.ToLower())
      {
        case "pgs" :
          return Types.pgs;

        case "m2" :
          return Types.m2;

        case "ml" :
          return Types.ml;

        // Unrecognized text, such as "cm", counts as pages.
        default:
          return Types.pgs;
      }
    }
  }
}
