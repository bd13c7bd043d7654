/*
 * Draws a horizontal strip of text items and tracks which item the mouse is over, is pressing or
 * has selected. MetroToolBar holds a MetroToolItemCollection of MetroToolItem objects and stores
 * each item's rectangle and mouse state on the item itself. It lays the items out whenever a paint
 * or mouse move finds an item with empty bounds. The mouse handlers change item states and
 * invalidate item rectangles, and OnPaint draws from those states with theme colours. A mouse-up
 * over a hovered or pressed item makes it the selection and raises SelectedItemChanged, then
 * SelectedIndexChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PelsaVia.Core;

namespace PelsaVia.Controls
{
    [DefaultProperty("Items")]
    [DefaultEvent("SelectedIndexChanged")]
    public class MetroToolBar : Control
    {
        Image _leftBuffer;
        Image _middleBuffer;
        Image _rightBuffer;
        /// <summary>
        /// Created once in the constructor and never replaced, so Items hands out the same live
        /// list that layout and painting read.
        /// </summary>
        MetroToolItemCollection _items;
        /// <summary>
        /// Used as is when the items fit. Since ItemSize has no setter, it stays 78 x 58.
        /// </summary>
        Size _itemSize = new Size(78, 58);
        /// <summary>
        /// Only its width is overwritten, by the overflow layout. Its height stays 58, so
        /// overflowed items keep the normal height.
        /// </summary>
        Size _defaultItemSize = new Size(78, 58);
        int _itemSpace = 0;
        int _defaultItemSpace = 0;

        /// <summary>
        /// Stays null until the first mouse-up over an item, so SelectedIndex starts at -1.
        /// </summary>
        MetroToolItem _selectedItem = null;

        /// <summary>
        /// Keys into the control's Events list, so each instance stores only the handlers that were
        /// actually attached.
        /// </summary>
        private static readonly object EventSelectedIndexChanged = new object();
        private static readonly object EventSelectedItemChanged = new object();

        #region Public Property
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("工具栏中的项")]
        public MetroToolItemCollection Items {
            get {
                return _items;
            }
        }

        [Description("Item 的大小")]
        public Size ItemSize {
            get {
                return _itemSize;
            }
        }

        [Description("项与项之间的间隔")]
        public int ItemSpace {
            get { return _itemSpace; }
            // Only stores the value. Items that already have bounds keep them, because layout runs
            // again only while some item has empty bounds.
            set {
                if (value == _itemSpace)
                    return;
                _itemSpace = value;
            }
        }

        [Description("当前选中的 Item")]
        [Browsable(false)]
        public MetroToolItem SelectedItem {
            get {
                return _selectedItem;
            }
        }
        /// <summary>
        /// With no selection, IndexOf(null) gives -1. For the second of three items it gives 1.
        /// </summary>
        [Description("选中 Item 的索引")]
        [Browsable(false)]
        public int SelectedIndex {
            get {
                return _items.IndexOf(_selectedItem);
            }
        }
        /// <summary>
        /// Also serves as the width budget in UpdateItemPositions, which reads it rather than the
        /// control's current Width.
        /// </summary>
        protected override Size DefaultSize {
            get {
                return new Size(124, 60);
            }
        }
        #endregion

        public MetroToolBar() {
            // UserPaint with AllPaintingInWmPaint and double buffering lets OnPaint draw
            // everything into a buffer without a separate background erase.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.ResizeRedraw |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint, true);

            _items = new MetroToolItemCollection(this);
        }

        /// <summary>
        /// Writes a rectangle into every item. All items sit at Y 0 and are placed left to right,
        /// in list order.
        /// </summary>
        private void UpdateItemPositions() {
            if (_items.Count == 0)
                return;

            int itemWidth = _itemSize.Width;

            // The overflow branch is used when the items at their current size and spacing would
            // be wider than DefaultSize (124 px). It recomputes a shared width and spacing instead
            // of using ItemSize, so that the items fit in DefaultSize.
            if ((_itemSize.Width + _itemSpace) * _items.Count > DefaultSize.Width) {
                // Example with 3 items: (124 - 10) / 3 = 38 px wide. Every pass gives the same.
                _defaultItemSize.Width = (DefaultSize.Width - 10) / _items.Count;
                // Continuing the example: (124 - 38 * 3) / 2 = 5 px between items. A single item
                // divides by 1.
                _defaultItemSpace = (DefaultSize.Width - _defaultItemSize.Width * _items.Count) / Math.Max(_items.Count - 1, 1);
                foreach (MetroToolItem item in _items) {
                    // GetIndexOfRange is 1-based, so the first item starts at 0. For 38 px items
                    // with 5 px spacing, the left edges are 0, 43 and 86, and the last ends at 124.
                    item.SetBounds(new Rectangle(
                        (_items.GetIndexOfRange(item) - 1) * (_defaultItemSize.Width +
                        _defaultItemSpace), 0, _defaultItemSize.Width, _defaultItemSize.Height));
                }
            }
            else {
                // Example: one item is 78 + 0 = 78 px, which is within 124, so it gets 0, 0, 78,
                // 58. A second item would make 156 and take the overflow branch instead.
                int curLeft = 0;
                foreach (var item in _items) {
                    item.SetBounds(new Rectangle(curLeft, 0, itemWidth, _itemSize.Height));
                    curLeft += itemWidth + _itemSpace;
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e) {
            // Items get their bounds once they are added; laying out again on every pass would
            // move them, since the overflow branch starts from the stored spacing.
            if (_items.Exists(item => item.GetBounds().IsEmpty))
                UpdateItemPositions();
            e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;

            foreach (var item in _items) {
                // The upper text area is the item minus its bottom 20 px. With the default 58 px
                // height it is 38 px tall.
                var normalTextRect = new Rectangle(item.GetBounds().X, item.GetBounds().Y, item.GetBounds().Width,
                    item.GetBounds().Height - 20);

                // The strip's top is taken from the item's height alone, which works because
                // layout puts every item at Y 0. For 58 px items it covers y 38 to 58.
                var dockTextRect = new Rectangle(item.GetBounds().X, item.GetBounds().Height - 20, item.GetBounds().Width, 20);

                Color foreColor;

                // Pressed is drawn exactly like Hover: a filled bottom strip with the text moved
                // into it.
                switch (item.GetMouseState()) {
                    case EMouseState.Normal:
                        foreColor = Theme.Current.GetColor("MetroToolBar.ForeColor");
                        SThemeDrawing.DrawText(e.Graphics, item.Text, Font, normalTextRect, foreColor,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                        break;
                    case EMouseState.Hover:
                    case EMouseState.Pressed:
                        foreColor = Theme.Current.GetColor("MetroToolBar.Hover.ForeColor");
                        using (var brush = new SolidBrush(Theme.Current.GetColor("MetroToolBar.Hover.FillColor")))
                            e.Graphics.FillRectangle(brush, dockTextRect);
                        SThemeDrawing.DrawText(e.Graphics, item.Text, Font, dockTextRect, foreColor,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoFullWidthCharacterBreak);
                        break;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            if (_items.Exists(item => item.GetBounds().IsEmpty))
                UpdateItemPositions();

            foreach (var item in _items) {
                // The hit area starts 20 px below the item's top and includes the right and bottom
                // edges. For a 58 px item at X 0, the point (78, 20) counts as hovering.
                bool hover = e.X >= item.GetBounds().X && e.X <= item.GetBounds().X + item.GetBounds().Width
                             && e.Y >= item.GetBounds().Y + 20 && e.Y <= item.GetBounds().Y + item.GetBounds().Height;

                if (hover) {
                    if (item.GetMouseState() != EMouseState.Hover) {
                        item.SetMouseState(EMouseState.Hover);
                        // The whole item is repainted: its text moves between the area above the
                        // strip and the strip when the state changes.
                        Invalidate(item.GetBounds());
                    }
                } else {
                    if (item.GetMouseState() != EMouseState.Normal) {
                        item.SetMouseState(EMouseState.Normal);
                        Invalidate(item.GetBounds());
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Every item is reset and repainted, whatever its state was, because once the pointer has
        /// left no move event arrives to clear it.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) {
            foreach (var item in _items) {
                item.SetMouseState(EMouseState.Normal);
                Invalidate(item.GetBounds());
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Only marks items as pressed. Selection waits for the mouse-up, so pressing and then
        /// dragging off an item does not select it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            foreach (var item in _items) {
                bool hover = e.X >= item.GetBounds().X && e.X <= item.GetBounds().X + item.GetBounds().Width
                             && e.Y >= item.GetBounds().Y + 20 && e.Y <= item.GetBounds().Y + item.GetBounds().Height;
                if (item.GetMouseState() != EMouseState.Pressed && hover) {
                    item.SetMouseState(EMouseState.Pressed);
                    Invalidate(item.GetBounds());
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            foreach (var item in _items) {
                bool hover = e.X >= item.GetBounds().X && e.X <= item.GetBounds().X + item.GetBounds().Width
                             && e.Y >= item.GetBounds().Y + 20 && e.Y <= item.GetBounds().Y + item.GetBounds().Height;
                // Items still in Normal state are skipped. Only an item that was hovered or
                // pressed can become the selection.
                if (item.GetMouseState() != EMouseState.Normal) {
                    MetroToolItem lastSelectedItem = _selectedItem;
                    // Reselecting the item that is already selected still raises both events,
                    // because nothing compares it with the previous selection.
                    if (hover) {
                        _selectedItem = item;
                        OnSelectedItemChanged(EventArgs.Empty);
                        OnSelectedIndexChanged(EventArgs.Empty);
                    }
                    // The previous selection is read again for each item. Only when nothing was
                    // selected before does every item get reset and repainted; otherwise just this
                    // item goes back to Normal, and the next mouse move sets it to Hover again.
                    if (lastSelectedItem != null) {
                        item.SetMouseState(EMouseState.Normal);
                    } else {
                        foreach (var item2 in _items) {
                            item2.SetMouseState(EMouseState.Normal);
                            Invalidate(item2.GetBounds());
                        }
                    }
                    Invalidate(item.GetBounds());
                }
            }
        }

        public event EventHandler SelectedItemChanged {
            add { Events.AddHandler(EventSelectedItemChanged, value); }
            remove { Events.RemoveHandler(EventSelectedItemChanged, value); }
        }
        public event EventHandler SelectedIndexChanged {
            add { Events.AddHandler(EventSelectedIndexChanged, value); }
            remove { Events.RemoveHandler(EventSelectedIndexChanged, value); }
        }

        /// <summary>
        /// Public and virtual, so callers and subclasses can raise or extend the event. With no
        /// handlers attached, the lookup returns null and nothing is called.
        /// </summary>
        public virtual void OnSelectedItemChanged(EventArgs e) {
            var handler = (EventHandler)Events[EventSelectedItemChanged];
            if (handler != null)
                handler(this, e);
        }

        public virtual void OnSelectedIndexChanged(EventArgs e) {
            var handler = (EventHandler)Events[EventSelectedIndexChanged];
            if (handler != null)
                handler(this, e);
        }
    }

    /// <summary>
    /// A plain holder. Bounds and mouse state can be set only by the owning assembly and are
    /// rewritten by the toolbar's layout and mouse handlers.
    /// </summary>
    public class MetroToolItem {
        private Image _image;
        private object _tag;
        private string _text;
        private Rectangle _bounds;
        private EMouseState _mouseState;

        public Image Image {
            get { return _image; }
            set { _image = value; }
        }
        public object Tag {
            get { return _tag; }
            set { _tag = value; }
        }
        /// <summary>
        /// The attribute only guides the designer. A new item's text is still null.
        /// </summary>
        [DefaultValue("toolItem")]
        public string Text {
            get { return _text; }
            set { _text = value; }
        }

        internal Rectangle GetBounds() {
            return _bounds;
        }
        internal void SetBounds(Rectangle value) {
            _bounds = value;
        }
        internal EMouseState GetMouseState() {
            return _mouseState;
        }
        internal void SetMouseState(EMouseState value) {
            _mouseState = value;
        }
    }

    /// <summary>
    /// ListBindable(false) keeps designers from offering the list as a data-binding source.
    /// </summary>
    [System.ComponentModel.ListBindable(false)]
    public class MetroToolItemCollection : List<MetroToolItem> {
        MetroToolBar owner;
        public MetroToolItemCollection(MetroToolBar owner) {
            this.owner = owner;
        }

        /// <summary>
        /// A one-based position: the first item gives 1, and an item not in the list gives 0,
        /// because IndexOf returns -1.
        /// </summary>
        public int GetIndexOfRange(MetroToolItem item) {
            return this.IndexOf(item) + 1;
        }
    }
}
