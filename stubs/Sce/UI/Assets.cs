// Stand-in for the console runtime's Sce.PlayStation.HighLevel.UI images and fonts: an
// ImageAsset reads its size from the file's PNG, JPEG, GIF or BMP header and throws when the
// file is missing or is no image; a UIFont from a file throws when the file is missing.
using System;
using System.IO;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.HighLevel.UI
{
	public class ImageAsset : IDisposable
	{
		public ImageAsset(string filename) : this(filename, false)
		{
		}

		public ImageAsset(string filename, bool asynchronous)
		{
			byte[] data = File.ReadAllBytes(filename);
			int[] size = ReadSize(data);
			if (size == null) throw new ArgumentException("not an image: " + filename);
			FilePath = filename;
			Width = size[0];
			Height = size[1];
		}

		public string FilePath { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }

		public void Dispose()
		{
		}

		/// <summary>
		/// Nothing is cached here, so there is nothing to drop.
		/// </summary>
		public static void UnloadFromCache(string filename)
		{
		}

		static int[] ReadSize(byte[] d)
		{
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') {
				return new int[] { BigEndian(d, 16, 4), BigEndian(d, 20, 4) };
			}
			if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F') {
				return new int[] { d[6] | d[7] << 8, d[8] | d[9] << 8 };
			}
			if (d.Length >= 26 && d[0] == 'B' && d[1] == 'M') {
				return new int[] { BitConverter.ToInt32(d, 18), Math.Abs(BitConverter.ToInt32(d, 22)) };
			}
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8) {
				// Walks the JPEG segments to the first start-of-frame marker, which holds the size.
				int i = 2;
				while (i + 9 < d.Length && d[i] == 0xFF) {
					int marker = d[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
						return new int[] { BigEndian(d, i + 7, 2), BigEndian(d, i + 5, 2) };
					}
					i += 2 + BigEndian(d, i + 2, 2);
				}
			}
			return null;
		}

		static int BigEndian(byte[] d, int start, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++) value = value << 8 | d[start + i];
			return value;
		}
	}

	public class UIFont
	{
		readonly Font font;

		public UIFont(FontAlias alias, int size, FontStyle style)
		{
			font = new Font(alias, size, style);
		}

		public UIFont(string filename, int size, FontStyle style)
		{
			if (!File.Exists(filename)) throw new FileNotFoundException("font not found", filename);
			font = new Font(FontAlias.System, size, style);
		}

		public int Size
		{
			get { return font.Size; }
		}

		public Font GetFont()
		{
			return font;
		}

		public static void ClearCache()
		{
		}
	}
}
