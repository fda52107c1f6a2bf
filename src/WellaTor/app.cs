/*
 * Shows the contents of a Dropbox account folder by folder through a DropNetClient built from a
 * saved access token and secret, and lets the user open entries, upload photos and log out. Folder
 * listings arrive in async callbacks that only fill currFileList and raise isNeedReInitFileList.
 * OnUpdate runs every frame and does the widget work: it updates the folder stack, the path label
 * and the list section. Text and MP3 files are downloaded under /Documents and moved through
 * ResourceDownloadState, again finished in OnUpdate. Camera and photo-album imports are also
 * polled there until they close, and the picked image is then uploaded.
 */
#pragma warning disable 109

using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using RestSharp;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;
using DropNet;
using DropNet.Authenticators;
using DropNet.Models;
using System.IO;

namespace WellaTor
{	
	/// <summary>
	/// Scene for browsing the remote file tree, which also receives results through httpCallBack
	/// from HttpInterface. Async callbacks only change fields, and OnUpdate turns those fields into
	/// visible changes.
	/// </summary>
	public class MainScene : BaseScene,HttpInterface
	{
		/// <summary>
		/// Widgets are created and laid out by InitializeWidget and SetWidgetLayout, and several
		/// are disposed again by RecycleCache.
		/// </summary>
		private Panel sceneBackgroundPanel;
		private Panel Panel_topbar;
		private ImageBox ImageBox_1;
		private Button up_btn;
		private Button upload_btn;
		private Panel Panel_curr_path;
		private ImageBox ImageBox_3;
		private Label Label_curr_path;
		private Button Button_feedback;
		private Button Button_download;
		private Button Button_log_out;
		private ListPanel ListPanel_file_list;
		private Button Button_music_stop;
		private ImageBox ImageBox_circle_icon;
		private Button help_btn;
		/// <summary>
		/// The orientation last applied by SetWidgetLayout, which onShowing and onShown switch on.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// Created in the constructor and used for every listing, download and upload. The picture
		/// viewer gets the same instance.
		/// </summary>
		private DropNetClient _client;
		/// <summary>
		/// The folder last passed to GetFileList, with "dropbox" stored as ROOT_DIR. Uploads go to
		/// this folder.
		/// </summary>
		private String currentPath;
		private Toast cameraToast;
		/// <summary>
		/// The text entry whose download is in progress. It is set to null when the download
		/// finishes or fails, so the callbacks only act on a pending request.
		/// </summary>
		private FileModel downloadTextFileModel;
		/// <summary>
		/// The text entry whose Path points to a local copy. OnUpdate opens it in TextReviewScene.
		/// </summary>
		private FileModel txtFileModel;
		private BgmPlayer bgmPlayer;
		private Bgm bgm;
		/// <summary>
		/// The audio counterpart of downloadTextFileModel: it is set while a download runs and
		/// cleared when the download finishes or fails.
		/// </summary>
		private FileModel downloadFileModel;
		/// <summary>
		/// Each failure path sets this to false, and OnUpdate sets it back to true after one toast,
		/// so each failure shows a single message.
		/// </summary>
		private bool hasDisplayedDownloadAudioFailedRem;
		private bool hasDisplayedDownloadTextFailedRem;
		/// <summary>
		/// The audio entry whose local Path OnUpdate passes to StartPlay once the download reaches
		/// Finish.
		/// </summary>
		private FileModel audioFileModel;
		/// <summary>
		/// Holds the Root of the last entry in the latest listing, or ROOT_DIR when the folder was
		/// empty. It is only written and logged here.
		/// </summary>
		private String currRootPath;
		
		/// <summary>
		/// Rows of the list panel, indexed the same way as the panel items. GetFileList refills it
		/// in place rather than replacing it.
		/// </summary>
		private List<FileModel> currFileList = null;
		/// <summary>
		/// Assigned to ListPanel_file_list.Sections. Its single section's item count is the number
		/// of rows the panel shows.
		/// </summary>
		private ListSectionCollection section = new ListSectionCollection();
		/// <summary>
		/// Moves from Init to Ready to Downloading, then to Finish in OnUpdate or to Failure in a
		/// callback. New text requests are refused while it is Downloading.
		/// </summary>
		private ResourceDownloadState txtResourceDownloadState = ResourceDownloadState.Init;
		/// <summary>
		/// Starts at -1 while currTxtPercent starts at 0, so the two always differ after a reset.
		/// OnUpdate copies one into the other whenever they differ.
		/// </summary>
		private int displayTxtPercent = -1;
		private int currTxtPercent = 0;
		/// <summary>
		/// Raised when a text download finishes and consumed by OnUpdate once no wait dialog is
		/// pending.
		/// </summary>
		private bool needOpenTxtReadScene = false;
		/// <summary>
		/// The folders entered from the root, with the current folder on top. OnUpdate pushes and
		/// pops entries after each listing arrives.
		/// </summary>
		private List<FileModel> fileListStack = new List<FileModel>();
		/// <summary>
		/// The folder whose title the path label shows. A null value shows ROOT_DIR.
		/// </summary>
		private FileModel parentFileModel = null;
		/// <summary>
		/// Set to a folder before its listing is requested, so OnUpdate pushes it onto the stack. A
		/// null value means the listing was a step up, and OnUpdate pops the stack instead.
		/// </summary>
		private FileModel nextFileModel = null;
		private MusicPlayState musicPlayState = MusicPlayState.Init;
		private float currPercent = 0f;
		private float displayPercent = -1f;
		/// <summary>
		/// Set by the GetFileList success callback and cleared by OnUpdate, which then rebuilds the
		/// stack, the label and the section.
		/// </summary>
		private bool isNeedReInitFileList = false;
		public ResourceDownloadState audioResourceDownloadState = ResourceDownloadState.Init;
		
		/// <summary>
		/// The static import dialogs are non-null only while a dialog is open. OnUpdate polls them,
		/// and the close handlers dispose them and set them back to null.
		/// </summary>
		private static Sce.PlayStation.Core.Device.CameraImportDialog sm_CameraImportDialog = null;
		/// <summary>
		/// Cached camera count. It is queried again on every camera request while it is still zero.
		/// </summary>
		private static int sm_CountOfCameraDevice = 0;
		private static Sce.PlayStation.Core.Device.PhotoImportDialog sm_PhotoImportDialog = null;
		private static String sm_Filename = String.Empty;
		
