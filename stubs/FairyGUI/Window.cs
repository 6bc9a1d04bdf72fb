// Stands in for FairyGUI's runtime: GRoot (the 750x1334 screen root that shows windows), Window
// (a component shown on GRoot, initialised once its UI sources are loaded), IUISource and UIPanel
// (a scene component whose view is put on GRoot under the windows).
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void UILoadCallback();

    public interface IUISource
    {
        string fileName { get; set; }
        bool loaded { get; }
        void Load(UILoadCallback callback);
    }

    public class GRoot : GComponent
    {
        static GRoot _inst;
        GGraph _modalLayer;

        public static GRoot inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GRoot();
                    _inst.name = "GRoot";
                    // Fixed at 750x1334 in this stub, unlike FairyGUI, which sizes GRoot from the
                    // screen size and its content scale factor.
                    _inst.SetSize(750, 1334);
                    _inst.SetOnStage(true);
                }
                return _inst;
            }
        }

        /// <summary>The object last touched (HostView.Tap sets it).</summary>
        public GObject touchTarget { get; internal set; }

        /// <summary>The layer put under the topmost modal window.</summary>
        public GGraph modalLayer
        {
            get
            {
                if (_modalLayer == null)
                {
                    _modalLayer = new GGraph();
                    _modalLayer.name = "modalLayer";
                    _modalLayer.SetSize(width, height);
                    // This stub only copies the colour's alpha onto a bare graph. FairyGUI's modal
                    // layer draws a rectangle in UIConfig.modalLayerColor and is tied to the
                    // root's size by a relation, so this one does not follow later size changes of
                    // the root.
                    _modalLayer.alpha = UIConfig.modalLayerColor.a;
                }
                return _modalLayer;
            }
        }

        public void ShowWindow(Window win)
        {
            AddChild(win);
            AdjustModalLayer();
        }

        internal void HideWindowImmediately(Window win)
        {
            HideWindowImmediately(win, false);
        }

        public void HideWindowImmediately(Window win, bool dispose)
        {
            if (win.parent == this)
                RemoveChild(win, dispose);
            else if (dispose)
                win.Dispose();
            AdjustModalLayer();
        }

        public Window GetTopWindow()
        {
            for (int i = numChildren - 1; i >= 0; i--)
            {
                Window w = GetChildAt(i) as Window;
                if (w != null)
                    return w;
            }
            return null;
        }

        internal void AdjustModalLayer()
        {
            GGraph layer = modalLayer;
            for (int i = numChildren - 1; i >= 0; i--)
            {
                Window w = GetChildAt(i) as Window;
                if (w != null && w.modal)
                {
                    if (layer.parent == null)
                        AddChildAt(layer, i);
                    else if (GetChildIndex(layer) != i - 1)
                        SetChildIndex(layer, GetChildIndex(layer) < i ? i - 1 : i);
                    return;
                }
            }
            if (layer.parent != null)
                RemoveChild(layer);
        }
    }

    public class Window : GComponent
    {
        GComponent _contentPane;
        readonly List<IUISource> _uiSources = new List<IUISource>();
        bool _inited;
        bool _loading;
        bool _modal;

        public GComponent contentPane
        {
            get { return _contentPane; }
            set
            {
                if (_contentPane == value)
                    return;
                if (_contentPane != null)
                    RemoveChild(_contentPane);
                _contentPane = value;
                if (_contentPane != null)
                {
                    AddChild(_contentPane);
                    SetSize(_contentPane.width, _contentPane.height);
                }
            }
        }

        public bool modal
        {
            get { return _modal; }
            set { _modal = value; }
        }

        internal bool isShowing { get { return parent != null; } }

        public void AddUISource(IUISource source)
        {
            _uiSources.Add(source);
        }

        public void Show()
        {
            GRoot.inst.ShowWindow(this);
        }

        public void Hide()
        {
            if (isShowing)
                DoHideAnimation();
        }

        internal void HideImmediately()
        {
            root.HideWindowImmediately(this);
        }

        /// <summary>Loads the UI sources not yet loaded, then calls OnInit (once) and shows.</summary>
        internal void Init()
        {
            if (_inited || _loading)
                return;
            if (_uiSources.Count > 0)
            {
                _loading = false;
                foreach (IUISource lib in _uiSources.ToArray())
                {
                    if (!lib.loaded)
                    {
                        lib.Load(__uiLoadComplete);
                        _loading = true;
                    }
                }
                if (!_loading)
                    _init();
            }
            else
                _init();
        }

        void __uiLoadComplete()
        {
            foreach (IUISource lib in _uiSources)
                if (!lib.loaded)
                    return;
            _loading = false;
            _init();
        }

        void _init()
        {
            if (_inited)
                return;
            _inited = true;
            OnInit();
            if (isShowing)
                DoShowAnimation();
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnShown()
        {
        }

        protected virtual void OnHide()
        {
        }

        protected virtual void DoShowAnimation()
        {
            OnShown();
        }

        protected virtual void DoHideAnimation()
        {
            HideImmediately();
        }

        internal override void SetOnStage(bool value)
        {
            if (onStage == value)
                return;
            if (!value)
                OnHide();
            base.SetOnStage(value);
            if (value)
            {
                if (!_inited)
                    Init();
                else
                    DoShowAnimation();
            }
        }
    }

    /// <summary>A scene's UI: CreateUI builds packageName/componentName and puts it on GRoot under the windows.</summary>
    public class UIPanel : MonoBehaviour
    {
        public string packageName;
        public string componentName;

        GComponent _ui;

        public GComponent ui { get { return _ui; } }

        public void CreateUI()
        {
            if (_ui != null)
            {
                _ui.Dispose();
                _ui = null;
            }
            GObject obj = UIPackage.CreateObject(packageName, componentName);
            _ui = obj as GComponent;
            if (_ui == null)
                return;
            // FairyGUI's UIPanel keeps its view in a container of its own on the panel's
            // GameObject. This stub adds it to GRoot at index 0 instead, so it sits under every
            // window and under the modal layer.
            GRoot.inst.AddChildAt(_ui, 0);
        }

        void OnDestroy()
        {
            if (_ui != null)
            {
                _ui.Dispose();
                _ui = null;
            }
        }
    }
}
