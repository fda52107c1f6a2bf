/*
 * Defines a small dialog with three choices: album, camera or cancel. The constructor builds three
 * custom-styled buttons on a nine-patch background, lays them out for an orientation and fills in
 * their localized labels. It then wires the button actions. The album and camera buttons hide the
 * dialog and then call MainScene's addPhotoFromPhotoAlbum or addPhotoFromCamera; cancel only hides
 * it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using System;
using Sce.PlayStation.Core.Environment;
using WellaTor;


namespace WellaTor
{
	public class SelectPicDlg : Dialog
	{	
		/// <summary>
		/// Default entry point used by the constructor; builds the dialog in horizontal layout.
		/// </summary>
		private void InitializeWidget()
		{
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// The buttons must be created and added before SetWidgetLayout and UpdateLanguage run,
		/// because both dereference the button fields.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Create all widgets and add them to the root container
			album_btn = new global::Sce.PlayStation.HighLevel.UI.Button();
			album_btn.Name = "album_btn";
			camera_btn = new global::Sce.PlayStation.HighLevel.UI.Button();
			camera_btn.Name = "camera_btn";
			cancel_btn = new global::Sce.PlayStation.HighLevel.UI.Button();
			cancel_btn.Name = "cancel_btn";
			
			// Custom background: a nine-patch image with 34-unit margins on every side and a fully
			// transparent background colour (alpha 0).
			base.BackgroundStyle = global::Sce.PlayStation.HighLevel.UI.DialogBackgroundStyle.Custom;
			base.CustomBackgroundImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/dialog_back.png");
			base.CustomBackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(34, 34, 34, 34);
			base.CustomBackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (0.0f, 0.0f, 0.0f, 0.0f);
			
			this.AddChildLast(album_btn);
			this.AddChildLast(camera_btn);
			this.AddChildLast(cancel_btn);
			
			base.ShowEffect = new global::Sce.PlayStation.HighLevel.UI.BunjeeJumpEffect();
			base.HideEffect = new global::Sce.PlayStation.HighLevel.UI.TiltDropEffect();
			
			
			// Each button gets white size-25 system text and its own normal and pressed images;
			// the zero nine-patch margins leave no fixed border in the image.
			album_btn.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			album_btn.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (FontAlias.System, 25, FontStyle.Regular);
			album_btn.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			album_btn.CustomImage = new CustomButtonImageSettings(){
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/rect_btn4_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/rect_btn4_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			
			
			camera_btn.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			camera_btn.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (FontAlias.System, 25, FontStyle.Regular);
			camera_btn.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			camera_btn.CustomImage = new CustomButtonImageSettings(){
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/rect_btn5_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/rect_btn5_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			
			
			cancel_btn.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			cancel_btn.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont (FontAlias.System, 25, FontStyle.Regular);
			cancel_btn.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			cancel_btn.CustomImage = new CustomButtonImageSettings(){
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/rect_btn6_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset ("/Application/assets/button/rect_btn6_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0)
			};
			
			// Layout and labels come last so they act on fully configured buttons.
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		/// <summary>
		/// Any orientation other than Vertical gets the stacked layout; the chosen value is stored
		/// in _currentLayoutOrientation at the end.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			if(orientation != LayoutOrientation.Vertical)
			{
			
				// Set position, size and other properties of the root widget
				this.SetPosition(0.00f, 0.00f);
				this.SetSize(300.00f, 300.00f);
				this.Anchors = Anchors.None;
				
				// The 214x56 buttons sit in a 300x300 dialog at x 44, about centred since
				// (300-214)/2 is 43. Rows start at y 38, 119 and 198, which leaves gaps of 25 and
				// 23 and ends the last button at y 254.
				album_btn.SetPosition((44.00f), (38.00f));
				album_btn.SetSize((214.00f), (56.00f));
				album_btn.Anchors = Anchors.None;
				album_btn.Visible = true;
				
				
				camera_btn.SetPosition((44.00f), (119.00f));
				camera_btn.SetSize((214.00f), (56.00f));
				camera_btn.Anchors = Anchors.None;
				camera_btn.Visible = true;
				
				
				cancel_btn.SetPosition((44.00f), (198.00f));
				cancel_btn.SetSize((214.00f), (56.00f));
				cancel_btn.Anchors = Anchors.None;
				cancel_btn.Visible = true;
			
			}else{
				this.SetPosition(0.00f, 0.00f);
				this.SetSize(300.00f, 300.00f);
				this.Anchors = Anchors.None;
				
				// In the vertical branch all three buttons get the same position, 36,46, and the
				// same size, so they occupy one spot.
				album_btn.SetPosition((36.00f), (46.00f));
				album_btn.SetSize((214.00f), (56.00f));
				album_btn.Anchors = Anchors.None;
				album_btn.Visible = true;
				
				
				camera_btn.SetPosition((36.00f), (46.00f));
				camera_btn.SetSize((214.00f), (56.00f));
				camera_btn.Anchors = Anchors.None;
				camera_btn.Visible = true;
				
				
				cancel_btn.SetPosition((36.00f), (46.00f));
				cancel_btn.SetSize((214.00f), (56.00f));
				cancel_btn.Anchors = Anchors.None;
				cancel_btn.Visible = true;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Reads each label from UIStringTable; it is public, so it can be called again to refresh
		/// the texts.
		/// </summary>
		public void UpdateLanguage()
		{
			album_btn.Text = UIStringTable.Get (UIStringID.ID_ALBUM);
			camera_btn.Text = UIStringTable.Get (UIStringID.ID_CAMERA);
			cancel_btn.Text = UIStringTable.Get (UIStringID.ID_BTN_CANCEL);
		}
		
		
		private void onShowing(object sender, EventArgs e)
		{
			if(_currentLayoutOrientation == LayoutOrientation.Vertical)
			{
			}
		}

		private void onShown(object sender, EventArgs e)
		{
			if(_currentLayoutOrientation == LayoutOrientation.Vertical)
			{
			}
		}
		/// <summary>
		/// These fields stay null until InitializeWidget runs, and every other method depends on
		/// them.
		/// </summary>
		private global::Sce.PlayStation.HighLevel.UI.Button album_btn;
		private global::Sce.PlayStation.HighLevel.UI.Button camera_btn;
		private global::Sce.PlayStation.HighLevel.UI.Button cancel_btn;

		/// <summary>
		/// Set only by SetWidgetLayout; read by the show handlers.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// May be null; the album and camera handlers then only hide the dialog.
		/// </summary>
		private MainScene mainScene;
		
		/// <summary>
		/// Both base arguments are null. InitializeWidget must come before init, which attaches
		/// handlers to the buttons it creates.
		/// </summary>
		public SelectPicDlg(MainScene mainScene):base(null,null)
		{
			InitializeWidget();
			this.mainScene = mainScene;
			init();
		}
		
		private void init()
		{
			// Each handler hides the dialog first and only then calls into the scene, if one was
			// given.
			camera_btn.ButtonAction += delegate(object sender, TouchEventArgs e) {
				Hide();
				if(null!=mainScene){
					mainScene.addPhotoFromCamera();
				}
			};
			album_btn.ButtonAction += delegate(object sender, TouchEventArgs e) {
				Hide();
				if(null!=mainScene){
					mainScene.addPhotoFromPhotoAlbum();
				}
			};
			// Cancel only hides the dialog; nothing is reported to the scene.
			cancel_btn.ButtonAction += delegate(object sender, TouchEventArgs e) {
				Hide();
			};
		}
	}
}
