using System;
using System.Net;

namespace WellaTor
{
	/// <summary>
	/// Answer of DownloadUtil: the status, the task, and the saved path or null.
	/// </summary>
	public interface HttpDownloadInterface
	{
		void httpDownloadCallBack(HttpStatusCode statusCode, DownloadTaskModel model, String savePath);
	}
}
