// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinExplorerBar): UltraExplorerBar, the
// side menu of 044's domain synchronization settings, built over standard WinForms controls: a
// column of groups, each a header (with an expansion button unless ShowExpansionIndicator is False)
// above its items shown as flat buttons with their image and bold state. Clicking a header raises
// GroupClick, then GroupCollapsing (cancelable) when the group is expanded; clicking an item raises
// ItemClick. UIElement resolves a point to the group header, its expansion button
// (ExpansionButtonUIElement) or an item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle
    {
        Default,
        SmallImages
    }

    public enum ItemStyle
    {
        Default,
        Button
    }

    public enum UltraExplorerBarViewStyle
    {
        Default,
        XP
    }

    /// <summary>Small-image appearances of a group or item.</summary>
    public class AppearancesSmall
    {
        private Appearance _appearance;

        internal AppearancesSmall()
        {
        }

        internal event EventHandler Changed;

        public Appearance Appearance
        {
            get
            {
                if (_appearance == null)
                    Appearance = new Appearance();
                return _appearance;
            }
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

        /// <summary>
        /// None of these appearances is ever read by this stub; only Appearance sets an item's
        /// image and font, so active, hot-track, checked and header looks never change anything
        /// here, unlike Infragistics.
        /// </summary>
        public Appearance ActiveAppearance { get; set; }

        public Appearance ActiveHeaderAppearance { get; set; }

        public Appearance CheckedAppearance { get; set; }

        public Appearance EditAppearance { get; set; }

        public Appearance HeaderAppearance { get; set; }

        public Appearance HotTrackAppearance { get; set; }

        private void OnChanged(object sender, EventArgs e)
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>Large-image appearances of a group.</summary>
    public class AppearancesLarge
    {
        internal AppearancesLarge()
        {
        }

        /// <summary>
        /// Never read by this stub, so large images are never shown.
        /// </summary>
        public Appearance Appearance { get; set; }
    }

    /// <summary>Settings of the items of a bar or group, or of one item.</summary>
    public class UltraExplorerBarItemSettings
    {
        internal UltraExplorerBarItemSettings()
        {
            AppearancesSmall = new AppearancesSmall();
        }

        public AppearancesSmall AppearancesSmall { get; private set; }

        /// <summary>
        /// ShowInkButton and Style are stored but never read here, so every item is drawn as the
        /// same flat button.
        /// </summary>
        public ShowInkButton ShowInkButton { get; set; }

        public ItemStyle Style { get; set; }
    }

    /// <summary>Settings of the groups of a bar, or of one group.</summary>
    public class UltraExplorerBarGroupSettings
    {
        internal UltraExplorerBarGroupSettings()
        {
            AppearancesSmall = new AppearancesSmall();
            AppearancesLarge = new AppearancesLarge();
        }

        /// <summary>
        /// Of these group settings the bar reads only ShowExpansionIndicator; drag, edit, item
        /// drop, hiding, ContainerHeight and Style are stored without effect, and a group's height
        /// always follows its items.
        /// </summary>
        public DefaultableBoolean AllowDrag { get; set; }

        public DefaultableBoolean AllowEdit { get; set; }

        public DefaultableBoolean AllowItemDrop { get; set; }

        public AppearancesSmall AppearancesSmall { get; private set; }

        public AppearancesLarge AppearancesLarge { get; private set; }

        public int ContainerHeight { get; set; }

        public DefaultableBoolean NavigationAllowHide { get; set; }

        public DefaultableBoolean ShowExpansionIndicator { get; set; }

        public GroupStyle Style { get; set; }
    }

    /// <summary>An item of a group.</summary>
    public class UltraExplorerBarItem : IKeyedSubObject
    {
        private string _text;

        public UltraExplorerBarItem()
        {
            Settings = new UltraExplorerBarItemSettings();
            Settings.AppearancesSmall.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public string Key { get; set; }

        public string Text
        {
            get { return _text ?? string.Empty; }
            set
            {
                _text = value;
                OnChanged();
            }
        }

        public UltraExplorerBarItemSettings Settings { get; private set; }

        internal UltraExplorerBarGroup Group { get; set; }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>The items of a group.</summary>
    public class UltraExplorerBarItemsCollection : KeyedSubObjectsCollection<UltraExplorerBarItem>
    {
        private readonly UltraExplorerBarGroup _group;

        internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group)
        {
            _group = group;
        }

        protected override void OnAdded(UltraExplorerBarItem item)
        {
            item.Group = _group;
        }
    }

    /// <summary>A group of the bar.</summary>
    public class UltraExplorerBarGroup : IKeyedSubObject
    {
        private string _text;
        private bool _enabled = true;
        private bool _expanded = true;

        public UltraExplorerBarGroup()
        {
            Items = new UltraExplorerBarItemsCollection(this);
            Settings = new UltraExplorerBarGroupSettings();
            ItemSettings = new UltraExplorerBarItemSettings();
        }

        internal event EventHandler Changed;

        public string Key { get; set; }

        public string Text
        {
            get { return _text ?? string.Empty; }
            set
            {
                _text = value;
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

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                OnChanged();
            }
        }

        public UltraExplorerBarItemsCollection Items { get; private set; }

        public UltraExplorerBarGroupSettings Settings { get; private set; }

        public UltraExplorerBarItemSettings ItemSettings { get; private set; }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>The groups of the bar.</summary>
    public class UltraExplorerBarGroupsCollection : KeyedSubObjectsCollection<UltraExplorerBarGroup>
    {
        internal UltraExplorerBarGroupsCollection()
        {
        }

        /// <summary>Expands every group.</summary>
        public void ExpandAll()
        {
            foreach (UltraExplorerBarGroup group in this)
                group.Expanded = true;
        }
    }

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group)
        {
            Group = group;
        }

        public UltraExplorerBarGroup Group { get; private set; }
    }

    public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);

    public class CancelableGroupEventArgs : CancelEventArgs
    {
        public CancelableGroupEventArgs(UltraExplorerBarGroup group)
        {
            Group = group;
        }

        public UltraExplorerBarGroup Group { get; private set; }
    }

    public delegate void GroupCollapsingEventHandler(object sender, CancelableGroupEventArgs e);

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item)
        {
            Item = item;
        }

        public UltraExplorerBarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    /// <summary>The expansion button of a group header.</summary>
    public class ExpansionButtonUIElement : UIElement
    {
        internal ExpansionButtonUIElement(UIElement parent, Rectangle rect, UltraExplorerBarGroup group)
            : base(parent, rect, group, null)
        {
        }
    }

    /// <summary>
    /// A vertical menu of groups and items.
    /// </summary>
    public class UltraExplorerBar : UserControl, ISupportInitialize
    {
        private readonly FlowLayoutPanel _panel;
        private readonly Dictionary<Control, object> _parts = new Dictionary<Control, object>();
        private int _initializing;

        public UltraExplorerBar()
        {
            Groups = new UltraExplorerBarGroupsCollection();
            GroupSettings = new UltraExplorerBarGroupSettings();
            ItemSettings = new UltraExplorerBarItemSettings();
            Groups.Changed += (s, e) => Rebuild();
            _panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoScroll = true,
                BackColor = SystemColors.ControlLight
            };
            _panel.Resize += (s, e) => FitWidths();
            Controls.Add(_panel);
        }

        public UltraExplorerBarGroupsCollection Groups { get; private set; }

        public UltraExplorerBarGroupSettings GroupSettings { get; private set; }

        public UltraExplorerBarItemSettings ItemSettings { get; private set; }

        /// <summary>
        /// Stored but never read, so expanding and collapsing are never animated here, unlike
        /// Infragistics.
        /// </summary>
        public bool AnimationEnabled { get; set; }

        /// <summary>
        /// Only Default gives no border; every other value becomes a single-line border, so the
        /// distinct Infragistics border styles all look the same in this stub.
        /// </summary>
        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ? UIElementBorderStyle.Solid : UIElementBorderStyle.Default; }
            set { base.BorderStyle = value == UIElementBorderStyle.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>
        /// UseOsThemes and ViewStyle are stored but never read, so the look never changes with
        /// them, unlike Infragistics, where ViewStyle selects the drawing style.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }

        public UltraExplorerBarViewStyle ViewStyle { get; set; }

        public event GroupClickEventHandler GroupClick;

        public event GroupCollapsingEventHandler GroupCollapsing;

        public event ItemClickEventHandler ItemClick;

        /// <summary>The bar's main element, for hit tests (client coordinates).</summary>
        public UIElement UIElement
        {
            get
            {
                UIElement main = null;
                main = new UIElement(null, ClientRectangle, this, point => HitTest(main, point));
                return main;
            }
        }

        public void BeginInit()
        {
            _initializing++;
        }

        public void EndInit()
        {
            if (_initializing > 0)
                _initializing--;
            Rebuild();
        }

        private UIElement HitTest(UIElement main, Point point)
        {
            Control child = GetChildAtPoint(point, GetChildAtPointSkip.Invisible);
            Point inner = point;
            while (child != null && !_parts.ContainsKey(child))
            {
                inner = child.PointToClient(PointToScreen(point));
                Control next = child.GetChildAtPoint(inner, GetChildAtPointSkip.Invisible);
                if (next == null)
                    break;
                child = next;
            }
            object part;
            if (child == null || !_parts.TryGetValue(child, out part))
                return null;

            Rectangle bounds = RectangleToClient(child.RectangleToScreen(child.ClientRectangle));
            KeyValuePair<UltraExplorerBarGroup, string> expansion = part is KeyValuePair<UltraExplorerBarGroup, string>
                ? (KeyValuePair<UltraExplorerBarGroup, string>)part
                : default(KeyValuePair<UltraExplorerBarGroup, string>);
            if (expansion.Key != null)
            {
                Rectangle headerBounds = RectangleToClient(child.Parent.RectangleToScreen(child.Parent.ClientRectangle));
                UIElement header = new UIElement(main, headerBounds, expansion.Key, null);
                return new ExpansionButtonUIElement(header, bounds, expansion.Key);
            }
            return new UIElement(main, bounds, part, null);
        }

        private void Rebuild()
        {
            if (_initializing > 0)
                return;
            _panel.SuspendLayout();
            foreach (Control control in new List<Control>(ControlsOf(_panel)))
                control.Dispose();
            _panel.Controls.Clear();
            _parts.Clear();
            foreach (UltraExplorerBarGroup group in Groups)
                _panel.Controls.Add(BuildGroup(group));
            _panel.ResumeLayout(true);
            FitWidths();
        }

        private static IEnumerable<Control> ControlsOf(Control parent)
        {
            foreach (Control control in parent.Controls)
                yield return control;
        }

        private void FitWidths()
        {
            int width = Math.Max(50, _panel.ClientSize.Width - _panel.Padding.Horizontal - 8);
            foreach (Control control in _panel.Controls)
                control.Width = width;
        }

        private Control BuildGroup(UltraExplorerBarGroup group)
        {
            Panel box = new Panel { Margin = new Padding(4), BackColor = SystemColors.Window, Width = Math.Max(50, _panel.ClientSize.Width - 8) };
            Panel header = new Panel { Dock = DockStyle.Top, Height = 24, BackColor = SystemColors.ActiveCaption };
            Label title = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ActiveCaptionText, Font = new Font(Font, FontStyle.Bold) };
            Button expand = new Button { Dock = DockStyle.Right, Width = 22, FlatStyle = FlatStyle.Flat };
            bool showExpansion = group.Settings.ShowExpansionIndicator != DefaultableBoolean.False && GroupSettings.ShowExpansionIndicator != DefaultableBoolean.False;
            expand.Visible = showExpansion;
            header.Controls.Add(title);
            header.Controls.Add(expand);
            _parts[title] = group;
            _parts[header] = group;
            _parts[expand] = new KeyValuePair<UltraExplorerBarGroup, string>(group, "expansion");

            FlowLayoutPanel items = new FlowLayoutPanel { Dock = DockStyle.Top, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            List<Action> updates = new List<Action>();
            foreach (UltraExplorerBarItem item in group.Items)
            {
                UltraExplorerBarItem current = item;
                Button button = new Button { FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, Height = 26 };
                button.FlatAppearance.BorderSize = 0;
                button.Click += (s, e) => OnItemClick(current);
                _parts[button] = current;
                Action update = () =>
                {
                    button.Text = current.Text;
                    Appearance appearance = current.Settings.AppearancesSmall.HasAppearance ? current.Settings.AppearancesSmall.Appearance : null;
                    Appearance groupDefault = group.ItemSettings.AppearancesSmall.HasAppearance ? group.ItemSettings.AppearancesSmall.Appearance : null;
                    // The fallback stops at the group's ItemSettings; the bar-level ItemSettings
                    // is never consulted here, while Infragistics resolves item appearances up to
                    // the bar's settings.
                    button.Image = appearance != null && appearance.GetImage(null) != null ? appearance.GetImage(null) : groupDefault != null ? groupDefault.GetImage(null) : null;
                    button.Font = appearance != null ? appearance.FontData.Apply(Font) : Font;
                };
                current.Changed += (s, e) => { if (!button.IsDisposed) update(); };
                update();
                items.Controls.Add(button);
                updates.Add(update);
            }
            items.Resize += (s, e) =>
            {
                foreach (Control control in items.Controls)
                    control.Width = items.ClientSize.Width - 4;
            };

            title.Click += (s, e) => OnHeaderClick(group);
            expand.Click += (s, e) => OnHeaderClick(group);
            Action updateGroup = () =>
            {
                title.Text = group.Text;
                expand.Text = group.Expanded ? "-" : "+";
                items.Visible = group.Expanded;
                box.Enabled = group.Enabled;
                int itemsHeight = 0;
                foreach (Control control in items.Controls)
                    itemsHeight += control.Height + control.Margin.Vertical;
                box.Height = header.Height + (group.Expanded ? itemsHeight + items.Padding.Vertical + 2 : 0);
            };
            group.Changed += (s, e) => { if (!box.IsDisposed) updateGroup(); };
            updateGroup();

            box.Controls.Add(items);
            box.Controls.Add(header);
            return box;
        }

        private void OnHeaderClick(UltraExplorerBarGroup group)
        {
            GroupClickEventHandler click = GroupClick;
            if (click != null)
                click(this, new GroupEventArgs(group));

            if (group.Expanded)
            {
                CancelableGroupEventArgs collapsing = new CancelableGroupEventArgs(group);
                GroupCollapsingEventHandler handler = GroupCollapsing;
                if (handler != null)
                    handler(this, collapsing);
                if (!collapsing.Cancel)
                    group.Expanded = false;
            }
            else
            {
                // Expanding raises no event here, and collapsing raises no GroupCollapsed
                // afterwards, unlike Infragistics, which also has GroupExpanding, GroupExpanded
                // and GroupCollapsed events.
                group.Expanded = true;
            }
        }

        private void OnItemClick(UltraExplorerBarItem item)
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
                handler(this, new ItemEventArgs(item));
        }
    }
}
