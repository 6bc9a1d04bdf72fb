// Stands in for FairyGUI's runtime: the display layer under the UI objects (DisplayObject,
// Container, NGraphics, NTexture), filters, the stage and the global UI settings. No renderer:
// these hold what the game's code reads and sets.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject
    {
        internal GObject gOwner;
        GameObject _gameObject;
        NGraphics _graphics;
        NGraphics _paintingGraphics;
        int _paintingFlag;

        /// <summary>The engine object behind this display object, made on first use; null once disposed.</summary>
        public GameObject gameObject
        {
            get
            {
                if (isDisposed)
                    return null;
                if (_gameObject == null)
                {
                    _gameObject = new GameObject(gOwner != null && gOwner.name.Length > 0 ? gOwner.name : GetType().Name);
                    Object.DontDestroyOnLoad(_gameObject);
                }
                return _gameObject;
            }
        }

        public Transform cachedTransform
        {
            get { GameObject go = gameObject; return go == null ? null : go.transform; }
        }

        public bool isDisposed
        {
            get { return gOwner != null && gOwner.isDisposed; }
        }

        public float width { get { return gOwner != null ? gOwner.width : 0; } }
        public float height { get { return gOwner != null ? gOwner.height : 0; } }

        public NGraphics graphics
        {
            get { return _graphics ?? (_graphics = new NGraphics()); }
        }

        public NGraphics paintingGraphics { get { return _paintingGraphics; } }

        /// <summary>The touch of the UI object this display object shows (the same listener).</summary>
        public EventListener onTouchBegin { get { return gOwner.onTouchBegin; } }

        /// <summary>Draws this object into a texture of its size (kept blank here) until LeavePaintingMode with the same flag.</summary>
        public void EnterPaintingMode(int requestorId, Margin? extend)
        {
            bool first = _paintingFlag == 0;
            _paintingFlag |= requestorId;
            if (first)
            {
                _paintingGraphics = new NGraphics();
                _paintingGraphics.texture = new NTexture(new RenderTexture(System.Math.Max(1, (int)System.Math.Round(width)), System.Math.Max(1, (int)System.Math.Round(height)), 24));
            }
        }

        public void LeavePaintingMode(int requestorId)
        {
            if (_paintingFlag == 0)
                return;
            _paintingFlag &= ~requestorId;
            if (_paintingFlag == 0)
                _paintingGraphics = null;
        }

        internal void DestroyEngineObject()
        {
            if (_gameObject != null)
            {
                Object.Destroy(_gameObject);
                _gameObject = null;
            }
        }
    }

    /// <summary>The display object of a component: its children's display objects in order.</summary>
    public class Container : DisplayObject
    {
        public int numChildren
        {
            get { GComponent c = gOwner as GComponent; return c == null ? 0 : c.numChildren; }
        }

        public DisplayObject GetChildAt(int index)
        {
            return ((GComponent)gOwner).GetChildAt(index).displayObject;
        }
    }

    /// <summary>How far a painted texture extends past the object's edges.</summary>
    public struct Margin
    {
    }

    public class NGraphics
    {
        /// <summary>The sorting layer the UI is drawn on.</summary>
        public static string sortingLayer = "Default";

        MeshRenderer _meshRenderer;

        public MeshRenderer meshRenderer
        {
            get { return _meshRenderer ?? (_meshRenderer = new MeshRenderer()); }
        }

        public NTexture texture { get; set; }
    }

    public class NTexture
    {
        public NTexture(Texture texture)
        {
            nativeTexture = texture;
        }

        public NTexture(Texture texture, Rect region)
        {
            nativeTexture = texture;
        }

        public Texture nativeTexture { get; private set; }
    }

    public interface IFilter
    {
    }

    public class ColorFilter : IFilter
    {
        float _saturation;
        float _brightness;

        /// <summary>-1 (black) to 1; nothing is drawn, the amount is kept.</summary>
        public void AdjustBrightness(float value)
        {
            _brightness = value;
        }

        /// <summary>-1 (grey) to 1; nothing is drawn, the amount is kept.</summary>
        public void AdjustSaturation(float sat)
        {
            _saturation = sat;
        }
    }

    public class NAudioClip
    {
        public NAudioClip(AudioClip audioClip)
        {
        }
    }

    public class Stage : Container
    {
        static Stage _inst;

        public static Stage inst { get { return _inst ?? (_inst = new Stage()); } }

        EventListener _onTouchBegin;

        /// <summary>Raised (capture first) when any place of the screen is touched.</summary>
        public EventListener onTouchBegin { get { return _onTouchBegin ?? (_onTouchBegin = new EventListener(this, "onTouchBegin")); } }

        public float soundVolume { get; set; }

        Stage()
        {
            soundVolume = 1;
        }
    }

    public static class UIConfig
    {
        public static string defaultFont = "";
        public static NAudioClip buttonSound;
        public static Color modalLayerColor = new Color(0f, 0f, 0f, 0.4f);
        public static int touchScrollSensitivity = 20;
    }
}
