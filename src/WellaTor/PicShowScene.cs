/*
 * Shows one picture in a scrollable panel, read either from a local file or from a download
 * through the DropNet client. The constructor picks the source from FileModel: a non-empty Url is
 * first looked up in the photos folder, and the download starts only when no saved copy exists.
 * The download callbacks and httpCallBack only write currPercent, resourceDownloadState and
 * FileModel.Path; OnUpdate reads these each frame to drive the progress bar, build the image box
 * once progress reaches 1, or show a single failure toast. A local picture is loaded in OnShown
 * instead, and OnHidden releases the image and clears FileModel.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Audio;
using System.IO;
using DropNet;
using RestSharp;
using System.Web;



namespace WellaTor
{
	public class PicShowScene: WellaTor.BaseScene,WellaTor.HttpInterface
	{
		const int scroll_step = 15;
		/// <summary>
		/// Added to or subtracted from currentImageMultiple on each call: from 1.0, one enlarge
		/// gives 1.005, so an 800-pixel-wide image becomes 804 wide.
		/// </summary>
		const float sizeChangeStep = 0.005f;	//enlarge or narrow image step
		
		Panel sceneBackgroundPanel;
		ScrollPanel ScrollPanel_1;
		Button Button_back;
		ProgressBar ProgressBar_download;
		LayoutOrientation _currentLayoutOrientation;
		
		ImageBox ImageBox_pic_detail;
		ImageAsset imageAsset;
		Toast toast;
		
		/// <summary>
		/// Scale applied to the image's pixel size whenever the image box is sized.
		/// </summary>
		float currentImageMultiple = 1.0f;
		
		ResourceDisplayType resourceDisplayType = ResourceDisplayType.None;
		ResourceDownloadState resourceDownloadState = ResourceDownloadState.Init;
		
		/// <summary>
		/// Limits the failure toast to one showing per recorded failure; every code path that
		/// records a failure sets it back to false.
		/// </summary>
		bool hasDisplayedDownloadFailureRem = false;
		
		/// <summary>
		/// displayPercent is the last progress OnUpdate applied and currPercent the latest one
		/// written by the callbacks; starting at -1 and 0 makes them differ, so the first
		/// Downloading frame shows the bar at 0.
		/// </summary>
		float displayPercent = -1;
		float currPercent = 0;
		
		public FileModel FileModel { get; set; } 
		
		public DropNetClient _client;

		
		/// <summary>
		/// Builds only the widgets and back button; FileModel stays null and the display type stays
		/// None, so OnShown and OnUpdate load nothing.
		/// </summary>
		public PicShowScene ()
		{
			this.InitializeWidget ();

			this.Button_back.ButtonAction += (sender, e) => {
				UISystem.PopScene ();		
			};
		}
		
		public PicShowScene (FileModel model, DropNetClient dropClient) {
			this.InitializeWidget ();
			
			this._client = dropClient;
			this.Button_back.ButtonAction += (sender, e) => {
				UISystem.PopScene ();		
			};
			
			this.FileModel = model;
		    // Url takes priority over Path; Path is used only when Url is empty.
		    string url = this.FileModel.Url;
			if(string.IsNullOrEmpty(url)) {
				url = this.FileModel.Path;
				if(string.IsNullOrEmpty(url)) {
					// With neither Url nor Path set, the display type stays None and no picture is
					// ever loaded.
					showMsgRem(UIStringTable.Get(UIStringID.ID_NOT_FOUND_PIC_URL));
					return;
				} else {
					resourceDisplayType = ResourceDisplayType.LoadFromLocal;
				}
			} else {
				// For a Url that contains a slash, this is the same file name readyToDownloadPhoto
				// saves under, so a picture downloaded once is read locally the next time.
				string fileName = IOUtil.getInstance().GetFileNameByUrl(url);
				string filePath = IOUtil.DEFAULT_PIC_SAVE_FOLDER + "/" + fileName;
				if(File.Exists(filePath)) {
					this.FileModel.Path = filePath;
					resourceDisplayType = ResourceDisplayType.LoadFromLocal;
				} else {
					resourceDisplayType = ResourceDisplayType.LoadByDownloading;
					// The download begins here in the constructor, before the scene is shown.
					readyToDownloadPhoto();
				}
			}
		}

		private void InitializeWidget() {
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// AddChildLast places each widget after the previous one, so the background comes first
		/// and the progress bar last.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation) {
			sceneBackgroundPanel = new Panel();
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			ScrollPanel_1 = new ScrollPanel();
			ScrollPanel_1.Name = "ScrollPanel_1";
			Button_back = new Button();
			Button_back.Name = "Button_back";
			ProgressBar_download = new ProgressBar();
			ProgressBar_download.Name = "ProgressBar_download";
			
			sceneBackgroundPanel.BackgroundColor = new UIColor(247f / 255f, 247f / 255f, 247f / 255f, 255f / 255f);
			
			this.RootWidget.AddChildLast(sceneBackgroundPanel);
			this.RootWidget.AddChildLast(ScrollPanel_1);
			this.RootWidget.AddChildLast(Button_back);
			this.RootWidget.AddChildLast(ProgressBar_download);
			
			ScrollPanel_1.HorizontalScroll = true;
			ScrollPanel_1.VerticalScroll = true;
			ScrollPanel_1.ScrollBarVisibility = ScrollBarVisibility.ScrollableVisible;
			
			Button_back.TextColor = new UIColor(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
			Button_back.TextFont = new UIFont(FontAlias.System, 22, FontStyle.Regular);
			Button_back.Style = ButtonStyle.Custom;
			Button_back.CustomImage = new CustomButtonImageSettings() {
				BackgroundNormalImage = new ImageAsset("/Application/assets/login_page_btn_regist_normal.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/login_page_btn_regist_press.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			
			ProgressBar_download.Style = ProgressBarStyle.Animation;
			
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}

		/// <summary>
		/// Each branch sets the design size and every widget's bounds; only the horizontal branch
		/// fills the screen with the scroll panel and hides the progress bar until a download
		/// reports progress.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation) {
			switch(orientation) {
				case LayoutOrientation.Vertical:
					this.DesignWidth = 544;
					this.DesignHeight = 960;
					
					sceneBackgroundPanel.SetPosition(0, 0);
					sceneBackgroundPanel.SetSize(544, 960);
					sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
					sceneBackgroundPanel.Visible = true;
					
					ScrollPanel_1.SetPosition(394, 248);
					ScrollPanel_1.SetSize(100, 50);
					ScrollPanel_1.Anchors = Anchors.None;
					ScrollPanel_1.Visible = true;
					
					Button_back.SetPosition(738, 65);
					Button_back.SetSize(214, 56);
					Button_back.Anchors = Anchors.None;
					Button_back.Visible = true;
					
					ProgressBar_download.SetPosition(168, 230);
					ProgressBar_download.SetSize(362, 16);
					ProgressBar_download.Anchors = Anchors.Height;
					ProgressBar_download.Visible = true;
					break;
				default:
					this.DesignWidth = 960;
					this.DesignHeight = 544;
					
					sceneBackgroundPanel.SetPosition(0, 0);
					sceneBackgroundPanel.SetSize(960, 544);
					sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
					sceneBackgroundPanel.Visible = true;
					
					ScrollPanel_1.SetPosition(0, 0);
					ScrollPanel_1.SetSize(960, 544);
					ScrollPanel_1.Anchors = Anchors.None;
					ScrollPanel_1.Visible = true;
					
					Button_back.SetPosition(9, 18);
					Button_back.SetSize(103, 59);
					Button_back.Anchors = Anchors.Top | Anchors.Left;
					Button_back.Visible = true;
					
					ProgressBar_download.SetPosition(319, 264);
					ProgressBar_download.SetSize(362, 16);
					ProgressBar_download.Anchors = Anchors.Height | Anchors.Left | Anchors.Right;
					ProgressBar_download.Visible = false;
					break;
			}
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage() {
			Button_back.Text = UIStringTable.Get(UIStringID.ID_BTN_BACK);
		}

		/// <summary>
		/// The toast is created on first use and reused for later messages.
		/// </summary>
		private void showMsgRem(string msg = "") { 
			if(null == toast)
				toast = new Toast();
			toast.setText(msg);
			toast.Show();
		}
		
		private void touchPicImageBox(object sender, TouchEventArgs e) {
			UISystem.PopScene();
		}
		
		protected override void OnShown() {
			base.OnShown ();
			
			// Only the local source is handled here; a downloaded picture is built in OnUpdate
			// once progress reaches 1.
			if(resourceDisplayType == ResourceDisplayType.LoadFromLocal) {
				string filePath = this.FileModel.Path;
				if(!string.IsNullOrEmpty(filePath)) {
					try {
						imageAsset = new ImageAsset(filePath);
						ImageBox_pic_detail = new ImageBox();
						
						ScrollPanel_1.AddChildFirst(ImageBox_pic_detail);
					
						ImageBox_pic_detail.Image = imageAsset;
						
						// The box is the image's pixel size times currentImageMultiple, and the
						// scroll panel's content size copies it: a 2000 by 1500 image at 1.0 gives
						// a 2000 by 1500 scrollable area.
						ImageBox_pic_detail.SetSize(imageAsset.Width * currentImageMultiple, imageAsset.Height * currentImageMultiple);
						
						ScrollPanel_1.PanelWidth = ImageBox_pic_detail.Width;
						ScrollPanel_1.PanelHeight = ImageBox_pic_detail.Height;
					} catch(Exception e) {
						showMsgRem("Image is too big.");					
						if(null != imageAsset) {
							imageAsset.Dispose();
							imageAsset = null;
						}
						
						ImageAsset.UnloadFromCache(filePath);
						if(null != ImageBox_pic_detail) {
							ImageBox_pic_detail.Image = null;
							ImageBox_pic_detail.Dispose();
						}
					}
				}
			} 
		}
		
		protected override void OnHidden() {
			System.Console.WriteLine("PicShow OnHidden");
			if(null != imageAsset) {
				// The cache entry is unloaded through the asset's own FilePath, which is read
				// before the asset is disposed.
				ImageAsset.UnloadFromCache(imageAsset.FilePath);
				imageAsset.Dispose();
			}
			
			imageAsset = null;
			if(null != ImageBox_pic_detail) {
				if(null != ImageBox_pic_detail.Image) {
					ImageBox_pic_detail.Image.Dispose();
				}
					
				ImageBox_pic_detail.Image = null;
			  	ImageBox_pic_detail.Dispose();
				ImageBox_pic_detail = null;
			}
			
			if(null != this.FileModel) {
				this.FileModel = null;
			}
			base.OnHidden ();
		}
		
		
		
		/// <summary>
		/// Does nothing until an image has loaded; nothing limits the scale, so about 200 shrink
		/// calls from 1.0 bring it to zero.
		/// </summary>
		private void imageSizeChange(bool isEnlarge) {
			if(null != imageAsset) {
				if(isEnlarge) {
					currentImageMultiple += sizeChangeStep;
				} else {
					currentImageMultiple -= sizeChangeStep;
				}
				ImageBox_pic_detail.SetSize(imageAsset.Width * currentImageMultiple, imageAsset.Height * currentImageMultiple);
				ScrollPanel_1.PanelWidth = ImageBox_pic_detail.Width;
				ScrollPanel_1.PanelHeight = ImageBox_pic_detail.Height;
			}
		}
		
		/// <summary>
		/// Each frame, turns the fields written by the download callbacks into widget changes.
		/// </summary>
		protected override void OnUpdate (float elapsedTime) {
			base.OnUpdate(elapsedTime);
			
			if(resourceDisplayType == ResourceDisplayType.LoadByDownloading) {
					// Acts only when progress has changed since the last frame it applied.
					if(resourceDownloadState == ResourceDownloadState.Downloading 
					    && displayPercent != currPercent) {
						displayPercent = currPercent;
						// A value from 0 up to but not including 1 shows the bar, for example 0.4;
						// a value of 1 or more ends the download and loads the file at
						// FileModel.Path.
						if(displayPercent >= 0 && displayPercent < 1) {
							ProgressBar_download.Progress = displayPercent;
							ProgressBar_download.Visible = true;
						} else {
							ProgressBar_download.Progress = displayPercent;
							ProgressBar_download.Visible = false;
							// State moves to Finish first, so this branch runs once even if
							// loading the file below fails.
							resourceDownloadState = ResourceDownloadState.Finish;
							string filePath = this.FileModel.Path;
							if(!string.IsNullOrEmpty(filePath)) {
								try {
									imageAsset = new ImageAsset(filePath);
									ImageBox_pic_detail = new ImageBox();
									ImageBox_pic_detail.Image = imageAsset;              
									ScrollPanel_1.AddChildFirst(ImageBox_pic_detail);
									ImageBox_pic_detail.SetSize(imageAsset.Width * currentImageMultiple, imageAsset.Height * currentImageMultiple);
								
									ScrollPanel_1.PanelWidth = ImageBox_pic_detail.Width;
									ScrollPanel_1.PanelHeight = ImageBox_pic_detail.Height;
								} catch(Exception e) {
								    showMsgRem("Image is too big.");
									
									if(null != imageAsset) {
										imageAsset.Dispose();
										imageAsset = null;
									}
											
									ImageAsset.UnloadFromCache(filePath);
									if(null != ImageBox_pic_detail) {
										ImageBox_pic_detail.Image = null;
										ImageBox_pic_detail.Dispose();
									}
								}
							}
						}
						
				    }
				// A failure is set back to Init so it is handled on one frame only, and the flag
				// keeps its toast to one showing.
				if(resourceDownloadState == ResourceDownloadState.Failure) {
					resourceDownloadState = ResourceDownloadState.Init;
					ProgressBar_download.Visible = false;
					if(!hasDisplayedDownloadFailureRem) {
						hasDisplayedDownloadFailureRem = true;
						showMsgRem(UIStringTable.Get(UIStringID.ID_RESOURCE_LOAD_FAILED));
					}
				}
			}
		}
		
		/// <summary>
		/// State passes Ready and then Downloading before the client is checked, so with no client
		/// nothing else changes it and the bar stays at 0.
		/// </summary>
		private void readyToDownloadPhoto() {
			string url = this.FileModel.Url;
			if(!string.IsNullOrEmpty(url)) {
				// The host prefix only affects the derived file name; the request itself passes
				// the unprefixed Url to the client.
				url = "http://cloud.example" + url;
			}
			resourceDownloadState = ResourceDownloadState.Ready;
			string fileName = IOUtil.getInstance().GetFileNameByUrl(url);
			
			if(!Directory.Exists(IOUtil.DEFAULT_PIC_SAVE_FOLDER)) {
				Directory.CreateDirectory(IOUtil.DEFAULT_PIC_SAVE_FOLDER);
			}
			string desFilePath = IOUtil.DEFAULT_PIC_SAVE_FOLDER + "/" + fileName;
		    NetworkUtil networkUtil = NetworkUtil.getInstance();
			resourceDownloadState = ResourceDownloadState.Downloading;
			Console.WriteLine ("readyToDownloadPhoto _client:" + ((object)_client));
			if (((object)_client) == null) {
				return;
			}
			Console.WriteLine ("download file path:" + this.FileModel.Url);
			// On success, the raw response bytes are written to the photos folder and currPercent
			// is set straight to 1, since no progress in between is reported.
			_client.GetFileAsync (this.FileModel.Url, response => {
				if (!string.IsNullOrEmpty(desFilePath)) {
					try {
						byte[] rawBytes = response.RawBytes;
						System.Console.WriteLine ("download file success" + desFilePath);
						using (FileStream fileStream = new FileStream (desFilePath, FileMode.Create, FileAccess.Write)) {
							fileStream.Write (rawBytes, 0, rawBytes.Length);
						}
						// Path is assigned before currPercent becomes 1, so the file path OnUpdate
						// loads from is already in place.
						this.FileModel.Path = desFilePath;
						currPercent = 1.0f;
					} catch (Exception e) {
						// A write error counts as a failure: clearing the flag re-arms the toast,
						// and displayPercent -1 makes the next progress value count as a change.
						System.Console.WriteLine ("write file error:" + ((object)e));
						hasDisplayedDownloadFailureRem = false;
						resourceDownloadState = ResourceDownloadState.Failure;
						currPercent = 0;
						displayPercent = -1;
					}
				} else {
					hasDisplayedDownloadFailureRem = false;
					resourceDownloadState = ResourceDownloadState.Failure;
					currPercent = 0;
					displayPercent = -1;
				}
				}, error => {
					// Calls the base scene's hideWaitingDialog and showToast with the error
					// response's content, then records a failure the same way as a write error.
					hideWaitingDialog ();
					showToast (error.Response.Content);
					System.Console.WriteLine ("download file error:" + error.Response.Content);
					hasDisplayedDownloadFailureRem = false;
					resourceDownloadState = ResourceDownloadState.Failure;
					currPercent = 0;
					displayPercent = -1;
				});
		}

		/// <summary>
		/// Key 1004 carries a saved file path: a non-empty string becomes FileModel.Path with
		/// progress 1, which OnUpdate acts on only while the state is Downloading; an empty string
		/// is a failure, and other keys are only logged.
		/// </summary>
		public void httpCallBack(int key, string responseStr) {
			switch(key) {
				case 1004:
						if(!string.IsNullOrEmpty(responseStr)) {
							this.FileModel.Path = responseStr;
							currPercent = 1;
						} else {
							hasDisplayedDownloadFailureRem = false;
							resourceDownloadState = ResourceDownloadState.Failure;
							currPercent = 0;
							displayPercent = -1;
						}
						break;
				default:
						Console.WriteLine("httpCallBack has other key:" + key);
						break;
			}
		}
	
	}
}
