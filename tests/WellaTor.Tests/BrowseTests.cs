/*
 * Drives the signed-in app through AppRunner to check the file browser: the root listing, moving
 * down and back up through folders, opening texts, pictures and mp3s, refusing other types, and
 * uploading a picture from the album or camera. Each test builds its own AppRunner in a using
 * block, so /Documents starts empty and the account copy is removed afterwards. Some tests delete
 * a file from the account after opening it once and then open it again, to show that the second
 * open uses the copy kept under /Documents/Texts, Photos or Audios. Rows are found by title
 * through Tap, and every check matches the printed text screen or log.
 */
using System;
using System.IO;
using Xunit;

namespace WellaTor.Tests
{
	public class BrowseTests
	{
		[Fact]
		public void TheRootListsIconTitleDateAndSizeAndAFolderTapListsTheFolder()
		{
			using (AppRunner app = new AppRunner()) {
				string root = app.SignedIn().Start().Screen;
				Assert.Contains("Label Label_curr_path \"/\"", root);
				// The date pattern expects a long date: a weekday, a month name, a day number and
				// a four-digit year.
				Assert.Matches(@"file_folder_icon_2\.png \| Label_file_title ""Documents"" \| Label_file_create_date ""\w+day, \w+ \d+, \d{4}", root);
				// The main list gives the size in words ("449 bytes"); the downloaded-files list
				// shows the same file as "449B".
				Assert.Matches(@"file_music_icon\.png \| Label_file_title ""song\.mp3"" \| Label_file_create_date ""[^""]+"" \| Label_file_size ""449 bytes""", root);

				string folder = app.Tap("Documents");
				Assert.Contains("Label Label_curr_path \"Documents\"", folder);
				// In the sample account the Documents folder holds only notes.txt.
				Assert.Contains("ListPanel ListPanel_file_list rows=1", folder);
				Assert.Contains("Label_file_title \"notes.txt\"", folder);
			}
		}

		[Fact]
		public void TheUpButtonAndThePathLabelGoBackUpToTheRoot()
		{
			using (AppRunner app = new AppRunner()) {
				// Folders are added to the account copy before Start so that they appear in the
				// first root listing; C/D gives two levels for the path label to step back
				// through.
				Directory.CreateDirectory(Path.Combine(app.Account, "A"));
				Directory.CreateDirectory(Path.Combine(app.Account, "C", "D"));
				app.SignedIn().Start().Tap("A");
				string up = app.Input("tap up_btn");
				Assert.Contains("Label Label_curr_path \"/\"", up);
				Assert.Contains("Label_file_title \"song.mp3\"", up);

				app.Tap("C");
				Assert.Contains("Label Label_curr_path \"D\"", app.Tap("D"));
				// Each tap on the path label goes up exactly one level, from D to C and then from
				// C to the root.
				Assert.Contains("Label Label_curr_path \"C\"", app.Input("tap Label_curr_path"));
				string top = app.Input("tap Label_curr_path");
				Assert.Contains("Label Label_curr_path \"/\"", top);
				Assert.Contains("Label_file_title \"A\"", top);
			}
		}

		[Fact]
		public void ATextFileIsDownloadedToTextsOrTakenFromThereAndOpensInTheReader()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start();
				// The row is still listed because the listing was loaded at Start, but the
				// download now fails, so a toast is shown and nothing is left in Texts.
				File.Delete(Path.Combine(app.Account, "long.txt"));
				Assert.Contains("Label_toast \"Failed to download file, please try again later.\"", app.Tap("long.txt"));
				Assert.False(File.Exists("/Documents/Texts/long.txt"));

				app.Tap("Documents");
				string reader = app.Tap("notes.txt");
				Assert.StartsWith("== TextReviewScene", reader);
				Assert.Contains("This folder is part of the sample account.", reader);
				Assert.Equal(File.ReadAllText(Path.Combine(app.Account, "Documents", "notes.txt")), File.ReadAllText("/Documents/Texts/notes.txt"));

