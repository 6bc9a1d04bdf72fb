// Stands in for FairyGUI's runtime's touch and drawing side, for the host program and the tests:
// Dump prints the visible UI tree under GRoot, Find and Tap take a path of child names from GRoot
// joined by '/' (a child without a name, or with a name a sibling also has, is #<index>); Type
// puts text into a text input as typing does. As a finger's touch, neither reaches what lies under the
// top-most modal window (ModalAbove): FairyGUI's modal layer, put just below that window, takes the touch.
using System.Text;

namespace FairyGUI
{
    public static class HostView
    {
        /// <summary>One line a visible node: path segment, type, text, controller pages; indented by depth.</summary>
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            GRoot r = GRoot.inst;
            sb.Append("GRoot ").Append((int)r.width).Append('x').Append((int)r.height).Append('\n');
            DumpChildren(r, 1, sb);
            return sb.ToString();
        }

        static void DumpChildren(GComponent c, int depth, StringBuilder sb)
        {
            for (int i = 0; i < c.numChildren; i++)
            {
                GObject o = c.GetChildAt(i);
                if (!o.internalVisible)
                    continue;
                sb.Append(' ', depth * 2).Append(Segment(c, i)).Append("  ").Append(TypeName(o));
                string t = o.text;
                if (!string.IsNullOrEmpty(t))
                    sb.Append(" \"").Append(t.Replace("\n", "\\n")).Append('"');
                GButton b = o as GButton;
                if (b != null && b.mode != ButtonMode.Common)
                    sb.Append(b.selected ? " [selected]" : " [not selected]");
                GProgressBar p = o as GProgressBar;
                if (p != null)
                    sb.Append(" value=").Append(p.value).Append('/').Append(p.max);
                GLoader l = o as GLoader;
                if (l != null && !string.IsNullOrEmpty(l.url))
                    sb.Append(" url=").Append(l.url);
                GComponent oc = o as GComponent;
                if (oc != null)
                    foreach (Controller ctl in oc._controllers)
                        if (ctl.name != "button")
                            sb.Append(" [").Append(ctl.name).Append('=').Append(ctl.selectedPage).Append(']');
                if (!o.touchable)
                    sb.Append(" (untouchable)");
                sb.Append('\n');
                if (oc != null)
                    DumpChildren(oc, depth + 1, sb);
            }
        }

        static string TypeName(GObject o)
        {
            string n = o.GetType().Name;
            if (o.GetType().Namespace == "FairyGUI")
                return n;
            System.Type t = o.GetType().BaseType;
            while (t != null && t.Namespace != "FairyGUI")
                t = t.BaseType;
            return t == null ? n : n + ":" + t.Name;
        }

        static string Segment(GComponent parent, int index)
        {
            string n = parent.GetChildAt(index).name;
            if (string.IsNullOrEmpty(n))
                return "#" + index;
            for (int i = 0; i < parent.numChildren; i++)
                if (i != index && parent.GetChildAt(i).name == n)
                    return "#" + index;
            return n;
        }

        /// <summary>The object at path (names or #index from GRoot, joined by '/'); null when there is none.</summary>
        public static GObject Find(string path)
        {
            GObject cur = GRoot.inst;
            foreach (string seg in path.Trim('/').Split('/'))
            {
                if (seg.Length == 0)
                    continue;
                GComponent c = cur as GComponent;
                if (c == null)
                    return null;
                int index;
                if (seg[0] == '#' && int.TryParse(seg.Substring(1), out index))
                    cur = index >= 0 && index < c.numChildren ? c.GetChildAt(index) : null;
                else
                    cur = c.GetChild(seg);
                if (cur == null)
                    return null;
            }
            return cur;
        }

        /// <summary>
        /// A touch on the object at path: the stage's and the object's (bubbling) onTouchBegin and
        /// onTouchEnd, then the click: a button's selection and controller, then onClick of the object
        /// and of each parent until one stops it. False when there is no such object, or it is hidden
        /// or not touchable, or lies under a modal window (it cannot be touched).
        /// </summary>
        public static bool Tap(string path)
        {
            GObject obj = Find(path);
            if (obj == null || ModalAbove(obj) != null)
                return false;
            for (GObject o = obj; o != null; o = o.parent)
                if (!o.internalVisible || !o.touchable)
                    return false;
            GRoot.inst.touchTarget = obj;
            Bubble(obj, "onTouchBegin", true);
            Bubble(obj, "onTouchEnd", false);
            EventContext context = new EventContext();
            for (GObject o = obj; o != null && !context._stopsPropagation; o = o.parent)
                o.HandleClick(context);
            return true;
        }

        /// <summary>
        /// Typing into the text input at path: its text becomes text and onChanged is raised, as a
        /// keyboard's input does. False when there is no such input, or it cannot be touched.
        /// </summary>
        public static bool Type(string path, string text)
        {
            GTextInput input = Find(path) as GTextInput;
            if (input != null && ModalAbove(input) != null)
                return false;
            for (GObject o = input; o != null; o = o.parent)
                if (!o.internalVisible || !o.touchable)
                    return false;
            if (input == null)
                return false;
            input.text = text;
            input.onChanged.Call();
            return true;
        }

        /// <summary>
        /// The top-most modal window on GRoot when obj lies under it, else null. FairyGUI keeps its modal
        /// layer just below that window, so what is on GRoot below it takes no touch, unless a higher
        /// sortingOrder draws it above (the guide layer, the network loading node).
        /// </summary>
        public static Window ModalAbove(GObject obj)
        {
            GRoot r = GRoot.inst;
            GObject top = obj;
            while (top.parent != null && top.parent != r)
                top = top.parent;
            for (int i = r.numChildren - 1; i >= 0; i--)
            {
                Window w = r.GetChildAt(i) as Window;
                if (w != null && w.modal)
                    return top.parent == r && r.GetChildIndex(top) < i && top.sortingOrder <= w.sortingOrder ? w : null;
            }
            return null;
        }

        /// <summary>A window's path segment under GRoot and its type, as Dump shows it.</summary>
        public static string Describe(GObject o)
        {
            return (o.parent == null ? "" : Segment(o.parent, o.parent.GetChildIndex(o)) + " ") + TypeName(o);
        }

        static void Bubble(GObject obj, string type, bool stageFirst)
        {
            EventContext context = new EventContext();
            if (stageFirst)
                Stage.inst.onTouchBegin.Invoke(context);
            for (GObject o = obj; o != null && !context._stopsPropagation; o = o.parent)
            {
                EventListener l = type == "onTouchBegin" ? o.onTouchBegin : o.onTouchEnd;
                l.Invoke(context);
            }
        }
    }
}
