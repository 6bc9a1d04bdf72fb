// Stands in for FairyGUI's runtime: Controller, the named pages of a component; switching a page
// updates the buttons related to it, the XY gears on it and its change-page actions, and raises
// onChanged.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    public class Controller
    {
        public string name = string.Empty;
        internal GComponent parent;

        int _selectedIndex = -1;
        int _previousIndex = -1;
        readonly List<string> _pageIds = new List<string>();
        readonly List<string> _pageNames = new List<string>();
        EventListener _onChanged;

        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }

        public int pageCount { get { return _pageIds.Count; } }

        public int previsousIndex { get { return _previousIndex; } }

        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                    return;
                SetSelectedIndex(value);
                if (_onChanged != null)
                    _onChanged.Call();
            }
        }

        /// <summary>Switches the page without raising onChanged.</summary>
        public void SetSelectedIndex(int value)
        {
            if (_selectedIndex == value)
                return;
            if (value > _pageIds.Count - 1)
                throw new IndexOutOfRangeException("" + value);
            _previousIndex = _selectedIndex;
            _selectedIndex = value;
            Apply();
        }

        /// <summary>The name of the selected page; a name that is not a page selects the first.</summary>
        public string selectedPage
        {
            get { return _selectedIndex == -1 ? null : _pageNames[_selectedIndex]; }
            set
            {
                int i = _pageNames.IndexOf(value);
                selectedIndex = i == -1 ? 0 : i;
            }
        }

        /// <summary>Switches the page by name without raising onChanged.</summary>
        public void SetSelectedPage(string value)
        {
            int i = _pageNames.IndexOf(value);
            SetSelectedIndex(i == -1 ? 0 : i);
        }

        internal string selectedPageId
        {
            get { return _selectedIndex == -1 ? null : _pageIds[_selectedIndex]; }
            set
            {
                int i = _pageIds.IndexOf(value);
                if (i != -1)
                    selectedIndex = i;
            }
        }

        /// <summary>
        /// Buttons whose related page is this controller's follow its selection, the children's XY
        /// gears on it move them, and its change-page actions switch a child's controller.
        /// </summary>
        void Apply()
        {
            if (parent == null)
                return;
            foreach (GObject c in parent._children)
            {
                GButton b = c as GButton;
                if (b != null && b.relatedController == this)
                    b.HandleControllerChanged(this);
                if (c._gearXY != null && c._gearXYController == this)
                    c.ApplyGearXY();
            }
            string from = _previousIndex == -1 ? null : _pageIds[_previousIndex];
            foreach (XML action in _actions)
            {
                string[] fromPages = action.GetAttributeArray("fromPage");
                string[] toPages = action.GetAttributeArray("toPage");
                if ((fromPages != null && fromPages.Length > 0 && Array.IndexOf(fromPages, from) < 0)
                    || (toPages != null && toPages.Length > 0 && Array.IndexOf(toPages, selectedPageId) < 0))
                    continue;
                GComponent target = parent.GetChildById(action.GetAttribute("objectId")) as GComponent;
                Controller cc = target == null ? null : target.GetController(action.GetAttribute("controller"));
                if (cc != null && cc != this)
                {
                    string page = action.GetAttribute("targetPage");
                    cc.selectedPageId = page == "~" ? selectedPageId : page;
                }
            }
        }

        /// <summary>&lt;action type="change_page" fromPage toPage objectId controller targetPage/&gt; ("~": this page).</summary>
        readonly List<XML> _actions = new List<XML>();

        /// <summary>&lt;controller name="c1" pages="0,up,1,down" selected="0"/&gt;: pages are id,name pairs.</summary>
        internal void Setup(XML xml)
        {
            name = xml.GetAttribute("name", string.Empty);
            string[] arr = xml.GetAttributeArray("pages");
            if (arr != null)
            {
                for (int i = 0; i + 1 < arr.Length; i += 2)
                {
                    _pageIds.Add(arr[i]);
                    _pageNames.Add(arr[i + 1]);
                }
            }
            foreach (XML action in xml.Elements("action"))
            {
                if (action.GetAttribute("type") == "change_page")
                    _actions.Add(action);
            }
            int sel = xml.GetAttributeInt("selected", 0);
            _selectedIndex = _pageIds.Count == 0 ? -1 : Math.Min(Math.Max(sel, 0), _pageIds.Count - 1);
        }
    }
}
