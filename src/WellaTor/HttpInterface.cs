using System;

namespace WellaTor
{
	/// <summary>
	/// Answer of NetworkUtil: the response body, a status name, a saved file path or null.
	/// </summary>
	public interface HttpInterface
	{
		void httpCallBack(int key, String responseStr);
	}
}
