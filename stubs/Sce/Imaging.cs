// Stand-in for the console runtime's Sce.PlayStation.Core.Imaging fonts: plain figures from the
// size (each character half the size wide, a line the size high).
using System;

namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias
	{
		System
	}

	public enum FontStyle
	{
		Regular,
		Bold,
		Italic
	}

	public struct FontMetrics
	{
		public int Height;
	}

	public class Font : IDisposable
	{
		public Font(FontAlias alias, int size, FontStyle style)
		{
			Size = size;
		}

		public int Size { get; private set; }

		public FontMetrics Metrics
		{
			get { return new FontMetrics { Height = Size }; }
		}

		public int GetTextWidth(string text)
		{
			return text.Length * Size / 2;
		}

		public void Dispose()
		{
		}
	}
}
