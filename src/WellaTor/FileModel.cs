/*
 * A plain data holder describing one file entry: each property simply reads or writes its backing
 * field, with no validation or change tracking. Size and SizeStr are stored independently, so
 * nothing keeps the numeric size and its text in step. ToString formats most of the fields into
 * one string.
 */
using System;

namespace WellaTor
{
	public class FileModel
	{
        private string parent;
        private string title;
        private long createDate;
        private long size;
        private string sizeStr;
        private string url;
        private string path;
        private long version;
        private string md5;
        private FileType fileType;
        private FileContentType fileContentType;
		
		public string Parent {
			get {
				return this.parent;
			}
			set {
				parent = value;
			}
		}
		
		public string Title {
			get {
				return this.title;
			}
			set {
				title = value;
			}
		}
		
		public long CreateDate {
			get {
				return this.createDate;
			}
			set {
				createDate = value;
			}
		}
		
		public long Size {
			get {
				return this.size;
			}
			set {
				size = value;
			}
		}
		
		public string SizeStr {
			get {
				return this.sizeStr;
			}
			set {
				sizeStr = value;
			}
		}

		public string Url {
			get {
				return this.url;
			}
			set {
				url = value;
			}
		}

		public string Path {
			get {
				return this.path;
			}
			set {
				path = value;
			}
		}
		
		public long Version {
			get {
				return this.version;
			}
			set {
				version = value;
			}
		}
		
		public string Md5 {
			get {
				return this.md5;
			}
			set {
				md5 = value;
			}
		}
		
		public FileType FileType {
			get {
				return this.fileType;
			}
			set {
				fileType = value;
			}
		}
		
		public FileContentType FileContentType {
			get {
				return this.fileContentType;
			}
			set {
				fileContentType = value;
			}
		}
		
		/// <summary>
		/// Leaves every field at its default: null strings, zero numbers and the default enum
		/// values.
		/// </summary>
		public FileModel ()
		{
		}

		public override string ToString ()
		{
			// Lists ten fields in a fixed order and omits SizeStr; null strings format as empty
			// text.
			return string.Format ("[FileModel: Parent={0}, Title={1}, CreateDate={2}, Size={3}, Url={4}, Path={5}, Version={6}, Md5={7}, FileType={8}, FileContentType={9}]", Parent, Title, CreateDate, Size, Url, Path, Version, Md5, FileType, FileContentType);
		}
		
		
	}
}
