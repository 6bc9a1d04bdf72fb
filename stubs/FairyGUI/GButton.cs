// Stands in for FairyGUI's runtime: GLabel and GButton, components whose title and icon go to
// their children named "title" and "icon"; a button keeps its selection and switches the page of
// the controller it is related to when tapped.
using FairyGUI.Utils;

namespace FairyGUI
{
    internal enum ButtonMode
    {
        Common,
        Check,
        Radio
    }

    public class GLabel : GComponent
    {
        protected GObject _titleObject;
        protected GObject _iconObject;

        public override string icon
        {
            get { return _iconObject != null ? _iconObject.icon : null; }
            set { if (_iconObject != null) _iconObject.icon = value; }
        }

        public string title
        {
            get { return _titleObject != null ? _titleObject.text : null; }
            set { if (_titleObject != null) _titleObject.text = value; }
        }

        public override string text
        {
            get { return title; }
            set { title = value; }
        }

        public int titleFontSize
        {
            get { GTextField tf = GetTextField(); return tf != null ? tf.textFormat.size : 0; }
            set { GTextField tf = GetTextField(); if (tf != null) { TextFormat f = tf.textFormat; f.size = value; tf.textFormat = f; } }
        }

        public GTextField GetTextField()
        {
            return TitleTextField(_titleObject);
        }

        internal static GTextField TitleTextField(GObject titleObject)
        {
            if (titleObject is GTextField)
                return (GTextField)titleObject;
            if (titleObject is GLabel)
                return ((GLabel)titleObject).GetTextField();
            if (titleObject is GButton)
                return ((GButton)titleObject).GetTextField();
            return null;
        }

        internal override void ConstructExtension(XML xml)
        {
            _titleObject = GetChild("title");
            _iconObject = GetChild("icon");
        }

        /// <summary>&lt;Label title="" icon="" titleFontSize=""/&gt; inside the parent's display-list element.</summary>
        internal override void Setup_AfterAdd(XML xml)
        {
            base.Setup_AfterAdd(xml);
            XML ext = xml.GetNode("Label");
            if (ext == null)
                return;
            string s = ext.GetAttribute("title");
            if (s != null)
                title = UIPackage.GetTranslatedString(_parent != null ? _parent.packageItem : null, id, s);
            s = ext.GetAttribute("icon");
            if (s != null)
                icon = s;
            int fs = ext.GetAttributeInt("titleFontSize", 0);
            if (fs > 0)
                titleFontSize = fs;
        }
    }

    public class GButton : GComponent
    {
        protected GObject _titleObject;
        protected GObject _iconObject;

        ButtonMode _mode;
        bool _selected;
        string _icon, _selectedIcon;
        Controller _buttonController;
        Controller _relatedController;
        string _relatedPageId;
        EventListener _onChanged;

        /// <summary>
        /// This stub never plays the sound. In FairyGUI the button plays it when it is clicked.
        /// </summary>
        public NAudioClip sound;

        public GButton()
        {
            changeStateOnClick = true;
        }

        internal bool changeStateOnClick { get; set; }

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }

        internal ButtonMode mode { get { return _mode; } set { _mode = value; if (value == ButtonMode.Common) selected = false; } }

        public override string icon
        {
            get { return _icon; }
            set { _icon = value; UpdateIcon(); }
        }

        public string selectedIcon
        {
            get { return _selectedIcon; }
            set { _selectedIcon = value; UpdateIcon(); }
        }

        void UpdateIcon()
        {
            if (_iconObject != null)
                _iconObject.icon = (_selected && _selectedIcon != null) ? _selectedIcon : _icon;
        }

        public string title
        {
            get { return _titleObject != null ? _titleObject.text : null; }
            set { if (_titleObject != null) _titleObject.text = value; }
        }

        public override string text
        {
            get { return title; }
            set { title = value; }
        }

        public int titleFontSize
        {
            get { GTextField tf = GetTextField(); return tf != null ? tf.textFormat.size : 0; }
            set { GTextField tf = GetTextField(); if (tf != null) { TextFormat f = tf.textFormat; f.size = value; tf.textFormat = f; } }
        }

