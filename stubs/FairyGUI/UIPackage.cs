// Stands in for FairyGUI's runtime: UIPackage, PackageItem and UIObjectFactory. A package is read
// from Assets/UI/<package>/ in the FairyGUI editor's own XML form: package.xml lists the items
// (<packageDescription id="8 chars"><resources><component id="…" name="X.xml" path="/"/>…), and
// each component item is X.xml there. URLs are ui://<packageId><itemId>.
using System;
using System.Collections.Generic;
using System.IO;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// Loads packages from the FairyGUI editor's XML project files rather than from the published
    /// binary that FairyGUI reads. Packages are kept in static maps by id and by name, and each
    /// package's items are kept by id and by name. A component's view is read from its own file on
    /// first use, and the object's class comes from the extension named in that view.
    /// </summary>
    internal class PackageItem
    {
        internal UIPackage owner;
        internal string id;
        internal string name;
        /// <summary>The element name in package.xml: component, image, movieclip, font, sound …</summary>
        internal string type;
        internal string file;
        XML _componentData;

        /// <summary>The component's view, read on first use; null for other items or a missing file.</summary>
        internal XML componentData
        {
            get
            {
                if (_componentData == null && type == "component")
                {
                    // A missing file is logged on each access and read again the next time, since
                    // nothing is cached; FairyGUI reads every item's data when the package loads.
                    if (!File.Exists(file))
                    {
                        Debug.LogError("FairyGUI: view file not found - " + file);
                        return null;
                    }
                    _componentData = new XML(File.ReadAllText(file));
                }
                return _componentData;
            }
        }
    }

    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> _packageInstById = new Dictionary<string, UIPackage>();
        static readonly Dictionary<string, UIPackage> _packageInstByName = new Dictionary<string, UIPackage>();
        static readonly Dictionary<string, Dictionary<string, string>> _stringsSource = new Dictionary<string, Dictionary<string, string>>();

        internal string id { get; private set; }
        internal string name { get; private set; }

        readonly List<PackageItem> _items = new List<PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();

        /// <summary>The folder of the views: Assets/UI.</summary>
        internal static string viewsRoot
        {
            get { return Path.Combine(Application.dataPath, "UI"); }
        }

        /// <summary>
        /// Loads the package whose name is the last part of assetPath ("UI/CommonUI", "CommonUI") from
        /// Assets/UI/&lt;name&gt;/package.xml; a package already added is returned as it is.
        /// </summary>
        public static UIPackage AddPackage(string assetPath)
        {
            // Only the last part of assetPath counts, so "UI/CommonUI" and "CommonUI_fui" both
            // name the folder Assets/UI/CommonUI, where FairyGUI loads assetPath + "_fui" as
            // bytes.
            string pkgName = Path.GetFileNameWithoutExtension(assetPath.Replace('\\', '/'));
            if (pkgName.EndsWith("_fui"))
                pkgName = pkgName.Substring(0, pkgName.Length - 4);
            UIPackage pkg;
            // The lookup goes by folder name while the map is keyed by the package's name, so a
            // package whose publish name differs from its folder is loaded again on each call;
            // FairyGUI also keys packages by assetPath.
            if (_packageInstByName.TryGetValue(pkgName, out pkg))
                return pkg;
            string dir = Path.Combine(viewsRoot, pkgName);
            string desc = Path.Combine(dir, "package.xml");
            if (!File.Exists(desc))
                throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "' (no " + desc + ")");
            pkg = new UIPackage();
            pkg.Load(dir, new XML(File.ReadAllText(desc)), pkgName);
            _packageInstById[pkg.id] = pkg;
            _packageInstByName[pkg.name] = pkg;
            return pkg;
        }

        public static void RemovePackage(string packageIdOrName)
        {
            UIPackage pkg;
            if (!_packageInstById.TryGetValue(packageIdOrName, out pkg) && !_packageInstByName.TryGetValue(packageIdOrName, out pkg))
                throw new Exception("FairyGUI: '" + packageIdOrName + "' is not a valid package id or name.");
            // Only forgets the package in both maps; FairyGUI also disposes of its loaded
            // resources.
            _packageInstById.Remove(pkg.id);
            _packageInstByName.Remove(pkg.name);
        }

        internal static UIPackage GetByName(string name)
        {
            UIPackage pkg;
            return name != null && _packageInstByName.TryGetValue(name, out pkg) ? pkg : null;
        }

        internal static UIPackage GetById(string id)
        {
            UIPackage pkg;
            return id != null && _packageInstById.TryGetValue(id, out pkg) ? pkg : null;
        }

        void Load(string dir, XML xml, string fallbackName)
        {
            id = xml.GetAttribute("id");
            XML publish = xml.GetNode("publish");
            name = publish != null && publish.GetAttribute("name") != null ? publish.GetAttribute("name") : fallbackName;
            XML resources = xml.GetNode("resources");
            if (resources == null)
                return;
            foreach (XML rx in resources.Elements())
            {
                PackageItem pi = new PackageItem();
                pi.owner = this;
                pi.type = rx.name;
                pi.id = rx.GetAttribute("id");
                string fileName = rx.GetAttribute("name", string.Empty);
                pi.name = Path.GetFileNameWithoutExtension(fileName);
                string path = rx.GetAttribute("path", "/").Trim('/');
                pi.file = Path.Combine(dir, path, fileName);
                _items.Add(pi);
                _itemsById[pi.id] = pi;
                _itemsByName[pi.name] = pi;
            }
        }

        internal PackageItem GetItem(string itemId)
        {
            PackageItem pi;
            return itemId != null && _itemsById.TryGetValue(itemId, out pi) ? pi : null;
        }

        /// <summary>Builds resName of package pkgName; null (and a log line) when the package or item is missing.</summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            if (pkg == null)
            {
                Debug.LogError("FairyGUI: package not added - " + pkgName + " (creating " + resName + ")");
                return null;
            }
            return pkg.CreateObject(resName);
        }

        internal GObject CreateObject(string resName)
        {
            PackageItem pi;
            if (resName == null || !_itemsByName.TryGetValue(resName, out pi))
            {
                Debug.LogError("FairyGUI: resource not found - " + resName + " in " + name);
                return null;
            }
            return CreateObjectFromItem(pi);
        }

        internal static GObject CreateObjectFromURL(string url)
        {
            PackageItem pi = GetItemByURL(url);
            if (pi == null)
            {
                Debug.LogError("FairyGUI: resource not found - " + url);
                return null;
            }
            return pi.owner.CreateObjectFromItem(pi);
        }

        internal GObject CreateObjectFromItem(PackageItem item)
        {
            GObject g = UIObjectFactory.NewObject(item);
            if (g == null)
                return null;
            g.packageItem = item;
            GComponent c = g as GComponent;
            if (c != null)
                c.ConstructFromResource();
            return g;
        }

        static PackageItem GetItemByURL(string url)
        {
            if (url == null)
                return null;
            int pos1 = url.IndexOf("//");
            if (pos1 == -1)
                return null;
            int pos2 = url.IndexOf('/', pos1 + 2);
            if (pos2 == -1)
            {
                if (url.Length > 13)
                {
                    UIPackage pkg = GetById(url.Substring(5, 8));
                    if (pkg != null)
                        return pkg.GetItem(url.Substring(13));
                }
            }
            else
            {
                UIPackage pkg = GetByName(url.Substring(pos1 + 2, pos2 - pos1 - 2));
                PackageItem pi;
                if (pkg != null && pkg._itemsByName.TryGetValue(url.Substring(pos2 + 1), out pi))
                    return pi;
            }
            return null;
        }

        /// <summary>ui://packageName/itemName becomes ui://packageId+itemId (null when not found); an id url is returned as it is.</summary>
        public static string NormalizeURL(string url)
        {
            if (url == null)
                return null;
            int pos1 = url.IndexOf("//");
            if (pos1 == -1)
                return null;
            int pos2 = url.IndexOf('/', pos1 + 2);
            if (pos2 == -1)
                return url;
            PackageItem pi = GetItemByURL(url);
            return pi == null ? null : "ui://" + pi.owner.id + pi.id;
        }

        /// <summary>
        /// The translated texts of the views: &lt;resources&gt;&lt;string name="packageId+itemId-childId"&gt;text&lt;/string&gt;…
        /// (a text child's text, or a button's or label's title).
        /// </summary>
        public static void SetStringsSource(XML source)
        {
            _stringsSource.Clear();
            foreach (XML sx in source.Elements("string"))
            {
                string key = sx.GetAttribute("name");
                int i = key == null ? -1 : key.IndexOf('-');
                if (i == -1)
                    continue;
                string itemKey = key.Substring(0, i);
                Dictionary<string, string> col;
                if (!_stringsSource.TryGetValue(itemKey, out col))
                {
                    col = new Dictionary<string, string>();
                    _stringsSource[itemKey] = col;
                }
                col[key.Substring(i + 1)] = sx.text;
            }
        }

        /// <summary>The text for child childId of the component item, else defaultValue.</summary>
        internal static string GetTranslatedString(PackageItem item, string childId, string defaultValue)
        {
            Dictionary<string, string> col;
            string s;
            if (item != null && _stringsSource.TryGetValue(item.owner.id + item.id, out col) && col.TryGetValue(childId, out s))
                return s;
            return defaultValue;
        }
    }

    public enum ObjectType
    {
        Image,
        MovieClip,
        Graph,
        Loader,
        Group,
        Text,
        RichText,
        InputText,
        Component,
        List,
        Label,
        Button,
        ProgressBar,
        Slider
    }

    public static class UIObjectFactory
    {
        static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();

        /// <summary>Items of this url (ui://packageId+itemId) are built as type; registering again replaces it.</summary>
        public static void SetPackageItemExtension(string url, Type type)
        {
            if (url == null)
                throw new Exception("Invaild url: " + url);
            _extensions[url] = type;
        }

        public static GObject NewObject(ObjectType type)
        {
            switch (type)
            {
                case ObjectType.Image: return new GImage();
                case ObjectType.MovieClip: return new GMovieClip();
                case ObjectType.Graph: return new GGraph();
                case ObjectType.Loader: return new GLoader();
                case ObjectType.Group: return new GGroup();
                case ObjectType.Text: return new GTextField();
                case ObjectType.RichText: return new GRichTextField();
                case ObjectType.InputText: return new GTextInput();
                case ObjectType.List: return new GList();
                case ObjectType.Label: return new GLabel();
                case ObjectType.Button: return new GButton();
                case ObjectType.ProgressBar: return new GProgressBar();
                case ObjectType.Slider: return new GSlider();
                default: return new GComponent();
            }
        }

        /// <summary>A display-list element name (image, text, richtext, inputtext, graph, loader, list, group, movieclip).</summary>
        internal static GObject NewObject(string elementName)
        {
            switch (elementName)
            {
                case "image": return NewObject(ObjectType.Image);
                case "movieclip": return NewObject(ObjectType.MovieClip);
                case "graph": return NewObject(ObjectType.Graph);
                case "loader": return NewObject(ObjectType.Loader);
                case "group": return NewObject(ObjectType.Group);
                case "text": return NewObject(ObjectType.Text);
                case "richtext": return NewObject(ObjectType.RichText);
                case "inputtext": return NewObject(ObjectType.InputText);
                case "list": return NewObject(ObjectType.List);
                default: return null;
            }
        }

        /// <summary>The registered class of the item, else the class its extension names (Button, Label, ProgressBar, Slider).</summary>
        internal static GObject NewObject(PackageItem pi)
        {
            Type t;
            if (_extensions.TryGetValue("ui://" + pi.owner.id + pi.id, out t))
                return (GObject)Activator.CreateInstance(t);
            switch (pi.type)
            {
                case "image": return NewObject(ObjectType.Image);
                case "movieclip": return NewObject(ObjectType.MovieClip);
                case "component":
                    break;
                default:
                    return null;
            }
            XML xml = pi.componentData;
            // The attribute keeps the editor's spelling "extention"; ComboBox, ScrollBar and any
            // other extension become a plain GComponent here, where FairyGUI builds their own
            // classes.
            switch (xml == null ? null : xml.GetAttribute("extention"))
            {
                case "Button": return NewObject(ObjectType.Button);
                case "Label": return NewObject(ObjectType.Label);
                case "ProgressBar": return NewObject(ObjectType.ProgressBar);
                case "Slider": return NewObject(ObjectType.Slider);
                default: return NewObject(ObjectType.Component);
            }
        }
    }
}
