/*
 * Holds one download's url, save path, type, index and extra object.
 */
using System;

namespace WellaTor
{
	/// <summary>
	/// 下载任务
	/// </summary>
	public class DownloadTaskModel
	{
		public String url;
		public int downloadType;
		public String savePath;
		public int itemIndex;
		public object extraObj;
	}
}
