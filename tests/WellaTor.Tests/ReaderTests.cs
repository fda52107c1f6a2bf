/*
 * Opens long.txt or notes.txt from the sample account in TextReviewScene and checks paging, font
 * size and bookmarks through the reader scroll panel's printed y offset and height. Paging moves
 * the panel one view at a time within a window of 5000 characters. Going past either end of a
 * window loads the window next to it. Bookmarks are .bm files under /Documents/Bookmarks, and each
 * one keeps the panel position.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace WellaTor.Tests
{
	public class ReaderTests
	{
		/// <summary>
		/// The caller owns the returned runner and must dispose it; notes.txt is inside the
		/// Documents folder, so that folder is opened first.
		/// </summary>
		static AppRunner OpenText(string title)
		{
			AppRunner app = new AppRunner();
			app.SignedIn().Start();
			if (title == "notes.txt") app.Tap("Documents");
			app.Tap(title);
			return app;
		}

		static string PanelY(string screen)
		{
			// Returns an empty string when the panel line is missing, which then fails the
			// equality checks.
			return Regex.Match(screen, @"txt_read_scrollPanel y=(-?\d+)").Groups[1].Value;
		}

		static string PanelHeight(string screen)
		{
			return Regex.Match(screen, @"txt_read_scrollPanel y=-?\d+ height=(\d+)").Groups[1].Value;
		}

		[Fact]
		public void TheReaderPagesThroughALongTextInWindowsOf5000Characters()
		{
			using (AppRunner app = OpenText("long.txt")) {
				string first = app.Screen;
				Assert.StartsWith("== TextReviewScene", first);
				Assert.Contains("\"Line 001:", first);
				// One Next moves the panel up by 470 in this layout.
				Assert.Equal("-470", PanelY(app.Input("tap Button_page_next")));
				Assert.Equal("0", PanelY(app.Input("tap Button_page_prev")));

				// The window's bottom is reached after five pages; the next one loads the text from
				// character 5000 on.
				string next = app.Input("tap Button_page_next", "tap Button_page_next", "tap Button_page_next", "tap Button_page_next", "tap Button_page_next", "tap Button_page_next");
				// Reads the copy saved under /Documents/Texts to get the characters that should
				// open the second window.
				string text = File.ReadAllText("/Documents/Texts/long.txt");
				Assert.Equal("0", PanelY(next));
				Assert.Contains("\"" + text.Substring(5000, 20), next);
				Assert.DoesNotContain("\"Line 001:", next);

				// At the bottom of the last window, Next stays there.
				string last = app.Input("tap Button_page_next", "tap Button_page_next", "tap Button_page_next", "tap Button_page_next");
				// Worked numbers: the second window opens at y=0, three Next taps reach 3 × -470 =
				// -1410, and the fourth leaves it there.
				Assert.Equal("-1410", PanelY(last));
				Assert.Contains("\"" + text.Substring(5000, 20), last);

				// At its top, Previous loads the window before, placed with its last screen shown:
				// the 480 high view ends at the bottom of the 2575 high panel.
				app.Input("tap Button_page_prev", "tap Button_page_prev", "tap Button_page_prev");
				// Three Previous taps bring y back from -1410 to 0, and this fourth one crosses
				// into the first window.
				string previous = app.Input("tap Button_page_prev");
				Assert.Contains("\"Line 001:", previous);
				Assert.Equal("-2095", PanelY(previous));

				Assert.StartsWith("== MainScene", app.Input("tap Button_back"));
			}
		}

		[Fact]
		public void TheMenuEnlargesAndNarrowsTheFontBy5Within10To40()
		{
			using (AppRunner app = OpenText("notes.txt")) {
				// notes.txt shows five rows, so the panel is five font heights high.
				Assert.Equal("125", PanelHeight(app.Screen));
				string menu = app.Input("tap Button_menu");
				Assert.Contains("Button Button_font_zoom_out \"Enlarge font\"", menu);
				// Worked numbers: the panel is 125 at a font of 25, so one enlargement to 30 gives
				// 5 × 30 = 150.
				Assert.Equal("150", PanelHeight(app.Input("tap Button_font_zoom_out")));
				// At 40 one line of notes.txt wraps: six rows.
				Assert.Equal("240", PanelHeight(app.Input("tap Button_font_zoom_out", "tap Button_font_zoom_out")));
				// 40 is the ceiling, so one more enlargement changes nothing.
				Assert.Equal("240", PanelHeight(app.Input("tap Button_font_zoom_out")));
				// Six steps down from 40 (35, 30, 25, 20, 15, 10) reach the floor of 10, which
				// gives 5 × 10 = 50; the extra row at 40 goes away.
				Assert.Equal("50", PanelHeight(app.Input("tap Button_font_zoom_in", "tap Button_font_zoom_in", "tap Button_font_zoom_in", "tap Button_font_zoom_in", "tap Button_font_zoom_in", "tap Button_font_zoom_in")));
				Assert.Equal("50", PanelHeight(app.Input("tap Button_font_zoom_in")));
				Assert.DoesNotContain("Button_font_zoom_out", app.Input("tap Button_menu_close"));
			}
		}

		[Fact]
		public void ABookmarkIsSavedUnderItsNameAndRestoresItsPlace()
		{
			using (AppRunner app = OpenText("long.txt")) {
				app.Input("tap Button_page_next", "tap Button_menu");
				Assert.Contains("Label Label_1 \"Input bookmark name\"", app.Input("tap Button_add_bookmark"));
				// Saving with an empty name is refused with a toast.
				Assert.Contains("Label_toast \"Bookmark name can not empty\"", app.Input("tap Button_save"));
				string saved = app.Input("type bookmark_name page two", "tap Button_save");
				Assert.Contains("Label_toast \"Save bookmark success\"", saved);
				Assert.DoesNotContain("bookmark_name", saved);
				// The file is named after the bookmark with .bm added; its first line names the
				// text and its second keeps the panel offset -470.
				Assert.Equal(new string[] { "long.txt", "-470", "0", "5000" }, File.ReadAllLines("/Documents/Bookmarks/page two.bm"));

				app.Input("tap Button_page_prev", "tap Button_menu");
				string list = app.Input("tap Button_read_bookmark");
				Assert.Contains("CheckBox page two.bm [ ]", list);
				Assert.Contains("Label - \"page two\"", list);
				// Tapping the entry ticks its checkbox; reading then restores y -470 after
				// Previous had moved the panel back to 0.
				Assert.Contains("CheckBox page two.bm [x]", app.Input("tap page two.bm"));
				Assert.Equal("-470", PanelY(app.Input("tap Button_read_bookmark")));

				// Removing deletes the ticked bookmark file, and the list then shows its empty
				// label.
				string removed = app.Input("tap Button_remove_bookmark");
				Assert.False(File.Exists("/Documents/Bookmarks/page two.bm"));
				Assert.Contains("Label Label_no_bm \"No bookmark\"", removed);
				Assert.DoesNotContain("Button_exit", app.Input("tap Button_exit"));
			}
		}

		[Fact]
		public void TheBookmarkListSaysNoBookmarkForATextWithoutOne()
		{
			using (AppRunner app = OpenText("notes.txt")) {
				Directory.CreateDirectory("/Documents/Bookmarks");
				// This bookmark's first line names long.txt, so the list opened over notes.txt
				// leaves it out.
				File.WriteAllLines("/Documents/Bookmarks/other.bm", new string[] { "long.txt", "0", "0", "5000" });
				string list = app.Input("tap Button_menu", "tap Button_read_bookmark");
				Assert.Contains("Label Label_no_bm \"No bookmark\"", list);
				Assert.DoesNotContain("other.bm", list);
			}
		}
	}
}
