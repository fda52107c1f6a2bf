/*
 * Checks the downloaded-files list that Button_download opens, built from what already sits in
 * /Documents/Audios, Photos and Texts. Files are copied straight into those folders, so the list
 * can be tested without signing in. Each row opens in the same viewer the browser uses. Log out on
 * this list returns to the screen it was opened from: LoginScene when no sign-in is saved,
 * MainScene otherwise.
 */
using System.IO;
using Xunit;

namespace WellaTor.Tests
{
	public class DownloadedFilesTests
	{
		[Fact]
		public void TheDownloadedFilesListOpensEachKindAndGoesBack()
		{
			using (AppRunner app = new AppRunner()) {
				// The folders are filled before Start, and there is no SignedIn call, so the list
				// is opened from the login screen.
				foreach (string folder in new string[] { "Audios", "Photos", "Texts" }) Directory.CreateDirectory("/Documents/" + folder);
				File.Copy(Path.Combine(app.Account, "song.mp3"), "/Documents/Audios/song.mp3");
				File.Copy(Path.Combine(app.Account, "picture.png"), "/Documents/Photos/picture.png");
				File.Copy(Path.Combine(app.Account, "long.txt"), "/Documents/Texts/long.txt");
				File.Copy(Path.Combine(app.Account, "archive.zip"), "/Documents/Texts/archive.zip");

				string list = app.Start().Input("tap Button_download");
				Assert.StartsWith("== DownloadManagerScene", list);
				Assert.Contains("Label Label_download \"Downloaded\"", list);
				// All four files count as rows, archive.zip included, even though it sits in
				// Texts.
				Assert.Contains("ListPanel ListPanel_file_list rows=4", list);
				// Sizes here use the short form ("449B", "7KB"), unlike the main browser's "449
				// bytes".
				Assert.Matches(@"Label_file_title ""song\.mp3"" \| Label_file_create_date ""[^""]+"" \| Label_file_size ""449B""", list);
				Assert.Contains("Label_file_title \"long.txt\" | Label_file_create_date", list);
				Assert.Contains("Label_file_size \"7KB\"", list);

				Assert.StartsWith("== TextReviewScene", app.Tap("long.txt"));
				Assert.StartsWith("== DownloadManagerScene", app.Input("tap Button_back"));
				Assert.Contains("ImageBox - /Documents/Photos/picture.png", app.Tap("picture.png"));
				app.Input("tap Button_back");
				Assert.Contains("Button Button_music_stop", app.Tap("song.mp3"));
				Assert.Contains("[audio] playing /Documents/Audios/song.mp3 (loop)", app.Output);
				app.Input("tap Button_music_stop");
				Assert.Contains("[audio] stopped /Documents/Audios/song.mp3", app.Output);
				Assert.Contains("Label_toast \"This file type is not supported\"", app.Tap("archive.zip"));
				Assert.StartsWith("== LoginScene", app.Input("tap Button_log_out"));
			}
		}

		[Fact]
		public void TheMainScreenOpensTheListToo()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start().Tap("song.mp3");
				Assert.StartsWith("== DownloadManagerScene", app.Input("tap Button_download"));
				// Opening the list stops the song that was started from the main screen.
				Assert.Contains("[audio] stopped /Documents/Audios/song.mp3", app.Output);
				Assert.Contains("Label_file_title \"song.mp3\"", app.Screen);
				Assert.StartsWith("== MainScene", app.Input("tap Button_log_out"));
			}
		}

		[Fact]
		public void AnMp3ThatCannotBePlayedIsDeletedWithAToast()
		{
			using (AppRunner app = new AppRunner()) {
				Directory.CreateDirectory("/Documents/Audios");
				// The bad file is written straight into Audios; the failed playback deletes it.
				File.WriteAllText("/Documents/Audios/bad.mp3", "not a sound at all");
				app.Start().Input("tap Button_download");
				Assert.Contains("Label_toast \"This file can not be played\"", app.Tap("bad.mp3"));
				Assert.False(File.Exists("/Documents/Audios/bad.mp3"));
			}
		}
	}
}
