// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinToolbars): the tools of 044's
// ribbon. As in the library, the designer creates one "root" tool per key in
// UltraToolbarsManager.Tools and further instances with the same key on ribbon groups and menus;
// every instance shares the root tool's SharedProps (Caption, Enabled, Visible, images), so
// Tools[key].SharedProps changes every place the tool shows. InstanceProps belong to one instance.
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum RibbonToolSize
    {
        Default,
        Normal,
        Large,
        ImageOnly
    }

    public enum ToolDisplayStyle
    {
        Default,
        ImageAndText
    }

    /// <summary>Images of a tool shown large (ribbon buttons).</summary>
    public class AppearancesLarge
    {
        private Appearance _appearance;

        internal event EventHandler Changed;

        public Appearance Appearance
        {
            get { return _appearance ?? (Appearance = new Appearance()); }
            set
            {
                if (_appearance != null)
                    _appearance.Changed -= OnChanged;
                _appearance = value;
                if (_appearance != null)
                    _appearance.Changed += OnChanged;
                OnChanged(this, EventArgs.Empty);
            }
        }

        internal bool HasAppearance
        {
            get { return _appearance != null; }
        }

        private void OnChanged(object sender, EventArgs e)
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>Images of a tool shown small (menus).</summary>
    public class AppearancesSmall : AppearancesLarge
    {
    }

    /// <summary>
    /// The properties every instance of a tool shares.
    /// </summary>
    public class SharedProps
    {
        private string _caption;
        private bool _enabled = true;
        private bool _visible = true;
        private readonly AppearancesLarge _appearancesLarge = new AppearancesLarge();
        private readonly AppearancesSmall _appearancesSmall = new AppearancesSmall();

        internal SharedProps()
        {
            _appearancesLarge.Changed += (s, e) => OnChanged();
            _appearancesSmall.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public string Caption
        {
            get { return _caption ?? string.Empty; }
            set
            {
                _caption = value;
                OnChanged();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnChanged();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                OnChanged();
            }
        }

        public AppearancesLarge AppearancesLarge
        {
            get { return _appearancesLarge; }
        }

        public AppearancesSmall AppearancesSmall
        {
            get { return _appearancesSmall; }
        }

        public ToolDisplayStyle DisplayStyle { get; set; }

        public string CustomizerCaption { get; set; }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The properties of one instance of a tool.
    /// </summary>
    public class InstanceProps
    {
        internal InstanceProps()
        {
        }

        public RibbonToolSize MinimumSizeOnRibbon { get; set; }

        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
    }

    /// <summary>
    /// A tool: a button or another item shown on the ribbon or in the application menu.
    /// </summary>
    public abstract class ToolBase : IKeyedSubObject
    {
        private readonly SharedProps _sharedProps = new SharedProps();
        private readonly InstanceProps _instanceProps = new InstanceProps();

        protected ToolBase(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        internal UltraToolbarsManager Manager { get; set; }

        /// <summary>
        /// The shared properties: those of the manager's root tool with this key.
        /// </summary>
        public SharedProps SharedProps
        {
            get
            {
                ToolBase root = Manager == null ? null : Manager.Tools.Find(Key);
                return root != null && root != this ? root._sharedProps : _sharedProps;
            }
        }

        /// <summary>The shared properties as the designer sets them on the root tool.</summary>
        public SharedProps SharedPropsInternal
        {
            get { return _sharedProps; }
        }

        public InstanceProps InstanceProps
        {
            get { return _instanceProps; }
        }

        /// <summary>False for tools that are shown only as a label.</summary>
        internal virtual bool IsClickable
        {
            get { return true; }
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key)
            : base(key)
        {
        }
    }

    public class StateButtonTool : ToolBase
    {
        public StateButtonTool(string key)
            : base(key)
        {
        }

        /// <param name="optionSetKey">Key of the option set the button belongs to; empty for none.</param>
        public StateButtonTool(string key, string optionSetKey)
            : base(key)
        {
            OptionSetKey = optionSetKey;
        }

        public string OptionSetKey { get; set; }
    }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key)
            : base(key)
        {
        }

        internal override bool IsClickable
        {
            get { return false; }
        }
    }

    public class PopupControlContainerTool : ToolBase
    {
        public PopupControlContainerTool(string key)
            : base(key)
        {
        }
    }

    public class MaskedEditTool : ToolBase
    {
        public MaskedEditTool(string key)
            : base(key)
        {
        }
    }

    public class TextBoxTool : ToolBase
    {
        public TextBoxTool(string key)
            : base(key)
        {
        }
    }

    public class PopupGalleryTool : ToolBase
    {
        public PopupGalleryTool(string key)
            : base(key)
        {
            Tools = new ToolsCollection(null);
        }

        /// <summary>The tools shown with the gallery.</summary>
        public ToolsCollection Tools { get; private set; }
    }

    public class FontListTool : ToolBase
    {
        public FontListTool(string key)
            : base(key)
        {
        }
    }

    public class ListTool : ToolBase
    {
        public ListTool(string key)
            : base(key)
        {
        }
    }

    public class MdiWindowListTool : ToolBase
    {
        public MdiWindowListTool(string key)
            : base(key)
        {
        }
    }

    /// <summary>
    /// A collection of tools.
    /// </summary>
    public class ToolsCollection : KeyedSubObjectsCollection<ToolBase>
    {
        private readonly UltraToolbarsManager _manager;

        internal ToolsCollection(UltraToolbarsManager manager)
        {
            _manager = manager;
        }

        protected override void OnAdded(ToolBase item)
        {
            if (_manager != null)
                item.Manager = _manager;
        }
    }
}