		/// <summary>
		/// Builds the scene in horizontal layout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Creates every widget and names it, builds the widget tree, sets images and fonts, then
		/// applies the layout and the texts. The layout must come after the tree is built, because
		/// it positions children relative to their parent panels.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			sceneBackgroundPanel = new Panel();
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			Panel_topbar = new Panel();
			Panel_topbar.Name = "Panel_topbar";
			ImageBox_1 = new ImageBox();
			ImageBox_1.Name = "ImageBox_1";
			up_btn = new Button();
			up_btn.Name = "up_btn";
			upload_btn = new Button();
			upload_btn.Name = "upload_btn";
			Panel_curr_path = new Panel();
			Panel_curr_path.Name = "Panel_curr_path";
			ImageBox_3 = new ImageBox();
			ImageBox_3.Name = "ImageBox_3";
			Label_curr_path = new Label();
			Label_curr_path.Name = "Label_curr_path";
			Button_feedback = new Button();
			Button_feedback.Name = "Button_feedback";
			Button_download = new Button();
			Button_download.Name = "Button_download";
			Button_log_out = new Button();
			Button_log_out.Name = "Button_log_out";
			ListPanel_file_list = new ListPanel();
			ListPanel_file_list.Name = "ListPanel_file_list";
			Button_music_stop = new Button();
			Button_music_stop.Name = "Button_music_stop";
			ImageBox_circle_icon = new ImageBox();
			ImageBox_circle_icon.Name = "ImageBox_circle_icon";
			help_btn = new Button();
			help_btn.Name = "help_btn";
			
			// sceneBackgroundPanel
			sceneBackgroundPanel.BackgroundColor = new UIColor(247f / 255f, 247f / 255f, 247f / 255f, 255f / 255f);
			
			// MainScene
			this.RootWidget.AddChildLast(sceneBackgroundPanel);
			// The background panel is added first and the top bar and list after it, and
			// AddChildLast keeps that order among the root's children.
			this.RootWidget.AddChildLast(Panel_topbar);
			this.RootWidget.AddChildLast(ListPanel_file_list);
			this.RootWidget.AddChildLast(Button_music_stop);
			this.RootWidget.AddChildLast(ImageBox_circle_icon);
			this.RootWidget.AddChildLast(help_btn);
			
			// Panel_topbar
			Panel_topbar.BackgroundColor = new UIColor(153f / 255f, 153f / 255f, 153f / 255f, 255f / 255f);
			// The top bar clips its children, so anything placed outside its 960 by 76 area is cut
			// off.
			Panel_topbar.Clip = true;
			Panel_topbar.AddChildLast(ImageBox_1);
			Panel_topbar.AddChildLast(up_btn);
			Panel_topbar.AddChildLast(upload_btn);
			Panel_topbar.AddChildLast(Panel_curr_path);
			Panel_topbar.AddChildLast(Button_feedback);
			Panel_topbar.AddChildLast(Button_download);
			Panel_topbar.AddChildLast(Button_log_out);
			
			// ImageBox_1
			ImageBox_1.Image = new ImageAsset("/Application/assets/topbar_back.png");
			
			// up_btn
			up_btn.IconImage = null;
			up_btn.Style = ButtonStyle.Custom;
			up_btn.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/up_btn.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/up_btn_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// upload_btn
			upload_btn.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			upload_btn.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Bold);
			upload_btn.Style = ButtonStyle.Custom;
			upload_btn.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/button/rect_btn2_back.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/button/rect_btn2_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// Panel_curr_path
			Panel_curr_path.BackgroundColor = new UIColor(153f / 255f, 153f / 255f, 153f / 255f, 0f / 255f);
			Panel_curr_path.Clip = true;
			Panel_curr_path.AddChildLast(ImageBox_3);
			Panel_curr_path.AddChildLast(Label_curr_path);
			
			// ImageBox_3
			ImageBox_3.Image = new ImageAsset("/Application/assets/main_page_current_dir.png");
			
			// Label_curr_path
			Label_curr_path.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			Label_curr_path.Font = new UIFont(FontAlias.System, 26, FontStyle.Bold);
			// Breaks long paths at any character instead of only at spaces.
			Label_curr_path.LineBreak = LineBreak.Character;
			
			// Button_feedback
			Button_feedback.IconImage = null;
			Button_feedback.Style = ButtonStyle.Custom;
			Button_feedback.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/page_btn_feedback_normal.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/page_btn_feedback_pressed.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// Button_download
			Button_download.IconImage = null;
			Button_download.Style = ButtonStyle.Custom;
			Button_download.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/download_btn.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/download_btn_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// Button_log_out
			Button_log_out.IconImage = null;
			Button_log_out.Style = ButtonStyle.Custom;
			Button_log_out.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/logout_btn.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/logout_btn_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// ListPanel_file_list
			ListPanel_file_list.ScrollBarVisibility = ScrollBarVisibility.ScrollingVisible;
			// Section headers are hidden, so the single "section" entry only supplies the row
			// count.
			ListPanel_file_list.ShowSection = false;
			ListPanel_file_list.ShowEmptySection = false;
			// Rows are created as FileListPanelItem, which is the type ListItemUpdater and
			// RecycleCache cast to.
			ListPanel_file_list.SetListItemCreator(FileListPanelItem.Creator);
			
			// Button_music_stop
			Button_music_stop.IconImage = null;
			Button_music_stop.Style = ButtonStyle.Custom;
			Button_music_stop.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/music_btn_stop_normal.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/music_btn_stop_press.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// ImageBox_circle_icon
			ImageBox_circle_icon.Image = new ImageAsset("/Application/assets/music_playing_bg.png");
			
