using System;
using System.IO;
using Sce.PlayStation.Core.Environment;
using FluentHttp;
using System.Net;
using System.Collections.Generic;

namespace WellaTor
{
	/// <summary>
	/// Singleton wrapper for app requests; it keeps at most one request in flight, since starting a
	/// new one aborts the previous request and closes its save stream.
	/// </summary>
	public class NetworkUtil
	{
		public const string SERVER_BASE_URL = "http://cloud.example";
		
		private NetworkUtil(){}
		
		private FluentHttpRequest httpRequest;

		private FileStream  responseSaveStream;
		
		private static NetworkUtil _instance;
		
		public static NetworkUtil getInstance()
		{
			if(null == _instance){
				_instance = new NetworkUtil();
			}
			return _instance;
		}

		/// <summary>
		/// 需要传token
		/// </summary>
		/// <param name="url">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="method">
		/// A <see cref="System.String"/>
		/// </param>
		public void doHttpRequest(string url,string method,string contentType,int key,Dictionary<string,object> paramDic,string requestBody,string token,HttpInterface httpInterface)
		{
			// A new request aborts the previous one first, so only the latest caller's request
			// keeps running; the shared response file is also reused.
			if(httpRequest != null){
				httpRequest.abort();
				httpRequest = null;
			}
			// The previous save stream is closed before the file is recreated, because File.Open
			// with FileMode.Create on the same path would fail while the old handle is still open.
			Util.closeStream(responseSaveStream);
			var savePath = "/Documents/httpstream.txt";
			// Every response body is buffered in this one file and read back after completion, so
			// two overlapping requests would overwrite each other's body.
			responseSaveStream = File.Open(savePath,FileMode.Create);
			httpRequest = new FluentHttpRequest()
				.Method(method)
				.BaseUrl(url)
				.OnResponseHeadersReceived
				(
					(o,e)=> e.SaveResponseIn(responseSaveStream)
				);
			// Headers are added in one chain per case so that Authorization and Content-Type are
			// each set at most once; the token is sent after a single leading space.
			if(null != token && null != contentType){
					httpRequest.Headers(h => h.Add("Authorization", " "+token).Add("Content-Type", contentType));
			}else if(null != token){
				httpRequest.Headers(h => h.Add("Authorization", " "+token));
			}else if(null != contentType){
				httpRequest.Headers(h => h.Add("Content-Type", contentType));
			}
			// Form fields and a raw body are both appended when both are given; the shown wrappers
			// only ever pass one of them.
			if(null != paramDic){
				httpRequest.Body(body => body.Append(paramDic));
			}
			if(null != requestBody){
				httpRequest.Body(body => body.Append(requestBody));
			}
			httpRequest.ExecuteAsync(delegate(FluentHttpAsyncResult ar) {
				string ret=null;
				//响应结果的对象
				FluentHttpResponse response = ar.Response;
				// No response object means the request failed or was aborted; the callback still
				// fires with a null result so callers are always answered.
				if(null == response || null == response.HttpWebResponse){
					if(null != httpInterface){
						httpInterface.httpCallBack(key,ret);
					}
					return;
				}
				// The body is read back only from a seekable save stream, rewound to the start
				// first; otherwise a non-OK status is reported as its status name, such as
				// "NotFound", in place of a body.
				if(null!= response && null != response.SaveStream && response.SaveStream.CanSeek){
					response.SaveStream.Seek(0,SeekOrigin.Begin);
				}else{
					if(null != httpInterface){
						if(response.HttpWebResponse.StatusCode!=HttpStatusCode.OK){
							httpInterface.httpCallBack(key,response.HttpWebResponse.StatusCode.ToString());
						}else{
							httpInterface.httpCallBack(key,ret);
						}
					}
					return;
				}
				ret = FluentHttpRequest.ToString(response.SaveStream);
				if(null != httpInterface){
					httpInterface.httpCallBack(key,ret);
				}
			});
		}

		/// <summary>
		/// Shorthand with no content type and no body, used for GET and DELETE.
		/// </summary>
		public void doHttpRequest(string url,string method,int key,string token,HttpInterface httpInterface)
		{
			doHttpRequest(url,method,null,key,null,null,token,httpInterface);
		}
		
		
		/// <summary>
		/// GET with no token, so no Authorization header is sent.
		/// </summary>
		public void httpGet(string url,int key,HttpInterface httpInterface)
		{
			doHttpRequest(url,"get",key,null,httpInterface);
		}
		
		public void httpGet(string url,int key,string token,HttpInterface httpInterface)
		{
			doHttpRequest(url,"get",key,token,httpInterface);
		}
		
