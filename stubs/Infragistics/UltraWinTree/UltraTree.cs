// Stand-in for Infragistics WinForms (Infragistics.Win.UltraWinTree): UltraTree, the cost-centre
// tree of 055's accounts importer, built over a WinForms TreeView. Every UltraTreeNode owns a
// TreeNode and the node collections keep the TreeView's nodes in the same order. Selection follows
// Override.SelectionType: with Extended, Ctrl+click adds or removes a node and Shift+click selects
// the visible nodes between the last clicked node and this one; selected nodes are highlighted.
// Node images are indexes into ImageList (Override.NodeAppearance.Image, set on a node or on a
// node collection). The DrawFilter is kept but not called: the TreeView draws its nodes itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>How many nodes can be selected.</summary>
    public enum SelectType
    {
        /// <summary>
        /// Each UltraTreeNode's TreeNode carries the UltraTreeNode in its Tag, which is how the
        /// TreeView's click, select, expand and collapse events find the node they concern. The
        /// selection lives in SelectedNodes, apart from the TreeView's own single selection, and is
        /// shown only by the colours SetSelected and Unselect set on each TreeNode.
        /// </summary>
        Default,
        None,
        Single,
        Extended
    }

    /// <summary>Where Reposition puts a node relative to another.</summary>
    public enum NodePosition
    {
        First,
        Last,
        Next,
        Previous
    }

    /// <summary>Settings of the tree.</summary>
    public class UltraTreeOverride
    {
        internal UltraTreeOverride()
        {
        }

        public SelectType SelectionType { get; set; }
    }

    /// <summary>Settings of a node or of the nodes of a collection.</summary>
    public class NodeOverride
    {
        private Appearance _nodeAppearance;

        internal NodeOverride()
        {
        }

        internal event EventHandler Changed;

        public Appearance NodeAppearance
        {
            get
            {
                if (_nodeAppearance == null)
                {
                    _nodeAppearance = new Appearance();
                    _nodeAppearance.Changed += (s, e) =>
                    {
                        EventHandler handler = Changed;
                        if (handler != null)
                            handler(this, EventArgs.Empty);
                    };
                }
                return _nodeAppearance;
            }
        }

        internal object Image
        {
            get { return _nodeAppearance == null ? null : _nodeAppearance.Image; }
        }
    }

    /// <summary>
    /// A node of an UltraTree.
    /// </summary>
    public class UltraTreeNode
    {
        private string _key;
        private bool _expanded;

        public UltraTreeNode()
            : this(null, null)
        {
        }

        public UltraTreeNode(string key)
            : this(key, key)
        {
        }

        public UltraTreeNode(string key, string text)
        {
            TreeNode = new TreeNode(text ?? string.Empty) { Name = key ?? string.Empty, Tag = this };
            _key = key;
            Nodes = new TreeNodesCollection(null, this);
            Override = new NodeOverride();
            Override.Changed += (s, e) => ApplyImage();
        }

        internal TreeNode TreeNode { get; private set; }

        internal void SetExpandedState(bool expanded)
        {
            _expanded = expanded;
        }

        /// <summary>The collection the node is in; null when it is in none.</summary>
        internal TreeNodesCollection ParentCollection { get; set; }

        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                TreeNode.Name = value ?? string.Empty;
            }
        }

        public string Text
        {
            get { return TreeNode.Text; }
            set { TreeNode.Text = value ?? string.Empty; }
        }

        public object Tag { get; set; }

        public TreeNodesCollection Nodes { get; private set; }

        public NodeOverride Override { get; private set; }

        /// <summary>The node this one is a child of; null at the root level.</summary>
        public UltraTreeNode Parent
        {
            get { return ParentCollection == null ? null : ParentCollection.OwnerNode; }
        }

        /// <summary>The tree the node is in; null when it is not in a tree.</summary>
        public UltraTree Control
        {
            get
            {
                TreeNodesCollection collection = ParentCollection;
                while (collection != null)
                {
                    if (collection.OwnerTree != null)
                        return collection.OwnerTree;
                    collection = collection.OwnerNode == null ? null : collection.OwnerNode.ParentCollection;
                }
                return null;
            }
        }

        /// <summary>Depth of the node: 0 at the root level.</summary>
        public int Level
        {
            get
            {
                int level = 0;
                for (UltraTreeNode parent = Parent; parent != null; parent = parent.Parent)
                    level++;
                return level;
            }
        }

        /// <summary>Position of the node in its collection.</summary>
        public int Index
        {
            get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); }
        }

        public bool Expanded
        {
            get
            {
                TreeView view = TreeNode.TreeView;
                return view != null && view.IsHandleCreated ? TreeNode.IsExpanded : _expanded;
            }
            set
            {
                _expanded = value;
                if (value)
                    TreeNode.Expand();
                else
                    TreeNode.Collapse();
            }
        }

        public bool Selected
        {
            get
            {
                UltraTree tree = Control;
                return tree != null && tree.SelectedNodes.Contains(this);
            }
            set
            {
                UltraTree tree = Control;
                if (tree != null)
                    tree.SetSelected(this, value);
            }
        }

        /// <summary>The visible node shown just above this one, or null.</summary>
        public UltraTreeNode PrevVisibleNode
        {
            get
            {
                UltraTree tree = Control;
                if (tree == null)
                    return null;
                List<UltraTreeNode> visible = tree.VisibleNodes();
                int index = visible.IndexOf(this);
                return index > 0 ? visible[index - 1] : null;
            }
        }

        /// <summary>The visible node shown just below this one, or null.</summary>
        public UltraTreeNode NextVisibleNode
        {
            get
            {
                UltraTree tree = Control;
                if (tree == null)
                    return null;
                List<UltraTreeNode> visible = tree.VisibleNodes();
                int index = visible.IndexOf(this);
                return index >= 0 && index < visible.Count - 1 ? visible[index + 1] : null;
            }
        }

        /// <summary>Takes the node (with its children) out of its collection.</summary>
        public void Remove()
        {
            if (ParentCollection != null)
                ParentCollection.Remove(this);
        }

        /// <summary>
        /// Moves the node next to <paramref name="node"/>: before or after it, or first or last
        /// among its siblings.
        /// </summary>
        public void Reposition(UltraTreeNode node, NodePosition position)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (node == this)
                return;
            TreeNodesCollection target = node.ParentCollection;
            if (target == null)
                throw new InvalidOperationException("The target node is not in a tree.");
            UltraTree tree = Control;
            bool selected = tree != null && tree.SelectedNodes.Contains(this);
            if (ParentCollection != null)
                ParentCollection.Detach(this);
            int index;
            switch (position)
            {
                case NodePosition.First:
                    index = 0;
                    break;
                case NodePosition.Last:
                    index = target.Count;
                    break;
                case NodePosition.Previous:
                    index = target.IndexOf(node);
                    break;
                default:
                    index = target.IndexOf(node) + 1;
                    break;
            }
            target.Insert(index, this);
            if (selected && Control != null)
                Control.SetSelected(this, true);
        }

        internal void ApplyImage()
        {
            object image = Override.Image ?? (ParentCollection == null ? null : ParentCollection.Override.Image);
            // Only an int index is applied here. An Image object set as the appearance's image
            // shows nothing in this stub, whereas Infragistics draws either an Image or an
            // ImageList index.
            if (image is int)
            {
                TreeNode.ImageIndex = (int)image;
                TreeNode.SelectedImageIndex = (int)image;
            }
        }

        internal IEnumerable<UltraTreeNode> SelfAndDescendants()
        {
            yield return this;
            foreach (UltraTreeNode child in Nodes)
                foreach (UltraTreeNode node in child.SelfAndDescendants())
                    yield return node;
        }
    }

    /// <summary>
    /// The nodes at the root of a tree or under a node.
    /// </summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly List<UltraTreeNode> _nodes = new List<UltraTreeNode>();

        internal TreeNodesCollection(UltraTree tree, UltraTreeNode node)
        {
            OwnerTree = tree;
            OwnerNode = node;
            Override = new NodeOverride();
            Override.Changed += (s, e) =>
            {
                foreach (UltraTreeNode child in _nodes)
                    child.ApplyImage();
            };
        }

        internal UltraTree OwnerTree { get; private set; }

        internal UltraTreeNode OwnerNode { get; private set; }

        /// <summary>Settings of every node in this collection.</summary>
        public NodeOverride Override { get; private set; }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public UltraTreeNode this[int index]
        {
            get { return _nodes[index]; }
        }

        public UltraTreeNode this[string key]
        {
            get
            {
                UltraTreeNode node = _nodes.FirstOrDefault(n => n.Key == key);
                if (node == null)
                    throw new KeyNotFoundException("Key not found: " + key);
                return node;
            }
        }

        private TreeNodeCollection Native
        {
            get { return OwnerTree != null ? OwnerTree.View.Nodes : OwnerNode.TreeNode.Nodes; }
        }

        /// <summary>True when a node of this collection has the key.</summary>
        public bool Exists(string key)
        {
            return _nodes.Any(n => n.Key == key);
        }

        public int IndexOf(UltraTreeNode node)
        {
            return _nodes.IndexOf(node);
        }

        /// <summary>Adds a new node whose key and text are <paramref name="key"/>.</summary>
        public UltraTreeNode Add(string key)
        {
            return Add(key, key);
        }

        public UltraTreeNode Add(string key, string text)
        {
            UltraTreeNode node = new UltraTreeNode(key, text);
            Add(node);
            return node;
        }

        /// <summary>Adds <paramref name="node"/>, taking it out of the collection it was in.</summary>
        public void Add(UltraTreeNode node)
        {
            Insert(_nodes.Count, node);
        }

        /// <summary>
        /// No key is checked here, so two nodes of one tree can share a key. Infragistics requires
        /// node keys to be unique across the whole tree and throws when a duplicate is added.
        /// </summary>
        internal void Insert(int index, UltraTreeNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (node.ParentCollection != null)
                node.ParentCollection.Detach(node);
            index = Math.Max(0, Math.Min(index, _nodes.Count));
            _nodes.Insert(index, node);
            node.ParentCollection = this;
            Native.Insert(index, node.TreeNode);
            node.ApplyImage();
            if (node.Expanded)
                node.TreeNode.Expand();
        }

        /// <summary>Takes <paramref name="node"/> (with its children) out of the tree.</summary>
        public void Remove(UltraTreeNode node)
        {
            if (node == null || node.ParentCollection != this)
                return;
            UltraTree tree = node.Control;
            if (tree != null)
            {
                foreach (UltraTreeNode removed in node.SelfAndDescendants())
                    tree.SetSelected(removed, false);
            }
            Detach(node);
        }

        internal void Detach(UltraTreeNode node)
        {
            _nodes.Remove(node);
            node.ParentCollection = null;
            node.TreeNode.Remove();
        }

        public void Clear()
        {
            foreach (UltraTreeNode node in _nodes.ToArray())
                Remove(node);
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            return _nodes.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The selected nodes of a tree, in the order they were selected.
    /// </summary>
    public class SelectedNodesCollection : IEnumerable<UltraTreeNode>, ICloneable
    {
        private readonly List<UltraTreeNode> _nodes = new List<UltraTreeNode>();
        private readonly UltraTree _tree;

        internal SelectedNodesCollection(UltraTree tree)
        {
            _tree = tree;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public UltraTreeNode this[int index]
        {
            get { return _nodes[index]; }
        }

        internal bool Contains(UltraTreeNode node)
        {
            return _nodes.Contains(node);
        }

        internal void AddInternal(UltraTreeNode node)
        {
            if (!_nodes.Contains(node))
                _nodes.Add(node);
        }

        internal bool RemoveInternal(UltraTreeNode node)
        {
            return _nodes.Remove(node);
        }

        internal void ClearInternal()
        {
            _nodes.Clear();
        }

        /// <summary>Orders the selected nodes as they appear in the tree, top to bottom.</summary>
        public void SortByPosition()
        {
            if (_tree == null)
                return;
            List<UltraTreeNode> order = _tree.AllNodes();
            _nodes.Sort((a, b) => order.IndexOf(a).CompareTo(order.IndexOf(b)));
        }

        /// <summary>A copy of the collection as it is now.</summary>
        public object Clone()
        {
            SelectedNodesCollection copy = new SelectedNodesCollection(_tree);
            copy._nodes.AddRange(_nodes);
            return copy;
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            return _nodes.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A tree of nodes.
    /// </summary>
    public class UltraTree : UserControl
    {
        private readonly TreeView _view;
        private UltraTreeNode _anchor;

        public UltraTree()
        {
            _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = false };
            _view.NodeMouseClick += OnNodeMouseClick;
            _view.AfterSelect += OnAfterSelect;
            _view.AfterExpand += (s, e) => { UltraTreeNode node = e.Node.Tag as UltraTreeNode; if (node != null) node.SetExpandedState(true); };
            _view.AfterCollapse += (s, e) => { UltraTreeNode node = e.Node.Tag as UltraTreeNode; if (node != null) node.SetExpandedState(false); };
            Controls.Add(_view);
            Nodes = new TreeNodesCollection(this, null);
            SelectedNodes = new SelectedNodesCollection(this);
            Override = new UltraTreeOverride();
        }

        internal TreeView View
        {
            get { return _view; }
        }

        /// <summary>The nodes at the root of the tree.</summary>
        public TreeNodesCollection Nodes { get; private set; }

        public SelectedNodesCollection SelectedNodes { get; private set; }

        public UltraTreeOverride Override { get; private set; }

        /// <summary>The images node appearances refer to by index.</summary>
        public ImageList ImageList
        {
            get { return _view.ImageList; }
            set { _view.ImageList = value; }
        }

        /// <summary>Custom drawing of the tree's elements (kept, not called).</summary>
        public IUIElementDrawFilter DrawFilter { get; set; }

        internal List<UltraTreeNode> AllNodes()
        {
            List<UltraTreeNode> all = new List<UltraTreeNode>();
            foreach (UltraTreeNode node in Nodes)
                all.AddRange(node.SelfAndDescendants());
            return all;
        }

        internal List<UltraTreeNode> VisibleNodes()
        {
            List<UltraTreeNode> visible = new List<UltraTreeNode>();
            AddVisible(Nodes, visible);
            return visible;
        }

        private static void AddVisible(TreeNodesCollection nodes, List<UltraTreeNode> visible)
        {
            foreach (UltraTreeNode node in nodes)
            {
                visible.Add(node);
                if (node.Expanded)
                    AddVisible(node.Nodes, visible);
            }
        }

        /// <summary>
        /// Selection changes made here or by clicks raise no event in this stub, whereas
        /// Infragistics UltraTree raises BeforeSelect and AfterSelect when its selected nodes
        /// change.
        /// </summary>
        internal void SetSelected(UltraTreeNode node, bool selected)
        {
            if (selected)
            {
                if (Override.SelectionType != SelectType.Extended)
                {
                    foreach (UltraTreeNode other in SelectedNodes.ToList())
                    {
                        if (other != node)
                            Unselect(other);
                    }
                }
                SelectedNodes.AddInternal(node);
                node.TreeNode.BackColor = SystemColors.Highlight;
                node.TreeNode.ForeColor = SystemColors.HighlightText;
                _anchor = node;
            }
            else
            {
                Unselect(node);
            }
        }

        private void Unselect(UltraTreeNode node)
        {
            if (SelectedNodes.RemoveInternal(node))
            {
                node.TreeNode.BackColor = Color.Empty;
                node.TreeNode.ForeColor = Color.Empty;
            }
        }

        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            UltraTreeNode node = e.Node.Tag as UltraTreeNode;
            if (node == null || e.Button != MouseButtons.Left || Override.SelectionType == SelectType.None)
                return;

            bool extended = Override.SelectionType == SelectType.Extended;
            if (extended && (ModifierKeys & Keys.Control) != 0)
            {
                SetSelected(node, !SelectedNodes.Contains(node));
            }
            else if (extended && (ModifierKeys & Keys.Shift) != 0 && _anchor != null)
            {
                List<UltraTreeNode> visible = VisibleNodes();
                int from = visible.IndexOf(_anchor);
                int to = visible.IndexOf(node);
                UltraTreeNode anchor = _anchor;
                foreach (UltraTreeNode other in SelectedNodes.ToList())
                    Unselect(other);
                if (from < 0 || to < 0)
                {
                    SetSelected(node, true);
                }
                else
                {
                    for (int i = Math.Min(from, to); i <= Math.Max(from, to); i++)
                        SetSelected(visible[i], true);
                }
                _anchor = anchor;
            }
            else
            {
                foreach (UltraTreeNode other in SelectedNodes.ToList())
                    Unselect(other);
                SetSelected(node, true);
            }
        }

        // Keyboard moves of the TreeView's own selection select that node alone.
        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.ByKeyboard)
                return;
            UltraTreeNode node = e.Node.Tag as UltraTreeNode;
            if (node == null || Override.SelectionType == SelectType.None)
                return;
            foreach (UltraTreeNode other in SelectedNodes.ToList())
                Unselect(other);
            SetSelected(node, true);
        }
    }
}
