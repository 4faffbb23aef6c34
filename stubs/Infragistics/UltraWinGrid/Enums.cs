// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinGrid): the grid enums that 044's
// designer code and grid handlers set. Only the values the code uses are defined.
namespace Infragistics.Win.UltraWinGrid
{
    public enum SortIndicator
    {
        None,
        Ascending,
        Descending
    }

    public enum CellClickAction
    {
        Default,
        EditAndSelectText,
        RowSelect
    }

    public enum ScrollStyle
    {
        Default,
        Immediate
    }

    public enum AllowAddNew
    {
        Default,
        FixedAddRowOnBottom
    }

    public enum FilterEvaluationTrigger
    {
        Default,
        OnCellValueChange
    }

    public enum FilterOperandStyle
    {
        Default,
        ExcludeTypesInSelectionList
    }

    public enum FilterUIType
    {
        Default,
        HeaderIcons
    }

    public enum HeaderClickAction
    {
        Default,
        Select,
        SortMulti
    }

    public enum MultiCellSelectionMode
    {
        Default,
        SelectionRange
    }

    public enum ScrollBounds
    {
        Default,
        ScrollToFill
    }

    public enum ViewStyleBand
    {
        Default,
        Horizontal,
        OutlookGroupBy
    }

    public enum AutoFitStyle
    {
        None,
        ResizeAllColumns
    }

    public enum HeaderPlacement
    {
        Default,
        FixedOnTop
    }

    /// <summary>How a cell shows its value.</summary>
    public enum ColumnStyle
    {
        Default,
        Image,
        Button
    }

    /// <summary>Whether a cell can be activated and edited (for a button cell: clicked).</summary>
    public enum Activation
    {
        AllowEdit,
        NoEdit
    }
}
