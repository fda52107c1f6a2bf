/*
 * Builds local file paths under /Documents for mix images, avatars and tracks, creating folders on
 * demand, and downloads a URL into a file through one shared instance. downloadFile aborts any
 * running request, reopens the target file and streams the response body into it. The asynchronous
 * callback then reports to the HttpDownloadInterface the status, the task model, and the saved
 * path or null. The path is null when the download was cancelled or failed, or when it produced
 * ten bytes or fewer. cancelHttp marks the current request so its callback deletes the partial
 * file. Because the request and stream fields are shared, starting a download ends the one before
 * it.
 */
using System;
using System.IO;
using System.Net;
using FluentHttp;

namespace WellaTor
{
	/// <summary>
	/// 下载工具类
	/// </summary>
	public class DownloadUtil
	{
		/// <summary>
		/// Folder roots for the path helpers; each helper creates its folder when it is missing.
		/// </summary>
		public static string MIX_IMG_FOLDER = "/Documents/miximg";
		public static string AVATER_IMG_FOLDER = "/Documents/avaterimg";
		public static string TRACK_FOLDER = "/Documents/track";
		
		private DownloadUtil(){}
		
		private FluentHttpRequest httpRequest;

		private FileStream  responseSaveStream;
		
		private static DownloadUtil _instance;
		
		/// <summary>
		/// Set by cancelHttp and cleared at the start of each downloadFile; read by the download
		/// callback.
		/// </summary>
		private bool hasCancelHttp = false;
		
		/// <summary>
		/// The request that cancelHttp aborted; its callback still removes its partial file when a
		/// new download has reset hasCancelHttp in the meantime.
		/// </summary>
		private FluentHttpRequest canceledHttpRequest;
		
		/// <summary>
		/// Lazily creates the single instance on first call; every caller shares its request,
		/// stream and cancel state.
		/// </summary>
		public static DownloadUtil getInstance()
		{
			if(null == _instance){
				_instance = new DownloadUtil();
			}
			return _instance;
		}
		
