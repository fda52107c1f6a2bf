// Replacement for the DropNet client library (not obtainable here): the metadata of one entry of
// the account (a folder or a file), with the folder's children in Contents.

using System;
using System.Collections.Generic;

namespace DropNet.Models
{
	public class MetaData
	{
		public MetaData()
		{
			Contents = new List<MetaData>();
		}

		public string Name { get; set; }

		/// <summary>
		/// Account path with forward slashes, e.g. "/Photos/a.png"; "/" for the account's top.
		/// </summary>
		public string Path { get; set; }

		public string Root { get; set; }

		/// <summary>
		/// Human-readable size such as "0 bytes", "512 bytes", "2.3 KB" or "1.5 MB".
		/// </summary>
		public string Size { get; set; }

		public DateTime ModifiedDate { get; set; }

		/// <summary>
		/// Extension of a file with its case kept (".png", ".JPG"); empty for folders.
		/// </summary>
		public string Extension { get; set; }

		public bool Is_Dir { get; set; }

		public List<MetaData> Contents { get; set; }
	}
}