				app.Input("tap Button_back");
				// With the account copy gone, the reopen can only succeed by reading the copy
				// already saved in /Documents/Texts.
				File.Delete(Path.Combine(app.Account, "Documents", "notes.txt"));
				Assert.StartsWith("== TextReviewScene", app.Tap("notes.txt"));
			}
		}

		[Fact]
		public void APictureIsDownloadedToPhotosOrTakenFromThereAndShownAtItsSize()
		{
			using (AppRunner app = new AppRunner()) {
				// A text file with a .png name checks how an unreadable picture is handled; the
				// app reports it with the same "Image is too big." toast.
				File.WriteAllText(Path.Combine(app.Account, "broken.png"), "no picture in here");
				app.SignedIn().Start();
				string picture = app.Tap("picture.png");
				Assert.StartsWith("== PicShowScene", picture);
				// The scroll panel takes its height from the picture itself rather than from the
				// screen.
				Assert.Contains("ScrollPanel ScrollPanel_1 y=0 height=6", picture);
				Assert.Contains("ImageBox - /Documents/Photos/picture.png", picture);
				Assert.StartsWith("== MainScene", app.Input("tap Button_back"));

				File.Delete(Path.Combine(app.Account, "picture.png"));
				Assert.Contains("ImageBox - /Documents/Photos/picture.png", app.Tap("picture.png"));
				app.Input("tap Button_back");

				Assert.Contains("Label_toast \"Image is too big.\"", app.Tap("broken.png"));
			}
		}

		[Fact]
		public void AnMp3IsDownloadedToAudiosAndPlaysInALoopUntilStopped()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start();
				Assert.Contains("Button Button_music_stop", app.Tap("song.mp3"));
				Assert.Contains("[audio] playing /Documents/Audios/song.mp3 (loop)", app.Output);
				Assert.DoesNotContain("Button_music_stop", app.Input("tap Button_music_stop"));
				Assert.Contains("[audio] stopped /Documents/Audios/song.mp3", app.Output);

				File.Delete(Path.Combine(app.Account, "song.mp3"));
				// The source is gone, so playback has to come from the copy kept in
				// /Documents/Audios.
				Assert.Contains("Button Button_music_stop", app.Tap("song.mp3"));
			}
		}

		[Fact]
		public void AnMp3ThatCannotBePlayedIsDeletedWithAToast()
		{
			using (AppRunner app = new AppRunner()) {
				// After playback fails, the downloaded copy is deleted, so the next tap downloads
				// it again.
				File.WriteAllText(Path.Combine(app.Account, "bad.mp3"), "not a sound at all");
				app.SignedIn().Start();
				string screen = app.Tap("bad.mp3");
				Assert.Contains("Label_toast \"This file can not be played\"", screen);
				Assert.DoesNotContain("Button_music_stop", screen);
				Assert.False(File.Exists("/Documents/Audios/bad.mp3"));
			}
		}

		[Fact]
		public void AnyOtherFileTypeIsNotSupported()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start();
				Assert.Contains("Label_toast \"This file type is not supported\"", app.Tap("archive.zip"));
			}
		}

		[Fact]
		public void APictureFromTheAlbumIsUploadedIntoTheFolderShownAndTheListIsReloaded()
		{
			using (AppRunner app = new AppRunner()) {
				// The upload source sits beside the account folder and outside it, so it is not
				// listed until uploaded; its name is built from the per-run account folder name.
				string picture = Path.Combine(app.Account, "..", Path.GetFileName(app.Account) + "-upload.png");
				File.Copy(Path.Combine(app.Account, "picture.png"), picture);
				app.SignedIn().Start().Tap("Documents");
				Assert.Contains("Button album_btn \"Album\"", app.Input("tap upload_btn"));
				app.Input("tap album_btn");
				// The import dialog waits for a "pick" or "cancel" input line.
				Assert.Contains("[PhotoImportDialog] waiting", app.Output);
				// Picking copies the picture into the folder being shown (Documents), reloads that
				// folder and closes the upload menu.
				string reloaded = app.Input("pick " + picture);
				Assert.True(File.Exists(Path.Combine(app.Account, "Documents", Path.GetFileName(picture))));
				Assert.Contains("Label_file_title \"" + Path.GetFileName(picture) + "\"", reloaded);
				Assert.Contains("Label Label_curr_path \"Documents\"", reloaded);
				Assert.DoesNotContain("album_btn", reloaded);
				Assert.Contains("Label Label_curr_path \"/\"", app.Input("tap up_btn"));
				File.Delete(picture);

				// This upload starts from the root. The picked text file fails with a toast, and
				// no long.txt.png appears in the account root.
				app.Input("tap upload_btn", "tap album_btn");
				string notPicture = Path.Combine(app.Account, "long.txt");
				Assert.Contains("Label_toast \"Image is too big.\"", app.Input("pick " + notPicture));
				Assert.False(File.Exists(Path.Combine(app.Account, "long.txt.png")));

				// Cancelling the album dialog adds nothing, and the menu's cancel button closes
				// the menu without opening the album.
				app.Input("tap upload_btn", "tap album_btn", "cancel");
				Assert.DoesNotContain("album_btn", app.Input("tap upload_btn", "tap cancel_btn"));
			}
		}

		[Fact]
		public void TheCameraSaysNoCameraWhereThereIsNoneElseOpensTheCameraImport()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start();
				// The AppRunner constructor sets PSM_CAMERAS to 0, so the first camera tap finds
				// no camera.
				Assert.Contains("Label_toast \"No camera.\"", app.Input("tap upload_btn", "tap camera_btn"));

				// The variable is changed while the app is running and the next tap opens the
				// camera import, so the camera count is read when the button is tapped; the next
				// AppRunner sets it back to 0.
				Environment.SetEnvironmentVariable("PSM_CAMERAS", "1");
				app.Input("tap upload_btn", "tap camera_btn");
				Assert.Contains("[CameraImportDialog] waiting", app.Output);
				app.Input("cancel");
				// A cancelled camera import never reaches the upload step, so no upload path is
				// logged.
				Assert.DoesNotContain("upload image path", app.Output);
			}
		}
	}
}
