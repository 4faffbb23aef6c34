// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinGrid): rows, cells, selection and
// the event data of UltraGrid, as 044's printers grid and synchronization status read them. A row
// is one item of the bound list (ListObject); its cells read and write the item's properties. This
// stand-in shows no group-by rows: IsGroupByRow is false and ChildBands is empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>A cell of a row.</summary>
    public class UltraGridCell
    {
        private Appearance _appearance;
        private ColumnStyle _style;
        private Activation _activation;
        private bool _hasOverride;
        private object _override;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }

        public UltraGridColumn Column { get; private set; }

        /// <summary>The cell's value: the item's property value.</summary>
        public object Value
        {
            get
            {
                if (_hasOverride)
                    return _override;
                return Column.Property == null || Row.ListObject == null ? null : Column.Property.GetValue(Row.ListObject);
            }
        }

        /// <summary>The text the cell shows.</summary>
        public string Text
        {
            get
            {
                object value = Value;
                if (value == null || value == DBNull.Value)
                    return string.Empty;
                TypeConverter converter = Column.Property == null ? null : Column.Property.Converter;
                return converter != null && !_hasOverride ? converter.ConvertToString(value) : value.ToString();
            }
        }

        /// <summary>
        /// Sets the cell's value: writes the item's property, or (for a read-only property) keeps
        /// the value in the cell. <paramref name="storeInUndo"/> is not used.
        /// </summary>
        public void SetValue(object value, bool storeInUndo)
        {
            // storeInUndo is ignored in this stub, so nothing is recorded for undo, while the real
            // grid can record the change so that it can be undone.
            if (Column.Property != null && !Column.Property.IsReadOnly && Row.ListObject != null)
            {
                object converted = value;
                Type type = Nullable.GetUnderlyingType(Column.Property.PropertyType) ?? Column.Property.PropertyType;
                if (value != null && !type.IsInstanceOfType(value))
                    converted = Column.Property.Converter.ConvertFrom(value);
                Column.Property.SetValue(Row.ListObject, converted);
                _hasOverride = false;
            }
            else
            {
                _override = value;
                _hasOverride = true;
            }
            Row.Grid.InvalidateRow(Row);
        }

        public Appearance Appearance
        {
            get
            {
                if (_appearance == null)
                {
                    _appearance = new Appearance();
                    _appearance.Changed += (s, e) => Row.Grid.InvalidateRow(Row);
                }
                return _appearance;
            }
        }

        internal bool HasAppearance
        {
            get { return _appearance != null; }
        }

        internal bool HasOverride
        {
            get { return _hasOverride; }
        }

        public ColumnStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                Row.Grid.InvalidateRow(Row);
            }
        }

        public Activation Activation
        {
            get { return _activation; }
            set
            {
                _activation = value;
                Row.Grid.InvalidateRow(Row);
            }
        }
    }

    /// <summary>The cells of a row, by column key.</summary>
    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow _row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row)
        {
            _row = row;
        }

        public UltraGridCell this[string key]
        {
            get
            {
                UltraGridColumn column = _row.Grid.DisplayLayout.Bands.Count == 0 ? null : _row.Grid.DisplayLayout.Bands[0].Columns.Find(key);
                if (column == null)
                    throw new KeyNotFoundException("Key not found: " + key);
                return Get(column);
            }
        }

        public UltraGridCell this[int index]
        {
            get { return Get(_row.Grid.DisplayLayout.Bands[0].Columns[index]); }
        }

        public int Count
        {
            get { return _row.Grid.DisplayLayout.Bands.Count == 0 ? 0 : _row.Grid.DisplayLayout.Bands[0].Columns.Count; }
        }

        public bool Exists(string key)
        {
            return _row.Grid.DisplayLayout.Bands.Count > 0 && _row.Grid.DisplayLayout.Bands[0].Columns.Exists(key);
        }

        internal UltraGridCell Get(UltraGridColumn column)
        {
            UltraGridCell cell;
            if (!_cells.TryGetValue(column, out cell))
            {
                cell = new UltraGridCell(_row, column);
                _cells.Add(column, cell);
            }
            return cell;
        }

        internal bool TryGetExisting(UltraGridColumn column, out UltraGridCell cell)
        {
            return _cells.TryGetValue(column, out cell);
        }

        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A child band of a row with its rows.</summary>
    public class UltraGridChildBand
    {
        internal UltraGridChildBand()
        {
            Rows = new RowsCollection(null);
        }

        public RowsCollection Rows { get; private set; }
    }

    /// <summary>The child bands of a row.</summary>
    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        private readonly List<UltraGridChildBand> _bands = new List<UltraGridChildBand>();

        internal ChildBandsCollection()
        {
        }

        public int Count
        {
            get { return _bands.Count; }
        }

        public IEnumerator<UltraGridChildBand> GetEnumerator()
        {
            return _bands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _bands.GetEnumerator();
        }
    }

    /// <summary>A row of the grid: one item of the bound list.</summary>
    public class UltraGridRow
    {
        internal UltraGridRow(UltraGrid grid, object listObject)
        {
            Grid = grid;
            ListObject = listObject;
            Cells = new CellsCollection(this);
            ChildBands = new ChildBandsCollection();
        }

        internal UltraGrid Grid { get; private set; }

        /// <summary>The list item the row shows.</summary>
        public object ListObject { get; private set; }

        public CellsCollection Cells { get; private set; }

        public ChildBandsCollection ChildBands { get; private set; }

        /// <summary>Position of the row in the grid's rows.</summary>
        public int Index
        {
            get { return Grid.Rows.IndexOf(this); }
        }

        /// <summary>
        /// This is always false in this stub, so code that skips group-by rows never meets one
        /// here; in the real grid, rows made by grouping on a column answer true.
        /// </summary>
        public bool IsGroupByRow
        {
            get { return false; }
        }

        public bool Selected
        {
            get { return Grid.IsRowSelected(this); }
            set { Grid.SetRowSelected(this, value); }
        }

        /// <summary>Makes this row the active row.</summary>
        public bool Activate()
        {
            Grid.ActiveRow = this;
            return true;
        }
    }

    /// <summary>The rows of a grid or child band.</summary>
    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();

        internal RowsCollection(UltraGrid grid)
        {
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        public UltraGridRow this[int index]
        {
            get { return _rows[index]; }
        }

        public bool IsGroupByRows
        {
            get { return false; }
        }

        /// <summary>All rows, as an array whose run-time type is UltraGridRow[].</summary>
        public object[] All
        {
            get { return _rows.ToArray(); }
        }

        public int IndexOf(UltraGridRow row)
        {
            return _rows.IndexOf(row);
        }

        internal void Reset(IEnumerable<UltraGridRow> rows)
        {
            _rows.Clear();
            _rows.AddRange(rows);
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return _rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _rows.GetEnumerator();
        }
    }

    /// <summary>The selected rows of a grid.</summary>
    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid _grid;

        internal SelectedRowsCollection(UltraGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.SelectedRowList().Count; }
        }

        public UltraGridRow this[int index]
        {
            get { return _grid.SelectedRowList()[index]; }
        }

        public void Clear()
        {
            _grid.ClearSelection();
        }

        public void AddRange(UltraGridRow[] rows)
        {
            if (rows == null)
                throw new ArgumentNullException("rows");
            foreach (UltraGridRow row in rows)
                _grid.SetRowSelected(row, true);
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return _grid.SelectedRowList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>What is selected in a grid.</summary>
    public class Selected
    {
        internal Selected(UltraGrid grid)
        {
            Rows = new SelectedRowsCollection(grid);
        }

        public SelectedRowsCollection Rows { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row, bool reInitialize)
        {
            Row = row;
            ReInitialize = reInitialize;
        }

        public UltraGridRow Row { get; private set; }

        public bool ReInitialize { get; private set; }
    }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        internal InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class DoubleClickHeaderEventArgs : EventArgs
    {
        internal DoubleClickHeaderEventArgs(HeaderBase header)
        {
            Header = header;
        }

        public HeaderBase Header { get; private set; }
    }

    public delegate void DoubleClickHeaderEventHandler(object sender, DoubleClickHeaderEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);
}
