/*
 * Builds the guide scene's widget tree: a clipped grey panel on the root widget holding a page
 * panel and a back button drawn with a nine-patch image. After the widgets are created,
 * SetWidgetLayout places them for the chosen orientation and UpdateLanguage sets the button
 * caption. Both of those read the widget fields, so they only work after InitializeWidget has run.
 * The orientation last applied is kept so the showing and shown handlers can branch on it.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	public partial class GuideScene : Scene
	{
		/// <summary>
		/// Written at the end of SetWidgetLayout and read by onShowing and onShown.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		private Panel Panel_1;
		private PagePanel guide_pagepanel;
		private Button Button_1;
		
		#region Widget specific
		
		private void InitializeWidget ()
		{
			// The parameterless form always uses the horizontal 960x544 layout.
			InitializeWidget (LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget (LayoutOrientation orientation)
		{
			// Panel_1
			Panel_1 = new Panel ();
			Panel_1.Name = "Panel_1";
			
			// guide_pagepanel
			guide_pagepanel = new PagePanel ();
			guide_pagepanel.Name = "guide_pagepanel";
			
			// Button_1
			Button_1 = new Button ();
			Button_1.Name = "Button_1";
		
			// The panel is attached to the scene root first, then the page panel and the button
			// are appended to it, so both children live inside its bounds.
			this.RootWidget.AddChildLast (Panel_1);
			
			Panel_1.BackgroundColor = new UIColor (0.6f, 0.6f, 0.6f, 1f);
			// Clipping keeps child drawing within the panel's rectangle.
			Panel_1.Clip = true;
			
			Panel_1.AddChildLast (guide_pagepanel);
			Panel_1.AddChildLast (Button_1);
			
			Button_1.TextColor = new UIColor (1f, 1f, 1f, 1f);
			Button_1.TextFont = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			Button_1.Style = ButtonStyle.Custom;
			// The 42/27 nine-patch margins keep the image's edges unstretched when it is scaled to
			// the button size. The pressed and disabled backgrounds are set to null.
			Button_1.CustomImage = new CustomButtonImageSettings() { 
				BackgroundNormalImage = new ImageAsset ("/Application/assets/login_page_btn_regist_normal.png"), 
				BackgroundPressedImage = null, 
				BackgroundDisabledImage = null, 
				BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27) };
			
			// These steps come after creation because both dereference the widget fields set
			// above.
			this.SetWidgetLayout (orientation);
			this.UpdateLanguage ();
		}
		
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation) {
			// Any orientation other than Vertical falls through to the landscape layout.
			default:
			case LayoutOrientation.Horizontal:
				DesignWidth = 960.0f;
				DesignHeight = 544.0f;
				
				Panel_1.SetPosition (0.0f, 0.0f);
				Panel_1.SetSize (960.0f, 544.0f);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;
				
				guide_pagepanel.SetPosition (0.0f, 0.0f);
				guide_pagepanel.SetSize (960.0f, 544.0f);
				guide_pagepanel.Anchors = Anchors.None;
				guide_pagepanel.Visible = true;					
					
				Button_1.SetPosition (814.0f, 22.0f);
				Button_1.SetSize (103.0f, 59.0f);
				// Anchored to the top and right, so the button stays at the panel's top-right
				// corner if the panel is resized.
				Button_1.Anchors = Anchors.Top | Anchors.Right;
				Button_1.Visible = true;
				
				break;
			
			case LayoutOrientation.Vertical:
				DesignWidth = 544.0f;
				DesignHeight = 960.0f;
				
				Panel_1.SetPosition (253.0f, 204.0f);
				Panel_1.SetSize (100.0f, 100.0f);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;
				
				guide_pagepanel.SetPosition (373.0f, 169.0f);
				guide_pagepanel.SetSize (100.0f, 50.0f);
				guide_pagepanel.Anchors = Anchors.None;
				guide_pagepanel.Visible = true;					
					
				Button_1.SetPosition (19.0f, 30.0f);
				Button_1.SetSize (214f, 56f);
				Button_1.Anchors = Anchors.None;
				Button_1.Visible = true;
				
				break;
			}
			
			// Stored only after the layout is applied, so it always matches what is on screen.
			_currentLayoutOrientation = orientation;
		}
		public void UpdateLanguage() {
		 // Reads the caption from the string table each time it is called, so calling it again
		 // refreshes the text.
		 this.Button_1.Text = UIStringTable.Get(UIStringID.ID_BTN_BACK);
		}
		
		private void onShowing(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Horizontal:
				break;
			
			case LayoutOrientation.Vertical:
				break;
			}		
		}
		
		private void onShown(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Horizontal:
				break;
			
			case LayoutOrientation.Vertical:
				break;
			}
		}

		#endregion
	}
}
