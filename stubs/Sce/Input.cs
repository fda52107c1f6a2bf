// Stand-in for the console runtime's Sce.PlayStation.Core.Input: the touch screen reads the
// next input line (see Host).
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Input
{
	public struct TouchData
	{
		/// <summary>
		/// The input line this touch stands for, such as "tap Button_login".
		/// </summary>
		public string Line;
	}

	public static class Touch
	{
		public static List<TouchData> GetData(int deviceIndex)
		{
			List<TouchData> touches = new List<TouchData>();
			string line = Host.NextLine();
			if (line != null) touches.Add(new TouchData { Line = line });
			return touches;
		}
	}
}