		public void httpDelete(string url,int key,string token,HttpInterface httpInterface)
		{
			doHttpRequest(url,"DELETE",key,token,httpInterface);
		}
		
		/// <summary>
		/// Form POST without a token; paramDic is sent as a url-encoded body.
		/// </summary>
		public void httpPost(string url,int key,Dictionary<string,object> paramDic,HttpInterface httpInterface)
		{
			doHttpRequest(url,"POST","application/x-www-form-urlencoded",key,paramDic,null,null,httpInterface);
		}
		
		/// <summary>
		/// 带json请求体的Post
		/// </summary>
		/// <param name="url">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="method">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="key">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="requestBody">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="token">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="httpInterface">
		/// A <see cref="HttpInterface"/>
		/// </param>
		public void httpPostJson(string url,string method,int key,string requestBody,string token,HttpInterface httpInterface)
		{
			// The caller picks the method, so this also serves PUT-style requests carrying a JSON
			// body.
			doHttpRequest(url,method,"application/json",key,null,requestBody,token,httpInterface);
		}
		
		/// <summary>
		/// 带token的POSt 请求
		/// </summary>
		/// <param name="url">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="key">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="paramDic">
		/// A <see cref="Dictionary<System.String, System.Object>"/>
		/// </param>
		/// <param name="token">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="httpInterface">
		/// A <see cref="HttpInterface"/>
		/// </param>
		public void httpPost(string url,int key,Dictionary<string,object> paramDic,string token,HttpInterface httpInterface)
		{
			doHttpRequest(url,"POST","application/x-www-form-urlencoded",key,paramDic,null,token,httpInterface);
		}
		
		
		/// <summary>
		/// 下载文件
		/// </summary>
		/// <param name="savePath">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="url">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="key">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="httpInterface">
		/// A <see cref="HttpInterface"/>
		/// </param>
		public void downloadFile(string savePath,string url,int key,HttpInterface httpInterface)
		{
			// Shares httpRequest and responseSaveStream with doHttpRequest, so a download cancels
			// any pending API call and the reverse.
			if(null != httpRequest){
				httpRequest.abort();
				httpRequest = null;
			}
			Util.closeStream(responseSaveStream);
			// Any existing file is deleted before writing, so a failed download never leaves the
			// old content looking current.
			Util.deleteFile(savePath);
			// Each download keeps its own stream, so the callback of an aborted earlier request
			// closes only its own file, never the one a newer download writes.
			FileStream saveStream = File.Open(savePath,FileMode.Create);
			responseSaveStream = saveStream;
			httpRequest = new FluentHttpRequest()
				.Method("get")
				.BaseUrl(url)
				.OnResponseHeadersReceived
				(
					(o,e)=> e.SaveResponseIn(saveStream)
				);
			httpRequest.ExecuteAsync(delegate(FluentHttpAsyncResult ar) {
				//响应结果的对象
				FluentHttpResponse response = ar.Response;
				// On failure the partial file stays on disk; only its stream is closed.
				if(null == response || null == response.HttpWebResponse || response.HttpWebResponse.StatusCode != HttpStatusCode.OK){
					if(null != saveStream){
						saveStream.Close();
						saveStream=null;
					}
					if(null != httpInterface){
						httpInterface.httpCallBack(key,null);
					}
					return;
				}
				if(null!= response && null != response.SaveStream){
					response.SaveStream.Close();
				
					try{
						FileInfo finfo = new FileInfo(savePath);
						// Opening and closing the file for reading confirms it is readable; an
						// exception here is reported as a failed download.
						finfo.OpenRead().Close();
						long length = finfo.Length;
						// A body of 10 bytes or less is treated as no real file; for example a
						// 4-byte reply is deleted and reported as null.
						if(length>10){
							if(null != httpInterface){
								httpInterface.httpCallBack(key,savePath);
							}
						}else{
							File.Delete(savePath);
							if(null != httpInterface){
								httpInterface.httpCallBack(key,null);
							}
						}
					}catch(Exception){
						if(null != httpInterface){
							httpInterface.httpCallBack(key,null);
						}
					}
				}else{
					if(null != httpInterface){
						httpInterface.httpCallBack(key,null);
					}
					return;
				}
			});
		}
		
		
		/// <summary>
		/// Aborts the current request and releases the shared response file; the pending callback
		/// may still fire with a null result.
		/// </summary>
		public void cancelHttp()
		{
			if(httpRequest != null){
				httpRequest.abort();
				httpRequest = null;
			}
			Util.closeStream(responseSaveStream);
		}
	}
}
