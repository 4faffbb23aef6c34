/*
 * Maps colorant text to a numbered Types colour value. GetColorType lowercases its input and
 * matches it against fixed names, some of which also accept a spaced form, and anything unmatched
 * becomes NoApply. The numbers are set explicitly, so stored or compared values stay tied to these
 * members.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
  public class ColorTypes
  {
    public enum Types
    {
      None = 0,
      Black = 1,
      Color = 2,
      Cyan = 3,
      Magenta = 4,
      Yellow = 5,
      NoApply = 6,
      Red = 7,
      Green = 8,
      Blue = 9,
      White = 10,
      GlossEnhancer = 11,
      Gray = 12,
      LightMagenta = 13,
      LightCyan = 14,
      PhotoBlack = 15,
      LightGray = 16,
      MatteBlack = 17,
      Tricolor = 18,
      PhotoMagenta = 19,
      PhotoCyan = 20,
      ChromaOptimizer = 21,
      DarkGray = 22,
      LightLightBlack = 23,
      LightBlack = 24,
      Orange = 25,
      VividLightMagenta = 26,
      VividMagenta = 27,
      PhotoGray = 28,
    }

    /// <summary>
    /// Never returns None or Color, since no case maps to them. For example, "Photo Cyan"
    /// lowercases to "photo cyan" and yields PhotoCyan, while "Light Gray" has no spaced case and
    /// yields NoApply.
    /// </summary>
    public static Types GetColorType(string colorantValue)
    {
      // A null colorantValue throws NullReferenceException here. Lowercasing makes "BLACK" and
      // "black" match the same case.
      switch (colorantValue.ToLower())
      {
        case "black":
          return Types.Black;
        case "white":
          return Types.White;
        case "yellow":
          return Types.Yellow;
        case "magenta":
          return Types.Magenta;
        case "cyan":
          return Types.Cyan;
        case "red":
          return Types.Red;
        case "green":
          return Types.Green;
        case "blue":
          return Types.Blue;
        case "glossenhancer":
          return Types.GlossEnhancer;
        case "gray":
          return Types.Gray;
        case "lightmagenta":
          return Types.LightMagenta;
        case "lightcyan":
          return Types.LightCyan;
        case "photoblack":
          return Types.PhotoBlack;
        case "lightgray":
          return Types.LightGray;
        case "matteblack":
        case "matte black":
          return Types.MatteBlack;
        case "tricolor":
          return Types.Tricolor;
        case "photomagenta":
        case "photo magenta":
          return Types.PhotoMagenta;
        case "photocyan":
        case "photo cyan":
          return Types.PhotoCyan;
        case "chromaoptimizer":
        case "chroma optimizer":
          return Types.ChromaOptimizer;
        case "darkgray":
          return Types.DarkGray;
        case "lightlightblack":
          return Types.LightLightBlack;
        case "lightblack":
        case "light black":
          return Types.LightBlack;
        case "orange":
          return Types.Orange;
        case "vividlightmagenta":
          return Types.VividLightMagenta;
        case "vividmagenta":
          return Types.VividMagenta;
        case "photogray":
        case "photo gray":
          return Types.PhotoGray;
        // Unknown, empty or misspelled colorants fall to NoApply, not to None.
        default:
          return Types.NoApply;
      }
    }
  }
}
