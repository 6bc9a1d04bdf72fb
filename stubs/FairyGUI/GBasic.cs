// Stands in for FairyGUI's runtime: the simple UI objects (image, graph, loader, group, movie clip)
// and the progress bar and slider. Nothing is drawn; what they hold is kept.
using System;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class GImage : GObject
    {
    }

    public class GGraph : GObject
    {
        DisplayObject _nativeObject;

        /// <summary>Puts target in this graph's parent right above it.</summary>
        public void AddAfterMe(GObject target)
        {
            if (parent == null)
                throw new System.Exception("parent not set");
            parent.AddChildAt(target, parent.GetChildIndex(this) + 1);
        }

        /// <summary>Hosts a native display object (an effect or a skeleton); null removes it.</summary>
        public void SetNativeObject(DisplayObject obj)
        {
            _nativeObject = obj;
        }
    }

    public class GLoader : GObject
    {
        string _url;

        /// <summary>The url of the shown image or component (ui://…); nothing is loaded.</summary>
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        public override string icon
        {
            get { return _url; }
            set { _url = value; }
        }

        public AlignType align { get; set; }

        /// <summary>A texture shown instead of the url's image.</summary>
        public NTexture texture { get; set; }

        internal override void Setup_BeforeAdd(XML xml)
        {
            base.Setup_BeforeAdd(xml);
            _url = xml.GetAttribute("url");
            string a = xml.GetAttribute("align");
            align = a == "center" ? AlignType.Center : (a == "right" ? AlignType.Right : AlignType.Left);
        }
    }

    /// <summary>A group: hiding it hides its members (children whose group attribute names it).</summary>
    public class GGroup : GObject
    {
    }

    public class GMovieClip : GObject
    {
        bool _playing = true;

        public bool playing { get { return _playing; } set { _playing = value; } }

        public int frame { get; set; }

        public float timeScale { get; set; }

        public GMovieClip()
        {
            timeScale = 1;
        }

        internal override void Setup_BeforeAdd(XML xml)
        {
            base.Setup_BeforeAdd(xml);
            _playing = xml.GetAttributeBool("playing", true);
            frame = xml.GetAttributeInt("frame", 0);
        }
    }

    /// <summary>A progress bar: value out of max; its "title" child shows the percentage.</summary>
    public class GProgressBar : GComponent
    {
        double _max = 100;
        double _value = 50;
        GObject _titleObject;

        public double max
        {
            get { return _max; }
            set { if (_max != value) { _max = value; Update(_value); } }
        }

        public double value
        {
            get { return _value; }
            set { if (_value != value) { GTween.Kill(this, TweenPropType.Progress, false); _value = value; Update(_value); } }
        }

        /// <summary>Moves value to the given one over duration seconds on the frame loop.</summary>
        public GTweener TweenValue(double value, float duration)
        {
            double oldValue;
            GTweener twener = GTween.GetTween(this, TweenPropType.Progress);
            if (twener != null)
            {
                oldValue = twener.value.d;
                twener.Kill(false);
            }
            else
                oldValue = _value;
            _value = value;
            return GTween.ToDouble(oldValue, _value, duration)
                .SetEase(EaseType.Linear)
                .SetTarget(this, TweenPropType.Progress);
        }

        internal void Update(double newValue)
        {
            if (_titleObject != null)
                _titleObject.text = (int)Math.Clamp(_max == 0 ? 0 : newValue / _max * 100, 0, 100) + "%";
        }

        internal override void ConstructExtension(XML xml)
        {
            _titleObject = GetChild("title");
        }

        /// <summary>&lt;ProgressBar value="" max=""/&gt; in the parent's display-list element.</summary>
        internal override void Setup_AfterAdd(XML xml)
        {
            base.Setup_AfterAdd(xml);
            XML ext = xml.GetNode("ProgressBar");
            if (ext == null)
                return;
            _value = ext.GetAttributeInt("value", 0);
            _max = ext.GetAttributeInt("max", 100);
            Update(_value);
        }
    }

    /// <summary>A slider: a value changed by the user (onChanged).</summary>
    public class GSlider : GComponent
    {
        double _value = 50;
        EventListener _onChanged;

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }

        public double value { get { return _value; } set { _value = value; } }

        /// <summary>&lt;Slider value=""/&gt; in the parent's display-list element.</summary>
        internal override void Setup_AfterAdd(XML xml)
        {
            base.Setup_AfterAdd(xml);
            XML ext = xml.GetNode("Slider");
            if (ext == null)
                return;
            _value = ext.GetAttributeInt("value", 0);
        }
    }
}
