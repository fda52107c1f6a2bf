/*
 * Covers startup, sign-in, the choice of string table, help, log out and feedback through
 * AppRunner. Without a saved token and secret the app lands on LoginScene; with them it lands on
 * MainScene. Some buttons exist only in the portrait layout, so those tests build the scene by
 * hand and show it through AppRunner.Show. A tap on a hidden widget is logged to the error stream
 * instead of acting.
 */
using System.IO;
using Xunit;

namespace WellaTor.Tests
{
	public class StartAndSignInTests
	{
		[Fact]
		public void StartShowsTheSplashThenTheLoginScreen()
		{
			using (AppRunner app = new AppRunner()) {
				// The steps of Start are called by hand so the splash can be checked between
				// frames: still shown after 200, replaced by the login screen after 400.
				AppMain.CheckLanguage();
				AppMain.Initialize();
				Assert.StartsWith("== SplashScene", app.Screen);
				app.Frames(200);
				Assert.StartsWith("== SplashScene", app.Screen);
				app.Frames(200);
				Assert.StartsWith("== LoginScene", app.Screen);
				Assert.Contains("Button Button_login \"Login\"", app.Screen);
			}
		}

		[Fact]
		public void StartWithASavedSignInShowsTheMainScreen()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start();
				Assert.StartsWith("== MainScene", app.Screen);
				Assert.Contains("Label_file_title \"song.mp3\"", app.Screen);
			}
		}

		[Theory]
		[InlineData("en-US", "Login")]
		[InlineData("ja-JP", "ログイン")]
		[InlineData("zh-Hans", "登  录")]
		[InlineData("zh-Hant", "登  錄")]
		[InlineData("fr-FR", "Login")]
		public void TheStringTableFollowsTheSystemLanguage(string language, string login)
		{
			using (AppRunner app = new AppRunner(language)) {
				app.Start();
				Assert.Contains("Button Button_login \"" + login + "\"", app.Screen);
			}
		}

		[Fact]
		public void SignInOpensTheAuthorizePageThenSavesTheTokenAndShowsTheMainScreen()
		{
			using (AppRunner app = new AppRunner()) {
				// The first Login tap only opens the authorize page in the logged browser, so no
				// sign-in is saved yet; the second tap completes it.
				app.Start().Input("tap Button_login");
				Assert.Matches(@"\[browser\] https://www\.dropbox\.com/1/oauth/authorize\?oauth_token=\w+", app.Output);
				Assert.False(SettingUtil.getInstace().isLogined());

				Assert.StartsWith("== MainScene", app.Input("tap Button_login"));
				Assert.True(SettingUtil.getInstace().isLogined());
				Assert.Contains("Label_file_title \"Documents\"", app.Screen);

				// The saved sign-in survives a restart.
				AppMain.Initialize();
				// Initialize is run again with the same saved settings, and 400 frames let the
				// splash run out.
				app.Frames(400);
				Assert.StartsWith("== MainScene", app.Screen);
			}
		}

		[Fact]
		public void AFailedSignInShowsTheLoginFailedToast()
		{
			using (AppRunner app = new AppRunner()) {
				app.Start();
				// Removing the account makes sign-in fail before any browser opens.
				Directory.Delete(app.Account, true);
				string screen = app.Input("tap Button_login");
				Assert.StartsWith("== LoginScene", screen);
				Assert.Contains("Label_toast \"Login failed, please try again later.\"", screen);
				Assert.DoesNotContain("[browser]", app.Output);
				// Recreated so that Dispose can delete the account folder again.
				Directory.CreateDirectory(app.Account);
			}
		}

		[Fact]
		public void OnlyTheHelpButtonOfThePortraitLoginLayoutOpensTheGuide()
		{
			using (AppRunner app = new AppRunner()) {
				app.Start().Input("tap Button_help");
				// In the default layout the help button is hidden, so the tap is only logged to
				// Errors.
				Assert.Contains("Button_help is hidden", app.Errors);

				LoginScene portrait = new LoginScene();
				portrait.SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical);
				app.Show(portrait);
				string guide = app.Input("tap Button_help");
				Assert.StartsWith("== GuideScene", guide);
				Assert.Contains("PagePanel guide_pagepanel pages=8", guide);
				for (int i = 1; i <= 8; i++) {
					// The guide shows eight pages, images 01 to 08.
					Assert.Contains("ImageBox - /Application/assets/guide/wellator_guide_0" + i + ".jpg", guide);
				}
				Assert.StartsWith("== LoginScene", app.Input("tap Button_1"));
			}
		}

		[Fact]
		public void LogOutStopsPlaybackClearsTheSignInAndShowsTheLoginScreen()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start().Tap("song.mp3");
				string screen = app.Input("tap Button_log_out");
				// Log out stops playback before clearing the saved sign-in.
				Assert.Contains("[audio] stopped /Documents/Audios/song.mp3", app.Output);
				Assert.StartsWith("== LoginScene", screen);
				Assert.False(SettingUtil.getInstace().isLogined());
			}
		}

		[Fact]
		public void FeedbackOpensTheMailAddressFromThePortraitLayoutOnly()
		{
			using (AppRunner app = new AppRunner()) {
				app.SignedIn().Start().Input("tap Button_feedback");
				// Like help, feedback is hidden in the default layout, so that tap is only logged.
				Assert.Contains("Button_feedback is hidden", app.Errors);

				MainScene portrait = new MainScene();
				portrait.SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical);
				app.Show(portrait);
				app.Input("tap Button_feedback");
				Assert.Contains("[browser] mailto:feedback@support.example?subject=Feedback for WellaTor", app.Output);
			}
		}
	}
}