		/// <summary>
		/// Returns MIX_IMG_FOLDER/mixId/mixId_size.png, e.g. mixId 42 and size m give
		/// /Documents/miximg/42/42_m.png; null if either folder still does not exist after the
		/// create attempt.
		/// </summary>
		public string getDownloadMixImgPath(string mixId,string size)
		{
			if(!Directory.Exists(MIX_IMG_FOLDER)){
				Directory.CreateDirectory(MIX_IMG_FOLDER);
			}
			if(Directory.Exists(MIX_IMG_FOLDER)){
				string mixFolder = MIX_IMG_FOLDER+"/"+mixId;
				if(!Directory.Exists(mixFolder)){
					Directory.CreateDirectory(mixFolder);
				}
				if(Directory.Exists(mixFolder)){
					string imgPath = mixFolder+"/"+mixId+"_"+size+".png";
					return imgPath;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns TRACK_FOLDER/trackId.mp3, or null when the folder still does not exist after the
		/// create attempt.
		/// </summary>
		public string getDownloadTrackPath(string trackId)
		{
			if(!Directory.Exists(TRACK_FOLDER)){
				Directory.CreateDirectory(TRACK_FOLDER);
			}
			if(Directory.Exists(TRACK_FOLDER)){
				string fileName = trackId+".mp3";
				string trackPath = TRACK_FOLDER+"/"+fileName;
				return trackPath;
			}else{
				return null;
			}
		}
		
		/// <summary>
		/// Null or empty URLs give null; otherwise the file name comes from
		/// getAvaterNameFromAvaterUrl.
		/// </summary>
		public string getDownloadAvaterPath(string avaterUrl)
		{
			if(StringUtil.isEmpty(avaterUrl)){
				return null;
			}else{
				if(!Directory.Exists(AVATER_IMG_FOLDER)){
					Directory.CreateDirectory(AVATER_IMG_FOLDER);
				}
				if(Directory.Exists(AVATER_IMG_FOLDER)){
					string fileName = getAvaterNameFromAvaterUrl(avaterUrl);
					string avaterPath = AVATER_IMG_FOLDER+"/"+fileName;
					return avaterPath;
				}else{
					return null;
				}
			}
		}
		
		/// <summary>
		/// Drops the query, keeps the path from "avatars/" on and removes every slash, so
		/// .../avatars/ab/cd.jpg?s=1 becomes avatarsabcd.jpg. Without "avatars/", IndexOf yields -1
		/// and Substring throws, so the random GUID .jpg name is kept.
		/// </summary>
		private string getAvaterNameFromAvaterUrl(string avaterUrl)
		{
			string fileName = Guid.NewGuid().ToString()+".jpg";
			try{
				string[] parts = avaterUrl.Split(new char[]{'?'});
				if(parts.Length>0){
					string path = parts[0];
					string name = path.Substring(path.IndexOf("avatars/"));
					name = name.Replace("/","");
					fileName = name;
				}
			}catch(Exception){
			}
			return fileName;
		}
		
		/// <summary>
		/// 下载文件
		/// </summary>
		/// <param name="model">
		/// A <see cref="DownloadTaskModel"/>
		/// </param>
		/// <param name="downloadInterface">
		/// A <see cref="HttpDownloadInterface"/>
		/// </param>
		public void downloadFile(DownloadTaskModel model,HttpDownloadInterface downloadInterface)
		{
			// Only one request is tracked, so a new download aborts the previous one before its
			// stream is closed.
			if(null != httpRequest){
				httpRequest.abort();
				httpRequest = null;
			}
			// The cancel flag is reset for each new download; cancelHttp sets it and keeps the
			// aborted request, so that request's callback removes its partial file.
			hasCancelHttp = false;
			Util.closeStream(responseSaveStream);
			string savePath = model.savePath;
			Util.deleteFile(savePath);
			// Each download keeps its own stream, so the callback of an aborted earlier request
			// closes only its own file, never the one a newer download writes.
			FileStream saveStream = File.Open(savePath,FileMode.Create);
			responseSaveStream = saveStream;
			// request keeps this call's instance so the callback can compare it with
			// canceledHttpRequest after httpRequest has moved on.
			FluentHttpRequest request = httpRequest = new FluentHttpRequest()
				.Method("get")
				.BaseUrl(model.url)
				.OnResponseHeadersReceived
				(
					(o,e)=> e.SaveResponseIn(saveStream)
				);
			// Runs when the request completes or is aborted; a non-null path is passed to the
			// interface only when the file is kept.
			httpRequest.ExecuteAsync(delegate(FluentHttpAsyncResult ar) {
				// A cancelled request closes and deletes its file and reports BadRequest with no
				// path.
				if(hasCancelHttp || request == canceledHttpRequest){
					try{
						if(null != saveStream){
							saveStream.Close();
							saveStream=null;
						}
						File.Delete(savePath);
					}catch(Exception e){
						Console.WriteLine("delete file error:"+e);
					}
					if(null != downloadInterface){
						downloadInterface.httpDownloadCallBack(HttpStatusCode.BadRequest,model,null);
					}
					return;
				}
				try{
					//响应结果的对象
					FluentHttpResponse response = ar.Response;
					// A missing response or HttpWebResponse is reported as BadRequest with no
					// path.
					if(null == response || null == response.HttpWebResponse){
						if(null != saveStream){
							saveStream.Close();
							saveStream=null;
						}
						if(null != downloadInterface){
							downloadInterface.httpDownloadCallBack(HttpStatusCode.BadRequest,model,null);
						}
						return;
					}
					// A non-OK status is passed through unchanged, with a null path.
					if(response.HttpWebResponse.StatusCode != HttpStatusCode.OK){
						if(null != saveStream){
							saveStream.Close();
							saveStream=null;
						}
						if(null != downloadInterface){
							downloadInterface.httpDownloadCallBack(response.HttpWebResponse.StatusCode,model,null);
						}
						return;
					}
					if(null != response && null != response.SaveStream){
						response.SaveStream.Close();
						
						try{
							FileInfo finfo = new FileInfo(savePath);
							// Opening the file throws if it is missing or unreadable, which sends
							// control to the catch that reports no path.
							finfo.OpenRead().Close();
							long length = finfo.Length;
							// Bodies of ten bytes or fewer, e.g. an empty response, count as
							// failed: the file is deleted and the path is reported as null.
							if(length>10){
								if(null != downloadInterface){
									downloadInterface.httpDownloadCallBack(response.HttpWebResponse.StatusCode,model,savePath);
								}
							}else{
								File.Delete(savePath);
								if(null != downloadInterface){
									downloadInterface.httpDownloadCallBack(response.HttpWebResponse.StatusCode,model,null);
								}
							}
						}catch(Exception){
							if(null != downloadInterface){
								downloadInterface.httpDownloadCallBack(response.HttpWebResponse.StatusCode,model,null);
							}
						}
					}else{
						if(null != downloadInterface){
							downloadInterface.httpDownloadCallBack(response.HttpWebResponse.StatusCode,model,null);
						}
						return;
					}
				}catch(Exception e){
					Console.WriteLine("downloadFile error:"+e);
					try{
						File.Delete(savePath);
					}catch(Exception){
					}
					if(null != downloadInterface){
						downloadInterface.httpDownloadCallBack(HttpStatusCode.BadRequest,model,null);
					}
				}
			});
		}
		
		/// <summary>
		/// Only sets the flag, keeps the request and aborts it; the file cleanup happens inside the
		/// download callback.
		/// </summary>
		public void cancelHttp()
		{
			hasCancelHttp = true;
			// Captured before httpRequest is cleared below; otherwise the callback would have
			// nothing to compare its request against.
			canceledHttpRequest = httpRequest;
			Console.WriteLine("DownloadUtil cancelHttp");
			if(httpRequest != null){
				httpRequest.abort();
				httpRequest = null;
			}
		}
	}
}
