// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinToolbars): the ribbon model of 044's
// main form: tabs, groups, contextual tab groups, the application menu and their settings.
using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>Settings of ribbon groups.</summary>
    public class RibbonGroupSettings
    {
        internal RibbonGroupSettings()
        {
        }

        /// <summary>
        /// Nothing in this stub reads CanCollapse, so groups never collapse here; the library uses
        /// it to decide whether a group may shrink to a single drop-down button when the ribbon is
        /// too narrow.
        /// </summary>
        public DefaultableBoolean CanCollapse { get; set; }
    }

    /// <summary>A group of tools on a ribbon tab.</summary>
    public class RibbonGroup : IKeyedSubObject
    {
        private string _caption;

        public RibbonGroup(string key)
        {
            Key = key;
            Tools = new ToolsCollection(null);
            Tools.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public string Key { get; set; }

        public string Caption
        {
            get { return _caption ?? string.Empty; }
            set
            {
                _caption = value;
                OnChanged();
            }
        }

        /// <summary>The tool instances of the group, in display order.</summary>
        public ToolsCollection Tools { get; private set; }

        public RibbonToolSize PreferredToolSize { get; set; }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>The groups of a ribbon tab.</summary>
    public class RibbonGroupsCollection : KeyedSubObjectsCollection<RibbonGroup>
    {
        internal RibbonGroupsCollection()
        {
        }
    }

    /// <summary>A tab of the ribbon.</summary>
    public class RibbonTab : IKeyedSubObject
    {
        private string _caption;

        public RibbonTab(string key)
        {
            Key = key;
            Groups = new RibbonGroupsCollection();
            Groups.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public string Key { get; set; }

        public string Caption
        {
            get { return _caption ?? string.Empty; }
            set
            {
                _caption = value;
                OnChanged();
            }
        }

        public RibbonGroupsCollection Groups { get; private set; }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>The tabs of the ribbon.</summary>
    public class RibbonTabsCollection : KeyedSubObjectsCollection<RibbonTab>
    {
        internal RibbonTabsCollection()
        {
        }
    }

    /// <summary>A group of contextual tabs.</summary>
    public class ContextualTabGroup : IKeyedSubObject
    {
        public ContextualTabGroup(string key)
        {
            Key = key;
            GroupSettings = new RibbonGroupSettings();
        }

        public string Key { get; set; }

        public string Caption { get; set; }

        public RibbonGroupSettings GroupSettings { get; private set; }
    }

    public class ContextualTabGroupsCollection : KeyedSubObjectsCollection<ContextualTabGroup>
    {
        internal ContextualTabGroupsCollection()
        {
        }
    }

    /// <summary>Appearance settings of a toolbar or tool area.</summary>
    public class ToolbarSettings
    {
        private Appearance _appearance;

        internal ToolbarSettings()
        {
        }

        public Appearance Appearance
        {
            get { return _appearance ?? (_appearance = new Appearance()); }
            set { _appearance = value; }
        }

        public Appearance EditAppearance { get; set; }

        /// <summary>
        /// AllowCustomize, AllowFloating and AllowHiding are only stored here and change nothing,
        /// unlike the library, which applies them to the toolbar.
        /// </summary>
        public DefaultableBoolean AllowCustomize { get; set; }

        public DefaultableBoolean AllowFloating { get; set; }

        public DefaultableBoolean AllowHiding { get; set; }
    }

    /// <summary>A tool area of the application menu.</summary>
    public class ApplicationMenuArea
    {
        internal ApplicationMenuArea()
        {
            NonInheritedTools = new ToolsCollection(null);
            Settings = new ToolbarSettings();
        }

        public ToolsCollection NonInheritedTools { get; private set; }

        /// <summary>
        /// MaxWidth is only stored; no menu area is sized by it in this stub.
        /// </summary>
        public int MaxWidth { get; set; }

        public ToolbarSettings Settings { get; private set; }
    }

    /// <summary>The footer toolbar of the application menu.</summary>
    public class ApplicationMenuFooterToolbar
    {
        internal ApplicationMenuFooterToolbar()
        {
            Settings = new ToolbarSettings();
        }

        /// <summary>
        /// The footer toolbar is never shown by this stub, unlike the library, which draws it at
        /// the bottom of the application menu.
        /// </summary>
        public string AccessibleDescription { get; set; }

        public string AccessibleName { get; set; }

        public ToolbarSettings Settings { get; private set; }
    }

    /// <summary>The menu behind the ribbon's application button.</summary>
    public class ApplicationMenu
    {
        internal ApplicationMenu()
        {
            ToolAreaLeft = new ApplicationMenuArea();
            ToolAreaRight = new ApplicationMenuArea();
            FooterToolbar = new ApplicationMenuFooterToolbar();
        }

        public ApplicationMenuArea ToolAreaLeft { get; private set; }

        public ApplicationMenuArea ToolAreaRight { get; private set; }

        public ApplicationMenuFooterToolbar FooterToolbar { get; private set; }
    }

    /// <summary>The quick access toolbar.</summary>
    public class QuickAccessToolbar
    {
        internal QuickAccessToolbar()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }

    /// <summary>
    /// The ribbon of an UltraToolbarsManager.
    /// </summary>
    public class Ribbon
    {
        private string _caption;
        private bool _isMinimized;
        private bool _visible;

        internal Ribbon()
        {
            Tabs = new RibbonTabsCollection();
            NonInheritedContextualTabGroups = new ContextualTabGroupsCollection();
            ApplicationMenu = new ApplicationMenu();
            GroupSettings = new RibbonGroupSettings();
            QuickAccessToolbar = new QuickAccessToolbar();
            Tabs.Changed += (s, e) => OnChanged("Tabs");
        }

        internal event EventHandler<PropertyChangedEventArgs> Changed;

        public string Caption
        {
            get { return _caption ?? string.Empty; }
            set
            {
                _caption = value;
                OnChanged("Caption");
            }
        }

        /// <summary>The ribbon's tabs.</summary>
        public RibbonTabsCollection Tabs { get; private set; }

        /// <summary>The ribbon's tabs, as the designer fills them.</summary>
        public RibbonTabsCollection NonInheritedRibbonTabs
        {
            get { return Tabs; }
        }

        /// <summary>
        /// Contextual tab groups are only held here, and none of their tabs ever shows; the library
        /// shows their tabs when the group is visible.
        /// </summary>
        public ContextualTabGroupsCollection NonInheritedContextualTabGroups { get; private set; }

        public ApplicationMenu ApplicationMenu { get; private set; }

        public RibbonGroupSettings GroupSettings { get; private set; }

        /// <summary>
        /// The quick access toolbar is never drawn in this stub, whatever Visible says, whereas the
        /// library shows it next to the ribbon.
        /// </summary>
        public QuickAccessToolbar QuickAccessToolbar { get; private set; }

        /// <summary>
        /// Key tips are not shown at all in this stub, so this value changes nothing.
        /// </summary>
        public bool ReserveMenuBarKeyTips { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                OnChanged("Visible");
            }
        }

        /// <summary>True while only the tab headers show.</summary>
        public bool IsMinimized
        {
            get { return _isMinimized; }
            set
            {
                if (_isMinimized == value)
                    return;
                _isMinimized = value;
                OnChanged("IsMinimized");
            }
        }

        private void OnChanged(string property)
        {
            EventHandler<PropertyChangedEventArgs> handler = Changed;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property));
        }
    }
}
