/*
 * Makes the test class itself the callback target for NetworkUtil (one "key:body" string per
 * reply) and DownloadUtil (status, task model and save path). Each callback is queued on a
 * blocking collection, and Answer or Download waits up to 5 seconds for the next one. The
 * constructor starts an HttpListener on a free loopback port and serves it from a single
 * background thread, one request at a time; xUnit creates a new instance for each test, so each
 * test gets its own server. NetworkUtil and DownloadUtil are taken through getInstance and kept
 * across tests. Dispose releases any /slow request before closing the listener.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace WellaTor.Tests
{
	/// <summary>
	/// NetworkUtil and DownloadUtil against an HTTP server on 127.0.0.1: /echo answers the
	/// method, Authorization, Content-Type and body; /file 100 bytes; /tiny 4 bytes; /slow waits
	/// until the test lets it go; anything else 404.
	/// </summary>
	public sealed class NetworkTests : IDisposable, HttpInterface, HttpDownloadInterface
	{
		readonly HttpListener server = new HttpListener();
		/// <summary>
		/// A /slow request blocks on this gate until a test or Dispose sets it, or for at most 5
		/// seconds.
		/// </summary>
		readonly ManualResetEventSlim slow = new ManualResetEventSlim();
		/// <summary>
		/// Each NetworkUtil callback is stored as "key:response", with a null response written as
		/// the word null.
		/// </summary>
		readonly BlockingCollection<string> answers = new BlockingCollection<string>();
		/// <summary>
		/// Each DownloadUtil callback is stored as { status, model, savePath }, so indexes 0, 1 and
		/// 2 are read by the tests.
		/// </summary>
		readonly BlockingCollection<object[]> downloads = new BlockingCollection<object[]>();
		readonly string url;

		public NetworkTests()
		{
			// Port 0 asks the system for a free port; the listener is stopped again at once so
			// that HttpListener can bind that port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			server.Prefixes.Add(url);
			server.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (server.IsListening) {
				HttpListenerContext context;
				try {
					// GetContext throws once the listener is stopped or closed, which ends this
					// thread.
					context = server.GetContext();
				} catch (Exception) {
					return;
				}
				// The body is read before the reply so that /echo can send it back.
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				string path = context.Request.Url.AbsolutePath;
				string answer = null;
				if (path == "/echo") {
					// Missing headers come out empty, so a plain GET echoes "GET|||".
					answer = context.Request.HttpMethod + "|" + context.Request.Headers["Authorization"] + "|" + context.Request.ContentType + "|" + body;
				} else if (path == "/file") {
					answer = new string('x', 100);
				} else if (path == "/tiny") {
					answer = "tiny";
				} else if (path == "/slow") {
					slow.Wait(5000);
					answer = new string('s', 100);
				}
				// Unknown paths get a 404 with the body "missing".
				if (answer == null) context.Response.StatusCode = 404;
				byte[] bytes = System.Text.Encoding.UTF8.GetBytes(answer ?? "missing");
				// The client may already have aborted; the write error is ignored so that serving
				// continues.
				try {
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				} catch (Exception) {
				}
			}
		}

		void HttpInterface.httpCallBack(int key, string responseStr)
		{
			answers.Add(key + ":" + (responseStr ?? "null"));
		}

		void HttpDownloadInterface.httpDownloadCallBack(HttpStatusCode statusCode, DownloadTaskModel model, string savePath)
		{
			downloads.Add(new object[] { statusCode, model, savePath });
		}

		string Answer()
		{
			string answer;
			// Fails the test when no callback arrives within 5000 ms.
			Assert.True(answers.TryTake(out answer, 5000), "no answer");
			return answer;
		}

		object[] Download()
		{
			object[] download;
			Assert.True(downloads.TryTake(out download, 5000), "no download answer");
			return download;
		}

		public void Dispose()
		{
			// Releases a waiting /slow reply first so the serving thread can finish before the
			// listener is closed.
			slow.Set();
			server.Close();
		}

		[Fact]
		public void NetworkUtilSendsGetFormPostJsonPostAndDeleteAndAnswersTheBody()
		{
			NetworkUtil network = NetworkUtil.getInstance();
			network.httpGet(url + "echo", 1, this);
			Assert.Equal("1:GET|||", Answer());
			network.httpPost(url + "echo", 2, new Dictionary<string, object> { { "name", "a b&c" }, { "n", 5 } }, "tok", this);
			// Form fields are URL-encoded (space becomes '+', '&' becomes %26, and the int 5
			// becomes "5"); the token is sent as the whole Authorization value.
			Assert.Equal("2:POST|tok|application/x-www-form-urlencoded|name=a+b%26c&n=5", Answer());
			// httpPostJson takes the method as an argument, and a null token sends no
			// Authorization header.
			network.httpPostJson(url + "echo", "PUT", 3, "{\"a\":1}", null, this);
			Assert.Equal("3:PUT||application/json|{\"a\":1}", Answer());
			network.httpDelete(url + "echo", 4, "tok", this);
			Assert.Equal("4:DELETE|tok||", Answer());
		}

		[Fact]
		public void NetworkUtilAnswersAStatusNameForAnErrorAndNullWithoutAResponse()
		{
			NetworkUtil network = NetworkUtil.getInstance();
			network.httpGet(url + "nothing", 5, this);
			// On an error status the callback gets the status name instead of the body.
			Assert.Equal("5:NotFound", Answer());

			network.httpGet(url + "slow", 6, this);
			// The pause lets the request reach /slow before cancelHttp aborts it, and the aborted
			// request answers null.
			Thread.Sleep(200);
			network.cancelHttp();
			Assert.Equal("6:null", Answer());

			// With the server stopped the connection fails, which also answers null.
			server.Stop();
			network.httpGet(url + "echo", 7, this);
			Assert.Equal("7:null", Answer());
		}

		[Fact]
		public void NetworkUtilDownloadsAFileAndDropsAReplyOf10BytesOrLess()
		{
			NetworkUtil network = NetworkUtil.getInstance();
			network.downloadFile("/Documents/net.bin", url + "file", 8, this);
			Assert.Equal("8:/Documents/net.bin", Answer());
			Assert.Equal(100, new FileInfo("/Documents/net.bin").Length);

			// The 4-byte "tiny" reply is dropped: the answer is null and the file from the
			// previous download is deleted.
			network.downloadFile("/Documents/net.bin", url + "tiny", 9, this);
			Assert.Equal("9:null", Answer());
			Assert.False(File.Exists("/Documents/net.bin"));

			network.downloadFile("/Documents/net.bin", url + "nothing", 10, this);
			Assert.Equal("10:null", Answer());
		}

		/// <summary>
		/// Runs the action while queued work holds every pool thread, so the answer of a request
		/// that the action aborts comes only after the action has returned.
		/// </summary>
		static void WhileThePoolIsHeld(Action action)
		{
			ManualResetEventSlim hold = new ManualResetEventSlim();
			// Releasing hold in finally frees the queued items even if the action throws.
			for (int i = 0; i < 64; i++) ThreadPool.QueueUserWorkItem(_ => hold.Wait());
			try {
				action();
			} finally {
				hold.Set();
			}
		}

		[Fact]
		public void AnAbortedDownloadsLateAnswerLeavesTheNextDownloadItsFile()
		{
			// /slow holds the server, so the next download waits until the test lets it go.
			NetworkUtil network = NetworkUtil.getInstance();
			// The first download blocks on /slow; the second is started while the pool is held, so
			// the first one's late null answer arrives after the second has begun.
			network.downloadFile("/Documents/first.bin", url + "slow", 11, this);
			Thread.Sleep(200);
			WhileThePoolIsHeld(() => network.downloadFile("/Documents/second.bin", url + "file", 12, this));
			Assert.Equal("11:null", Answer());
			// The single serving thread is still busy with /slow, so the second download only goes
			// through once the gate opens; its file must still hold all 100 bytes.
			slow.Set();
			Assert.Equal("12:/Documents/second.bin", Answer());
			Assert.Equal(100, new FileInfo("/Documents/second.bin").Length);

			// The gate is closed again to repeat the same race with DownloadUtil.
			slow.Reset();
			DownloadUtil downloader = DownloadUtil.getInstance();
			downloader.downloadFile(new DownloadTaskModel { url = url + "slow", savePath = "/Documents/first.bin" }, this);
			Thread.Sleep(200);
			DownloadTaskModel next = new DownloadTaskModel { url = url + "file", savePath = "/Documents/second.bin" };
			WhileThePoolIsHeld(() => downloader.downloadFile(next, this));
			Assert.Null(Download()[2]);
			slow.Set();
			object[] done = Download();
			// The callback hands back the same task instance that was passed in, not a copy.
			Assert.Same(next, done[1]);
			Assert.Equal("/Documents/second.bin", done[2]);
			Assert.Equal(100, new FileInfo("/Documents/second.bin").Length);
		}

		[Fact]
		public void DownloadUtilSavesATaskAndAnswersStatusAndPath()
		{
			DownloadTaskModel task = new DownloadTaskModel { url = url + "file", savePath = "/Documents/task.bin" };
			DownloadUtil.getInstance().downloadFile(task, this);
			object[] done = Download();
			Assert.Equal(HttpStatusCode.OK, done[0]);
			Assert.Same(task, done[1]);
			Assert.Equal("/Documents/task.bin", done[2]);
			Assert.Equal(100, new FileInfo("/Documents/task.bin").Length);
		}

		[Fact]
		public void DownloadUtilAnswersErrorsTinyRepliesAndCancelsWithoutAPath()
		{
			DownloadUtil downloader = DownloadUtil.getInstance();
			downloader.downloadFile(new DownloadTaskModel { url = url + "nothing", savePath = "/Documents/task.bin" }, this);
			object[] missing = Download();
			Assert.Equal(HttpStatusCode.NotFound, missing[0]);
			Assert.Null(missing[2]);

			downloader.downloadFile(new DownloadTaskModel { url = url + "tiny", savePath = "/Documents/task.bin" }, this);
			object[] tiny = Download();
			Assert.Equal(HttpStatusCode.OK, tiny[0]);
			Assert.Null(tiny[2]);
			Assert.False(File.Exists("/Documents/task.bin"));

			downloader.downloadFile(new DownloadTaskModel { url = url + "slow", savePath = "/Documents/task.bin" }, this);
			Thread.Sleep(200);
			downloader.cancelHttp();
			object[] canceled = Download();
			// A cancelled download reports BadRequest with no path and leaves no file.
			Assert.Equal(HttpStatusCode.BadRequest, canceled[0]);
			Assert.Null(canceled[2]);
			Assert.False(File.Exists("/Documents/task.bin"));
		}

		[Fact]
		public void DownloadUtilBuildsItsFolderPaths()
		{
			DownloadUtil downloader = DownloadUtil.getInstance();
			// The path follows /Documents/miximg/<id>/<id>_<size>.png, and the call creates the id
			// folder.
			Assert.Equal("/Documents/miximg/m1/m1_big.png", downloader.getDownloadMixImgPath("m1", "big"));
			Assert.True(Directory.Exists("/Documents/miximg/m1"));
			Assert.Equal("/Documents/track/t9.mp3", downloader.getDownloadTrackPath("t9"));
			// An empty URL gives no path.
			Assert.Null(downloader.getDownloadAvaterPath(""));
			// For a URL with an avatars path, the name joins "avatars", "12" and "a", ends in .jpg
			// and drops the query.
			Assert.Equal("/Documents/avaterimg/avatars12a.jpg", downloader.getDownloadAvaterPath("http://x/avatars/12/a.jpg?size=1"));
			// Other URLs get a 36-character GUID-style name under avaterimg.
			Assert.Matches(@"^/Documents/avaterimg/[0-9a-f-]{36}\.jpg$", downloader.getDownloadAvaterPath("http://x/people/a.jpg"));
		}
	}
}
