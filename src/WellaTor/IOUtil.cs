/*
 * Holds the fixed folders where downloaded pictures, audio, text and bookmarks are saved, and a
 * lazily created shared instance that turns a URL's last path segment into a file name.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using System.Web;

namespace WellaTor
{
	public class IOUtil {
		public const string DEFAULT_PIC_SAVE_FOLDER = "/Documents/Photos";
		public const string DEFAULT_AUDIO_SAVE_FOLDER = "/Documents/Audios";
		public const string DEFAULT_TEXT_SAVE_FOLDER = "/Documents/Texts";
		public const string DEFAULT_BOOKMARK_FOLDER = "/Documents/Bookmarks";
		private static IOUtil _instance;
			
        private IOUtil(){
		}
		
		public static IOUtil getInstance() {
			if(null == _instance) {
				_instance = new IOUtil();
			}
			return _instance;			
		}
		
		public string GetFileNameByUrl(string url) {
			return GetFileNameByUrl(url, true);
		}
		
		public string GetFileNameByUrl(string url, bool encode) {
			if(string.IsNullOrEmpty(url))
				return url;
			// With no slash, idx is -1 and the whole string is kept; a trailing slash, as in
			// "a/b/", gives an empty name.
			int idx = url.LastIndexOf("/");
			string fileName = url.Substring(idx+1, url.Length - idx - 1);
			if(encode) {
				fileName = HttpUtility.UrlEncode(fileName);
			}
			return fileName;
		}
	}
}