        public GTextField GetTextField()
        {
            return GLabel.TitleTextField(_titleObject);
        }

        public bool selected
        {
            get { return _selected; }
            set
            {
                if (_mode == ButtonMode.Common || _selected == value)
                    return;
                _selected = value;
                SetState(_selected ? "down" : "up");
                UpdateIcon();
                if (_selected && _relatedController != null && _relatedPageId != null)
                    _relatedController.selectedPageId = _relatedPageId;
            }
        }

        internal Controller relatedController
        {
            get { return _relatedController; }
            set { _relatedController = value; }
        }

        void SetState(string page)
        {
            if (_buttonController != null)
                _buttonController.selectedPage = page;
        }

        internal void HandleControllerChanged(Controller c)
        {
            if (_mode == ButtonMode.Common || _relatedPageId == null)
                return;
            bool v = c.selectedPageId == _relatedPageId;
            if (v != _selected)
            {
                _selected = v;
                SetState(_selected ? "down" : "up");
                UpdateIcon();
            }
        }

        /// <summary>A tap: the button's own reaction, then onClick.</summary>
        internal override void HandleClick(EventContext context)
        {
            ApplyClick();
            base.HandleClick(context);
        }

        /// <summary>Clicks the button from code: its selection and related page change as on a tap; onClick is not raised.</summary>
        public void FireClick(bool downEffect)
        {
            ApplyClick();
        }

        /// <summary>Check buttons toggle, radio buttons select, a common button switches its related page.</summary>
        void ApplyClick()
        {
            if (_mode == ButtonMode.Check)
            {
                if (changeStateOnClick)
                {
                    selected = !_selected;
                    onChanged.Call();
                }
            }
            else if (_mode == ButtonMode.Radio)
            {
                if (changeStateOnClick && !_selected)
                {
                    selected = true;
                    onChanged.Call();
                }
            }
            else if (_relatedController != null && _relatedPageId != null)
                _relatedController.selectedPageId = _relatedPageId;
        }

        /// <summary>&lt;Button mode="Check|Radio"/&gt; in the button's own view.</summary>
        internal override void ConstructExtension(XML xml)
        {
            _titleObject = GetChild("title");
            _iconObject = GetChild("icon");
            _buttonController = GetController("button");
            XML ext = xml.GetNode("Button");
            if (ext != null)
            {
                string m = ext.GetAttribute("mode");
                _mode = m == "Check" ? ButtonMode.Check : (m == "Radio" ? ButtonMode.Radio : ButtonMode.Common);
            }
            if (_iconObject != null)
                _icon = _iconObject.icon;
        }

        /// <summary>&lt;Button title="" icon="" selectedIcon="" titleFontSize="" selected="true" controller="c1" page="1"/&gt; in the parent's display-list element.</summary>
        internal override void Setup_AfterAdd(XML xml)
        {
            base.Setup_AfterAdd(xml);
            XML ext = xml.GetNode("Button");
            if (ext == null)
                return;
            string s = ext.GetAttribute("title");
            if (s != null)
                title = UIPackage.GetTranslatedString(_parent != null ? _parent.packageItem : null, id, s);
            s = ext.GetAttribute("icon");
            if (s != null)
                icon = s;
            s = ext.GetAttribute("selectedIcon");
            if (s != null)
                selectedIcon = s;
            int fs = ext.GetAttributeInt("titleFontSize", 0);
            if (fs > 0)
                titleFontSize = fs;
            s = ext.GetAttribute("controller");
            if (s != null && _parent != null)
            {
                _relatedController = _parent.GetController(s);
                _relatedPageId = ext.GetAttribute("page");
            }
            if (ext.GetAttributeBool("selected", false) && _mode != ButtonMode.Common)
            {
                _selected = true;
                SetState("down");
                UpdateIcon();
            }
            else if (_relatedController != null)
                HandleControllerChanged(_relatedController);
        }
    }
}
