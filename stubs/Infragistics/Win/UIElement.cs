// Stand-in for Infragistics WinForms (Infragistics.Win): UIElement, the hit-test tree that 044 asks
// which grid row or explorer-bar button lies under the mouse (ElementFromPoint, GetContext,
// Parent), the PropertyChanged event of the toolbars manager, and the draw-filter interface that
// 055's tree accepts. The stand-in controls build the element for a point from the standard
// controls they are made of; they draw themselves and call no draw filter.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// A part of a control at some place, with the object it shows (its context).
    /// </summary>
    public class UIElement
    {
        private readonly Func<Point, UIElement> _hitTest;

        internal UIElement(UIElement parent, Rectangle rect, object context, Func<Point, UIElement> hitTest)
        {
            Parent = parent;
            Rect = rect;
            Context = context;
            _hitTest = hitTest;
        }

        /// <summary>The element that contains this one; null for the control's main element.</summary>
        public UIElement Parent { get; private set; }

        /// <summary>The element's bounds in the control's client coordinates.</summary>
        public Rectangle Rect { get; private set; }

        internal object Context { get; private set; }

        /// <summary>
        /// The innermost element at <paramref name="point"/> (client coordinates), or null when the
        /// point lies outside this element.
        /// </summary>
        public UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point))
                return null;
            UIElement child = _hitTest == null ? null : _hitTest(point);
            return child ?? this;
        }

        /// <summary>
        /// The object of type <paramref name="type"/> this element or one of its parents shows, or null.
        /// </summary>
        public object GetContext(Type type)
        {
            for (UIElement element = this; element != null; element = element.Parent)
            {
                if (element.Context != null && type.IsInstanceOfType(element.Context))
                    return element.Context;
            }
            return null;
        }
    }

    /// <summary>Data of a PropertyChanged event.</summary>
    public class PropertyChangedEventArgs : EventArgs
    {
        public PropertyChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

    /// <summary>Drawing phases a draw filter can take over.</summary>
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        BeforeDrawElement = 1,
        BeforeDrawBackColor = 2,
        AfterDrawElement = 4
    }

    /// <summary>What a draw filter is given to draw an element with.</summary>
    public struct UIElementDrawParams
    {
        public UIElement Element { get; internal set; }

        public Graphics Graphics { get; internal set; }

        public Rectangle ElementArea { get; internal set; }
    }

    /// <summary>Custom drawing of elements.</summary>
    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }
}
