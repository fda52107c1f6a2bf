using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	public class CreateBMDialog : Dialog
	{
		/// <summary>
		/// Heading text for the dialog. Its string is set in UpdateLanguage, not here.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Label Label_1;
		/// <summary>
		/// Input box for the bookmark name. The save handler reads its Text and passes it to the
		/// scene unchanged.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.EditableText bookmark_name;
		private Sce.PlayStation.HighLevel.UI.Button Button_save;
		private Sce.PlayStation.HighLevel.UI.Button Button_cancel;
		
		/// <summary>
		/// Orientation last applied by SetWidgetLayout. onShowing and onShown switch on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

	    /// <summary>
        /// Toast
        /// </summary>
        private Toast toast;
        /// <summary>
        /// text review scene
        /// </summary>
        private TextReviewScene im;
        
        private void InitializeWidget()
		{
			// Horizontal has no case of its own in SetWidgetLayout, so it gets the default 270x300
			// layout.
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Every widget field is assigned before SetWidgetLayout and UpdateLanguage run, because
		/// both of them dereference these fields without null checks.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Label_1
			Label_1 = new Label();
			Label_1.Name = "Label_1";
			
			// bookmark_name
			bookmark_name = new EditableText();
			bookmark_name.Name = "bookmark_name";
			
			// Button_save
			Button_save = new Button();
			Button_save.Name = "Button_save";
			
			// Button_cancel
			Button_cancel = new Button();
			Button_cancel.Name = "Button_cancel";
			
			this.BackgroundStyle = DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = new ImageAsset("/Application/assets/button/dialog_back.png");
			this.CustomBackgroundNinePatchMargin = new NinePatchMargin(34,34,34,34);
			// The fully transparent colour leaves the dialog's look to the nine-patch image. The
			// 34-pixel margins keep the image's corners unstretched when the dialog is resized.
			this.CustomBackgroundColor = new UIColor(0.0f,0.0f,0.0f,0.0f);
			// Children are added in this order: label, input, save button, cancel button.
			this.AddChildLast(Label_1);
			this.AddChildLast(bookmark_name);
			this.AddChildLast(Button_save);
			this.AddChildLast(Button_cancel);
			
			this.ShowEffect = new BunjeeJumpEffect();
			this.HideEffect = new TiltDropEffect();
			
			Label_1.TextColor = new UIColor(1.0f,1.0f,1.0f,1.0f);
			Label_1.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_1.LineBreak = LineBreak.Character;
			
			bookmark_name.TextColor = new UIColor(0.0f,0.0f,0.0f,1.0f);
			bookmark_name.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			bookmark_name.LineBreak = LineBreak.Character;
			
			Button_save.TextColor = new UIColor(1.0f,1.0f,1.0f,1.0f);
			Button_save.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Button_save.Style = ButtonStyle.Custom;
			Button_save.CustomImage = new CustomButtonImageSettings {
				     BackgroundNormalImage      = new ImageAsset("/Application/assets/button/rect_btn5_back.png"),
				     BackgroundPressedImage     = new ImageAsset("/Application/assets/button/rect_btn5_back_hl.png"),
				     BackgroundDisabledImage    = null,
				     BackgroundNinePatchMargin  = new NinePatchMargin(0,0,0,0)
			};
			
			Button_cancel.TextColor = new UIColor(1.0f,1.0f,1.0f,1.0f);
			Button_cancel.TextFont = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System,25,Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Button_cancel.Style = ButtonStyle.Custom;
			Button_cancel.CustomImage = new CustomButtonImageSettings {
				     BackgroundNormalImage      = new ImageAsset("/Application/assets/button/rect_btn6_back.png"),
				     BackgroundPressedImage     = new ImageAsset("/Application/assets/button/rect_btn6_back_hl.png"),
				     BackgroundDisabledImage    = null,
				     BackgroundNinePatchMargin  = new NinePatchMargin(0,0,0,0)
			};
			
			// Layout is applied before the text is filled in. Neither step depends on the other's
			// result.
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Only Vertical has its own case. Horizontal and any other value fall to the default
			// branch.
			switch(orientation) {
				case LayoutOrientation.Vertical :
					this.SetPosition(0.000f,0.000f);
					// In vertical mode the dialog covers a full 544x960 area, while the widgets
					// inside stay within roughly the top 260 pixels.
					this.SetSize(544.000f,960.000f);
					this.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					
					Label_1.SetPosition(-48.000f,26.000f);
					Label_1.SetSize(214.000f,36.000f);
					Label_1.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					Label_1.Visible = true;
					
					bookmark_name.SetPosition(19.000f,64.000f);
					bookmark_name.SetSize(360.000f,56.000f);
					bookmark_name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					bookmark_name.Visible = true;
					
					Button_save.SetPosition(19.000f,131.000f);
					Button_save.SetSize(214.000f,56.000f);
					Button_save.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					Button_save.Visible = true;
					
					Button_cancel.SetPosition(19.000f,204.000f);
					Button_cancel.SetSize(214.000f,56.000f);
					Button_cancel.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					Button_cancel.Visible = true;
					
					break;
					
				
				default : 
					this.SetPosition(0.000f,0.000f);
					this.SetSize(270.000f,300.000f);
					this.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					
					Label_1.SetPosition(19.000f,21.000f);
					Label_1.SetSize(231.000f,36.000f);
					Label_1.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.Top | Sce.PlayStation.HighLevel.UI.Anchors.Left;
					Label_1.Visible = true;
					
					bookmark_name.SetPosition(19.000f,63.000f);
					bookmark_name.SetSize(231.000f,56.000f);
					// With Top, Height, Left and Width anchors, the input box keeps its distance
					// from all edges, so it stretches if the dialog is resized.
					bookmark_name.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.Top | Sce.PlayStation.HighLevel.UI.Anchors.Height | Sce.PlayStation.HighLevel.UI.Anchors.Left | Sce.PlayStation.HighLevel.UI.Anchors.Width;
					bookmark_name.Visible = true;
					
					Button_save.SetPosition(19.000f,151.000f);
					Button_save.SetSize(231.000f,56.000f);
					Button_save.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.Top | Sce.PlayStation.HighLevel.UI.Anchors.Left | Sce.PlayStation.HighLevel.UI.Anchors.Right;
					Button_save.Visible = true;
					
					Button_cancel.SetPosition(19.000f,217.000f);
					Button_cancel.SetSize(231.000f,56.000f);
					Button_cancel.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
					Button_cancel.Visible = true;
					
					break;
			};
			// Stored only after the widgets are placed, so the field always matches the layout
			// actually applied.
			_currentLayoutOrientation = orientation;
		}
		/// <summary>
		/// Can be called again after a language change to refresh all four strings. DefaultText is
		/// the hint shown while the input box is empty.
		/// </summary>
		public void UpdateLanguage()
		{
			Label_1.Text = UIStringTable.Get(UIStringID.ID_CREATE_BM_TITLE);
			bookmark_name.DefaultText = UIStringTable.Get(UIStringID.ID_CREATE_BM_DEFAULT_INPUT);
			Button_save.Text = UIStringTable.Get(UIStringID.ID_BTN_SAVE);
			Button_cancel.Text = UIStringTable.Get(UIStringID.ID_BTN_CANCEL);
		}
		
		private void onShowing(object sender, System.EventArgs e)
		{
			// Every value of the stored orientation reaches the default branch, which does
			// nothing.
			switch(_currentLayoutOrientation) {
			
				
				default :break;
		};
		}
		
		private void onShown(object sender, System.EventArgs e)
		{
			switch(_currentLayoutOrientation) {
			
				
				default :break;
		};
		}

		/// <summary>
		/// Must be assigned by the caller before save can persist anything. The dialog only reads
		/// it.
		/// </summary>
		public TextReviewScene TextReviewScene
        {
            get { return im; }
            set { im = value; }
        }

        /// <summary>
        /// The base constructor receives null for both of its arguments.
        /// </summary>
        public CreateBMDialog()
			 : base(null, null)
		{
			// The widgets must be created before the handlers below are attached, because
			// Button_save and Button_cancel are null until InitializeWidget runs.
			InitializeWidget();
			Button_save.ButtonAction += (object sender, TouchEventArgs e) =>
            {
                // bookmark
                string _bookmark = bookmark_name.Text;
                // Only null or "" is rejected. A name made only of spaces, such as "  ", passes
                // this check and goes to SaveBookmark.
                if (String.IsNullOrEmpty(_bookmark))
                {
                    // message
                    if (toast == null) toast = new Toast();
                    toast.setText(UIStringTable.Get(UIStringID.ID_BOOKMARK_EMPTY_REM));
                    toast.Show();
                }
                else
                {
                    // save
                    if (TextReviewScene != null)
                    {
                        // SaveBookmark reports success as a bool. The text is not trimmed or
                        // otherwise changed before the call.
                        bool r = TextReviewScene.SaveBookmark(_bookmark);
                        // On success the dialog hides before the toast is shown. On failure the
                        // dialog stays open with the typed name, so the user can retry.
                        if (r)
                        {
                            // close
                            Hide();
                            // message
                            if (toast == null) toast = new Toast();
							toast.setText(UIStringTable.Get(UIStringID.ID_ADD_BOOKMARK_SUC));
							toast.Show();
                        }
                        else
                        {
                            // message
                            if (toast == null) toast = new Toast();
							toast.setText(UIStringTable.Get(UIStringID.ID_ADD_BOOKMARK_FAILURE));
							toast.Show();
                        }
                    }
                }
            };
			// Closes the dialog without reading the input or contacting the scene, so nothing is
			// saved.
			Button_cancel.ButtonAction += (object sender, Sce.PlayStation.HighLevel.UI.TouchEventArgs e) => {
				Hide();
			};
		}
	}
}
