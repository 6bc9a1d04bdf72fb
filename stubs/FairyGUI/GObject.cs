// Stands in for FairyGUI's runtime: GObject, the base of every UI object. No renderer: position,
// size, visibility and events are kept on the object tree itself.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// Keeps each UI object's position, size, pivot, scale and flags as plain fields, and creates
    /// event listeners on first use. It maps points through the parent chain. It reads its settings
    /// from package XML in two passes: Setup_BeforeAdd, then Setup_AfterAdd, for groups and gears,
    /// once siblings and controllers exist.
    /// </summary>
    public class GObject
    {
        static uint _gInstanceCounter;

        public string id;
        public string name = string.Empty;
        public object data;

        internal PackageItem packageItem;
        internal GComponent _parent;
        internal GGroup _group;
        internal Controller _gearDisplayController;
        internal string[] _gearDisplayPages;
        internal XML _gearXY;
        internal Controller _gearXYController;
        internal bool _onStage;

        float _x, _y, _width, _height;
        float _pivotX, _pivotY, _scaleX = 1, _scaleY = 1, _rotation, _alpha = 1;
        bool _pivotAsAnchor, _visible = true, _touchable = true, _grayed, _disposed;
        int _sortingOrder;
        internal float _sourceHeight;

        readonly DisplayObject _displayObject;
        EventListener _onClick, _onTouchBegin, _onTouchEnd, _onAddedToStage, _onRemovedFromStage, _onDragMove, _onGearStop;

        public GObject()
        {
            id = "_n" + _gInstanceCounter++;
            _displayObject = CreateDisplayObject();
            _displayObject.gOwner = this;
        }

        internal virtual DisplayObject CreateDisplayObject()
        {
            return new DisplayObject();
        }

        public EventListener onClick { get { return _onClick ?? (_onClick = new EventListener(this, "onClick")); } }
        public EventListener onTouchBegin { get { return _onTouchBegin ?? (_onTouchBegin = new EventListener(this, "onTouchBegin")); } }
        public EventListener onTouchEnd { get { return _onTouchEnd ?? (_onTouchEnd = new EventListener(this, "onTouchEnd")); } }
        public EventListener onAddedToStage { get { return _onAddedToStage ?? (_onAddedToStage = new EventListener(this, "onAddedToStage")); } }
        public EventListener onRemovedFromStage { get { return _onRemovedFromStage ?? (_onRemovedFromStage = new EventListener(this, "onRemovedFromStage")); } }
        public EventListener onDragMove { get { return _onDragMove ?? (_onDragMove = new EventListener(this, "onDragMove")); } }

        /// <summary>Raised when a gear's tween ends (a tweened XY gear, its duration after its page changes).</summary>
        public EventListener OnGearStop { get { return _onGearStop ?? (_onGearStop = new EventListener(this, "OnGearStop")); } }

        public GComponent parent { get { return _parent; } }

        public GRoot root
        {
            get
            {
                GObject p = this;
                while (p._parent != null)
                    p = p._parent;
                GRoot r = p as GRoot;
                return r ?? GRoot.inst;
            }
        }

        public bool onStage { get { return _onStage; } }

        public DisplayObject displayObject { get { return _displayObject; } }

        public bool isDisposed { get { return _disposed; } }

        /// <summary>ui://packageId+itemId of the item this object was made from; null for a plain child.</summary>
        internal string resourceURL
        {
            get { return packageItem == null ? null : "ui://" + packageItem.owner.id + packageItem.id; }
        }

        public float x { get { return _x; } set { SetPosition(value, _y, 0); } }
        public float y { get { return _y; } set { SetPosition(_x, value, 0); } }

        public Vector2 xy
        {
            get { return new Vector2(_x, _y); }
            set { SetPosition(value.x, value.y, 0); }
        }

        public Vector3 position
        {
            get { return new Vector3(_x, _y, 0); }
            set { SetPosition(value.x, value.y, value.z); }
        }

        public void SetXY(float xv, float yv)
        {
            SetPosition(xv, yv, 0);
        }

        public virtual void SetPosition(float xv, float yv, float zv)
        {
            // This only stores the values. FairyGUI also moves the display object, updates
            // relations and gears, and raises onPositionChanged.
            _x = xv;
            _y = yv;
        }

        public float width { get { return _width; } set { SetSize(value, _height); } }
        public float height { get { return _height; } set { SetSize(_width, value); } }

        public Vector2 size
        {
            get { return new Vector2(_width, _height); }
            set { SetSize(value.x, value.y); }
        }

        public void SetSize(float wv, float hv)
        {
            SetSize(wv, hv, false);
        }

        public virtual void SetSize(float wv, float hv, bool ignorePivot)
        {
            // Only negative sizes are clamped here. FairyGUI also applies minimum and maximum
            // sizes, updates relations and raises onSizeChanged.
            _width = wv < 0 ? 0 : wv;
            _height = hv < 0 ? 0 : hv;
        }

        public void MakeFullScreen()
        {
            SetSize(GRoot.inst.width, GRoot.inst.height);
        }

        public float actualWidth { get { return _width * Math.Abs(_scaleX); } }
        public float actualHeight { get { return _height * Math.Abs(_scaleY); } }

        public float sourceHeight { get { return _sourceHeight; } }

        public float pivotX { get { return _pivotX; } set { SetPivot(value, _pivotY, _pivotAsAnchor); } }
        public float pivotY { get { return _pivotY; } set { SetPivot(_pivotX, value, _pivotAsAnchor); } }
        public bool pivotAsAnchor { get { return _pivotAsAnchor; } }

        public Vector2 pivot
        {
            get { return new Vector2(_pivotX, _pivotY); }
            set { SetPivot(value.x, value.y, _pivotAsAnchor); }
        }

        public void SetPivot(float xv, float yv)
        {
            SetPivot(xv, yv, false);
        }

        public void SetPivot(float xv, float yv, bool asAnchor)
        {
            _pivotX = xv;
            _pivotY = yv;
            _pivotAsAnchor = asAnchor;
        }

        public float scaleX { get { return _scaleX; } set { SetScale(value, _scaleY); } }
        public float scaleY { get { return _scaleY; } set { SetScale(_scaleX, value); } }

        public Vector2 scale
        {
            get { return new Vector2(_scaleX, _scaleY); }
            set { SetScale(value.x, value.y); }
        }

        public void SetScale(float wv, float hv)
        {
            _scaleX = wv;
            _scaleY = hv;
        }

        public float rotation { get { return _rotation; } set { _rotation = value; } }

        public float alpha { get { return _alpha; } set { _alpha = value; } }

        public virtual bool visible { get { return _visible; } set { _visible = value; } }

        public bool touchable { get { return _touchable; } set { _touchable = value; } }

        public virtual bool grayed { get { return _grayed; } set { _grayed = value; } }

        /// <summary>
        /// The value is only stored here. FairyGUI also asks the parent to re-sort its children by
        /// it.
        /// </summary>
        public int sortingOrder { get { return _sortingOrder; } set { _sortingOrder = value < 0 ? 0 : value; } }

        public IFilter filter { get; set; }

        public virtual string text { get { return null; } set { } }

        public virtual string icon { get { return null; } set { } }

        public GComponent asCom { get { return this as GComponent; } }
        public GGraph asGraph { get { return this as GGraph; } }
        public GList asList { get { return this as GList; } }

        /// <summary>Visible, not hidden by a display gear or by a hidden group.</summary>
        internal bool internalVisible
        {
            get
            {
                if (!_visible)
                    return false;
                if (_gearDisplayController != null
                    && Array.IndexOf(_gearDisplayPages, _gearDisplayController.selectedPageId) < 0)
                    return false;
                return _group == null || _group.internalVisible;
            }
        }

        public void RemoveFromParent()
        {
            if (_parent != null)
                _parent.RemoveChild(this);
        }

        public virtual void Dispose()
        {
            if (_disposed)
                return;
            RemoveFromParent();
            _disposed = true;
            _displayObject.DestroyEngineObject();
        }

        /// <summary>The point's place in this object's parent (pivot and scale applied; rotation is not drawn here).</summary>
        Vector2 LocalToParent(Vector2 pt)
        {
            float px = _pivotX * _width, py = _pivotY * _height;
            float ox = _x - (_pivotAsAnchor ? px : 0), oy = _y - (_pivotAsAnchor ? py : 0);
            return new Vector2(ox + px + (pt.x - px) * _scaleX, oy + py + (pt.y - py) * _scaleY);
        }

        Vector2 ParentToLocal(Vector2 pt)
        {
            float px = _pivotX * _width, py = _pivotY * _height;
            float ox = _x - (_pivotAsAnchor ? px : 0), oy = _y - (_pivotAsAnchor ? py : 0);
            return new Vector2(px + (pt.x - ox - px) / (_scaleX == 0 ? 1 : _scaleX),
                py + (pt.y - oy - py) / (_scaleY == 0 ? 1 : _scaleY));
        }

        public Vector2 LocalToGlobal(Vector2 pt)
        {
            for (GObject o = this; o != null; o = o._parent)
                pt = o.LocalToParent(pt);
            return pt;
        }

        public Vector2 GlobalToLocal(Vector2 pt)
        {
            List<GObject> chain = new List<GObject>();
            for (GObject o = this; o != null; o = o._parent)
                chain.Add(o);
            for (int i = chain.Count - 1; i >= 0; i--)
                pt = chain[i].ParentToLocal(pt);
            return pt;
        }

        public Vector2 LocalToRoot(Vector2 pt, GRoot r)
        {
            return (r ?? GRoot.inst).GlobalToLocal(LocalToGlobal(pt));
        }

        public Vector2 TransformPoint(Vector2 pt, GObject targetSpace)
        {
            Vector2 g = LocalToGlobal(pt);
            return targetSpace == null ? g : targetSpace.GlobalToLocal(g);
        }

        public Rect TransformRect(Rect rect, GObject targetSpace)
        {
            Vector2 a = TransformPoint(new Vector2(rect.x, rect.y), targetSpace);
            Vector2 b = TransformPoint(new Vector2(rect.x + rect.width, rect.y + rect.height), targetSpace);
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }

        /// <summary>Marks this object and its descendants as on (or off) the stage and raises their events.</summary>
        internal virtual void SetOnStage(bool value)
        {
            if (_onStage == value)
                return;
            _onStage = value;
            EventListener l = value ? _onAddedToStage : _onRemovedFromStage;
            if (l != null)
                l.Call();
        }

        /// <summary>A tap: the object's own reaction, then its onClick (the host's touch stand-in).</summary>
        internal virtual void HandleClick(EventContext context)
        {
            if (_onClick != null)
                _onClick.Invoke(context);
        }

        /// <summary>Reads the attributes that a display-list element gives any child.</summary>
        internal virtual void Setup_BeforeAdd(XML xml)
        {
            id = xml.GetAttribute("id", id);
            name = xml.GetAttribute("name", string.Empty);
            float[] f = xml.GetAttributeFloats("xy");
            if (f != null && f.Length >= 2)
                SetXY(f[0], f[1]);
            f = xml.GetAttributeFloats("size");
            if (f != null && f.Length >= 2)
                SetSize(f[0], f[1], true);
            f = xml.GetAttributeFloats("scale");
            if (f != null && f.Length >= 2)
                SetScale(f[0], f[1]);
            f = xml.GetAttributeFloats("pivot");
            if (f != null && f.Length >= 2)
                SetPivot(f[0], f[1], xml.GetAttributeBool("anchor", false));
            _alpha = xml.GetAttributeFloat("alpha", 1);
            _rotation = xml.GetAttributeFloat("rotation", 0);
            _visible = xml.GetAttributeBool("visible", true);
            _touchable = xml.GetAttributeBool("touchable", true);
            _grayed = xml.GetAttributeBool("grayed", false);
        }

        /// <summary>Group membership and display gear, once every sibling and controller exists.</summary>
        internal virtual void Setup_AfterAdd(XML xml)
        {
            string g = xml.GetAttribute("group");
            if (g != null && _parent != null)
                _group = _parent.GetChildById(g) as GGroup;
            XML gear = xml.GetNode("gearDisplay");
            if (gear != null && _parent != null)
            {
                _gearDisplayController = _parent.GetController(gear.GetAttribute("controller"));
                _gearDisplayPages = gear.GetAttributeArray("pages") ?? new string[0];
            }
            gear = xml.GetNode("gearXY");
            if (gear != null && _parent != null)
            {
                _gearXY = gear;
                _gearXYController = _parent.GetController(gear.GetAttribute("controller"));
            }
        }

        /// <summary>
        /// &lt;gearXY controller pages="p|…" values="x,y|…" default="x,y" tween duration/&gt;: the
        /// position of the controller's page (or the default); a tweened one stops, and raises
        /// OnGearStop, when its duration (0.3 s unless given) has passed on the frame loop.
        /// </summary>
        internal void ApplyGearXY()
        {
            string[] pages = _gearXY.GetAttributeArray("pages") ?? new string[0];
            string[] values = (_gearXY.GetAttribute("values") ?? string.Empty).Split('|');
            int i = Array.IndexOf(pages, _gearXYController.selectedPageId);
            string value = i >= 0 && i < values.Length ? values[i] : _gearXY.GetAttribute("default");
            if (value != null)
            {
                string[] v = value.Split(',');
                SetXY(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            if (_gearXY.GetAttributeBool("tween", false))
                Timers.inst.Add(_gearXY.GetAttributeFloat("duration", 0.3f), 1, delegate { OnGearStop.Call(); });
        }
    }
}
