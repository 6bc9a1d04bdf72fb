// Stands in for the Unity engine: UnityWebRequest, for local files only. A file:// URL reads the file; a
// jar:file://<archive>!/<entry> URL reads the entry from that zip archive (an Android package). The request
// is done as soon as it is sent; a file that cannot be read leaves the text null and logs an error.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine.Networking {
	public class DownloadHandler {
		public string text { get; internal set; }
	}

	public class UnityWebRequest : IDisposable {
		private readonly string url;

		private UnityWebRequest(string url) {
			this.url = url;
			downloadHandler = new DownloadHandler();
		}

		public DownloadHandler downloadHandler { get; private set; }
		public bool isDone { get; private set; }

		public static UnityWebRequest Get(string uri) {
			return new UnityWebRequest(uri);
		}

		public AsyncOperation SendWebRequest() {
			try {
				if (url.StartsWith("jar:file://", StringComparison.Ordinal)) {
					string path = url.Substring("jar:file://".Length);
					int bang = path.IndexOf("!/", StringComparison.Ordinal);
					using (ZipArchive archive = ZipFile.OpenRead(path.Substring(0, bang)))
					using (StreamReader reader = new StreamReader(archive.GetEntry(path.Substring(bang + 2)).Open())) {
						downloadHandler.text = reader.ReadToEnd();
					}
				} else {
					downloadHandler.text = File.ReadAllText(new Uri(url).LocalPath);
				}
			} catch (Exception e) {
				Debug.LogError("UnityWebRequest " + url + ": " + e.Message);
			}
			isDone = true;
			return new AsyncOperation { isDone = true };
		}

		public void Dispose() {
		}
	}
}
