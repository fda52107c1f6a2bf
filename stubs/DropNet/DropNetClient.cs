// Replacement for the DropNet client library (not obtainable here): a Dropbox client whose account
// is the folder of this machine named by the DROPBOX_ROOT environment variable. Every call does its
// work synchronously and answers through exactly one of its two callbacks before it returns.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using DropNet.Exceptions;
using DropNet.Models;
using RestSharp;

namespace DropNet
{
	public class DropNetClient
	{
		public enum AuthenticationMethod
		{
			OAuth1,
			OAuth2
		}

		private const string ROOT_VARIABLE = "DROPBOX_ROOT";
		private const string AUTHORIZE_URL = "https://www.dropbox.com/1/oauth/authorize";

		/// <summary>
		/// Request token issued by GetTokenAsync; GetAccessTokenAsync needs it.
		/// </summary>
		private UserLogin requestToken;

		/// <summary>
		/// The access token and secret this client signs in with.
		/// </summary>
		private UserLogin Login { get; set; }

		/// <summary>
		/// A client with no login yet; sign in with GetTokenAsync and GetAccessTokenAsync. The key,
		/// secret and method are not needed by this stand-in, which has no server.
		/// </summary>
		public DropNetClient(string apiKey, string appSecret, AuthenticationMethod method)
		{
		}

		/// <summary>
		/// A client signed in with a saved access token and secret.
		/// </summary>
		public DropNetClient(string apiKey, string appSecret, string userToken, string userSecret)
		{
			Login = new UserLogin { Token = userToken, Secret = userSecret };
		}

		/// <summary>
		/// Answers the metadata of a folder, with one entry per child in Contents, or of a file,
		/// with empty Contents.
		/// </summary>
		public void GetMetaDataAsync(string path, Action<MetaData> success, Action<DropboxException> failure)
		{
			string accountPath = ToAccountPath(path);
			string localPath = ToLocalPath(accountPath);
			MetaData metaData = null;
			if(null != localPath && Directory.Exists(localPath)){
				DirectoryInfo folder = new DirectoryInfo(localPath);
				metaData = CreateMetaData(accountPath, folder);
				List<FileSystemInfo> children = new List<FileSystemInfo>();
				children.AddRange(SortByName(folder.GetDirectories()));
				children.AddRange(SortByName(folder.GetFiles()));
				foreach(FileSystemInfo child in children){
					metaData.Contents.Add(CreateMetaData(ChildPath(accountPath, child.Name), child));
				}
			}else if(null != localPath && File.Exists(localPath)){
				metaData = CreateMetaData(accountPath, new FileInfo(localPath));
			}
			if(null == metaData){
				failure(NotFound(accountPath));
				return;
			}
			success(metaData);
		}

		/// <summary>
		/// Answers the file's bytes in RawBytes, the same bytes as UTF-8 text in Content, and
		/// status OK.
		/// </summary>
		public void GetFileAsync(string path, Action<IRestResponse> success, Action<DropboxException> failure)
		{
			string accountPath = ToAccountPath(path);
			string localPath = ToLocalPath(accountPath);
			if(null == localPath || !File.Exists(localPath)){
				failure(NotFound(accountPath));
				return;
			}
			RestResponse response = new RestResponse();
			response.RawBytes = File.ReadAllBytes(localPath);
			response.Content = Encoding.UTF8.GetString(response.RawBytes);
			response.StatusCode = HttpStatusCode.OK;
			success(response);
		}

		/// <summary>
		/// Copies the local file into the account folder named by path, under the local file's
		/// name, replacing any file of that name, and answers the new file's metadata.
		/// </summary>
		public void UploadFileAsync(string path, FileInfo localFile, Action<MetaData> success, Action<DropboxException> failure)
		{
			string folderPath = ToAccountPath(path);
			string localFolder = ToLocalPath(folderPath);
			if(null == localFolder || !Directory.Exists(localFolder)){
				failure(NotFound(folderPath));
				return;
			}
			if(!File.Exists(localFile.FullName)){
				failure(Error(HttpStatusCode.NotFound, "Local file '" + localFile.FullName + "' not found"));
				return;
			}
			string target = Path.Combine(localFolder, localFile.Name);
			// Copying a file onto itself would be pointless; it is already in place.
			if(!string.Equals(Path.GetFullPath(target), Path.GetFullPath(localFile.FullName), StringComparison.Ordinal)){
				File.Copy(localFile.FullName, target, true);
			}
			success(CreateMetaData(ChildPath(folderPath, localFile.Name), new FileInfo(target)));
		}

