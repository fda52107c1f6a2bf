// Replacement for the FluentHttp library (not obtainable here): a fluent HTTP request sent
// through System.Net's HttpWebRequest in the background, answering once through the callback
// given to ExecuteAsync.

#pragma warning disable SYSLIB0014

using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace FluentHttp
{
	public class FluentHttpRequest
	{
		private string method = "GET";
		private string baseUrl;
		private EventHandler<ResponseHeadersReceivedEventArgs> responseHeadersReceived;
		private FluentHttpHeaders headers = new FluentHttpHeaders();
		private FluentHttpBody body;
		private HttpWebRequest webRequest;

		/// <summary>
		/// Cancelled by abort(), to stop a body that is still arriving.
		/// </summary>
		private CancellationTokenSource abortSource = new CancellationTokenSource();

		/// <summary>
		/// The HTTP method, upper-cased, e.g. "get" is sent as GET.
		/// </summary>
		public FluentHttpRequest Method(string method)
		{
			this.method = method.ToUpperInvariant();
			return this;
		}

		public FluentHttpRequest BaseUrl(string url)
		{
			baseUrl = url;
			return this;
		}

		/// <summary>
		/// Raised once a success response has arrived, before its body is read; the handler
		/// chooses the stream the body is saved in.
		/// </summary>
		public FluentHttpRequest OnResponseHeadersReceived(EventHandler<ResponseHeadersReceivedEventArgs> handler)
		{
			responseHeadersReceived = handler;
			return this;
		}

		public FluentHttpRequest Headers(Action<FluentHttpHeaders> build)
		{
			build(headers);
			return this;
		}

		/// <summary>
		/// Adds to the body; every call appends to the same body, sent as UTF-8.
		/// </summary>
		public FluentHttpRequest Body(Action<FluentHttpBody> build)
		{
			if(null == body){
				body = new FluentHttpBody();
			}
			build(body);
			return this;
		}

		/// <summary>
		/// Sends the request in the background and calls the callback once with the result.
		/// </summary>
		public void ExecuteAsync(Action<FluentHttpAsyncResult> callback)
		{
			// The HttpWebRequest is made here, not in the background, so abort() can reach it at
			// once.
			HttpWebRequest request = null;
			try{
				request = CreateWebRequest();
			}catch(Exception e){
				Console.WriteLine("FluentHttpRequest: cannot create request for " + baseUrl + ": " + e.Message);
			}
			webRequest = request;
			Task.Run(async () => {
				FluentHttpResponse response = (null == request) ? null : await Send(request);
				callback(new FluentHttpAsyncResult(response));
			});
		}

		/// <summary>
		/// Aborts the request; its callback then gets a result with no response.
		/// </summary>
		public void abort()
		{
			HttpWebRequest request = webRequest;
			if(null != request){
				request.Abort();
			}
			abortSource.Cancel();
		}

		/// <summary>
		/// Reads the stream from its current position to the end as UTF-8 text, leaving it open.
		/// </summary>
		public static string ToString(Stream stream)
		{
			using(StreamReader reader = new StreamReader(stream, Encoding.UTF8, false, 4096, true)){
				return reader.ReadToEnd();
			}
		}

		private HttpWebRequest CreateWebRequest()
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseUrl);
			request.Method = method;
			foreach(FluentHttpHeader header in headers.Items){
				SetHeader(request, header.Name, header.Value);
			}
			return request;
		}

		/// <summary>
		/// Restricted headers go to the request's own properties; the rest go to Headers.
		/// </summary>
		private static void SetHeader(HttpWebRequest request, string name, string value)
		{
			switch(name.ToLowerInvariant()){
				case "content-type":
					request.ContentType = value;
					break;
				case "accept":
					request.Accept = value;
					break;
				case "user-agent":
					request.UserAgent = value;
					break;
				case "referer":
					request.Referer = value;
					break;
				default:
					request.Headers[name] = value;
					break;
			}
		}

		/// <summary>
		/// Null when no response arrived; an error status gives a response with no SaveStream.
		/// The async System.Net calls are used because only they end early on Abort.
		/// </summary>
		private async Task<FluentHttpResponse> Send(HttpWebRequest request)
		{
			HttpWebResponse httpResponse;
			try{
				if(null != body){
					byte[] bytes = Encoding.UTF8.GetBytes(body.Text);
					request.ContentLength = bytes.Length;
					using(Stream requestStream = await request.GetRequestStreamAsync()){
						await requestStream.WriteAsync(bytes, 0, bytes.Length);
					}
				}
				httpResponse = (HttpWebResponse)await request.GetResponseAsync();
			}catch(WebException e){
				HttpWebResponse errorResponse = e.Response as HttpWebResponse;
				if(null == errorResponse){
					Console.WriteLine("FluentHttpRequest: no response from " + baseUrl + ": " + e.Message);
					return null;
				}
				errorResponse.GetResponseStream().Close();
				return new FluentHttpResponse(errorResponse);
			}catch(Exception e){
				Console.WriteLine("FluentHttpRequest: " + method + " " + baseUrl + " failed: " + e.Message);
				return null;
			}
			FluentHttpResponse response = new FluentHttpResponse(httpResponse);
			try{
				ResponseHeadersReceivedEventArgs args = new ResponseHeadersReceivedEventArgs();
				if(null != responseHeadersReceived){
					responseHeadersReceived(this, args);
				}
				using(Stream responseStream = httpResponse.GetResponseStream()){
					if(null != args.SaveStream){
						await responseStream.CopyToAsync(args.SaveStream, abortSource.Token);
						args.SaveStream.Flush();
						response.SaveStream = args.SaveStream;
					}
				}
			}catch(Exception e){
				// Aborted while reading, or the save stream was closed meanwhile.
				Console.WriteLine("FluentHttpRequest: reading " + baseUrl + " failed: " + e.Message);
				httpResponse.Dispose();
				return null;
			}
			return response;
		}
	}
}
