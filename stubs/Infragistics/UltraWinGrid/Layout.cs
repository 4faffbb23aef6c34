// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinGrid): the layout objects of
// UltraGrid (DisplayLayout, bands, columns, headers, overrides, group-by box) as 044's designer code
// and handlers set and read them. UltraGrid applies the column captions, hidden state, width and
// position, AllowUpdate/AllowDelete, RowSelectors, CellClickAction, HeaderClickAction and
// AutoFitStyle to its DataGridView; the other appearance settings are kept but change nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>Settings a layout or band gives its rows, cells and headers.</summary>
    public class UltraGridOverride
    {
        /// <summary>
        /// Column header captions, column Hidden and column Width raise an internal Changed event
        /// when set, and the appearance getters create an Appearance on first read; every other
        /// member here only stores what it is given.
        /// </summary>
        private Appearance _cellAppearance;
        private Appearance _headerAppearance;

        internal UltraGridOverride()
        {
        }

        public Appearance ActiveCellAppearance { get; set; }

        public Appearance ActiveRowAppearance { get; set; }

        public DefaultableBoolean ActiveAppearancesEnabled { get; set; }

        public AllowAddNew AllowAddNew { get; set; }

        public DefaultableBoolean AllowDelete { get; set; }

        public DefaultableBoolean AllowRowFiltering { get; set; }

        public DefaultableBoolean AllowUpdate { get; set; }

        public UIElementBorderStyle BorderStyleCell { get; set; }

        public UIElementBorderStyle BorderStyleRow { get; set; }

        public Appearance CardAreaAppearance { get; set; }

        public Appearance CellAppearance
        {
            get { return _cellAppearance ?? (_cellAppearance = new Appearance()); }
            set { _cellAppearance = value; }
        }

        public CellClickAction CellClickAction { get; set; }

        public int CellPadding { get; set; }

        public FilterEvaluationTrigger FilterEvaluationTrigger { get; set; }

        public FilterOperandStyle FilterOperandStyle { get; set; }

        public FilterUIType FilterUIType { get; set; }

        public Appearance GroupByRowAppearance { get; set; }

        public string GroupByRowDescriptionMask { get; set; }

        public Appearance HeaderAppearance
        {
            get { return _headerAppearance ?? (_headerAppearance = new Appearance()); }
            set { _headerAppearance = value; }
        }

        public HeaderClickAction HeaderClickAction { get; set; }

        public HeaderPlacement HeaderPlacement { get; set; }

        public HeaderStyle HeaderStyle { get; set; }

        public MultiCellSelectionMode MultiCellSelectionMode { get; set; }

        public Appearance RowAppearance { get; set; }

        public DefaultableBoolean RowSelectors { get; set; }

        public Appearance TemplateAddRowAppearance { get; set; }
    }

    /// <summary>The header of a band or column.</summary>
    public class HeaderBase
    {
        private readonly Func<string> _defaultCaption;
        private string _caption;
        private Appearance _appearance;

        internal HeaderBase(Func<string> defaultCaption)
        {
            _defaultCaption = defaultCaption;
            VisiblePosition = -1;
        }

        internal event EventHandler Changed;

        /// <summary>The header text; the data column's caption unless set.</summary>
        public string Caption
        {
            get { return _caption ?? _defaultCaption(); }
            set
            {
                _caption = value;
                OnChanged();
            }
        }

        public int VisiblePosition { get; set; }

        public Appearance Appearance
        {
            get { return _appearance ?? (_appearance = new Appearance()); }
            set { _appearance = value; }
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>A column of a band.</summary>
    public class UltraGridColumn : IKeyedSubObject
    {
        private bool _hidden;
        private int _width;

        public UltraGridColumn(string key)
        {
            Key = key;
            Header = new HeaderBase(() => CaptionSource != null ? CaptionSource() : Key);
            Header.Changed += (s, e) => OnChanged();
        }

        /// <summary>
        /// In this stub, valueList and sortIndex are ignored and setting SortIndicator sorts
        /// nothing. Infragistics applies the value list to the column and uses the sort index and
        /// indicator to sort the band's rows.
        /// </summary>
        public UltraGridColumn(string key, int visiblePosition, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
            : this(key)
        {
            Header.VisiblePosition = visiblePosition;
            SortIndicator = sortIndicator;
            _hidden = hidden;
        }

        internal event EventHandler Changed;

        public string Key { get; private set; }

        public HeaderBase Header { get; private set; }

        public bool Hidden
        {
            get { return _hidden; }
            set
            {
                _hidden = value;
                OnChanged();
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Setting this here only stores the value. In Infragistics, setting a column's
        /// SortIndicator sorts the band's rows by that column.
        /// </summary>
        public SortIndicator SortIndicator { get; set; }

        /// <summary>The caption the bound data gives the column (a DataColumn's Caption).</summary>
        internal Func<string> CaptionSource { get; set; }

        internal System.ComponentModel.PropertyDescriptor Property { get; set; }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>The columns of a band.</summary>
    public class ColumnsCollection : KeyedSubObjectsCollection<UltraGridColumn>
    {
        internal ColumnsCollection()
        {
        }

        /// <summary>Adds the UltraGridColumn objects of <paramref name="columns"/>.</summary>
        public void AddRange(object[] columns)
        {
            if (columns == null)
                throw new ArgumentNullException("columns");
            List<UltraGridColumn> typed = new List<UltraGridColumn>();
            foreach (object column in columns)
                typed.Add((UltraGridColumn)column);
            base.AddRange(typed.ToArray());
        }
    }

    /// <summary>A band: the columns and settings of one level of rows.</summary>
    public class UltraGridBand : IKeyedSubObject
    {
        /// <summary>
        /// parentIndex is ignored in this stub, so every band stands alone. Infragistics uses it to
        /// make the band a child of the band at that index.
        /// </summary>
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection();
            Header = new HeaderBase(() => Key);
            Override = new UltraGridOverride();
        }

        public string Key { get; private set; }

        public ColumnsCollection Columns { get; private set; }

        public HeaderBase Header { get; private set; }

        public UltraGridOverride Override { get; private set; }
    }

    /// <summary>The bands of a layout.</summary>
    public class BandsCollection : KeyedSubObjectsCollection<UltraGridBand>
    {
        internal BandsCollection()
        {
        }
    }

    /// <summary>The bands the designer describes before the grid is bound.</summary>
    public class BandsSerializer
    {
        private readonly UltraGridLayout _layout;

        internal BandsSerializer(UltraGridLayout layout)
        {
            _layout = layout;
        }

        public void Add(UltraGridBand band)
        {
            _layout.DesignedBands.Add(band);
        }
    }

    /// <summary>The box above the grid where columns are dragged to group rows.</summary>
    public class GroupByBox
    {
        internal GroupByBox()
        {
        }

        public string Prompt { get; set; }

        public Appearance Appearance { get; set; }

        public Appearance BandLabelAppearance { get; set; }

        public Appearance PromptAppearance { get; set; }

        public UIElementBorderStyle BorderStyle { get; set; }
    }

    /// <summary>
    /// The display layout of an UltraGrid.
    /// </summary>
    public class UltraGridLayout
    {
        private readonly UltraGrid _grid;
        private ViewStyleBand _viewStyleBand;
        private AutoFitStyle _autoFitStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            _grid = grid;
            Bands = new BandsCollection();
            DesignedBands = new List<UltraGridBand>();
            BandsSerializer = new BandsSerializer(this);
            Override = new UltraGridOverride();
            GroupByBox = new GroupByBox();
        }

        internal List<UltraGridBand> DesignedBands { get; private set; }

        /// <summary>The bands of the bound data; Bands[0] holds the columns of the rows.</summary>
        public BandsCollection Bands { get; private set; }

        public BandsSerializer BandsSerializer { get; private set; }

        public UltraGridOverride Override { get; private set; }

        public GroupByBox GroupByBox { get; private set; }

        public Appearance Appearance { get; set; }

        public DefaultableBoolean CaptionVisible { get; set; }

        public UIElementBorderStyle BorderStyle { get; set; }

        public ScrollStyle ScrollStyle { get; set; }

        public int MaxColScrollRegions { get; set; }

        public int MaxRowScrollRegions { get; set; }

        public ScrollBounds ScrollBounds { get; set; }

        public ViewStyleBand ViewStyleBand
        {
            get { return _viewStyleBand; }
            set { _viewStyleBand = value; }
        }

        public AutoFitStyle AutoFitStyle
        {
            get { return _autoFitStyle; }
            set { _autoFitStyle = value; }
        }

        /// <summary>The grid's main element, for hit tests.</summary>
        public UIElement UIElement
        {
            get { return _grid.MainElement(); }
        }
    }
}
