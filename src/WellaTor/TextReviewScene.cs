/*
 * Shows a text file as a scrollable, paged reader in a PlayStation Mobile UI scene. The file is
 * read whole, but usually only a character window of up to 5000 characters is laid out at a time;
 * a short text goes into a single label. The FileModel constructor builds the widgets, then init
 * wires the bottom buttons, creates the fonts, measures the screen and calls readTxt, which reads
 * the file, estimates its wrapped row count and sets the first window. areaReadText turns the
 * current window into stacked labels inside the scroll panel. Next and Prev scroll by one page
 * and, at the panel's end or top, shift the window and rebuild. The public zoom and bookmark
 * methods change the font and rebuild, or save and restore the window and scroll offset; the menu
 * and bookmark dialogs are handed this scene as their callback target.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using System.Collections.Generic;
using System;
using System.IO;

namespace WellaTor
{
        /// <summary>
        /// Implements TextMenuInterface so that the MenuDialog opened from the menu button can hold
        /// this scene as its callback target.
        /// </summary>
        public class TextReviewScene : global::Sce.PlayStation.HighLevel.UI.Scene,TextMenuInterface
        
    {
		/// <summary>
		/// Window size counts characters, not rows: readTextArea moves by this much, so a window
		/// boundary can fall inside a line and split it across two windows.
		/// </summary>
		public const int AREA_LENGTH = 5000;

		/// <summary>
		/// Builds the widgets only, so no buttons are wired and no text is loaded.
		/// </summary>
		public TextReviewScene()
        {
            this.InitializeWidget();
        }
        
		/// <summary>
		/// TxtFileModel must be assigned before init, because init ends in readTxt, which reads
		/// TxtFileModel.Path.
		/// </summary>
		public TextReviewScene(FileModel txtFileModel)
		{
			this.InitializeWidget();
			TxtFileModel = txtFileModel;
			init();
		}

		/// <summary>
		/// Starting size for both fonts created in init; the zoom methods later replace txtFont in
		/// steps of 5 without changing this field.
		/// </summary>
		private int systemFontSize = 25;
		
		private string readText= null;
		/// <summary>
		/// Current window into readText: [0] is the inclusive start and [1] the exclusive end.
		/// areaReadText sets it to -1 and AREA_LENGTH when the whole text fits in one label, which
		/// makes the Prev test readTextArea[0] &gt; 0 fail.
		/// </summary>
		private int[] readTextArea = new int[2];
		/// <summary>
		/// Estimated wrapped rows of the whole file, computed by ReadStringFromFile; areaReadText
		/// uses it to choose between one label and a series of labels.
		/// </summary>
		private int currentTxtRows = 0;

		public FileModel TxtFileModel { get; set; }
        
        #region Widgets

		private global::Sce.PlayStation.HighLevel.UI.Panel sceneBackgroundPanel;
		private global::Sce.PlayStation.HighLevel.UI.ScrollPanel txt_read_scrollPanel;
		private global::Sce.PlayStation.HighLevel.UI.Panel Panel_bottom_button;
		private global::Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_1;
		private global::Sce.PlayStation.HighLevel.UI.Button Button_page_next;
		private global::Sce.PlayStation.HighLevel.UI.Button Button_page_prev;
		private global::Sce.PlayStation.HighLevel.UI.Button Button_back;
		private global::Sce.PlayStation.HighLevel.UI.Button Button_menu;

        #endregion

        private global::Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
        
        private void InitializeWidget()
        {
            this.InitializeWidget(LayoutOrientation.Horizontal);
        }

        private void InitializeWidget(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
        {
			sceneBackgroundPanel = new global::Sce.PlayStation.HighLevel.UI.Panel();

			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			
			txt_read_scrollPanel = new global::Sce.PlayStation.HighLevel.UI.ScrollPanel();

			this.txt_read_scrollPanel.Name = "txt_read_scrollPanel";
			
			Panel_bottom_button = new global::Sce.PlayStation.HighLevel.UI.Panel();

			this.Panel_bottom_button.Name = "Panel_bottom_button";
			
			ImageBox_1 = new global::Sce.PlayStation.HighLevel.UI.ImageBox();

			this.ImageBox_1.Name = "ImageBox_1";
				
			Button_page_next = new global::Sce.PlayStation.HighLevel.UI.Button();

			this.Button_page_next.Name = "Button_page_next";
			
			Button_page_prev = new global::Sce.PlayStation.HighLevel.UI.Button();

			this.Button_page_prev.Name = "Button_page_prev";
			
			Button_back = new global::Sce.PlayStation.HighLevel.UI.Button();

			this.Button_back.Name = "Button_back";
			
			Button_menu = new global::Sce.PlayStation.HighLevel.UI.Button();

			this.Button_menu.Name = "Button_menu";


			this.sceneBackgroundPanel.BackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0.96862745f, 0.96862745f, 0.96862745f, 1f);
			this.RootWidget.AddChildLast(this.sceneBackgroundPanel);

			this.RootWidget.AddChildLast(this.txt_read_scrollPanel);

			this.RootWidget.AddChildLast(this.Panel_bottom_button);

			this.txt_read_scrollPanel.HorizontalScroll = false;
			this.txt_read_scrollPanel.VerticalScroll = true;
			this.txt_read_scrollPanel.ScrollBarVisibility = global::Sce.PlayStation.HighLevel.UI.ScrollBarVisibility.ScrollingVisible;


			this.Panel_bottom_button.BackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 1f);
			this.Panel_bottom_button.Clip = true;
			this.Panel_bottom_button.AddChildLast(this.ImageBox_1);

			this.Panel_bottom_button.AddChildLast(this.Button_page_next);

			this.Panel_bottom_button.AddChildLast(this.Button_page_prev);

			this.Panel_bottom_button.AddChildLast(this.Button_back);

			this.Panel_bottom_button.AddChildLast(this.Button_menu);


			this.ImageBox_1.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/topbar_back.png");
			this.ImageBox_1.ImageScaleType = global::Sce.PlayStation.HighLevel.UI.ImageScaleType.Center;

			this.Button_page_next.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1, 1, 1, 1);
			this.Button_page_next.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25,global::Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Button_page_next.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_page_next.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() { BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn4_back.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn4_back_hl.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0) };

			this.Button_page_prev.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1, 1, 1, 1);
			this.Button_page_prev.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25,global::Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Button_page_prev.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_page_prev.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() { BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn5_back.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn5_back_hl.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0) };

			this.Button_back.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1, 1, 1, 1);
			this.Button_back.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25,global::Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Button_back.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_back.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() { BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn7_back.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn7_back_hl.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0) };

			this.Button_menu.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1, 1, 1, 1);
			this.Button_menu.TextFont = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 25,global::Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Button_menu.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_menu.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() { BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn6_back.png"), BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn6_back_hl.png"), BackgroundDisabledImage = null, BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0) };
			
            this.SetWidgetLayout(orientation);

			this.UpdateLanguage();
        }
        
        /// <summary>
        /// Vertical gives a 544 x 960 design; any other value, Horizontal included, takes the
        /// default 960 x 544 layout.
        /// </summary>
        public void SetWidgetLayout(global::Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
        {
		switch (orientation)
		{
		case LayoutOrientation.Vertical:
			base.DesignWidth = 544.0f;
			base.DesignHeight = 960.0f;
			
			sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
			sceneBackgroundPanel.SetSize(544.0f, 960.0f);
			sceneBackgroundPanel.Anchors = (Anchors)(Anchors.Left|Anchors.Right|Anchors.Top|Anchors.Bottom);
			sceneBackgroundPanel.Visible = true;
			
			txt_read_scrollPanel.SetPosition(341.0f, 197.0f);
			txt_read_scrollPanel.SetSize(100.0f, 50.0f);
			txt_read_scrollPanel.Anchors = (Anchors)(Anchors.None);
			txt_read_scrollPanel.Visible = true;
			
			Panel_bottom_button.SetPosition(312.0f, 512.0f);
			Panel_bottom_button.SetSize(100.0f, 100.0f);
			Panel_bottom_button.Anchors = (Anchors)(Anchors.None);
			Panel_bottom_button.Visible = true;
			
			ImageBox_1.SetPosition(57.0f, 382.0f);
			ImageBox_1.SetSize(200.0f, 200.0f);
			ImageBox_1.Anchors = (Anchors)(Anchors.None);
			ImageBox_1.Visible = true;
			
			Button_page_next.SetPosition(527.0f, 470.0f);
			Button_page_next.SetSize(214.0f, 56.0f);
			Button_page_next.Anchors = (Anchors)(Anchors.None);
			Button_page_next.Visible = true;
			
			Button_page_prev.SetPosition(267.0f, 480.0f);
			Button_page_prev.SetSize(214.0f, 56.0f);
			Button_page_prev.Anchors = (Anchors)(Anchors.None);
			Button_page_prev.Visible = true;
			
			Button_back.SetPosition(22.0f, 480.0f);
			Button_back.SetSize(214.0f, 56.0f);
			Button_back.Anchors = (Anchors)(Anchors.None);
			Button_back.Visible = true;
			
			Button_menu.SetPosition(280.0f, 480.0f);
			Button_menu.SetSize(214.0f, 56.0f);
			Button_menu.Anchors = (Anchors)(Anchors.None);
			Button_menu.Visible = true;
			
			break;
		default:
			base.DesignWidth = 960.0f;
			base.DesignHeight = 544.0f;
			
			sceneBackgroundPanel.SetPosition(0.0f, 0.0f);
			sceneBackgroundPanel.SetSize(960.0f, 544.0f);
			sceneBackgroundPanel.Anchors = (Anchors)(Anchors.Left|Anchors.Right|Anchors.Top|Anchors.Bottom);
			sceneBackgroundPanel.Visible = true;
			
			// In the horizontal layout the text area takes the top 480 pixels and the bottom bar
			// the remaining 64, so 480 + 64 fills the 544 design height.
			txt_read_scrollPanel.SetPosition(0.0f, 0.0f);
			txt_read_scrollPanel.SetSize(960.0f, 480.0f);
			txt_read_scrollPanel.Anchors = (Anchors)(Anchors.None);
			txt_read_scrollPanel.Visible = true;
			
			Panel_bottom_button.SetPosition(0.0f, 480.0f);
			Panel_bottom_button.SetSize(960.0f, 64.0f);
			Panel_bottom_button.Anchors = (Anchors)(Anchors.None);
			Panel_bottom_button.Visible = true;
			
			ImageBox_1.SetPosition(0.0f, 0.0f);
			ImageBox_1.SetSize(960.0f, 64.0f);
			ImageBox_1.Anchors = (Anchors)(Anchors.None);
			ImageBox_1.Visible = true;
			
			// Buttons are 214 wide and sit inside the bar at y 4 or 5; from left to right they are
			// back (28), menu (257), prev (487) and next (722).
			Button_page_next.SetPosition(722.0f, 5.0f);
			Button_page_next.SetSize(214.0f, 56.0f);
			Button_page_next.Anchors = (Anchors)(Anchors.None);
			Button_page_next.Visible = true;
			
			Button_page_prev.SetPosition(487.0f, 5.0f);
			Button_page_prev.SetSize(214.0f, 56.0f);
			Button_page_prev.Anchors = (Anchors)(Anchors.None);
			Button_page_prev.Visible = true;
			
			Button_back.SetPosition(28.0f, 5.0f);
			Button_back.SetSize(214.0f, 56.0f);
			Button_back.Anchors = (Anchors)(Anchors.None);
			Button_back.Visible = true;
			
			Button_menu.SetPosition(257.0f, 4.0f);
			Button_menu.SetSize(214.0f, 56.0f);
			Button_menu.Anchors = (Anchors)(Anchors.None);
			Button_menu.Visible = true;
			
			break;
		}

            _currentLayoutOrientation = orientation;
        }
        
		/// <summary>
		/// Reads each label from UIStringTable, so calling this again relabels the four buttons.
		/// </summary>
		public void UpdateLanguage()
		{
			Button_page_next.Text =  global::WellaTor.UIStringTable.Get(global::WellaTor.UIStringID.ID_BTN_NEXT_PAGE);
			Button_page_prev.Text =  global::WellaTor.UIStringTable.Get(global::WellaTor.UIStringID.ID_BTN_PREV_PAGE);
			Button_back.Text =  global::WellaTor.UIStringTable.Get(global::WellaTor.UIStringID.ID_BTN_BACK);
			Button_menu.Text =  global::WellaTor.UIStringTable.Get(global::WellaTor.UIStringID.ID_BTN_MENU);
		}
    
		private void onShowing(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				
				break;
				
			}
		}
		
		private void onShown(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				
				break;
				
			}
		}
		
        /// <summary>
        /// Order matters: the fonts and screen size are set before readTxt, because
        /// ReadStringFromFile and areaReadText measure with txtFont and screenWidth.
        /// </summary>
        void init() {
			Button_back.ButtonAction += (object sender, TouchEventArgs e) => {
				UISystem.PopScene();
			};
			
			// One MenuDialog is reused until OnHidden disposes it and nulls the field; it is given
			// this scene so it can call back through TextMenuInterface.
			Button_menu.ButtonAction += (object sender, TouchEventArgs e) => {
				if(null == menuDialog)
					menuDialog = new MenuDialog();
				menuDialog.TextMenuInterface = this;
				menuDialog.Show();
			};
			
			Button_page_prev.ButtonAction += (object sender, TouchEventArgs e) => {
				// PanelY 0 means the top of the panel is showing, so Prev loads the previous
				// window instead of scrolling.
				if (txt_read_scrollPanel.PanelY == 0) {
					//load last area Text
					if (readTextArea [0] > 0) {
						// Example: window [10000, 12000) becomes [5000, 10000). From [3000, 8000)
						// the start would be -2000, so it is clamped to 0, giving [0, 3000).
						readTextArea [1] = readTextArea [0];

						if (readTextArea [0] - AREA_LENGTH > 0) {
							readTextArea [0] = readTextArea [0] - AREA_LENGTH;
						} else {
							readTextArea [0] = 0;
						}

						areaReadText ();
						// Set once areaReadText has measured the new window: its last screen, the
						// place where Next loads the following window again.
						txt_read_scrollPanel.PanelY = txt_read_scrollPanel.Height - txt_read_scrollPanel.PanelHeight;
					}
				} else {
					// Scrolled content has a negative PanelY, so adding one page height moves the
					// view up by a page.
					txt_read_scrollPanel.PanelY = txt_read_scrollPanel.PanelY + onePageHeight;
				}
			
			};
			
			Button_page_next.ButtonAction += (object sender, TouchEventArgs e) => {
				// True once the visible bottom reaches the content end, that is PanelY <= Height -
				// PanelHeight. Example: with Height 480 and PanelHeight 2000, this holds at PanelY
				// -1520 or below.
				if (txt_read_scrollPanel.PanelY - txt_read_scrollPanel.Height <= -txt_read_scrollPanel.PanelHeight) {
					//continue read
					
					if (readTextArea [1] >= readText.Length) {
						return;
					}
					
					// The panel returns to the top before the rebuild, so the new window opens at
					// its first line.
					txt_read_scrollPanel.PanelY = 0;
					
					readTextArea [0] = readTextArea [1];
					// Example with a 12000-character text: [5000, 10000) becomes [10000, 12000),
					// because 15000 is not below 11999. The next press then returns early, since
					// 12000 >= Length.
					if (readTextArea [1] + AREA_LENGTH < readText.Length - 1) {
						readTextArea [1] = readTextArea [1] + AREA_LENGTH;
					} else {
						readTextArea [1] = readText.Length;
					}
					
					areaReadText ();
					
				} else {
					txt_read_scrollPanel.PanelY = txt_read_scrollPanel.PanelY - onePageHeight;
				}
				
			};
			
			fzFont = new UIFont("/Application/assets/fangzheng.ttf", systemFontSize, FontStyle.Regular);
			txtFont = new UIFont("/Application/assets/fangzheng.ttf", systemFontSize, FontStyle.Regular);

			screenWidth = UISystem.GraphicsContext.Screen.Width;
			screenHeight = UISystem.GraphicsContext.Screen.Height;
			
			// A page is the screen height minus the bottom bar and a 10-pixel margin; for example,
			// a 544-pixel screen with the 64-pixel bar gives 470.
			onePageHeight = screenHeight - Panel_bottom_button.Height - 10;
			
			oneLineLength = screenWidth / txtFont.Size;

			readTxt();
		}

		protected override void OnShowing() {
			base.OnShowing();
		}
		
		/// <summary>
		/// Starts from the beginning: top scroll, window [0, AREA_LENGTH), rebuild. The zoom
		/// methods call this too, so after a zoom the view is back in the first window.
		/// </summary>
		private void readTxt(){
			
			txt_read_scrollPanel.PanelY = 0f;
			
			string txtName = TxtFileModel.Path;
			
			// Only the name is kept; SaveBookmark stores it, and ReadBookMark builds a path under
			// /Documents/Texts from it.
			currentTxtName = IOUtil.getInstance().GetFileNameByUrl(txtName, false);

			readText = ReadStringFromFile(txtName);
			
			System.Console.WriteLine("currTextPath:" + txtName);
			
			readTextArea [0] = 0;
			// The end may exceed readText.Length; areaReadText clamps it in the multi-label
			// branch.
			readTextArea [1] = AREA_LENGTH;
			
			areaReadText ();
		}

		/// <summary>
		/// Returns the full text and also recomputes currentTxtRows with the current txtFont and
		/// screenWidth. If the file does not exist, it returns null and leaves currentTxtRows
		/// unchanged.
		/// </summary>
		private string ReadStringFromFile(string filePath) {
			if (File.Exists (filePath)) {
				string readString = "";
				using (StreamReader sr = new StreamReader(filePath)) {
					readString = sr.ReadToEnd();
					
					string[] stringLines = readString.Split ("\n".ToCharArray ());

					currentTxtRows = 0;
					for(int i=0;i<stringLines.Length;i++){
						string sLine = stringLines[i];
						char[] lineChars = sLine.ToCharArray();
						int textWidth = txtFont.GetFont().GetTextWidth(sLine);

						currentTxtRows += textWidth /(screenWidth - 30) + 1;
					}
				}
				return readString;
			} 
			
			return null;
		}
		
		/// <summary>
		/// Removes and disposes the labels of the previous window, then rebuilds the labels for
		/// the current readTextArea. It also sets the panel's scrollable height to the total height
		/// of those labels.
		/// </summary>
		private void areaReadText(){
			// The previous window's labels are removed from the panel and disposed before the list
			// is replaced.
			if(null != txtContentLabelList){
				foreach (Label l in txtContentLabelList) {
					txt_read_scrollPanel.RemoveChild(l);
					l.Dispose();
				}
			}
			
			// Every estimated row is given one font height when labels are sized.
			int fontHeight = txtFont.GetFont ().Metrics.Height;
			
			txtContentLabelList = new List<Label>();
			txtContentLabel = new Label ();
			
			float readTextHeight = 0;
			string textLine = "";
			
			//解决有长段没换行
			if(currentTxtRows > 70){
		
			// Clamps the window end, such as the initial AREA_LENGTH for a shorter text, so
			// Substring stays in range.
			if(readTextArea[1] > readText.Length){
				readTextArea[1] = readText.Length;
			}
		
			string showText = readText.Substring(readTextArea[0],readTextArea[1] - readTextArea[0]);
			
			// Splitting on newline drops the newlines; each line gets one back when it is appended
			// to textLine.
			string[] stringLines = showText.Split ("\n".ToCharArray ());

			int lineCount = 0;
			int startLine = 0;
			int lastLength = 70;
				// Each pass builds one label. Since lastLength is set to that label's lineCount
				// before the increment runs, i sums the rows placed so far. The loop ends when i
				// reaches the whole-file estimate, or, through the check below, when every line of
				// the window is used.
				for(int i=0;i<currentTxtRows;i+= lastLength){
				lineCount = 0;
				textLine = "";
				if(startLine >= stringLines.Length){
					break;
				}
				// startLine is not reset, so each label continues at the first line the previous
				// one did not take.
				for(;startLine<stringLines.Length;startLine++){

					string sLine = stringLines[startLine];

					textLine += sLine;
					textLine += "\n";
						
						char[] lineChars = sLine.ToCharArray();
						int textWidth = txtFont.GetFont().GetTextWidth(sLine);
						
						lineCount += textWidth /(screenWidth - 30) + 1;
						
						// A label takes whole lines until it holds 70 or more estimated rows, so
						// one long line can push it past 70; for example, 60 rows plus a 15-row
						// line gives 75.
						if(lineCount >= 70){
							startLine++;
							break;
						}
				}

				txtContentLabel = new Label ();
				txtContentLabel.Font = txtFont;
				txtContentLabel.TextColor = new UIColor (0.0f,0.0f,0.0f,1.0f);
				txtContentLabel.Text = textLine;
				txtContentLabel.SetPosition (10.0f, readTextHeight);
				// The height adds one spare row to lineCount; the width equals the screenWidth -
				// 30 that the row estimate divides by.
				txtContentLabel.SetSize (screenWidth - 30, fontHeight * (lineCount + 1));

				txtContentLabelList.Add (txtContentLabel);

				// Labels are stacked, each starting where the previous one ends.
				readTextHeight += txtContentLabel.Height;

				lastLength = lineCount;
			}
			
			}else{
				// Single-label case: the whole text is shown. A start of -1 keeps Prev from
				// reloading, and Next compares the end, AREA_LENGTH, with Length.
				readTextArea [0] = -1;
				readTextArea [1] = AREA_LENGTH;
				
				txtContentLabel = new Label ();
				txtContentLabel.Font = txtFont;
				txtContentLabel.TextColor = new UIColor (0.0f,0.0f,0.0f,1.0f);
				txtContentLabel.Text = readText;
				txtContentLabel.SetPosition (10.0f, 0.0f);
				// The height uses the whole-file row estimate, with no spare row as in the other
				// branch.
				txtContentLabel.SetSize (screenWidth - 30, fontHeight * currentTxtRows);
				
				txtContentLabelList.Add (txtContentLabel);
				
				readTextHeight = txtContentLabel.Height;
			}
			
			txt_read_scrollPanel.ScrollBarVisibility = global::Sce.PlayStation.HighLevel.UI.ScrollBarVisibility.ScrollingVisible;
			txt_read_scrollPanel.PanelWidth = screenWidth;
			// The scrollable height is the sum of the label heights, which the Next bottom test
			// compares against.
			txt_read_scrollPanel.PanelHeight = readTextHeight;
			
			foreach (Label l in txtContentLabelList) {
				txt_read_scrollPanel.AddChildLast(l);
			}
		}

		/// <summary>
		/// Disposes the labels and both dialogs. The dialog fields are set to null, so the null
		/// checks in the menu handler and in onButtonAddBookmarkClick create new dialogs on the
		/// next use.
		/// </summary>
		protected override void OnHidden() {
			base.OnHidden();
			
			if(null != txtContentLabelList && txtContentLabelList.Count > 0){
				foreach (Label l in txtContentLabelList) {
					l.Dispose();
				}
				
				txtContentLabelList.Clear();
				txtContentLabelList = null;
			}
			
			if(null != txtContentLabel){
				txtContentLabel.Dispose();
				txtContentLabel = null;
			}
			
			if(null != createBMDialog){
				createBMDialog.Dispose();
				createBMDialog = null;
			}
			
			if(null != menuDialog){
				menuDialog.Dispose();
				menuDialog = null;
			}
		}
        
       
		private UIFont fzFont;
		private UIFont txtFont;
		
		private float onePageHeight;
		
		private MenuDialog menuDialog;
		private int oneLineLength;

		private int screenWidth;
		private int screenHeight;

		private List<Label> txtContentLabelList;
		
		private Label txtContentLabel;
		
		private CreateBMDialog createBMDialog;

		private string currentTxtName;
		
		/// <summary>
		/// Reuses one CreateBMDialog and gives it this scene as its target.
		/// </summary>
		public void onButtonAddBookmarkClick() {
			if(null == createBMDialog)
				createBMDialog = new CreateBMDialog();
			createBMDialog.TextReviewScene = this;
			createBMDialog.Show();
			
		}
		
		/// <summary>
		/// Writes four lines in the order ReadBookMark takes its arguments: file name, PanelY,
		/// window start and window end. On any exception it logs the error and returns false.
		/// </summary>
		public bool SaveBookmark(string markName){
			bool saveSuccess = true;
			
			try{
				if(!Directory.Exists("/Documents/Bookmarks")){
					Directory.CreateDirectory("/Documents/Bookmarks");
				}
				
				// markName becomes the file name with a .bm extension, so saving under an existing
				// name overwrites that bookmark.
				using (StreamWriter sw = new StreamWriter("/Documents/Bookmarks/" + markName + ".bm")) {	
					
					sw.WriteLine (currentTxtName);
					
					sw.WriteLine(txt_read_scrollPanel.PanelY);
					
					sw.WriteLine(readTextArea[0]);
					sw.WriteLine(readTextArea[1]);
					
					sw.Close ();
				}
			}catch(Exception ex){
				saveSuccess = false;
				System.Console.WriteLine("SaveBookmark Exception:" + ex.ToString());
			}
			
			return saveSuccess;
		}

		/// <summary>
		/// Shrinks the text by 5 points down to 10: 25 -&gt; 20 -&gt; 15 -&gt; 10, after which 5 is
		/// refused. Only txtFont changes; readTxt then re-measures the rows and rebuilds from the
		/// first window.
		/// </summary>
		public void onButtonZoomInClick() {
			int fontSize = txtFont.Size - 5;

			if (fontSize < 10) {
				return;
			}

			txtFont = new UIFont ("/Application/assets/fangzheng.ttf", fontSize, FontStyle.Regular);

			float scrollY = txt_read_scrollPanel.PanelY;
			readTxt ();
			// Restores the scroll offset that readTxt reset to 0; the window stays at [0,
			// AREA_LENGTH).
			txt_read_scrollPanel.PanelY = scrollY;
			
		}
		
		/// <summary>
		/// Enlarges the text by 5 points up to 40: 25 -&gt; 30 -&gt; 35 -&gt; 40, after which 45 is
		/// refused.
		/// </summary>
		public void onButtonZoomOutClick() {
			int fontSize = txtFont.Size + 5;
			
			if (fontSize > 40) {
				return;
			}
			System.Console.WriteLine("zoomfontSize:" + fontSize);
			txtFont = new UIFont ("/Application/assets/fangzheng.ttf", fontSize, FontStyle.Regular);
			
			float scrollY = txt_read_scrollPanel.PanelY;
			readTxt ();
			txt_read_scrollPanel.PanelY = scrollY;
			
		}
		
		public void onButtonReadBookmarkClick() {
			// A new BMControlDialog is created on each click, given this scene and the current
			// file name.
			BMControlDialog bmcontrolDialog = new BMControlDialog (this,currentTxtName);
			
			bmcontrolDialog.Show ();
		}
		
		/// <summary>
		/// Reads the named file again, which also recomputes currentTxtRows, then sets the saved
		/// window and rebuilds. For a text of 70 rows or fewer, areaReadText replaces the window
		/// with -1 and AREA_LENGTH.
		/// </summary>
		public void ReadBookMark(string txtName,int scrollY,int areaStart,int areaEnd) {
			currentTxtName = txtName;
			
			string readpath = "/Documents/Texts/" + currentTxtName;
						 
			readText = ReadStringFromFile(readpath);
			
			readTextArea [0] = areaStart;
			readTextArea [1] = areaEnd;
			
			try{
				areaReadText ();
				
				// A scrollY of -1 means the top. Any exception from the rebuild or the scroll is
				// caught and ignored.
				if (scrollY != -1) {
					txt_read_scrollPanel.PanelY = scrollY;
				} else {
					txt_read_scrollPanel.PanelY = 0;
				}
				
			}catch(Exception){
			}
		}

    }
}
