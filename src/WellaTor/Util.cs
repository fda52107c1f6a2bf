/*
 * Static helpers for the file list. They close a stream and delete a file, each doing nothing when
 * the stream is null or the file is absent. They also map a file name's extension to FileType and
 * FileContentType, and a FileType to an icon path under FILE_TYPE_ICON_FOLDER.
 */
using System;
using System.IO;

namespace WellaTor
{
	public class Util
	{
		public const string FILE_TYPE_ICON_FOLDER = "/Application/assets/FileType/";
		
		public static void closeStream(Stream stream)
		{
			if (null != stream) {
				stream.Close();
			}
		}
		
		public static void deleteFile(string path)
		{
			if (File.Exists(path)) {
				File.Delete(path);
			}
		}
		
		/// <summary>
		/// Sets FileType and FileContentType from the extension of the model's Title. The matches
		/// are exact and case-sensitive, as in MainScene.GetFileList; a file without an extension
		/// is OTHER.
		/// </summary>
		public static void GetFileTypeByFileName(FileModel model)
		{
			// Path.GetExtension keeps the dot and the letter case. For example, "a.PNG" gives
			// ".PNG", which matches no case below and becomes OTHER. A name with no extension
			// gives an empty string, which is also OTHER.
			string ext = Path.GetExtension(model.Title);
			switch (ext) {
				case ".png":
					model.FileContentType = FileContentType.Photo;
					model.FileType = FileType.PNG;
					break;
				case ".jpg":
					model.FileContentType = FileContentType.Photo;
					model.FileType = FileType.JPG;
					break;
				case ".gif":
					model.FileContentType = FileContentType.Photo;
					model.FileType = FileType.GIF;
					break;
				case ".bmp":
					model.FileContentType = FileContentType.Photo;
					model.FileType = FileType.BMP;
					break;
				// Both spellings of the TIFF extension end in the same FileType.
				case ".tif":
				case ".tiff":
					model.FileContentType = FileContentType.Photo;
					model.FileType = FileType.TIFF;
					break;
				case ".mp3":
					model.FileContentType = FileContentType.Music;
					model.FileType = FileType.MP3;
					break;
				case ".txt":
					model.FileContentType = FileContentType.Text;
					model.FileType = FileType.TEXT;
					break;
				default:
					model.FileContentType = FileContentType.Other;
					model.FileType = FileType.OTHER;
					break;
			}
		}
		
		public static string GetFileTypeImagePath(FileType fileType)
		{
			// All five image types share one picture icon. Any value not listed, OTHER included,
			// gets the generic icon.
			switch (fileType) {
				case FileType.Folder:
					return FILE_TYPE_ICON_FOLDER + "file_folder_icon_2.png";
				case FileType.PNG:
				case FileType.JPG:
				case FileType.GIF:
				case FileType.BMP:
				case FileType.TIFF:
					return FILE_TYPE_ICON_FOLDER + "file_picture_icon.png";
				case FileType.MP3:
					return FILE_TYPE_ICON_FOLDER + "file_music_icon.png";
				case FileType.TEXT:
					return FILE_TYPE_ICON_FOLDER + "file_text_icon.png";
				default:
					return FILE_TYPE_ICON_FOLDER + "file_other_icon.png";
			}
		}
	}
}
