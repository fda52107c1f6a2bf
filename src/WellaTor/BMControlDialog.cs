/*
 * Presents a bookmark picker dialog for the text named by the constructor's fileName. The dialog
 * scans /Documents/Bookmarks for files whose first line matches that name and lists them as
 * radio-style check boxes inside a scroll panel. The radio handler records the chosen file in
 * currentCheckedBm, which the read and remove buttons then use. Reading parses the file's lines
 * and passes them to TextReviewScene.ReadBookMark. Removing deletes the file, clears the panel and
 * rebuilds the list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	public class BMControlDialog : Dialog
	{
		/// <summary>
		/// Holds the file name of the selected bookmark and stays empty until a radio box is
		/// checked. While it is empty, both buttons build the directory path itself, File.Exists
		/// returns false for it, and they do nothing.
		/// </summary>
		private string currentCheckedBm = "";
	
		
		private Sce.PlayStation.HighLevel.UI.Label  Label_1;
		private Sce.PlayStation.HighLevel.UI.ScrollPanel  ScrollPanel_1;
		private Sce.PlayStation.HighLevel.UI.Button  Button_read_bookmark;
		private Sce.PlayStation.HighLevel.UI.Button  Button_remove_bookmark;
		private Sce.PlayStation.HighLevel.UI.Button  Button_exit;
		private Sce.PlayStation.HighLevel.UI.Label  Label_no_bm;
		/// <summary>
		/// Holds the orientation last applied by SetWidgetLayout; onShowing and onShown switch on
		/// it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		#region Widget Declaration

					
		#endregion

		#region Widget Instantiation

		/// <summary>
		/// Builds the widgets with the horizontal layout, which falls through to the default case
		/// of SetWidgetLayout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Created hidden in the constructor and added to the panel only when no bookmark matches.
		/// </summary>
		private Label noBmLabel;
		/// <summary>
		/// Rebuilt by each updateBMPanel call with one box per listed bookmark, so the radio
		/// handler can uncheck the others.
		/// </summary>
		private CheckBox[] radioGroup;
		/// <summary>
		/// Holds the bare file names, without the directory, of bookmark files whose first line
		/// matches this.fileName; updateBM rebuilds it.
		/// </summary>
		private List<string> bmNameList;
		/// <summary>
		/// Creates every widget before styling it, because SetWidgetLayout and UpdateLanguage at
		/// the end touch all six fields.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			Label_1 = new Sce.PlayStation.HighLevel.UI.Label();
			Label_1.Name = "Label_1";
			
			ScrollPanel_1 = new Sce.PlayStation.HighLevel.UI.ScrollPanel();
			ScrollPanel_1.Name = "ScrollPanel_1";
			
			Button_read_bookmark = new Sce.PlayStation.HighLevel.UI.Button();
			Button_read_bookmark.Name = "Button_read_bookmark";
			
			Button_remove_bookmark = new Sce.PlayStation.HighLevel.UI.Button();
			Button_remove_bookmark.Name = "Button_remove_bookmark";
			
			Button_exit = new Sce.PlayStation.HighLevel.UI.Button();
			Button_exit.Name = "Button_exit";
			
			Label_no_bm = new Sce.PlayStation.HighLevel.UI.Label();
			Label_no_bm.Name = "Label_no_bm";
			
			
			this.BackgroundStyle = DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = new ImageAsset ("/Application/assets/button/dialog_back.png");
			this.CustomBackgroundNinePatchMargin = new NinePatchMargin (34,34,34,34);
			this.CustomBackgroundColor = new UIColor (0.0f, 0.0f, 0.0f, 0.0f);
			this.AddChildLast(Label_1);
			this.AddChildLast(ScrollPanel_1);
			this.AddChildLast(Button_read_bookmark);
			this.AddChildLast(Button_remove_bookmark);
			this.AddChildLast(Button_exit);
			this.AddChildLast(Label_no_bm);
			this.ShowEffect = new BunjeeJumpEffect ();
			this.HideEffect = new TiltDropEffect ();
			Label_1.TextColor = new UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			Label_1.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);;
			Label_1.LineBreak = LineBreak.Character;;
			ScrollPanel_1.HorizontalScroll = true;
			ScrollPanel_1.VerticalScroll = true;
			ScrollPanel_1.ScrollBarVisibility = ScrollBarVisibility.ScrollableVisible;
			Button_read_bookmark.TextColor = new UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			Button_read_bookmark.TextFont = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			Button_read_bookmark.Style = ButtonStyle.Custom;;
			Button_read_bookmark.CustomImage = new CustomButtonImageSettings() {
			BackgroundNormalImage = new ImageAsset("/Application/assets/button/rect_btn4_back.png")
				,BackgroundPressedImage = new ImageAsset("/Application/assets/button/rect_btn4_back_hl.png")
				,BackgroundDisabledImage = null
				,BackgroundNinePatchMargin = new NinePatchMargin (0,0,0,0)
			};
			Button_remove_bookmark.TextColor = new UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			Button_remove_bookmark.TextFont = new UIFont(FontAlias.System, 20, FontStyle.Regular);
			Button_remove_bookmark.Style = ButtonStyle.Custom;;
			Button_remove_bookmark.CustomImage = new CustomButtonImageSettings() {
			BackgroundNormalImage = new ImageAsset("/Application/assets/button/rect_btn5_back.png")
				,BackgroundPressedImage = new ImageAsset("/Application/assets/button/rect_btn5_back_hl.png")
				,BackgroundDisabledImage = null
				,BackgroundNinePatchMargin = new NinePatchMargin (0,0,0,0)
			};
			Button_exit.TextColor = new UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			Button_exit.TextFont = new UIFont(FontAlias.System, 20, FontStyle.Regular);;
			Button_exit.Style = ButtonStyle.Custom;;
			Button_exit.CustomImage = new CustomButtonImageSettings() {
			BackgroundNormalImage = new ImageAsset("/Application/assets/button/rect_btn6_back.png")
				,BackgroundPressedImage = new ImageAsset("/Application/assets/button/rect_btn6_back_hl.png")
				,BackgroundDisabledImage = null
				,BackgroundNinePatchMargin = new NinePatchMargin (0,0,0,0)
			};
			Label_no_bm.TextColor = new UIColor (1.0f, 1.0f, 1.0f, 1.0f);
			Label_no_bm.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);;
			Label_no_bm.LineBreak = LineBreak.Character;;
			// Layout and text are applied last, once all widgets exist and are children of the
			// dialog.
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}

		#endregion

		/// <summary>
		/// Any orientation other than Vertical takes the default case. That case starts Label_no_bm
		/// hidden so that updateBMPanel can reveal it, whereas the Vertical case shows it
		/// immediately.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch(orientation)
			{
			case LayoutOrientation.Vertical:
				this.SetPosition(0,0);
				this.SetSize(410,400);
				this.Anchors = Anchors.None;
				Label_1.SetPosition(22,34);
				Label_1.SetSize(214,36);
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;
				ScrollPanel_1.SetPosition(70,83);
				ScrollPanel_1.SetSize(100,50);
				ScrollPanel_1.Anchors = Anchors.None;
				ScrollPanel_1.Visible = true;
				Button_read_bookmark.SetPosition(186,99);
				Button_read_bookmark.SetSize(214,56);
				Button_read_bookmark.Anchors = Anchors.None;
				Button_read_bookmark.Visible = true;
				Button_remove_bookmark.SetPosition(186,191);
				Button_remove_bookmark.SetSize(214,56);
				Button_remove_bookmark.Anchors = Anchors.None;
				Button_remove_bookmark.Visible = true;
				Button_exit.SetPosition(201,325);
				Button_exit.SetSize(214,56);
				Button_exit.Anchors = Anchors.None;
				Button_exit.Visible = true;
				Label_no_bm.SetPosition(-26,93);
				Label_no_bm.SetSize(214,36);
				Label_no_bm.Anchors = Anchors.None;
				Label_no_bm.Visible = true;
				break;
			default:
				this.SetPosition(0,0);
				this.SetSize(400,410);
				this.Anchors = Anchors.None;
				Label_1.SetPosition(24,24);
				Label_1.SetSize(352,36);
				Label_1.Anchors = Anchors.Top | Anchors.Left;
				Label_1.Visible = true;
				ScrollPanel_1.SetPosition(24,69);
				ScrollPanel_1.SetSize(214,312);
				ScrollPanel_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				ScrollPanel_1.Visible = true;
				Button_read_bookmark.SetPosition(241,85);
				Button_read_bookmark.SetSize(159,77);
				Button_read_bookmark.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				Button_read_bookmark.Visible = true;
				Button_remove_bookmark.SetPosition(246,193);
				Button_remove_bookmark.SetSize(154,78);
				Button_remove_bookmark.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
				Button_remove_bookmark.Visible = true;
				Button_exit.SetPosition(246,307);
				Button_exit.SetSize(154,56);
				Button_exit.Anchors = Anchors.None;
				Button_exit.Visible = true;
				Label_no_bm.SetPosition(38,78);
				Label_no_bm.SetSize(185,135);
				Label_no_bm.Anchors = Anchors.Top | Anchors.Left | Anchors.Right;
				Label_no_bm.Visible = false;
				break;
			}
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Pulls every visible caption from UIStringTable, so calling it again refreshes the text
		/// after a language change.
		/// </summary>
		public void UpdateLanguage()
		{
			Label_1.Text = UIStringTable.Get(UIStringID.ID_SELECT_BOOKMARK_TITLE);
			Button_read_bookmark.Text = UIStringTable.Get(UIStringID.ID_BTN_READ_BOOKMARK_TEXT);
			Button_remove_bookmark.Text = UIStringTable.Get(UIStringID.ID_BTN_REMOVE_BOOKMARK_TEXT);
			Button_exit.Text = UIStringTable.Get(UIStringID.ID_BTN_EXIT_TEXT);
			Label_no_bm.Text = UIStringTable.Get(UIStringID.ID_NO_BOOKMARK_REM);
		}
		private void onShowing(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
		}

		private void onShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case LayoutOrientation.Vertical:
				break;
			default:
				break;
			}
		}

		private TextReviewScene textReviewScene;
		private string fileName;
		/// <summary>
		/// InitializeWidget must run first, because the handlers below and updateBM use the widgets
		/// it creates. updateBM at the end fills the list as soon as the dialog is constructed.
		/// </summary>
		public BMControlDialog (TextReviewScene scene, string fileName):base(null, null)
		{
			InitializeWidget();
			textReviewScene = scene;
			this.fileName = fileName;
			Button_exit.ButtonAction += (object sender, TouchEventArgs e) =>
			{
				this.Hide();
			};

			Button_read_bookmark.ButtonAction += (object sender, TouchEventArgs e) =>
			{
				// With no selection, this path names the bookmark directory itself and the
				// File.Exists check skips the read.
				string path = "/Documents/Bookmarks/" + currentCheckedBm;
				Console.WriteLine("BMControlDialog bookmark path->" + path);
				if(File.Exists(path))
				{
					using(StreamReader sr = new StreamReader(path))
					{
						// The file format is four lines: the text's file name, an encoding number,
						// a start page and an end page. A failed int.TryParse writes 0, so the -1
						// and 1000 defaults never survive. For example, a file with only three
						// lines yields endPage 0.
						string fileName = sr.ReadLine();
						int encodeType = -1;
						int.TryParse(sr.ReadLine(), out encodeType);
						int startPage = -1;
						int endPage = 1000;
						int.TryParse(sr.ReadLine(), out startPage);
						int.TryParse(sr.ReadLine(), out endPage);
						sr.Close();
						textReviewScene.ReadBookMark(fileName, encodeType, startPage, endPage);
					}
				}
			};
			// currentCheckedBm is not reset after deletion, so it names a missing file and both
			// buttons do nothing until another box is picked.
			Button_remove_bookmark.ButtonAction += (object sender, TouchEventArgs e) =>
			{
				//Remove bm file
				if(File.Exists("/Documents/Bookmarks/" + currentCheckedBm))
				{
					File.Delete("/Documents/Bookmarks/" + currentCheckedBm);
					//Remove all child
					clearScrollPanel();
					updateBM();
				}
			};
			// Stays invisible and only serves as placeholder content for an empty panel;
			// Label_no_bm carries the visible message.
			noBmLabel = new Label();
			noBmLabel.Font = new UIFont("/Application/assets/fangzheng.ttf",25,FontStyle.Regular);
			noBmLabel.TextColor = new UIColor(1.0f,1.0f,1.0f,1.0f);
			noBmLabel.Text = "No Label.";
			ScrollPanel_1.PanelColor = new UIColor(0.243137255f,0.235294118f,0.235294118f,1.0f);
			updateBM();
		}

		public void UpdateList()
		{
		}

		/// <summary>
		/// Copies the children into a separate list before removing them, so ScrollPanel_1.Children
		/// is not modified while it is being enumerated.
		/// </summary>
		void clearScrollPanel()
		{
			List<Widget> removeList = new List<Widget>();
			foreach(Widget web in ScrollPanel_1.Children)
			{
				removeList.Add(web);
			}
			foreach(Widget web in removeList)
			{
				ScrollPanel_1.RemoveChild(web);
			}
		}
		/// <summary>
		/// Creates the directory on first use so that GetFiles does not fail. Any exception, such
		/// as an unreadable file, ends the scan early, and the panel is still built from the names
		/// collected so far.
		/// </summary>
		void updateBM()
		{
			if(!Directory.Exists("/Documents/Bookmarks"))
			{
				Directory.CreateDirectory("/Documents/Bookmarks");
			}
			string[] bms = Directory.GetFiles("/Documents/Bookmarks");
			bmNameList = new List<string>();
			try{
				for(int i = 0; i < bms.Length;i++)
				{
					string path = bms[i];
					using(StreamReader sr = new StreamReader(path))
					{
						string fileName = sr.ReadLine();
						// Only the stored line is trimmed; this.fileName is compared exactly as
						// passed to the constructor.
						if(!string.IsNullOrEmpty(fileName) && fileName.Trim() == this.fileName)
						{
							string name = Path.GetFileName(path);
							bmNameList.Add(name);
						}
						
						sr.Close();
					}
					// Logs every file scanned, matched or not.
					Console.WriteLine("bm="+bms[i]);
				}
			}
			catch(Exception)
			{
				
			}
			updateBMPanel();
			
		}
		
		/// <summary>
		/// Appends rows without clearing, so callers must empty ScrollPanel_1 beforehand.
		/// </summary>
		void updateBMPanel()
		{
			int startY = 10;
			// With no matches, the panel returns to its designed 214x312 size and the Label_no_bm
			// message is shown instead of rows.
			if(bmNameList.Count == 0)
			{
				ScrollPanel_1.SetSize(214,312);
				noBmLabel.Visible =false;
				ScrollPanel_1.AddChildLast(noBmLabel);
				Label_no_bm.Visible = true;
			}
			else
			{
				Label_no_bm.Visible = false;
				radioGroup = new CheckBox[bmNameList.Count];
				
				int height = 50;
				int startX = 10;
				int WIDTH = 60;
				// The content height is at least the 312-pixel view. For example, 3 bookmarks give
				// 3*50+10=160, which is raised to 312; 8 bookmarks give 410, and the panel
				// scrolls.
				int totalHeight = bmNameList.Count * height + startY;
				if(totalHeight < 312)
				{
					totalHeight = 312;
				}
				ScrollPanel_1.PanelWidth = 214;
				ScrollPanel_1.PanelHeight = totalHeight;
				for(int i = 0; i < bmNameList.Count ;i++)
				{
					CheckBox check = new CheckBox();
					check.Style = CheckBoxStyle.RadioButton;
					
					// Row i sits at y=10+50*i, with the 30x30 box at x=10 and its label at x=60.
					check.SetPosition(startX,startY + height*i);
					check.SetSize(30,30);
					// The box's Name carries the bookmark file name so the radio handler can copy
					// it into currentCheckedBm.
					check.Name = bmNameList[i];
					check.CheckedChanged += HandleRadioCheckedChanged;
					radioGroup[i] = check;
					
					Label lable = new Label();
					// Replace strips every ".bm" occurrence in the name, not just a trailing
					// extension.
					lable.Text = bmNameList[i].Replace(".bm","");
					lable.SetSize(320, 30);
					lable.SetPosition(WIDTH,startY + height*i);
					ScrollPanel_1.AddChildLast(check);
					ScrollPanel_1.AddChildLast(lable);
				}
			
			}
		}
		
		
		
		/// <summary>
		/// Emulates a radio group over radioGroup: checking one box unchecks all the others.
		/// Tapping the already-checked box re-checks it, so a selection once made never becomes
		/// empty.
		/// </summary>
		void HandleRadioCheckedChanged (object sender, TouchEventArgs e)
		{
			CheckBox cbox = sender as CheckBox;
			if (cbox.Checked) 
			{
				foreach (CheckBox other in radioGroup) 
				{
					if (other != cbox) 
					{
						other.Checked = false;
					}
				}
				// Records the file name stored on the box, which the read and remove handlers
				// append to the bookmark directory.
				currentCheckedBm = cbox.Name;
			}else{
				cbox.Checked = true;
			}
		}
		
	}
}