		/// <summary>
		/// Issues a fresh request token and secret and keeps them on this client; fails with 401
		/// when there is no account to sign in to (DROPBOX_ROOT unset or missing).
		/// </summary>
		public void GetTokenAsync(Action<UserLogin> success, Action<DropboxException> failure)
		{
			if(null == ToLocalPath("/")){
				failure(Error(HttpStatusCode.Unauthorized, "No account to sign in to"));
				return;
			}
			requestToken = NewToken();
			success(requestToken);
		}

		/// <summary>
		/// The address where the user approves this client's request token.
		/// </summary>
		public string BuildAuthorizeUrl(string callbackUrl)
		{
			string token = (null == requestToken) ? "" : requestToken.Token;
			string url = AUTHORIZE_URL + "?oauth_token=" + Uri.EscapeDataString(token);
			if(!string.IsNullOrEmpty(callbackUrl)){
				url += "&oauth_callback=" + Uri.EscapeDataString(callbackUrl);
			}
			return url;
		}

		/// <summary>
		/// Exchanges this client's request token for a fresh access token, which becomes the
		/// client's login; fails with 401 when GetTokenAsync has not been called on this client.
		/// </summary>
		public void GetAccessTokenAsync(Action<UserLogin> success, Action<DropboxException> failure)
		{
			if(null == requestToken){
				failure(Error(HttpStatusCode.Unauthorized, "No request token; call GetTokenAsync first"));
				return;
			}
			Login = NewToken();
			success(Login);
		}

		private static UserLogin NewToken()
		{
			return new UserLogin { Token = Guid.NewGuid().ToString("N"), Secret = Guid.NewGuid().ToString("N") };
		}

		/// <summary>
		/// "/" followed by the path's non-empty segments, e.g. "Photos//a.png" becomes
		/// "/Photos/a.png" and "" becomes "/".
		/// </summary>
		private static string ToAccountPath(string path)
		{
			string[] parts = (path ?? "").Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries);
			return "/" + string.Join("/", parts);
		}

		private static string ChildPath(string folderPath, string name)
		{
			return ("/" == folderPath) ? "/" + name : folderPath + "/" + name;
		}

		/// <summary>
		/// The local path of an account path, read against DROPBOX_ROOT at each call; null when
		/// the variable is unset or its folder does not exist.
		/// </summary>
		private static string ToLocalPath(string accountPath)
		{
			string root = Environment.GetEnvironmentVariable(ROOT_VARIABLE);
			if(string.IsNullOrEmpty(root) || !Directory.Exists(root)){
				Console.WriteLine("DropNetClient: " + ROOT_VARIABLE + " is unset or not a folder: " + root);
				return null;
			}
			return Path.Combine(root, accountPath.TrimStart('/'));
		}

		private static List<T> SortByName<T>(T[] entries) where T : FileSystemInfo
		{
			List<T> list = new List<T>(entries);
			list.Sort((a, b) => {
				int order = string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
				return (0 != order) ? order : string.CompareOrdinal(a.Name, b.Name);
			});
			return list;
		}

		private static MetaData CreateMetaData(string accountPath, FileSystemInfo entry)
		{
			bool isFolder = entry is DirectoryInfo;
			MetaData metaData = new MetaData();
			metaData.Name = accountPath.Substring(accountPath.LastIndexOf('/') + 1);
			metaData.Path = accountPath;
			metaData.Root = "dropbox";
			metaData.Size = FormatSize(isFolder ? 0 : ((FileInfo)entry).Length);
			metaData.ModifiedDate = entry.LastWriteTime;
			metaData.Extension = isFolder ? "" : Path.GetExtension(accountPath);
			metaData.Is_Dir = isFolder;
			return metaData;
		}

		/// <summary>
		/// "N bytes" under 1024, else one decimal with the unit, e.g. "2.3 KB" or "1.5 MB".
		/// </summary>
		private static string FormatSize(long bytes)
		{
			if(bytes < 1024){
				return bytes + " bytes";
			}
			string[] units = { "KB", "MB", "GB", "TB" };
			double value = bytes / 1024.0;
			int unit = 0;
			// A value that would print as 1024.0 moves up to the next unit.
			while(Math.Round(value, 1, MidpointRounding.AwayFromZero) >= 1024 && unit < units.Length - 1){
				value /= 1024;
				unit++;
			}
			return value.ToString("0.0", CultureInfo.InvariantCulture) + " " + units[unit];
		}

		private static DropboxException NotFound(string accountPath)
		{
			return Error(HttpStatusCode.NotFound, "Path '" + accountPath + "' not found");
		}

		private static DropboxException Error(HttpStatusCode status, string message)
		{
			RestResponse response = new RestResponse();
			response.StatusCode = status;
			response.Content = "{\"error\": \"" + message.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}";
			response.RawBytes = Encoding.UTF8.GetBytes(response.Content);
			return new DropboxException(response);
		}
	}
}
