// Stands in for the Unity engine: textures and clips. Nothing is drawn or
// played here, so they are blank objects that keep their sizes (a Texture2D keeps its pixels).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public enum TextureFormat {
		ARGB32 = 5
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		private Color32[] pixels;

		public Texture2D(int width, int height) {
			Resize(width, height);
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
			Resize(width, height);
		}

		private void Resize(int w, int h) {
			this.width = w;
			this.height = h;
			pixels = new Color32[Math.Max(0, w * h)];
		}

		/// <summary>Copies from the active render texture, which is blank here as these pixels are.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		/// <summary>Reads a PNG's size from its header; the pixels stay blank.</summary>
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') {
				return false;
			}
			Resize(ReadInt(data, 16), ReadInt(data, 20));
			return true;
		}

		private static int ReadInt(byte[] b, int at) {
			return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
		}

		/// <summary>The pixels as an RGBA PNG file.</summary>
		public byte[] EncodeToPNG() {
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) {
					Color32 c = pixels[y * width + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					raw.WriteByte(c.a);
				}
			}
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) {
				raw.Position = 0;
				raw.CopyTo(z);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteInt(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		private static void WriteChunk(Stream s, string type, byte[] data) {
			byte[] len = new byte[4];
			WriteInt(len, 0, data.Length);
			s.Write(len, 0, 4);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = Crc(Crc(0xFFFFFFFFu, typeBytes), data) ^ 0xFFFFFFFFu;
			byte[] crcBytes = new byte[4];
			WriteInt(crcBytes, 0, (int)crc);
			s.Write(crcBytes, 0, 4);
		}

		private static uint Crc(uint crc, byte[] data) {
			foreach (byte b in data) {
				crc ^= b;
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
				}
			}
			return crc;
		}
	}

	public class RenderTexture : Texture {
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>A sound; nothing is played here, so a clip is empty (length 0 seconds).</summary>
	public class AudioClip : Object {
		public float length {
			get { return 0f; }
		}
	}
}