			// help_btn
			help_btn.IconImage = null;
			help_btn.Style = ButtonStyle.Custom;
			help_btn.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/login_page_btn_forget_pwd.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/login_page_btn_forget_pwd_press.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			// The layout runs before UpdateLanguage. SetWidgetLayout also records the orientation
			// for the show handlers.
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}
		
		/// <summary>
		/// Sets positions, sizes, anchors and starting visibility for one orientation. Vertical
		/// uses a 544 by 960 design, and every other value falls to the default 960 by 544 layout.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
			case LayoutOrientation.Vertical:
				this.DesignWidth = 544;
				this.DesignHeight = 960;
				
				sceneBackgroundPanel.SetPosition(0, 0);
				sceneBackgroundPanel.SetSize(544, 960);
				sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				sceneBackgroundPanel.Visible = true;
				
				Panel_topbar.SetPosition(205, 31);
				Panel_topbar.SetSize(100, 100);
				Panel_topbar.Anchors = Anchors.None;
				Panel_topbar.Visible = true;
				
				ImageBox_1.SetPosition(215, -53);
				ImageBox_1.SetSize(200, 200);
				ImageBox_1.Anchors = Anchors.None;
				ImageBox_1.Visible = true;
				
				up_btn.SetPosition(-73, 2);
				up_btn.SetSize(214, 56);
				up_btn.Anchors = Anchors.None;
				up_btn.Visible = true;
				
				upload_btn.SetPosition(547, -1);
				upload_btn.SetSize(214, 56);
				upload_btn.Anchors = Anchors.None;
				upload_btn.Visible = true;
				
				Panel_curr_path.SetPosition(174, 0);
				Panel_curr_path.SetSize(100, 100);
				Panel_curr_path.Anchors = Anchors.None;
				Panel_curr_path.Visible = true;
				
				ImageBox_3.SetPosition(53, -47);
				ImageBox_3.SetSize(200, 200);
				ImageBox_3.Anchors = Anchors.None;
				ImageBox_3.Visible = true;
				
				Label_curr_path.SetPosition(47, 23);
				Label_curr_path.SetSize(214, 36);
				Label_curr_path.Anchors = Anchors.None;
				Label_curr_path.Visible = true;
				
				Button_feedback.SetPosition(665, 164);
				Button_feedback.SetSize(214, 56);
				Button_feedback.Anchors = Anchors.None;
				Button_feedback.Visible = true;
				
				Button_download.SetPosition(665, 164);
				Button_download.SetSize(214, 56);
				Button_download.Anchors = Anchors.None;
				Button_download.Visible = true;
				
				Button_log_out.SetPosition(665, 164);
				Button_log_out.SetSize(214, 56);
				Button_log_out.Anchors = Anchors.None;
				Button_log_out.Visible = true;
				
				ListPanel_file_list.SetPosition(0, 69);
				ListPanel_file_list.SetSize(854, 400);
				ListPanel_file_list.Anchors = Anchors.None;
				ListPanel_file_list.Visible = true;
				
				Button_music_stop.SetPosition(673, 423);
				Button_music_stop.SetSize(214, 56);
				Button_music_stop.Anchors = Anchors.None;
				Button_music_stop.Visible = true;
				
				ImageBox_circle_icon.SetPosition(583, 190);
				ImageBox_circle_icon.SetSize(200, 200);
				ImageBox_circle_icon.Anchors = Anchors.None;
				ImageBox_circle_icon.Visible = true;
				
				help_btn.SetPosition(386, 222);
				help_btn.SetSize(214, 56);
				help_btn.Anchors = Anchors.None;
				help_btn.Visible = true;
				
				break;
			
			// Horizontal layout. The feedback, music stop, circle icon and help widgets start
			// hidden here; RefreshMusicPlayState shows the stop button during playback, and the
			// logout handler shows the help button.
			default:
				this.DesignWidth = 960;
				this.DesignHeight = 544;
				
				sceneBackgroundPanel.SetPosition(0, 0);
				sceneBackgroundPanel.SetSize(960, 544);
				sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				sceneBackgroundPanel.Visible = true;
				
				Panel_topbar.SetPosition(0, 0);
				Panel_topbar.SetSize(960, 76);
				Panel_topbar.Anchors = Anchors.Top | Anchors.Height | Anchors.Left;
				Panel_topbar.Visible = true;
				
				ImageBox_1.SetPosition(0, 0);
				ImageBox_1.SetSize(960, 76);
				ImageBox_1.Anchors = Anchors.Top | Anchors.Left;
				ImageBox_1.Visible = true;
				
				up_btn.SetPosition(21, 17);
				up_btn.SetSize(44, 38);
				up_btn.Anchors = Anchors.None;
				up_btn.Visible = true;
				
				upload_btn.SetPosition(656, 17);
				upload_btn.SetSize(160, 45);
				upload_btn.Anchors = Anchors.None;
				upload_btn.Visible = true;
				
				Panel_curr_path.SetPosition(89, 0);
				Panel_curr_path.SetSize(552, 76);
				Panel_curr_path.Anchors = Anchors.Top | Anchors.Left;
				Panel_curr_path.Visible = true;
				
				ImageBox_3.SetPosition(10, 28);
				ImageBox_3.SetSize(68, 29);
				ImageBox_3.Anchors = Anchors.Top | Anchors.Left;
				ImageBox_3.Visible = true;
				
				Label_curr_path.SetPosition(0, 17);
				Label_curr_path.SetSize(552, 38);
				Label_curr_path.Anchors = Anchors.Top | Anchors.Left;
				Label_curr_path.Visible = true;
				
				Button_feedback.SetPosition(761, 6);
				Button_feedback.SetSize(64, 64);
				Button_feedback.Anchors = Anchors.Top | Anchors.Right;
				Button_feedback.Visible = false;
				
				Button_download.SetPosition(835, 17);
				Button_download.SetSize(48, 42);
				// The download button is anchored to the top and right edges, and its width and
				// height are anchored as well.
				Button_download.Anchors = Anchors.Top | Anchors.Height | Anchors.Right | Anchors.Width;
				Button_download.Visible = true;
				
				Button_log_out.SetPosition(899, 14);
				Button_log_out.SetSize(48, 48);
				Button_log_out.Anchors = Anchors.Top | Anchors.Right;
				Button_log_out.Visible = true;
				
				ListPanel_file_list.SetPosition(0, 76);
				ListPanel_file_list.SetSize(960, 468);
				ListPanel_file_list.Anchors = Anchors.Top | Anchors.Left;
				ListPanel_file_list.Visible = true;
				
				Button_music_stop.SetPosition(870, 454);
				Button_music_stop.SetSize(77, 77);
				// The music controls keep their place at the bottom-right corner when the scene is
				// resized.
				Button_music_stop.Anchors = Anchors.Bottom | Anchors.Right;
				Button_music_stop.Visible = false;
				
				ImageBox_circle_icon.SetPosition(845, 429);
				ImageBox_circle_icon.SetSize(127, 127);
				ImageBox_circle_icon.Anchors = Anchors.Bottom | Anchors.Right;
				ImageBox_circle_icon.Visible = false;
				
				help_btn.SetPosition(445, 275);
				help_btn.SetSize(70, 70);
				help_btn.Anchors = Anchors.None;
				help_btn.Visible = false;
				
				break;
			}
			// Recorded after the layout is applied, so the show handlers see the orientation that
			// is actually in use.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Sets the upload button text from the string table. OnUpdate overwrites the label text
		/// once the first listing arrives.
		/// </summary>
		public void UpdateLanguage()
		{
			upload_btn.Text = UIStringTable.Get(UIStringID.ID_UPLOAD);
			
			Label_curr_path.Text = "Test";
		}
		
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				break;
			
			default:
				break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				break;
			
			default:
				break;
			}
		}
		
		/// <summary>
		/// Widgets are built first because the handlers below refer to them. The client uses the
		/// access token and secret saved under the two setting keys. The constructor ends by
		/// requesting the root listing with nextFileModel null and an empty stack, so the first
		/// OnUpdate pass shows ROOT_DIR in the label.
		/// </summary>
		public MainScene ()
		{
			this.InitializeWidget();
			String token = SettingUtil.getInstace().getValueStr("key_access_token");
		    String secret = SettingUtil.getInstace().getValueStr("key_access_secret");
		    _client = new DropNetClient(Constant.ConsumerKey, Constant.ConsumerSecret, token, secret);
			
			// Logout stops playback and blanks the saved token and secret. It releases the cached
			// images and then replaces the whole scene with LoginScene, instead of pushing a scene
			// on top.
			this.Button_log_out.ButtonAction += (sender, e) => {
			StopPlay();
			this.help_btn.Visible = true;
			SettingUtil.getInstace().saveValueStr("key_access_token", "");
			SettingUtil.getInstace().saveValueStr("key_access_secret", "");
			LoginScene login = new LoginScene();
			this.RecycleCache();
			UISystem.SetScene(login);
		};
		// Playback stops first, then the download manager is pushed on top, so this scene stays
		// underneath it.
		this.Button_download.ButtonAction += (sender, e) => {
			StopPlay();
			DownloadManagerScene scene = new DownloadManagerScene();
			UISystem.PushScene(scene);
		};
			
		// Opens a mailto address with a fixed subject through the shell's browser action.
		this.Button_feedback.ButtonAction+=(sender, e)=>
			{
				var param = "mailto:feedback@support.example?subject=Feedback for WellaTor";
				Sce.PlayStation.Core.Environment.Shell.Action action = Sce.PlayStation.Core.Environment.Shell.Action.BrowserAction(param);
				Sce.PlayStation.Core.Environment.Shell.Execute(ref action);
			};
		
		// The picture-source dialog receives this scene as its owner.
		this.upload_btn.ButtonAction+=(sender, e)=>
			{
				SelectPicDlg dlg = new SelectPicDlg(this);
				dlg.Show();
			};
			// The field starts as null, so an empty list is created before the first row count is
			// read.
			if (null == currFileList)
			{
				currFileList = new List<FileModel>();
			}

            // The list is still empty at this point, so no section is added and the panel starts
            // with no rows.
            int num = getFileNum();
			if (num > 0)
			{
				section.Clear();
			    section.Add(new ListSection("section",  num));
			}
			ListPanel_file_list.SetListItemUpdater(ListItemUpdater);
			ListPanel_file_list.Sections = section;
			
			// Handles a tap on a row. The bounds check skips an index that no longer matches
			// currFileList after a refill. A folder tap sets nextFileModel before requesting the
			// listing, so OnUpdate pushes that folder once it arrives. Files are opened according
			// to FileType.
			ListPanel_file_list.SelectItemChanged+=(sender, e)=>
			{
				int index = e.Index;
				int count1 = getFileNum();
				if (index >=0 && index < count1)
				{
					var fileModel = currFileList[index];
					if (fileModel.FileContentType == FileContentType.Folder)
					{
						nextFileModel = fileModel;
						GetFileList(fileModel.Url);
					}
					else
					{
						switch (fileModel.FileType)
						{
							case FileType.TEXT:
                                // Only one text download may run at a time. A second tap while one
                                // is running shows a toast instead.
                                if (txtResourceDownloadState == ResourceDownloadState.Downloading)
                                {
                                    //显示toast
                                    showToast(UIStringTable.Get(UIStringID.ID_AUDIO_DOWNLOADING_REM));
                                }
                                else
                                {
                                    readyToDownloadTextFile (fileModel);
                                }
								break;
							case FileType.PNG:
							case FileType.JPG:
							case FileType.GIF:
							case FileType.BMP:
							case FileType.TIFF:
								// Images are not downloaded here. The viewer gets the entry and
								// the shared client.
								PicShowScene picShowScene = new PicShowScene (fileModel,_client);
								UISystem.PushScene (picShowScene);
								break;
							case FileType.MP3:
								// The same rule as for text applies to audio: one download at a
								// time, and later taps show a toast.
								if (audioResourceDownloadState == ResourceDownloadState.Downloading)
								{
									//显示toast
									showToast (UIStringTable.Get (UIStringID.ID_AUDIO_DOWNLOADING_REM));
								}
								else
								{
									readyToDownloadAudioFile(fileModel);
								}
							break;
							default:
							showToast (UIStringTable.Get (UIStringID.ID_NOT_OPEN_FILE_REM));
							break;
						}
						
					}
				}
			};
			
			
			this.Button_music_stop.ButtonAction+=(sender, e)=>
			{
				StopPlay();
			};
			
			// Tapping the path label on touch-down does the same as the up button.
			Label_curr_path.TouchEventReceived+=(sender, e)=>
			{
				if(e.TouchEvents.PrimaryTouchEvent.Type == TouchEventType.Down){
					nextFileModel = null;
					int stackCount = fileListStack.Count;
					if (stackCount > 0) 
					{
						int currIndex = stackCount-1;
						if(currIndex == 0){
							GetFileList(ROOT_DIR);
						}else{
							FileModel parentFileModel = fileListStack[currIndex-1];
							string showPath = parentFileModel.Url;
							GetFileList(showPath);
						}
					} else {
						GetFileList(ROOT_DIR);
					}
				}
			};
			
			// Goes up one folder. It requests the listing of the entry below the top of the stack,
			// or the root when the stack holds one entry or none. nextFileModel is null, so
			// OnUpdate pops the stack when the listing arrives. Example: with [A, B], A.Url is
			// requested and the result is [A] with label A. With [A], the root is requested and
			// the result is an empty stack with label "/".
			this.up_btn.ButtonAction+=(sender, e)=>
			{
				nextFileModel = null;
				int stackCount = fileListStack.Count;
				if (stackCount > 0) 
				{
					int currIndex = stackCount-1;
					if(currIndex == 0){
						GetFileList(ROOT_DIR);
					}else{
						FileModel parentFileModel = fileListStack [currIndex - 1];
						string showPath = parentFileModel.Url;
						GetFileList(showPath);
					}
				} else {
					GetFileList(ROOT_DIR);
				}
			};
			// A null value makes the first listing leave the stack empty.
			nextFileModel = null;
			GetFileList(ROOT_DIR);
		}
		
		protected override void OnShown()
		{
			base.OnShown();
		}

        /// <summary>
        /// Used both as the path for root requests and as the label text when no folder is on the
        /// stack.
        /// </summary>
        public const String ROOT_DIR = "/";
		
		/// <summary>
		/// Opens the system camera dialog unless one is already open. With no camera found it shows
		/// a toast and returns; that Toast is created once and reused. OnUpdate polls the dialog
		/// and calls OnCameraImportDialogClosed when it finishes.
		/// </summary>
		public void addPhotoFromCamera()
		{
			if(0 >= sm_CountOfCameraDevice)
			{
				sm_CountOfCameraDevice = Sce.PlayStation.Core.Device.Camera.GetNumberOfCameras();
			}
			
			if (0 >= sm_CountOfCameraDevice)
			{
				if (null == cameraToast) cameraToast = new Toast();
				cameraToast.setText(UIStringTable.Get(UIStringID.ID_NO_CAMERA_DEVICE));
				cameraToast.Show();
				return;
			}
			
			if (null == sm_CameraImportDialog)
			{
				sm_CameraImportDialog = new Sce.PlayStation.Core.Device.CameraImportDialog();
				sm_CameraImportDialog.Open();
			}
		}
		
		/// <summary>
		/// Opens the photo album dialog unless one is already open. OnUpdate polls it in the same
		/// way as the camera dialog.
		/// </summary>
		public void addPhotoFromPhotoAlbum()
		{
			if (null == sm_PhotoImportDialog)
			{
                sm_PhotoImportDialog = new Sce.PlayStation.Core.Device.PhotoImportDialog();
				sm_PhotoImportDialog.Open();
			}
		}
		
		/// <summary>
		/// The picture is uploaded only on OK. The dialog is disposed and set to null on every
		/// result, which stops OnUpdate from calling this again and allows a new dialog to open.
		/// </summary>
		private void OnCameraImportDialogClosed(Sce.PlayStation.Core.Environment.CommonDialogResult result)
		{
			if (Sce.PlayStation.Core.Environment.CommonDialogResult.OK == result)
			{
				readyToUploadImg(sm_CameraImportDialog.Filename);
			}
			
			if (null != sm_CameraImportDialog)
			{
				sm_CameraImportDialog.Dispose();
				sm_CameraImportDialog = null;
			}
			
		}
		
		/// <summary>
		/// Checks that the picked image can be loaded into an ImageAsset and an ImageBox before
		/// uploading it. The test objects are disposed and the asset is removed from the image
		/// cache whether or not the load succeeded. Only when it succeeded is the file uploaded to
		/// the folder being shown.
		/// </summary>
		private void readyToUploadImg(String sm_Filename)
		{
			bool next = false;
			ImageAsset imageAssetTest = null;
			ImageBox ImageBoxTest = null;
			try
			{
				imageAssetTest = new ImageAsset(sm_Filename);
				ImageBoxTest = new ImageBox();
				ImageBoxTest.Image = imageAssetTest;
				next = true;
			}catch(Exception){
				showToast("Image is too big.");
			}
			finally
			{
				if (null != imageAssetTest)
				{
					imageAssetTest.Dispose();
					imageAssetTest = null;
				}
				ImageAsset.UnloadFromCache(sm_Filename);
				
				if (null != ImageBoxTest)
				{
					ImageBoxTest.Image = null;
					ImageBoxTest.Dispose();
				}
				
			}
			
			if (next)
			{
				var fileInfo = new FileInfo(sm_Filename);
				showWaitDialog(UIStringTable.Get(UIStringID.ID_UPLOADING));
				// The target folder is taken now, so later navigation before the upload finishes
				// does not change where the file goes.
				string uploadPath = this.currentPath;
				System.Console.WriteLine("upload image path:"+sm_Filename+", upload path:"+uploadPath);
				_client.UploadFileAsync(uploadPath, fileInfo,
						(metaData) =>
						{
							// On success, the list is reloaded. GetFileList shows its own waiting
							// dialog and hides it again. The shown folder is handed back as
							// nextFileModel, so OnUpdate keeps it instead of stepping up.
							if (fileListStack.Count > 0) {
								nextFileModel = fileListStack[fileListStack.Count-1];
								// Example: with [A, B] this leaves [A] and sets nextFileModel to
								// B. OnUpdate then pushes B again, giving [A, B] with label B.
								fileListStack.RemoveAt(fileListStack.Count-1);
							}
							GetFileList(uploadPath);
							System.Console.WriteLine("Upload img success");
						},
			    		(error) =>
			    		{
							// On failure the wait dialog is closed and the server's response body
							// is shown as the toast.
							hideWaitingDialog();
							showToast(error.Response.Content);
							System.Console.WriteLine("Upload error:"+error.Response.Content);
							System.Console.WriteLine("code:"+error.StatusCode+", "+error.StackTrace);
							
						}
    				);
			}
		}
		
		/// <summary>
		/// Works like OnCameraImportDialogClosed for the photo album dialog.
		/// </summary>
		private void OnPhotoImportDialogClosed(Sce.PlayStation.Core.Environment.CommonDialogResult result)
		{
			if (Sce.PlayStation.Core.Environment.CommonDialogResult.OK == result)
			{
				readyToUploadImg(sm_PhotoImportDialog.Filename);
			}
			
			if (null != sm_PhotoImportDialog)
			{
				sm_PhotoImportDialog.Dispose();
				sm_PhotoImportDialog = null;
			}
		}

        /// <summary>
        /// Opens a remote text file. The local name comes from the prefixed URL. If
        /// /Documents/Texts already holds a file with that name, it is opened at once without any
        /// request. Otherwise the bytes are fetched with the unprefixed Url and written to that
        /// path. OnUpdate then sees currTxtPercent change to 1, moves the state to Finish and opens
        /// the reading scene.
        /// </summary>
        private void readyToDownloadTextFile(FileModel model)
        {
			String filePath = model.Url;
			if (!String.IsNullOrEmpty(filePath))
			{
				filePath = "http://files.example"+filePath;
            	String fileName=IOUtil.getInstance().GetFileNameByUrl(filePath);
            	String desFilePath = "/Documents/Texts/"+fileName;
				if (System.IO.File.Exists(desFilePath))
				{
					model.Path = desFilePath;
					downloadTextFileModel = null;
					txtFileModel = model;
					readyToOpenSceneAndReadTxt(this.txtFileModel);
					return;
				}
				// Resets the pair so they differ (-1 and 0). OnUpdate's first pass copies 0, which
				// is below 1, so nothing happens until the callback sets 1.
				this.displayTxtPercent = -1;
            	this.currTxtPercent = 0;
            	this.downloadTextFileModel = model;
                this.txtResourceDownloadState = ResourceDownloadState.Ready; 
				if (!Directory.Exists("/Documents/Texts"))
				{
					Directory.CreateDirectory("/Documents/Texts");
				}
                this.txtResourceDownloadState = ResourceDownloadState.Downloading;
				showWaitDialog("Downloading...");
				// The request uses the entry's server path. The prefixed string was used only to
				// derive the local file name.
				_client.GetFileAsync(model.Url,
					(response) =>
					{
						hideWaitingDialog();
						try{
							Byte[]  bag=response.RawBytes;
							// FileMode.Create overwrites any partly written copy from an earlier
							// failure.
							using(FileStream file =new FileStream(desFilePath,FileMode.Create,FileAccess.Write)){
								file.Write(bag,0,bag.Length);
							}
							// This value is what OnUpdate watches; if the write throws, the catch
							// below reports the failure instead.
							this.currTxtPercent = 1;
							if(null != downloadTextFileModel)
							{
								hideWaitingDialog();
								downloadTextFileModel.Path = desFilePath;
								txtFileModel = downloadTextFileModel;
								downloadTextFileModel = null;
							}
						}catch(Exception e){
							System.Console.WriteLine("write file error:"+e);
							downloadTextFileModel = null;
							hasDisplayedDownloadTextFailedRem = false;
							this.txtResourceDownloadState = ResourceDownloadState.Failure;
							this.currTxtPercent = 0;
							this.displayTxtPercent = -1;
						}
					},
				(error) =>
					{
						hideWaitingDialog();
						showToast(error.Response.Content);
						System.Console.WriteLine("download file error:"+error.Response.Content);
						downloadTextFileModel = null;
                        hasDisplayedDownloadTextFailedRem = false;
                        this.txtResourceDownloadState = ResourceDownloadState.Failure;
                        this.currTxtPercent = 0;
                        this.displayTxtPercent = -1;
					}
				);
			}else{
				showToast(UIStringTable.Get(UIStringID.ID_TEXT_URL_EMPTY_REM));
			}
        }

        /// <summary>
        /// Pushes the reader on top of this scene, so returning from it shows the same folder.
        /// </summary>
        private void readyToOpenSceneAndReadTxt(FileModel model)
        {
            TextReviewScene textReviewScene = new TextReviewScene(model);
			UISystem.PushScene(textReviewScene);
        }
		
		/// <summary>
		/// Returns the row count, with a null list counting as zero.
		/// </summary>
		private int getFileNum()
		{
			int count = (null == currFileList) ? 0 : currFileList.Count;
			return count;
		}
		
		/// <summary>
		/// Fills a row item from the entry at the same index. Other item types and indexes outside
		/// currFileList are left untouched.
		/// </summary>
		private void ListItemUpdater(ListPanelItem item)
		{
			if (null != item && item is FileListPanelItem)
			{
				var customListPanelItem = item as FileListPanelItem;
				int index = item.Index;
				int count = getFileNum();
				if (index >=0 && index < count)
				{
					var fileModel = currFileList[index];
					customListPanelItem.Logo = fileModel.FileType;
					customListPanelItem.Title = fileModel.Title;
					customListPanelItem.CreateDate = fileModel.CreateDate;
					customListPanelItem.SizeStr = fileModel.SizeStr;
				}
			}
		}

        /// <summary>
        /// Rebuilds the section from the current count. Unlike OnUpdate, it adds the section even
        /// when the count is zero.
        /// </summary>
        public void RefreshFileList()
        {
            section.Clear();
			int count = getFileNum();
			section.Add(new ListSection("section", count));
        }
		
		/// <summary>
		/// The stop button is visible only while the state is Playing. Every other state hides it.
		/// </summary>
		public void RefreshMusicPlayState()
		{
            System.Console.WriteLine("MusicPlayState:" + musicPlayState);
			switch(musicPlayState)
			{
				case MusicPlayState.Playing:
					Button_music_stop.Visible = true;
				break;
				default:
					Button_music_stop.Visible = false;
				break;
			}
		}
		
		/// <summary>
		/// Stops the player before disposing it, then disposes the Bgm. Both fields are set back to
		/// null, so calling this again does nothing.
		/// </summary>
		public void ClearBgm()
		{
			if (null != bgmPlayer)
			{
				bgmPlayer.Stop();
				bgmPlayer.Dispose();
				bgmPlayer = null;
			}
			if (null != bgm)
			{
				bgm.Dispose();
				bgm = null;
			}
		}
		
		/// <summary>
		/// Plays a local audio file in a loop. Any earlier track is released first, and the state
		/// and widgets are set to stopped. If loading or playing throws, the local file is deleted.
		/// The next tap on that entry then downloads it again instead of reusing the copy that
		/// could not be played.
		/// </summary>
		public void StartPlay(String trackFilePath)
		{
			ClearBgm();
            musicPlayState = MusicPlayState.Stop;
            Button_music_stop.Visible = false;
            ImageBox_circle_icon.Visible = false;
			try
			{
	        	bgm = new Bgm(trackFilePath);
	        	bgmPlayer = bgm.CreatePlayer();
				bgmPlayer.Loop = true;
	        	bgmPlayer.Play();
	        	musicPlayState = MusicPlayState.Playing;
			}catch (Exception)
			{
				musicPlayState = MusicPlayState.Stop;
				if(System.IO.File.Exists(trackFilePath)){
					System.IO.File.Delete(trackFilePath);
				}
				showToast(UIStringTable.Get(UIStringID.ID_PLAY_FAILED_REM));
			}
			RefreshMusicPlayState();
		}
		
		/// <summary>
		/// Releases the player and hides the stop button. It is called before leaving the scene and
		/// from the stop button.
		/// </summary>
		public void StopPlay()
		{
			ClearBgm();
			musicPlayState = MusicPlayState.Stop;
            RefreshMusicPlayState();
		}
		
		/// <summary>
		/// Requests a folder listing. Only currentPath maps "dropbox" to ROOT_DIR, and the request
		/// sends path as given. On success each entry becomes a FileModel, currFileList is refilled
		/// and isNeedReInitFileList is raised. All widget changes are left to OnUpdate. On failure
		/// the flag is not raised, so the stack and the label stay as they were.
		/// </summary>
		public void GetFileList(String path)
		{
			currentPath = path;
			if ("dropbox".Equals(currentPath)) {
				currentPath = ROOT_DIR;
			}
			showWaitDialog(UIStringTable.Get(UIStringID.ID_LOADING));
			System.Console.WriteLine("GetFileList path:"+path);
			_client.GetMetaDataAsync(path,
				(metaData) =>
				{
					hideWaitingDialog();
					
					List<FileModel> fileList = new List<FileModel>();
					var content = metaData.Contents;
					String rootPath = ROOT_DIR;
					for(int i=0;i<content.Count;i++)
					{
						var entry = content[i];
						FileModel model=new FileModel();
						model.Title = entry.Name;
						model.SizeStr = entry.Size;
						model.Url = entry.Path;
						
						model.Parent = entry.Root;
						rootPath = entry.Root;
						// The modified date is converted to milliseconds and divided by 1000, so
						// 1500000000000 becomes 1500000000.
						model.CreateDate = CalendarUtil.getInstance().GetSpecialTimeForMillSeconds(entry.ModifiedDate)/1000;
						String ext = entry.Extension;
						// Folders are told by Is_Dir, so a file without an extension is OTHER. The
						// other matches are exact and case-sensitive, so ".JPG" becomes OTHER.
						if(entry.Is_Dir){
							model.FileContentType = FileContentType.Folder;
							model.FileType = FileType.Folder;
						}else if(ext.Equals(".png")){
							model.FileContentType = FileContentType.Photo;
							model.FileType = FileType.PNG;
						}else if(ext.Equals(".jpg")){
						model.FileContentType = FileContentType.Photo;
						model.FileType = FileType.JPG;
						}else if(ext.Equals(".mp3")){
							model.FileContentType = FileContentType.Music;
							model.FileType = FileType.MP3;
						}else if(ext.Equals(".txt")){
							model.FileContentType = FileContentType.Text;
							model.FileType = FileType.TEXT;
						}else{
							System.Console.WriteLine("Other FileType:"+ext);
							model.FileContentType = FileContentType.Other;
							model.FileType = FileType.OTHER;
						}
						fileList.Add(model);
					}
					// The list is refilled in place, so the panel keeps reading the same list
					// object.
					if (null == currFileList) {
						currFileList = fileList;
					} else {
						currFileList.Clear();
						currFileList.AddRange(fileList);
					}
					currRootPath = rootPath;
					System.Console.WriteLine("currRootPath:"+currRootPath);
					isNeedReInitFileList = true;
				},
			    (error) =>
			    {
					hideWaitingDialog();
					showToast(error.Response.Content);
					System.Console.WriteLine("GetFileList error:"+error.Response.Content);
				}
    		);
		}

        /// <summary>
        /// Plays a remote MP3. A file of the same name already in /Documents/Audios is played at
        /// once. Otherwise it is downloaded there, and OnUpdate starts playback when currPercent
        /// reaches 1. The state handling mirrors readyToDownloadTextFile with the audio fields.
        /// </summary>
        private void readyToDownloadAudioFile(FileModel model)
        {
            String filePath = model.Url;
            if (!String.IsNullOrEmpty(filePath))
            {
				filePath = "http://files.example"+filePath;
				String fileName=IOUtil.getInstance().GetFileNameByUrl(filePath);
				String desFilePath = "/Documents/Audios/"+fileName;
				if(System.IO.File.Exists(desFilePath)){
					downloadFileModel = null;
					audioFileModel = model;
					StartPlay(desFilePath);
					return;
				}
                this.displayPercent = -1; 
                this.currPercent = 0;
                this.downloadFileModel = model;
                this.audioResourceDownloadState = ResourceDownloadState.Ready;
				if (!Directory.Exists("/Documents/Audios"))
				{
					Directory.CreateDirectory("/Documents/Audios");
				}
                this.audioResourceDownloadState = ResourceDownloadState.Downloading;
				showWaitDialog("Downloading...");
				System.Console.WriteLine("start download:"+model.Url+", save path:"+desFilePath);
				
				// The request uses the unprefixed server path. The prefixed string was used only
				// for the local name.
				_client.GetFileAsync(model.Url,
					(response) =>
				{
						System.Console.WriteLine("download success:"+desFilePath);
						hideWaitingDialog();
						try{
							Byte[]  bag=response.RawBytes;
							using(FileStream file =new FileStream(desFilePath,FileMode.Create,FileAccess.Write)){
								file.Write(bag,0,bag.Length);
							}
							// If writing the file throws, this line is skipped and the catch below
							// reports the failure.
							this.currPercent = 1; 
							if(null != downloadFileModel)
							{
								downloadFileModel.Path = desFilePath;
								audioFileModel = downloadFileModel;
								downloadFileModel = null;
							}
						}catch(Exception e){
							System.Console.WriteLine("write file error:"+e);
							downloadFileModel = null;
							hasDisplayedDownloadAudioFailedRem = false;
							this.audioResourceDownloadState = ResourceDownloadState.Failure;
							this.currPercent = 0;
							this.displayPercent = -1;
						}
					},
				(error) =>
					{
						hideWaitingDialog();
						showToast(error.Response.Content);
						System.Console.WriteLine("download file error:"+error.Response.Content);
						downloadFileModel = null;
                        hasDisplayedDownloadAudioFailedRem = false;
                        this.audioResourceDownloadState = ResourceDownloadState.Failure;
                        this.currPercent = 0;
                        this.displayPercent = -1;
					}
				);
            }else{
                showToast(UIStringTable.Get(UIStringID.ID_AUDIO_URL_EMPTY_REM));
            }
        }

        /// <summary>
        /// Receives results for key 1004 (audio) or 1005 (text), where a non-empty responseStr is
        /// the local file path. Success sets the matching percent to 1 and moves the pending model
        /// into place, as the async callbacks do. An empty string records Failure for the toast.
        /// Other keys are only logged.
        /// </summary>
        public void httpCallBack(int key, String responseStr)
        {
			hideWaitDialog();
            switch (key)
            {
                case 1004:
                    if (!String.IsNullOrEmpty(responseStr))
                    {
						currPercent = 1;
                        if(null != downloadFileModel)
						{
							downloadFileModel.Path = responseStr;
							audioFileModel = downloadFileModel;
							downloadFileModel = null;
						}
                    }else{
						downloadFileModel = null;
                        hasDisplayedDownloadAudioFailedRem = false;
                        this.audioResourceDownloadState = ResourceDownloadState.Failure;
                        this.currPercent = 0;
                        this.displayPercent = -1;
					}
                break;
                case 1005:
					if (!string.IsNullOrEmpty(responseStr))
                    {
						currTxtPercent = 1;
						if(null != downloadTextFileModel){
							downloadTextFileModel.Path = responseStr;
							txtFileModel = downloadTextFileModel;
							downloadTextFileModel = null;
						}
                    }else{
						downloadTextFileModel = null;
						hasDisplayedDownloadTextFailedRem = false;
                        this.txtResourceDownloadState = ResourceDownloadState.Failure;
                        this.currTxtPercent = 0;
                        this.displayTxtPercent = -1;
					}
                break;
                default:
                    System.Console.WriteLine("httpCallBack has other key:" + key);
                break;
            }

        }
		
		/// <summary>
		/// Runs every frame. It finishes import dialogs that have closed, applies a freshly loaded
		/// listing, finishes downloads whose percent changed, and shows at most one toast per
		/// download failure.
		/// </summary>
		protected override void OnUpdate(float elapsedTime)
		{
			base.OnUpdate(elapsedTime);
			if(null != sm_PhotoImportDialog)
			{
				if(Sce.PlayStation.Core.Environment.CommonDialogState.Finished == sm_PhotoImportDialog.State)
				{
					OnPhotoImportDialogClosed(sm_PhotoImportDialog.Result);
				}
			}
			if(null != sm_CameraImportDialog)
			{
				if(Sce.PlayStation.Core.Environment.CommonDialogState.Finished == sm_CameraImportDialog.State)
				{
					OnCameraImportDialogClosed(sm_CameraImportDialog.Result);
				}
			}
			
			// Pops the stack when stepping up, and pushes nextFileModel when entering a folder or
			// reloading after an upload. With a null nextFileModel and an empty stack,
			// parentFileModel becomes null and the label shows ROOT_DIR.
			if (isNeedReInitFileList)
            {
                isNeedReInitFileList = false;
				if (null == nextFileModel && fileListStack.Count > 0) {
					int stackLen = fileListStack.Count;
					int currIndex = stackLen-1;
					// With one entry left, the label falls back to the root. Either way the top
					// entry is removed: a stack [A, B, C] gives parent B and leaves [A, B].
					if(currIndex == 0){
						parentFileModel = null;
					}else{
						parentFileModel = fileListStack[currIndex-1];
					}
					fileListStack.RemoveAt(currIndex);
					
				} else {
					parentFileModel = nextFileModel;
					nextFileModel = null;
					if(null != parentFileModel)fileListStack.Add(parentFileModel);
				} 
                Label_curr_path.Text = (null == parentFileModel) ? ROOT_DIR : parentFileModel.Title;
                int num = getFileNum();
				// The section is added only for a non-empty folder, so an empty folder shows no
				// rows.
				section.Clear();
				if (num > 0)
				{
				    section.Add(new ListSection("section", num));
				}
            }
			// Acts only when the value changes. A value from 0 up to but not including 1 counts as
			// still running. A value of 1 marks Finish and plays the downloaded file. Example:
			// after a reset, the first frame copies 0 and does nothing; once the callback sets 1,
			// the next frame copies 1 and calls StartPlay.
			if (audioResourceDownloadState == ResourceDownloadState.Downloading && displayPercent != currPercent)
            {
                displayPercent = currPercent;
                if (displayPercent >= 0 && displayPercent < 1)
                {
                }
                else
                {
                    audioResourceDownloadState = ResourceDownloadState.Finish;
                    if (null != audioFileModel)
                    {
                        String path = audioFileModel.Path;
                        StartPlay(path);
                    }
                }
            }
            if (audioResourceDownloadState == ResourceDownloadState.Failure && !hasDisplayedDownloadAudioFailedRem)
            {

                //显示toast
                hasDisplayedDownloadAudioFailedRem = true;
                showToast(UIStringTable.Get(UIStringID.ID_AUDIO_DOWNLOAD_FAILED_REM));
            }
            // Mirrors the audio check. On reaching 1 it does not open the reader directly; it
            // raises needOpenTxtReadScene.
            if (txtResourceDownloadState == ResourceDownloadState.Downloading && displayTxtPercent != currTxtPercent)
            {
                displayTxtPercent = currTxtPercent;
                if (displayTxtPercent >= 0 && displayTxtPercent < 1)
                {
                }
                else
                {
                    txtResourceDownloadState = ResourceDownloadState.Finish;
                    if (null != txtFileModel)
                    {
                        needOpenTxtReadScene = true;
                    }
                }
            }
            // The reader opens only once needHideWaitDlg is no longer set.
            if (needOpenTxtReadScene && !needHideWaitDlg)
            {
                needOpenTxtReadScene = false;
                if (null != txtFileModel)
                {
                	this.readyToOpenSceneAndReadTxt(txtFileModel);
                }
            }
            if (txtResourceDownloadState == ResourceDownloadState.Failure && !hasDisplayedDownloadTextFailedRem)
            {
                //显示toast
                hasDisplayedDownloadTextFailedRem = true;
                showToast(UIStringTable.Get(UIStringID.ID_TEXT_DOWNLOAD_FAILED_REM));
            }
		}
		
        /// <summary>
        /// Disposes several images and buttons and the list's row items, and removes their asset
        /// paths from the image cache. It is called only from the logout handler, just before the
        /// scene is replaced.
        /// </summary>
        public void RecycleCache()
        {
			if (null != ImageBox_1.Image) ImageBox_1.Image.Dispose();
			ImageBox_1.Image = null;
			ImageBox_1.Dispose();
			
			ImageAsset.UnloadFromCache("/Application/assets/topbar_back.png");
			
			if (null != ImageBox_3.Image) ImageBox_3.Image.Dispose();
			ImageBox_3.Image = null;
			ImageBox_3.Dispose();
			
			ImageAsset.UnloadFromCache("/Application/assets/main_page_current_dir.png");
			
			if (null != ImageBox_circle_icon.Image) ImageBox_circle_icon.Image.Dispose();
			ImageBox_circle_icon.Image = null;
			ImageBox_circle_icon.Dispose();
			
			ImageAsset.UnloadFromCache("/Application/assets/music_playing_bg.png");
			
			if (null != Button_log_out.CustomImage)
			{
				if (null != Button_log_out.CustomImage.BackgroundNormalImage) Button_log_out.CustomImage.BackgroundNormalImage.Dispose();
				Button_log_out.CustomImage.BackgroundNormalImage = null;
				
				Button_log_out.CustomImage.BackgroundPressedImage.Dispose();
				Button_log_out.CustomImage.BackgroundPressedImage = null;
			}
			Button_log_out.CustomImage = null;
			Button_log_out.Dispose();
			
			ImageAsset.UnloadFromCache("/Application/assets/logout_btn.png");
			ImageAsset.UnloadFromCache("/Application/assets/logout_btn_hl.png");
			
			if (null != Button_music_stop.CustomImage)
			{
				if (null != Button_music_stop.CustomImage.BackgroundNormalImage) Button_music_stop.CustomImage.BackgroundNormalImage.Dispose();
				Button_music_stop.CustomImage.BackgroundNormalImage = null;
				
				Button_music_stop.CustomImage.BackgroundPressedImage.Dispose();
				Button_music_stop.CustomImage.BackgroundPressedImage = null;
			}
			Button_music_stop.CustomImage = null;
			Button_music_stop.Dispose();
			
			ImageAsset.UnloadFromCache("/Application/assets/music_btn_stop_normal.png");
			ImageAsset.UnloadFromCache("/Application/assets/music_btn_stop_press.png");
			
			// GetListItem can return items that are not FileListPanelItem, and the as-cast turns
			// those into null, which the loop skips.
			int count =  ListPanel_file_list.AllItemCount;
			for (int i = 0; i < count; i++)
			{
				ListPanelItem listItem = ListPanel_file_list.GetListItem(i);
				FileListPanelItem item = listItem as FileListPanelItem;
				if (null != item)
				{
					item.RecycleCache();
					item.Dispose();
				}
			}
			ListPanel_file_list.Dispose();
		
		}
		
	}


    /// <summary>
    /// Playback state read by RefreshMusicPlayState. This class sets it only to Playing and Stop,
    /// starting from Init.
    /// </summary>
    public enum MusicPlayState
    {
		Init,
		Playing,
		Stop,
		Pause
	}
}
