// Stands in for FairyGUI's runtime: GList, a component whose items come from a pool of package
// items and are filled by itemRenderer; ScrollPane; GObjectPool. A virtual list realizes all its
// items here (no viewport is drawn), so item and child indices are the same.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// Delegates, the list, its scroll pane and the item pool work together here. Setting numItems
    /// adds or removes pooled items by the provider's url and hands each one to itemRenderer. Each
    /// add at an index or removal arranges the children again. A tap on an item selects it, scrolls
    /// it into place and raises onClickItem.
    /// </summary>
    public delegate void ListItemRenderer(int index, GObject item);
    public delegate string ListItemProvider(int index);

    public class GList : GComponent
    {
        internal string defaultItem;
        public ListItemRenderer itemRenderer;
        public ListItemProvider itemProvider;
        public bool scrollItemToViewOnClick = true;
        public int lineGap;
        public int columnGap;

        string _layout = "column";
        bool _virtual;
        int _numItems;
        readonly GObjectPool _pool = new GObjectPool(null);
        readonly EventCallback1 _itemClickDelegate;
        EventListener _onClickItem;

        public GList()
        {
            _itemClickDelegate = __clickItem;
            _scrollPane = new ScrollPane(this);
        }

        /// <summary>Raised with the tapped item as data.</summary>
        public EventListener onClickItem { get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); } }

        public float viewWidth { get { return width; } }

        public void SetVirtual()
        {
            _virtual = true;
        }

        public int numItems
        {
            get { return _virtual ? _numItems : numChildren; }
            set
            {
                if (_virtual)
                {
                    _numItems = value;
                    // Every item is realized: children whose resource differs from the provider's are replaced.
                    for (int i = 0; i < value && i < numChildren; i++)
                    {
                        string url = ItemUrl(i);
                        GObject c = GetChildAt(i);
                        if (url != null && c.resourceURL != null && c.resourceURL != url)
                        {
                            RemoveChildToPoolAt(i);
                            GObject n = GetFromPool(url);
                            if (n != null)
                                AddChildAt(n, i);
                        }
                    }
                }
                int cnt = numChildren;
                if (value > cnt)
                {
                    for (int i = cnt; i < value; i++)
                        AddItemFromPool(ItemUrl(i));
                }
                else
                {
                    for (int i = cnt - 1; i >= value; i--)
                        RemoveChildToPoolAt(i);
                }
                if (itemRenderer != null)
                {
                    for (int i = 0; i < value && i < numChildren; i++)
                        itemRenderer(i, GetChildAt(i));
                }
            }
        }

        string ItemUrl(int index)
        {
            return itemProvider == null ? null : itemProvider(index);
        }

        public int ChildIndexToItemIndex(int index)
        {
            return index;
        }

        public int ItemIndexToChildIndex(int index)
        {
            return index;
        }

        GObject GetFromPool(string url)
        {
            if (string.IsNullOrEmpty(url))
                url = defaultItem;
            GObject obj = _pool.GetObject(url);
            if (obj != null)
                obj.visible = true;
            return obj;
        }

        public GObject AddItemFromPool()
        {
            return AddItemFromPool(null);
        }

        /// <summary>An item of url (or defaultItem) from the pool; null, and nothing added, when the item is in no package.</summary>
        public GObject AddItemFromPool(string url)
        {
            GObject obj = GetFromPool(url);
            return obj == null ? null : AddChild(obj);
        }

        void RemoveChildToPoolAt(int index)
        {
            GObject child = RemoveChildAt(index);
            _pool.ReturnObject(child);
        }

        public void RemoveChildrenToPool()
        {
            for (int i = numChildren - 1; i >= 0; i--)
                RemoveChildToPoolAt(i);
        }

        public override GObject AddChildAt(GObject child, int index)
        {
            base.AddChildAt(child, index);
            child.onClick.Add(_itemClickDelegate);
            Arrange();
            return child;
        }

        internal override GObject RemoveChildAt(int index, bool dispose)
        {
            GObject child = base.RemoveChildAt(index, dispose);
            child.onClick.Remove(_itemClickDelegate);
            Arrange();
            return child;
        }

        /// <summary>Places the items one after another, a row's across with colGap, a column's down with lineGap.</summary>
        void Arrange()
        {
            // Only row and column place children here. flow_hz, flow_vt and any other layout leave
            // positions as they were set, unlike FairyGUI, which wraps flow items into lines.
            float pos = 0;
            foreach (GObject c in _children)
            {
                if (_layout == "row")
                {
                    c.x = pos;
                    pos += c.width + columnGap;
                }
                else if (_layout == "column")
                {
                    c.y = pos;
                    pos += c.height + lineGap;
                }
            }
        }

        void __clickItem(EventContext context)
        {
            GObject item = context.sender as GObject;
            GButton button = item as GButton;
            // This always acts like FairyGUI's single selection mode. The real list also offers
            // multiple and none modes through selectionMode.
            if (button != null && !button.selected)
            {
                foreach (GObject c in _children)
                {
                    GButton other = c as GButton;
                    if (other != null && other != button)
                        other.selected = false;
                }
                button.selected = true;
            }
            if (scrollItemToViewOnClick)
                ScrollToView(GetChildIndex(item));
            if (_onClickItem != null)
                _onClickItem.Call(item);
        }

        public void ScrollToView(int index)
        {
            ScrollToView(index, false, false);
        }

        public void ScrollToView(int index, bool ani, bool setFirst)
        {
            if (index < 0 || index >= numChildren)
                return;
            GObject c = GetChildAt(index);
            // setFirst is ignored, and the item is always moved to the start of the view, even
            // when it is already shown. FairyGUI scrolls only as far as needed to show the item
            // unless setFirst is true.
            if (_layout == "row")
                scrollPane.SetPosX(c.x, ani);
            else
                scrollPane.SetPosY(c.y, ani);
        }

        public void ResizeToFit(int itemCount)
        {
            ResizeToFit(itemCount, 0);
        }

        /// <summary>Sizes the list to its first itemCount items (column: height, row: width).</summary>
        public void ResizeToFit(int itemCount, int minSize)
        {
            int n = Math.Min(itemCount, numChildren);
            float total = 0;
            for (int i = 0; i < n; i++)
                total += _layout == "row" ? GetChildAt(i).width : GetChildAt(i).height;
            if (n > 1)
                total += (_layout == "row" ? columnGap : lineGap) * (n - 1);
            total = Math.Max(total, minSize);
            if (_layout == "row")
                width = total;
            else if (_layout == "column")
                height = total;
        }

        /// <summary>&lt;list layout="column|row|flow_hz|flow_vt" lineGap colGap defaultItem="ui://…"&gt;&lt;item url title icon name/&gt;…</summary>
        internal override void Setup_BeforeAdd(XML xml)
        {
            base.Setup_BeforeAdd(xml);
            _layout = xml.GetAttribute("layout", "column");
            lineGap = xml.GetAttributeInt("lineGap", 0);
            columnGap = xml.GetAttributeInt("colGap", 0);
            defaultItem = xml.GetAttribute("defaultItem");
            foreach (XML ix in xml.Elements("item"))
            {
                GObject obj = AddItemFromPool(ix.GetAttribute("url"));
                if (obj == null)
                    continue;
                string s = ix.GetAttribute("title");
                if (s != null)
                    obj.text = s;
                s = ix.GetAttribute("icon");
                if (s != null)
                    obj.icon = s;
                s = ix.GetAttribute("name");
                if (s != null)
                    obj.name = s;
            }
        }
    }

    public class ScrollPane
    {
        /// <summary>The pane being dragged; no touch drags here, so always null.</summary>
        public static ScrollPane draggingPane;

        readonly GComponent _owner;
        float _posX, _posY;
        EventListener _onScroll, _onScrollEnd;

        public bool touchEffect = true;
        public bool bouncebackEffect = true;

        internal ScrollPane(GComponent owner)
        {
            _owner = owner;
        }

        public EventListener onScroll { get { return _onScroll ?? (_onScroll = new EventListener(this, "onScroll")); } }
        public EventListener onScrollEnd { get { return _onScrollEnd ?? (_onScrollEnd = new EventListener(this, "onScrollEnd")); } }

        public float viewWidth { get { return _owner.width; } }
        public float viewHeight { get { return _owner.height; } }

        /// <summary>The extent of the children.</summary>
        internal float contentWidth
        {
            get { float m = 0; foreach (GObject c in _owner._children) m = Math.Max(m, c.x + c.width); return m; }
        }

        public float contentHeight
        {
            get { float m = 0; foreach (GObject c in _owner._children) m = Math.Max(m, c.y + c.height); return m; }
        }

        public float posX { get { return _posX; } set { SetPosX(value, false); } }
        public float posY { get { return _posY; } set { SetPosY(value, false); } }

        public float percX
        {
            get { float o = contentWidth - viewWidth; return o <= 0 ? 0 : _posX / o; }
            set { SetPosX((contentWidth - viewWidth) * value, false); }
        }

        public float percY
        {
            get { float o = contentHeight - viewHeight; return o <= 0 ? 0 : _posY / o; }
            set { SetPosY((contentHeight - viewHeight) * value, false); }
        }

        /// <summary>Moves the view at once (no animation is drawn); raises onScroll and onScrollEnd when it moved.</summary>
        public void SetPosX(float value, bool ani)
        {
            value = Math.Max(0, Math.Min(value, Math.Max(0, contentWidth - viewWidth)));
            if (value == _posX)
                return;
            _posX = value;
            Scrolled();
        }

        public void SetPosY(float value, bool ani)
        {
            value = Math.Max(0, Math.Min(value, Math.Max(0, contentHeight - viewHeight)));
            if (value == _posY)
                return;
            _posY = value;
            Scrolled();
        }

        void Scrolled()
        {
            if (_onScroll != null)
                _onScroll.Call();
            if (_onScrollEnd != null)
                _onScrollEnd.Call();
        }

        public void ScrollBottom(bool ani)
        {
            SetPosY(contentHeight - viewHeight, ani);
        }

        /// <summary>Whether child's box overlaps the part of the content in view.</summary>
        internal bool IsChildInView(GObject child)
        {
            return child.y + child.height >= _posY && child.y <= _posY + viewHeight
                && child.x + child.width >= _posX && child.x <= _posX + viewWidth;
        }

        public void ScrollTop()
        {
            ScrollTop(false);
        }

        public void ScrollTop(bool ani)
        {
            SetPosY(0, ani);
        }

        public void CancelDragging()
        {
            if (draggingPane == this)
                draggingPane = null;
        }
    }

    /// <summary>Objects made from package items, kept by url for reuse.</summary>
    public class GObjectPool
    {
        readonly Dictionary<string, Queue<GObject>> _pool = new Dictionary<string, Queue<GObject>>();

        /// <summary>
        /// The manager is ignored in this stub. FairyGUI places the display objects of returned
        /// items under that transform.
        /// </summary>
        public GObjectPool(Transform manager)
        {
        }

        public GObject GetObject(string url)
        {
            url = UIPackage.NormalizeURL(url);
            if (url == null)
                return null;
            Queue<GObject> q;
            if (_pool.TryGetValue(url, out q) && q.Count > 0)
                return q.Dequeue();
            return UIPackage.CreateObjectFromURL(url);
        }

        public void ReturnObject(GObject obj)
        {
            string url = obj.resourceURL;
            if (url == null)
                return;
            Queue<GObject> q;
            if (!_pool.TryGetValue(url, out q))
            {
                q = new Queue<GObject>();
                _pool.Add(url, q);
            }
            q.Enqueue(obj);
        }

        public void Clear()
        {
            foreach (Queue<GObject> q in _pool.Values)
                foreach (GObject obj in q)
                    obj.Dispose();
            _pool.Clear();
        }
    }
}
