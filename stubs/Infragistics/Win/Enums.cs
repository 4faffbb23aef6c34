// Stand-in for Infragistics WinForms (Infragistics.Win): the shared enums that the designer code of
// 044 and 055 sets on appearances and controls. Only the values the code uses are defined.
namespace Infragistics.Win
{
    /// <summary>A boolean that can be left to its default.</summary>
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum HAlign
    {
        Default,
        Left,
        Center,
        Right
    }

    public enum TextTrimming
    {
        Default,
        EllipsisCharacter
    }

    public enum Alpha
    {
        Default,
        Transparent
    }

    public enum UIElementBorderStyle
    {
        Default,
        Solid,
        Dotted
    }

    public enum ShowInkButton
    {
        Default,
        Never
    }

    public enum GradientStyle
    {
        Default,
        Horizontal,
        Vertical
    }

    public enum GradientAlignment
    {
        Default,
        Element
    }

    public enum HeaderStyle
    {
        Default,
        WindowsXPCommand
    }
}
