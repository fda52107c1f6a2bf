// Stand-in for the console runtime's Sce.PlayStation.Core.Graphics: a headless graphics context
// with the console's 960 x 544 screen. Nothing is drawn; SwapBuffers waits one frame.
using System.Threading;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat
	{
		None,
		Rgba
	}

	public enum MultiSampleMode
	{
		None
	}

	public class FrameBuffer
	{
		public int Width { get; internal set; }
		public int Height { get; internal set; }
	}

	public class GraphicsContext
	{
		public GraphicsContext(int width, int height, PixelFormat colorFormat, PixelFormat depthFormat, MultiSampleMode multiSampleMode)
		{
			Screen = new FrameBuffer { Width = 960, Height = 544 };
		}

		public FrameBuffer Screen { get; private set; }

		public void SetClearColor(float r, float g, float b, float a)
		{
		}

		public void Clear()
		{
		}

		/// <summary>
		/// Waits one frame at 60 frames a second.
		/// </summary>
		public void SwapBuffers()
		{
			Thread.Sleep(16);
		}
	}
}
