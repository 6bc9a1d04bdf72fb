// Stands in for the Unity engine: Resources, reading Assets/Resources, and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine {
	public class TextAsset : Object {
		private readonly byte[] _bytes;

		public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) {
		}

		public TextAsset(byte[] bytes) {
			_bytes = bytes ?? new byte[0];
		}

		public byte[] bytes {
			get { return _bytes; }
		}

		/// <summary>The bytes as UTF-8 text, without a byte order mark.</summary>
		public string text {
			get {
				int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
			}
		}

		public override string ToString() {
			return text;
		}
	}

	public static class Resources {
		private static readonly string[] textExtensions = { ".bytes", ".txt", ".json", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };

		/// <summary>The asset Assets/Resources/&lt;path&gt;.&lt;extension&gt;, or null when there is none: a
		/// TextAsset holds a text or data file's bytes; a GameObject or component comes from a .prefab
		/// file (see LoadPrefab); a texture has the size of its PNG; other assets are blank objects.</summary>
		public static T Load<T>(string path) where T : Object {
			string basePath = Path.Combine(Application.dataPath, "Resources", path);
			string folder = Path.GetDirectoryName(basePath);
			string name = Path.GetFileName(basePath);
			Type type = typeof(T);
			if (type == typeof(TextAsset)) {
				foreach (string ext in textExtensions) {
					if (File.Exists(basePath + ext)) {
						return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = name } as T;
					}
				}
				return null;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
				return File.Exists(basePath + ".prefab") ? LoadPrefab(type, name, basePath + ".prefab") as T : null;
			}
			if (!Directory.Exists(folder)) {
				return null;
			}
			foreach (string file in Directory.GetFiles(folder, name + ".*")) {
				if (Path.GetFileNameWithoutExtension(file) != name || file.EndsWith(".meta")) {
					continue;
				}
				if (type == typeof(Texture2D)) {
					Texture2D texture = new Texture2D(2, 2);
					texture.LoadImage(File.ReadAllBytes(file));
					texture.name = name;
					return texture as T;
				}
				T blank = (T)Activator.CreateInstance(type, true);
				blank.name = name;
				return blank;
			}
			return null;
		}

		/// <summary>A prefab is an object outside the scene carrying the components whose full type names
		/// its file lists, one to a line ('#' starts a comment); Instantiate puts a copy in the scene.</summary>
		private static Object LoadPrefab(Type type, string name, string file) {
			GameObject go = new GameObject(name);
			go.MakeAsset();
			foreach (string line in File.ReadAllLines(file)) {
				string typeName = line.Trim();
				if (typeName.Length > 0 && !typeName.StartsWith("#")) {
					go.AddComponent(FindType(typeName));
				}
			}
			if (type == typeof(GameObject)) {
				return go;
			}
			return type == typeof(Transform) ? go.transform : go.GetComponent(type);
		}

		private static Type FindType(string typeName) {
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = assembly.GetType(typeName);
				if (t != null) {
					return t;
				}
			}
			throw new TypeLoadException("Prefab component type not found: " + typeName);
		}

		/// <summary>Nothing is cached here; the operation is done at once.</summary>
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation { isDone = true };
		}
	}
}
