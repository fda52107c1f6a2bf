/*
 * Shows the login screen and runs a two-press OAuth1 sign-in through a DropNet client. The first
 * login press fetches a request token, and once it arrives the frame update opens the system
 * browser at the authorize URL. The second press trades that token for an access token, stores its
 * token and secret through SettingUtil and switches to MainScene. Network callbacks only set
 * flags, and OnUpdate acts on them once needHideWaitDlg is false. The help and download buttons
 * push their own scenes, and the widget layout is set for either orientation.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using System.Web;

namespace WellaTor
{
	public class LoginScene : BaseScene
	{
		private global::Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_1;

		private global::Sce.PlayStation.HighLevel.UI.Button Button_help;

		private global::Sce.PlayStation.HighLevel.UI.Button Button_login;

		private global::Sce.PlayStation.HighLevel.UI.Label Label_1;

		private global::Sce.PlayStation.HighLevel.UI.Button Button_download;

		private global::Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_2;

		private global::Sce.PlayStation.HighLevel.UI.Label Label_2;

		/// <summary>
		/// The constructor uses this overload, so the scene always starts with the landscape
		/// layout.
		/// </summary>
		private void InitializeWidget() {
			InitializeWidget(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			ImageBox_1 = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			ImageBox_1.Name = "ImageBox_1";
			Button_help = new global::Sce.PlayStation.HighLevel.UI.Button();
			Button_help.Name = "Button_help";
			Button_login = new global::Sce.PlayStation.HighLevel.UI.Button();
			Button_login.Name = "Button_login";
			Label_1 = new global::Sce.PlayStation.HighLevel.UI.Label();
			Label_1.Name = "Label_1";
			Button_download = new global::Sce.PlayStation.HighLevel.UI.Button();
			Button_download.Name = "Button_download";
			ImageBox_2 = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			ImageBox_2.Name = "ImageBox_2";
			Label_2 = new global::Sce.PlayStation.HighLevel.UI.Label();
			Label_2.Name = "Label_2";
			// Children are appended in this order, so the background ImageBox_1 comes first and
			// the buttons and labels follow it in the root's child list.
			this.RootWidget.AddChildLast(ImageBox_1);
			this.RootWidget.AddChildLast(Button_help);
			this.RootWidget.AddChildLast(Button_login);
			this.RootWidget.AddChildLast(Label_1);
			this.RootWidget.AddChildLast(Button_download);
			this.RootWidget.AddChildLast(ImageBox_2);
			this.RootWidget.AddChildLast(Label_2);
			// recycleCache unloads this path and the two login button paths below by the same
			// strings, so a path changed here must also be changed there.
			ImageBox_1.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/big_background.png");
			Button_help.IconImage = null;
			Button_help.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			// With the Custom style the button is drawn from these normal and pressed images; the
			// zero nine-patch margins keep no border unscaled, and no disabled image is given.
			Button_help.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings{BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/login_page_btn_forget_pwd.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/login_page_btn_forget_pwd_press.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)};
			Button_login.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			Button_login.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Button_login.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			Button_login.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings{BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn8_back.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn8_back_hl.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)};
			Label_1.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			Label_1.Font = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 68, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_1.LineBreak = global::Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			Button_download.IconImage = null;
			Button_download.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			Button_download.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings{BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/login_page_btn_download_normal.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/login_page_btn_download_pressed.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)};
			ImageBox_2.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/dropbox_icon.png");
			ImageBox_2.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
			Label_2.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1f, 1f, 1f, 1f);
			Label_2.Font = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 28, global::Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_2.LineBreak = global::Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			Label_2.HorizontalAlignment = global::Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// The shadow is a half-transparent grey drawn 2 units right and 2 units down from the
			// text.
			Label_2.TextShadow = new global::Sce.PlayStation.HighLevel.UI.TextShadowSettings{Color = new global::Sce.PlayStation.HighLevel.UI.UIColor(0.5019608f, 0.5019608f, 0.5019608f, 0.49803922f), HorizontalOffset = 2.0f, VerticalOffset = 2.0f};
			// Layout and text are applied last because both need every widget created above.
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		/// <summary>
		/// Only Vertical selects the 544x960 portrait design; Horizontal or any other value falls
		/// to the 960x544 landscape branch. The chosen orientation is kept in
		/// _currentLayoutOrientation at the end.
		/// </summary>
		public void SetWidgetLayout(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			global::Sce.PlayStation.HighLevel.UI.LayoutOrientation layoutOrientation = orientation;
			if (layoutOrientation == global::Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical)
			{
				DesignWidth = 544;
				DesignHeight = 960;
				ImageBox_1.SetPosition(139f, 102f);
				ImageBox_1.SetSize(200f, 200f);
				ImageBox_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				ImageBox_1.Visible = true;
				Button_help.SetPosition(650f, 381f);
				Button_help.SetSize(214f, 56f);
				Button_help.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				Button_help.Visible = true;
				Button_login.SetPosition(262f, 349f);
				Button_login.SetSize(214f, 56f);
				Button_login.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				Button_login.Visible = true;
				Label_1.SetPosition(360f, 77f);
				Label_1.SetSize(214f, 36f);
				Label_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				Label_1.Visible = true;
				Button_download.SetPosition(650f, 381f);
				Button_download.SetSize(214f, 56f);
				Button_download.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				Button_download.Visible = true;
				ImageBox_2.SetPosition(32f, 68f);
				ImageBox_2.SetSize(200f, 200f);
				ImageBox_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				ImageBox_2.Visible = true;
				Label_2.SetPosition(357f, 156f);
				Label_2.SetSize(214f, 36f);
				Label_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				Label_2.Visible = true;
			}
			else
			{
				// In landscape ImageBox_1 covers the whole 960x544 design area as the background,
				// while Button_help and ImageBox_2 are hidden.
				DesignWidth = 960;
				DesignHeight = 544;
				ImageBox_1.SetPosition(0f, 0f);
				ImageBox_1.SetSize(960f, 544f);
				ImageBox_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				ImageBox_1.Visible = true;
				Button_help.SetPosition(789f, 453f);
				Button_help.SetSize(70f, 70f);
				// Anchored right and bottom, this 70x70 corner button keeps its offset from the
				// lower-right corner if the root is resized.
				Button_help.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom;
				Button_help.Visible = false;
				Button_login.SetPosition(296f, 325f);
				Button_login.SetSize(368f, 87f);
				Button_login.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left;
				Button_login.Visible = true;
				Label_1.SetPosition(331f, 30f);
				Label_1.SetSize(362f, 99f);
				Label_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
				Label_1.Visible = true;
				Button_download.SetPosition(876f, 453f);
				Button_download.SetSize(70f, 70f);
				Button_download.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom;
				Button_download.Visible = true;
				ImageBox_2.SetPosition(24f, 36f);
				ImageBox_2.SetSize(96f, 86f);
				ImageBox_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				ImageBox_2.Visible = false;
				// Label_2 spans the full 960 width, so its centred text sits in the horizontal
				// middle of the screen.
				Label_2.SetPosition(0f, 172f);
				Label_2.SetSize(960f, 60f);
				Label_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				Label_2.Visible = true;
			}
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Can be called again after a language change; Label_1 keeps a fixed title that is not
		/// taken from the string table.
		/// </summary>
		public void UpdateLanguage()
		{
			Button_login.Text = UIStringTable.Get(UIStringID.ID_BTN_LOGIN);
			Label_1.Text = "CloudDisk";
			Label_2.Text = UIStringTable.Get(UIStringID.ID_USE_DROBOX_LOGIN);
		}
		
		private void onShowing(object sender, EventArgs e)
		{
		}
		
		private void onShown(object sender, EventArgs e)
		{
		}

		private global::Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
		DropNet.DropNetClient _client;

		/// <summary>
		/// Set by the access-token success callback; OnUpdate then replaces this scene with
		/// MainScene.
		/// </summary>
		bool isNeedJumpToMainScene = false;
		/// <summary>
		/// InitializeWidget must run before init, because init attaches handlers to the buttons it
		/// creates.
		/// </summary>
		public LoginScene(): base() {
			//inflate widgets
			InitializeWidget();

			init();

		}

		/// <summary>
		/// Tracks which step the next login press performs. It flips back after the second press,
		/// or when no request token was had, so the next press starts a new request token.
		/// </summary>
		bool jumpToLogin = false;
		/// <summary>
		/// Set when the request token arrives; OnUpdate clears it and opens the browser at
		/// jumpWebUrl.
		/// </summary>
		bool isNeedJumpToBrowser = false;
		void init() {
			// This client serves only until the first login press, since oauthRequestToken
			// replaces it with a fresh one on each attempt.
			_client = new DropNet.DropNetClient(
				Constant.ConsumerKey, Constant.ConsumerSecret,
				DropNet.DropNetClient.AuthenticationMethod.OAuth1);

			// Odd presses run oauthRequestToken and even presses getAccessToken; between the two
			// the user approves access in the browser that OnUpdate opened.
			Button_login.ButtonAction += (object sender, TouchEventArgs e) => {
				if(!jumpToLogin) {
					jumpToLogin = true;
					oauthRequestToken();
				} else {
					jumpToLogin = false;
					getAccessToken();
				}
			};

			Button_help.ButtonAction += (object sender, TouchEventArgs e) => {
				GuideScene guideScene =  new GuideScene();
				UISystem.PushScene(guideScene);
			};

			Button_download.ButtonAction += (object sender, TouchEventArgs e) => {
				DownloadManagerScene downloadScene =  new DownloadManagerScene();
				UISystem.PushScene(downloadScene);
			};

			// The handler only logs, and nothing in the scene is reloaded on restore.
			Sce.PlayStation.Core.Environment.SystemEvents.OnRestored += delegate (object sender, Sce.PlayStation.Core.Environment.RestoredEventArgs e) {
				Console.WriteLine("Restored");
			};
		}

		/// <summary>
		/// getAccessToken passes no token to the client, so the request token obtained here must
		/// stay inside this new _client until the second press uses the same instance.
		/// </summary>
		public void oauthRequestToken () {
			showWaitingDialog(UIStringTable.Get(UIStringID.ID_LOADING));
			_client = new DropNet.DropNetClient(
				Constant.ConsumerKey, Constant.ConsumerSecret,
				DropNet.DropNetClient.AuthenticationMethod.OAuth1);
			_client.GetTokenAsync(userLogin => {
				hideWaitingDialog();
				Console.WriteLine("oauthRequestToken success");
				// No callback URL is given, so this scene is never told of the approval; the
				// second login press continues the flow.
				jumpWebUrl = _client.BuildAuthorizeUrl(null);
				// Only a flag is set here; the browser launch waits for OnUpdate.
				isNeedJumpToBrowser = true;
			}, error => {
				hideWaitingDialog();
				// The next press asks for a request token again.
				jumpToLogin = false;
				showToast(UIStringTable.Get(UIStringID.ID_LOGIN_FAILED_REM));
				Console.WriteLine("oauthRequestToken error:" + error.Response.Content);
			});
		}

		
		// Use the returned user credential
		public void getAccessToken()
		{
			showWaitingDialog(UIStringTable.Get(UIStringID.ID_LOADING));
			// Relies on the request token held by _client from the last successful
			// oauthRequestToken.
			_client.GetAccessTokenAsync((accessToken) =>
				{
				hideWaitingDialog();
				Console.WriteLine("getAccessToken success");
				// The token and secret go under the two keys that SettingUtil.isLogined reads, so
				// after this both must be non-empty for it to return true.
				SettingUtil.getInstace().saveValueStr(SettingUtil.KEY_ACCESS_TOKEN, accessToken.Token);
				SettingUtil.getInstace().saveValueStr(SettingUtil.KEY_ACCESS_SECRET, accessToken.Secret);
				isNeedJumpToMainScene = true;
				}, error =>
			{
				// jumpToLogin was already cleared by the press, so the next press starts over with
				// a new request token.
				hideWaitingDialog();
				showToast(UIStringTable.Get(UIStringID.ID_LOGIN_FAILED_REM));
				Console.WriteLine("getAccessToken error:" + error.Response.Content);
			}
			);
		}
		/// <summary>
		/// Disposes the background image and the login button with its images, then drops their
		/// paths from the ImageAsset cache. It runs once, just before SetScene replaces this scene.
		/// </summary>
		private void recycleCache() {
			ImageBox_1.Image.Dispose();
			ImageBox_1.Image = null;
			ImageBox_1.Dispose();
			Sce.PlayStation.HighLevel.UI.ImageAsset.UnloadFromCache("/Application/assets/big_background.png");
			Button_login.CustomImage.BackgroundNormalImage.Dispose();
			Button_login.CustomImage.BackgroundPressedImage.Dispose();
			Button_login.CustomImage = null;
			Button_login.Dispose();
			Sce.PlayStation.HighLevel.UI.ImageAsset.UnloadFromCache("/Application/assets/button/rect_btn8_back.png");
			Sce.PlayStation.HighLevel.UI.ImageAsset.UnloadFromCache("/Application/assets/button/rect_btn8_back_hl.png");
		}
		/// <summary>
		/// Runs every frame; both deferred actions wait while needHideWaitDlg, kept by BaseScene,
		/// is true.
		/// </summary>
		protected override void OnUpdate(float elapsedTime) {
			base.OnUpdate(elapsedTime);
			if(isNeedJumpToMainScene && !needHideWaitDlg) {
				isNeedJumpToMainScene = false;
				// MainScene is built before recycleCache disposes this scene's widgets, and
				// SetScene is used here instead of PushScene as for the help and download scenes.
				MainScene mainScene = new MainScene();
				recycleCache();
				UISystem.SetScene(mainScene);
			}

			if(isNeedJumpToBrowser && !needHideWaitDlg) {
				// The flag is cleared first, so the browser opens once per request token.
				isNeedJumpToBrowser = false;
				Sce.PlayStation.Core.Environment.Shell.Action action = Sce.PlayStation.Core.Environment.Shell.Action.BrowserAction(jumpWebUrl);
				Sce.PlayStation.Core.Environment.Shell.Execute(ref action);
			}
		}

		/// <summary>
		/// Authorize URL built from the latest request token; only OnUpdate reads it.
		/// </summary>
		String jumpWebUrl;
	}
}
