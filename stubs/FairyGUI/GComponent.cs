// Stands in for FairyGUI's runtime: GComponent, a UI object holding children, controllers and
// transitions, built from its package item's view (Assets/UI/<package>/<item>.xml).
using System;
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        internal readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> _controllers = new List<Controller>();
        internal readonly List<Transition> _transitions = new List<Transition>();
        internal ScrollPane _scrollPane;

        internal override DisplayObject CreateDisplayObject()
        {
            return new Container();
        }

        /// <summary>The container of the children's display objects.</summary>
        public Container container { get { return (Container)displayObject; } }

        public Container rootContainer { get { return (Container)displayObject; } }

        public ScrollPane scrollPane { get { return _scrollPane; } }

        public int numChildren { get { return _children.Count; } }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, _children.Count);
        }

        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (index < 0 || index > _children.Count)
                throw new ArgumentOutOfRangeException("Invalid child index: " + index + ">" + _children.Count);
            if (child._parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            child.RemoveFromParent();
            child._parent = this;
            _children.Insert(index, child);
            if (onStage)
                child.SetOnStage(true);
            return child;
        }

        internal void SetChildIndex(GObject child, int index)
        {
            int old = _children.IndexOf(child);
            if (old < 0)
                throw new ArgumentException("Not a child of this container");
            _children.RemoveAt(old);
            _children.Insert(Math.Min(Math.Max(index, 0), _children.Count), child);
        }

        public GObject RemoveChild(GObject child)
        {
            return RemoveChild(child, false);
        }

        public GObject RemoveChild(GObject child, bool dispose)
        {
            int i = _children.IndexOf(child);
            if (i >= 0)
                RemoveChildAt(i, dispose);
            return child;
        }

        internal GObject RemoveChildAt(int index)
        {
            return RemoveChildAt(index, false);
        }

        internal virtual GObject RemoveChildAt(int index, bool dispose)
        {
            if (index < 0 || index >= _children.Count)
                throw new ArgumentOutOfRangeException("Invalid child index: " + index + ">" + _children.Count);
            GObject child = _children[index];
            _children.RemoveAt(index);
            child._parent = null;
            if (child.onStage)
                child.SetOnStage(false);
            if (dispose)
                child.Dispose();
            return child;
        }

        public GObject GetChildAt(int index)
        {
            if (index < 0 || index >= _children.Count)
                throw new ArgumentOutOfRangeException("Invalid child index: " + index + ">" + _children.Count);
            return _children[index];
        }

        public GObject GetChild(string name)
        {
            foreach (GObject c in _children)
                if (c.name == name)
                    return c;
            return null;
        }

        internal GObject GetChildById(string childId)
        {
            foreach (GObject c in _children)
                if (c.id == childId)
                    return c;
            return null;
        }

        public GObject[] GetChildren()
        {
            return _children.ToArray();
        }

        public int GetChildIndex(GObject child)
        {
            return _children.IndexOf(child);
        }

        public bool IsAncestorOf(GObject obj)
        {
            if (obj == null)
                return false;
            for (GComponent p = obj.parent; p != null; p = p.parent)
                if (p == this)
                    return true;
            return false;
        }

        public bool IsChildInView(GObject child)
        {
            return _scrollPane == null || _scrollPane.IsChildInView(child);
        }

        internal Controller GetController(string name)
        {
            foreach (Controller c in _controllers)
                if (c.name == name)
                    return c;
            return null;
        }

        public Controller GetControllerAt(int index)
        {
            return _controllers[index];
        }

        public Transition GetTransition(string name)
        {
            foreach (Transition t in _transitions)
                if (t.name == name)
                    return t;
            return null;
        }

        public Transition GetTransitionAt(int index)
        {
            return _transitions[index];
        }

        /// <summary>Nothing is batched without a renderer.</summary>
        public void InvalidateBatchingState()
        {
        }

        /// <summary>
        /// This stub does nothing here. FairyGUI recalculates the bounds of the children at this
        /// point when they are out of date.
        /// </summary>
        public void EnsureBoundsCorrect()
        {
        }

        /// <summary>Called every frame while on the stage (for subclasses that override it).</summary>
        protected virtual void OnUpdate()
        {
        }

        internal void CallUpdate()
        {
            OnUpdate();
        }

        internal bool overridesOnUpdate
        {
            get
            {
                var m = GetType().GetMethod("OnUpdate", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                return m != null && m.DeclaringType != typeof(GComponent);
            }
        }

        internal override void SetOnStage(bool value)
        {
            if (onStage == value)
                return;
            base.SetOnStage(value);
            if (value && overridesOnUpdate)
                FrameDriver.AddUpdate(this);
            else if (!value)
                FrameDriver.RemoveUpdate(this);
            foreach (GObject c in _children.ToArray())
                if (c._parent == this)
                    c.SetOnStage(value);
            foreach (Transition t in _transitions)
            {
                if (value)
                    t.OnOwnerAddedToStage();
                else
                    t.OnOwnerRemovedFromStage();
            }
        }

        public override void Dispose()
        {
            if (isDisposed)
                return;
            foreach (Transition t in _transitions)
                t.Stop(false, false);
            base.Dispose();
            foreach (GObject c in _children.ToArray())
            {
                c._parent = null;
                c.Dispose();
            }
            _children.Clear();
        }

        /// <summary>
        /// Builds this component from its package item: size, controllers, the display list in order
        /// (child components from their own items, with their registered classes), transitions,
        /// then the extension's settings and ConstructFromXML.
        /// </summary>
        public virtual void ConstructFromResource()
        {
            if (packageItem == null)
                return;
            XML xml = packageItem.componentData;
            if (xml == null)
                return;

            float[] f = xml.GetAttributeFloats("size");
            if (f != null && f.Length >= 2)
            {
                _sourceHeight = f[1];
                SetSize(f[0], f[1]);
            }
            f = xml.GetAttributeFloats("pivot");
            if (f != null && f.Length >= 2)
                SetPivot(f[0], f[1], xml.GetAttributeBool("anchor", false));

            foreach (XML cx in xml.Elements("controller"))
            {
                Controller c = new Controller();
                c.parent = this;
                c.Setup(cx);
                _controllers.Add(c);
            }

            XML displayList = xml.GetNode("displayList");
            List<XML> childXmls = new List<XML>();
            if (displayList != null)
            {
                foreach (XML cx in displayList.Elements())
                {
                    GObject child = CreateChild(cx);
                    if (child == null)
                        continue;
                    child.Setup_BeforeAdd(cx);
                    string translated = UIPackage.GetTranslatedString(packageItem, child.id, null);
                    if (translated != null && (child is GTextField))
                        child.text = translated;
                    AddChild(child);
                    childXmls.Add(cx);
                }
            }
            for (int i = 0; i < childXmls.Count; i++)
                _children[i].Setup_AfterAdd(childXmls[i]);

            if (xml.GetAttribute("overflow") == "scroll")
                _scrollPane = new ScrollPane(this);

            foreach (XML tx in xml.Elements("transition"))
            {
                Transition t = new Transition(this);
                t.Setup(tx);
                _transitions.Add(t);
            }

            ConstructExtension(xml);
            ConstructFromXML(xml);
        }

        /// <summary>controller="name,pageId,…" on a component child's element: the pages its own controllers start on.</summary>
        internal override void Setup_AfterAdd(XML xml)
        {
            base.Setup_AfterAdd(xml);
            string[] arr = xml.GetAttributeArray("controller");
            for (int i = 0; arr != null && i + 1 < arr.Length; i += 2)
            {
                Controller cc = GetController(arr[i]);
                if (cc != null)
                    cc.selectedPageId = arr[i + 1];
            }
        }

        /// <summary>A child of the display list: its element name gives its type; a component child is built from its item.</summary>
        GObject CreateChild(XML cx)
        {
            if (cx.name == "component")
            {
                string src = cx.GetAttribute("src");
                string pkgId = cx.GetAttribute("pkg");
                UIPackage pkg = pkgId != null ? UIPackage.GetById(pkgId) : packageItem.owner;
                PackageItem pi = pkg == null ? null : pkg.GetItem(src);
                if (pi == null)
                {
                    Debug.LogWarning("FairyGUI: resource not found - " + src + " in " + (pkg == null ? pkgId : pkg.name)
                        + " (child " + cx.GetAttribute("name") + " of " + packageItem.name + ")");
                    return null;
                }
                return pkg.CreateObjectFromItem(pi);
            }
            GObject obj = UIObjectFactory.NewObject(cx.name == "text" && cx.GetAttributeBool("input", false) ? "inputtext" : cx.name);
            if (obj == null)
                Debug.LogWarning("FairyGUI: unknown display-list element <" + cx.name + "> in " + packageItem.name);
            return obj;
        }

        /// <summary>Reads the extension element of a button, label, progress bar, slider or combo box.</summary>
        internal virtual void ConstructExtension(XML xml)
        {
        }

        /// <summary>The hook that the package's generated classes override to bind their children.</summary>
        public virtual void ConstructFromXML(XML xml)
        {
        }
    }
}
