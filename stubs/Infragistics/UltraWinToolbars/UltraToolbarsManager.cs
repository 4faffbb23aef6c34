// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinToolbars): UltraToolbarsManager and
// its dock areas, the ribbon of 044's main form, built over the standard WinForms controls. The
// top dock area shows the ribbon as a TabControl with one page per RibbonTab; each page shows the
// tab's RibbonGroups as group boxes of buttons (caption and image from the tool's SharedProps,
// enabled and visible as SharedProps say), and a "Menu" button drops the application menu's tools
// down. Clicking a tool raises ToolClick with that tool instance. Double-clicking the tab headers
// minimizes or restores the ribbon (Ribbon.IsMinimized), and any change of the manager's ribbon,
// tabs, groups or shared tool properties raises PropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum ToolbarStyle
    {
        Default,
        RibbonWithStatusBar
    }

    public enum MiniToolbarAutoShow
    {
        Default,
        Never
    }

    [Flags]
    public enum ToolbarTransitionAreas
    {
        None = 0,
        Horizontal = 1
    }

    /// <summary>Data of the ToolClick event.</summary>
    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        /// <summary>The tool instance that was clicked.</summary>
        public ToolBase Tool { get; private set; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    /// <summary>Data of the BeforeToolbarListDropdown event.</summary>
    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
    {
    }

    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    /// <summary>Settings of the mini toolbar.</summary>
    public class MiniToolbar
    {
        internal MiniToolbar()
        {
        }

        public MiniToolbarAutoShow AutoShow { get; set; }
    }

    /// <summary>
    /// Holds the tools and the ribbon of a form and shows them in its dock areas.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();
        private readonly HashSet<SharedProps> _watched = new HashSet<SharedProps>();
        private int _initializing;

        public UltraToolbarsManager()
        {
            Tools = new ToolsCollection(this);
            Ribbon = new Ribbon();
            MiniToolbar = new MiniToolbar();
            ToolbarSettings = new ToolbarSettings();
            Ribbon.Changed += (s, e) => OnModelChanged(e.PropertyName);
            Tools.Changed += (s, e) => OnModelChanged("Tools");
        }

        public UltraToolbarsManager(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>The root tools, one per key.</summary>
        public ToolsCollection Tools { get; private set; }

        public Ribbon Ribbon { get; private set; }

        /// <summary>The form or container the toolbars are docked in.</summary>
        public Control DockWithinContainer { get; set; }

        public Type DockWithinContainerBaseType { get; set; }

        /// <summary>
        /// The mini toolbar is never shown in this stub, whatever AutoShow says.
        /// </summary>
        public MiniToolbar MiniToolbar { get; private set; }

        public ToolbarSettings ToolbarSettings { get; private set; }

        /// <summary>
        /// This property and the others down to UseOsThemes are only stored: nothing in this stub
        /// reads them, so unlike the library they change neither look nor behavior (for example,
        /// ShowToolTips true still shows no tool tips).
        /// </summary>
        public DefaultableBoolean AlwaysShowMenusExpanded { get; set; }

        public int DesignerFlags { get; set; }

        public bool LockToolbars { get; set; }

        public bool Office2007UICompatibility { get; set; }

        public bool ShowFontNamesInFont { get; set; }

        public int ShowFullMenusDelay { get; set; }

        public bool ShowQuickCustomizeButton { get; set; }

        public bool ShowToolTips { get; set; }

        public ToolbarStyle Style { get; set; }

        public ToolbarTransitionAreas TransitionAreas { get; set; }

        public DefaultableBoolean UseOsThemes { get; set; }

        public event ToolClickEventHandler ToolClick;

        public event CancelEventHandler BeforeApplicationMenuDropDown;

        /// <summary>
        /// This stub never raises BeforeToolbarListDropdown, because it has no toolbar list to drop
        /// down; the library raises it before it shows that list.
        /// </summary>
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

        public event Infragistics.Win.PropertyChangedEventHandler PropertyChanged;

        public void BeginInit()
        {
            _initializing++;
        }

        public void EndInit()
        {
            if (_initializing > 0)
                _initializing--;
            if (_initializing == 0)
                Refresh();
        }

        internal bool IsInitializing
        {
            get { return _initializing > 0; }
        }

        internal void Register(UltraToolbarsDockArea dockArea)
        {
            if (!_dockAreas.Contains(dockArea))
                _dockAreas.Add(dockArea);
            if (!IsInitializing)
                dockArea.Rebuild();
        }

        internal void Unregister(UltraToolbarsDockArea dockArea)
        {
            _dockAreas.Remove(dockArea);
        }

        /// <summary>Every tool instance of the ribbon and the application menu.</summary>
        internal IEnumerable<ToolBase> AllInstances()
        {
            foreach (ToolBase tool in Tools)
                yield return tool;
            foreach (RibbonTab tab in Ribbon.Tabs)
                foreach (RibbonGroup group in tab.Groups)
                    foreach (ToolBase tool in group.Tools)
                        yield return tool;
            foreach (ToolBase tool in Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools)
                yield return tool;
            foreach (ToolBase tool in Ribbon.ApplicationMenu.ToolAreaRight.NonInheritedTools)
                yield return tool;
        }

        // Links every instance to this manager and watches the shared properties, then redraws.
        private void Refresh()
        {
            foreach (ToolBase tool in AllInstances())
            {
                tool.Manager = this;
                SharedProps shared = tool.SharedProps;
                if (_watched.Add(shared))
                    shared.Changed += (s, e) => OnPropertyChanged("SharedProps");
            }
            foreach (RibbonTab tab in Ribbon.Tabs)
            {
                tab.Changed -= OnTabChanged;
                tab.Changed += OnTabChanged;
                foreach (RibbonGroup group in tab.Groups)
                {
                    group.Changed -= OnTabChanged;
                    group.Changed += OnTabChanged;
                }
            }
            foreach (UltraToolbarsDockArea dockArea in _dockAreas.ToArray())
                dockArea.Rebuild();
        }

        private void OnTabChanged(object sender, EventArgs e)
        {
            OnModelChanged("Ribbon");
        }

        private void OnModelChanged(string property)
        {
            if (IsInitializing)
                return;
            if (property == "Tabs" || property == "Tools" || property == "Ribbon")
                Refresh();
            else
                foreach (UltraToolbarsDockArea dockArea in _dockAreas.ToArray())
                    dockArea.UpdateRibbonState();
            OnPropertyChanged(property);
        }

        private void OnPropertyChanged(string property)
        {
            if (IsInitializing)
                return;
            Infragistics.Win.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new Infragistics.Win.PropertyChangedEventArgs(property));
        }

        internal void OnToolClick(ToolBase tool)
        {
            ToolClickEventHandler handler = ToolClick;
            if (handler != null)
                handler(this, new ToolClickEventArgs(tool));
        }

        internal bool OnBeforeApplicationMenuDropDown()
        {
            CancelEventArgs e = new CancelEventArgs();
            CancelEventHandler handler = BeforeApplicationMenuDropDown;
            if (handler != null)
                handler(this, e);
            return !e.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _dockAreas.Clear();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// An edge of the form where toolbars dock; the top one shows the ribbon.
    /// </summary>
    public class UltraToolbarsDockArea : Control
    {
        private UltraToolbarsManager _manager;
        private DockedPosition _dockedPosition = DockedPosition.Top;
        private TabControl _tabs;
        private Button _menuButton;
        private ContextMenuStrip _menu;
        private int _restoredHeight;
        private readonly List<Action> _updates = new List<Action>();

        public UltraToolbarsDockArea()
        {
            Dock = DockStyle.Top;
        }

        public DockedPosition DockedPosition
        {
            get { return _dockedPosition; }
            set
            {
                _dockedPosition = value;
                switch (value)
                {
                    case DockedPosition.Left:
                        Dock = DockStyle.Left;
                        break;
                    case DockedPosition.Right:
                        Dock = DockStyle.Right;
                        break;
                    case DockedPosition.Bottom:
                        Dock = DockStyle.Bottom;
                        break;
                    default:
                        Dock = DockStyle.Top;
                        break;
                }
            }
        }

        public int InitialResizeAreaExtent { get; set; }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return _manager; }
            set
            {
                if (_manager != null)
                    _manager.Unregister(this);
                _manager = value;
                if (_manager != null)
                    _manager.Register(this);
            }
        }

        // Builds the ribbon controls from the manager's model (top dock area only).
        internal void Rebuild()
        {
            // Only a top dock area gets any content; a dock area set to Left, Right or Bottom
            // stays empty in this stub, while the library places docked toolbars there.
            if (_dockedPosition != DockedPosition.Top || _manager == null)
                return;

            SuspendLayout();
            foreach (Control control in Controls.Cast())
                control.Dispose();
            Controls.Clear();
            _updates.Clear();
            if (_restoredHeight == 0)
                _restoredHeight = Height;

            _tabs = new TabControl { Dock = DockStyle.Fill };
            _tabs.DoubleClick += (s, e) => _manager.Ribbon.IsMinimized = !_manager.Ribbon.IsMinimized;
            _tabs.MouseDoubleClick += (s, e) => _manager.Ribbon.IsMinimized = !_manager.Ribbon.IsMinimized;
            foreach (RibbonTab tab in _manager.Ribbon.Tabs)
                _tabs.TabPages.Add(BuildTab(tab));

            // The application menu opens from a plain flat "Menu" button here, not from the
            // library's drawn application button.
            _menuButton = new Button { Text = "Menu", Dock = DockStyle.Left, Width = 56, FlatStyle = FlatStyle.Flat };
            _menu = new ContextMenuStrip();
            // Only the ToolAreaLeft tools go into the drop-down, as a flat list; the ToolAreaRight
            // tools and the footer toolbar are left out, unlike the library, which shows all
            // three.
            foreach (ToolBase tool in _manager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools)
                _menu.Items.Add(BuildMenuItem(tool));
            _menuButton.Click += (s, e) =>
            {
                if (_manager.OnBeforeApplicationMenuDropDown())
                    _menu.Show(_menuButton, new Point(0, _menuButton.Height));
            };

            Controls.Add(_tabs);
            Controls.Add(_menuButton);
            ResumeLayout(true);
            UpdateRibbonState();
        }

        internal void UpdateRibbonState()
        {
            if (_tabs == null || _manager == null)
                return;
            Visible = _manager.Ribbon.Visible;
            int headerHeight = _tabs.ItemSize.Height + 6;
            Height = _manager.Ribbon.IsMinimized ? headerHeight : Math.Max(_restoredHeight, headerHeight);
            foreach (Action update in _updates)
                update();
        }

        private TabPage BuildTab(RibbonTab tab)
        {
            TabPage page = new TabPage(tab.Caption) { Tag = tab };
            _updates.Add(() => page.Text = tab.Caption);
            // Groups that do not fit across the page make it scroll, because this panel neither
            // wraps nor shrinks them; the library instead resizes tools and collapses groups to
            // fit.
            FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true, Padding = Padding.Empty };
            foreach (RibbonGroup group in tab.Groups)
                groups.Controls.Add(BuildGroup(group));
            page.Controls.Add(groups);
            return page;
        }

        private Control BuildGroup(RibbonGroup group)
        {
            GroupBox box = new GroupBox { Text = group.Caption, Tag = group, Margin = new Padding(2) };
            FlowLayoutPanel tools = new FlowLayoutPanel
            {
                Location = new Point(4, 16),
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = Padding.Empty,
                Padding = Padding.Empty
            };
            foreach (ToolBase tool in group.Tools)
                tools.Controls.Add(BuildButton(tool, group.PreferredToolSize));
            box.Controls.Add(tools);

            // Sized by hand: the group fits its buttons and its caption.
            Action resize = () =>
            {
                Size preferred = tools.GetPreferredSize(Size.Empty);
                tools.Size = preferred;
                int captionWidth = TextRenderer.MeasureText(group.Caption, box.Font).Width + 16;
                box.Size = new Size(Math.Max(preferred.Width + 8, captionWidth), preferred.Height + 22);
            };
            _updates.Add(() =>
            {
                box.Text = group.Caption;
                resize();
            });
            resize();
            return box;
        }

        private Control BuildButton(ToolBase tool, RibbonToolSize groupSize)
        {
            RibbonToolSize size = tool.InstanceProps.PreferredSizeOnRibbon != RibbonToolSize.Default
                ? tool.InstanceProps.PreferredSizeOnRibbon
                : groupSize;
            Button button = new Button
            {
                Tag = tool,
                FlatStyle = FlatStyle.Flat,
                TextImageRelation = size == RibbonToolSize.Large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText,
                AutoSize = true,
                MinimumSize = size == RibbonToolSize.Large ? new Size(56, 64) : new Size(0, 24),
                Margin = new Padding(1)
            };
            button.FlatAppearance.BorderSize = 0;
            button.Click += (s, e) =>
            {
                if (tool.SharedProps.Enabled && tool.IsClickable)
                    _manager.OnToolClick(tool);
            };
            Action update = () =>
            {
                SharedProps shared = tool.SharedProps;
                button.Text = size == RibbonToolSize.ImageOnly ? string.Empty : shared.Caption;
                Appearance appearance = size == RibbonToolSize.Large || !shared.AppearancesSmall.HasAppearance
                    ? shared.AppearancesLarge.Appearance
                    : shared.AppearancesSmall.Appearance;
                button.Image = appearance.GetImage(null);
                button.Enabled = shared.Enabled;
                button.Visible = shared.Visible;
            };
            tool.SharedProps.Changed += (s, e) => RunOnUi(button, () =>
            {
                update();
                foreach (Action groupUpdate in _updates)
                    groupUpdate();
            });
            update();
            return button;
        }

        private ToolStripItem BuildMenuItem(ToolBase tool)
        {
            ToolStripMenuItem item = new ToolStripMenuItem { Tag = tool };
            item.Click += (s, e) =>
            {
                if (tool.SharedProps.Enabled && tool.IsClickable)
                    _manager.OnToolClick(tool);
            };
            Action update = () =>
            {
                SharedProps shared = tool.SharedProps;
                item.Text = shared.Caption;
                item.Image = (shared.AppearancesSmall.HasAppearance ? shared.AppearancesSmall.Appearance : shared.AppearancesLarge.Appearance).GetImage(null);
                item.Enabled = shared.Enabled;
                item.Visible = shared.Visible;
            };
            tool.SharedProps.Changed += (s, e) => RunOnUi(_menuButton, update);
            update();
            return item;
        }

        private static void RunOnUi(Control control, Action action)
        {
            if (control == null || control.IsDisposed)
                return;
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _manager != null)
                _manager.Unregister(this);
            base.Dispose(disposing);
        }
    }

    internal static class ControlCollectionExtensions
    {
        internal static IEnumerable<Control> Cast(this Control.ControlCollection controls)
        {
            Control[] copy = new Control[controls.Count];
            controls.CopyTo(copy, 0);
            return copy;
        }
    }
}
