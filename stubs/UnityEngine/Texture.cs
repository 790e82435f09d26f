// Stand-in for UnityEngine (plain, no rendering): Texture, Texture2D (8-bit RGBA pixels, real PNG encode/decode).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	public class Texture2D : Texture
	{
		int w, h;
		byte[] px; // RGBA, row 0 at the bottom (as Unity)
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The mipChain argument is ignored and only one level of pixels is kept, unlike Unity,
		/// which builds mip levels when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			w = width; h = height; format = textureFormat;
			px = new byte[w * h * 4];
			if (format == TextureFormat.RGB24)
				for (int i = 3; i < px.Length; i += 4) px[i] = 255;
		}

		public override int width { get { return w; } }
		public override int height { get { return h; } }

		// Out-of-range coordinates repeat (the default wrap mode).
		int Index(int x, int y)
		{
			x %= w; if (x < 0) x += w;
			y %= h; if (y < 0) y += h;
			return (y * w + x) * 4;
		}

		static byte B(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }

		public Color GetPixel(int x, int y)
		{
			int i = Index(x, y);
			return new Color(px[i] / 255f, px[i + 1] / 255f, px[i + 2] / 255f, px[i + 3] / 255f);
		}

		public void SetPixel(int x, int y, Color color)
		{
			int i = Index(x, y);
			px[i] = B(color.r); px[i + 1] = B(color.g); px[i + 2] = B(color.b);
			px[i + 3] = format == TextureFormat.RGB24 ? (byte)255 : B(color.a);
		}

		public Color[] GetPixels() { return GetPixels(0, 0, w, h); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var colors = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) colors[j * blockWidth + i] = GetPixel(x + i, y + j);
			return colors;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		/// <summary>
		/// Both Apply overloads do nothing in this stub, unlike Unity, where Apply uploads the
		/// changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		// Nothing is drawn here, so there is no screen to read: the pixels stay as they are.
		public void ReadPixels(Rect source, int destX, int destY) { }

		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			int bpp = alpha ? 4 : 3;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + w * bpp];
				for (int y = h - 1; y >= 0; y--)
				{
					for (int x = 0; x < w; x++)
						for (int c = 0; c < bpp; c++) row[1 + x * bpp + c] = px[(y * w + x) * 4 + c];
					z.Write(row, 0, row.Length);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
			ihdr[8] = 8; ihdr[9] = (byte)(alpha ? 6 : 2);
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Reads an 8-bit RGB or RGBA PNG with unfiltered rows (as EncodeToPNG writes it); the texture takes its size.
		public bool LoadImage(byte[] data)
		{
			try
			{
				if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71) return false;
				int pos = 8, iw = 0, ih = 0, depth = 0, type = 0, interlace = 0;
				var idat = new MemoryStream();
				while (pos + 8 <= data.Length)
				{
					int len = ReadBigEndian(data, pos);
					string kind = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
					int start = pos + 8;
					if (kind == "IHDR")
					{
						iw = ReadBigEndian(data, start); ih = ReadBigEndian(data, start + 4);
						depth = data[start + 8]; type = data[start + 9]; interlace = data[start + 12];
					}
					else if (kind == "IDAT") idat.Write(data, start, len);
					else if (kind == "IEND") break;
					pos = start + len + 4;
				}
				int channels = type == 2 ? 3 : type == 6 ? 4 : 0;
				if (depth != 8 || channels == 0 || interlace != 0 || iw <= 0 || ih <= 0) return false;
				idat.Position = 0;
				var inflated = new MemoryStream();
				using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(inflated);
				byte[] raw = inflated.ToArray();
				int stride = iw * channels;
				if (raw.Length < (stride + 1) * ih) return false;
				var pixels = new byte[iw * ih * 4];
				for (int r = 0; r < ih; r++)
				{
					int y = ih - 1 - r;
					for (int x = 0; x < iw; x++)
					{
						int o = (y * iw + x) * 4, i = r * (stride + 1) + 1 + x * channels;
						pixels[o] = raw[i]; pixels[o + 1] = raw[i + 1]; pixels[o + 2] = raw[i + 2];
						pixels[o + 3] = type == 6 ? raw[i + 3] : (byte)255;
					}
				}
				w = iw; h = ih; px = pixels;
				format = type == 2 ? TextureFormat.RGB24 : TextureFormat.RGBA32;
				return true;
			}
			catch (Exception) { return false; }
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static int ReadBigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		static void Chunk(Stream s, string kind, byte[] body)
		{
			var head = new byte[8];
			BigEndian(head, 0, body.Length);
			System.Text.Encoding.ASCII.GetBytes(kind, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(body, 0, body.Length);
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, body, 0, body.Length) ^ 0xFFFFFFFFu;
			var tail = new byte[4];
			BigEndian(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint[] crcTable;
		static uint Crc(uint crc, byte[] b, int start, int count)
		{
			if (crcTable == null)
			{
				var table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
