/*
 * A list row widget for a file list: an icon, a title, a creation-date line and a right-aligned
 * size label, laid out in code for horizontal or vertical orientation. The constructor builds the
 * children, applies the horizontal layout and fills in fixed text. Callers then set Logo, Title,
 * CreateDate and Size or SizeStr, and each setter pushes its value into the matching child. Size
 * and SizeStr both write the size label, so whichever is set last decides its text and visibility.
 * RecycleCache releases the icon image and its cache entry.
 */
using System;

using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	public class FileListPanelItem : ListPanelItem
	{
		private ImageBox ImageBox_logo;
		private Label Label_file_title;
		private Label Label_file_create_date;
		private Label Label_file_size;
		/// <summary>
		/// Last orientation passed to SetWidgetLayout; the effect methods switch on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Used by the constructor, so a new item always starts in the horizontal layout.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Creates the four children, adds them in drawing order, styles them, and only then lays
		/// them out and sets their text, because SetWidgetLayout and UpdateLanguage need the
		/// children to exist.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			ImageBox_logo = new ImageBox();
			ImageBox_logo.Name = "ImageBox_logo";
			Label_file_title = new Label();
			Label_file_title.Name = "Label_file_title";
			Label_file_create_date = new Label();
			Label_file_create_date.Name = "Label_file_create_date";
			Label_file_size = new Label();
			Label_file_size.Name = "Label_file_size";
			
			// Fully transparent, the same value as normalColor, so an unpressed row shows whatever
			// is behind it.
			this.BackgroundColor = new UIColor(0.000f, 0.000f, 0.000f, 0.000f);
			AddChildLast(ImageBox_logo);
			AddChildLast(Label_file_title);
			AddChildLast(Label_file_create_date);
			AddChildLast(Label_file_size);
			
			// Default folder icon; Logo replaces it only when set to a value different from the
			// current fileType.
			ImageBox_logo.Image = new ImageAsset("/Application/assets/FileType/file_folder_icon_2.png");
			Label_file_title.TextColor = new UIColor(0.263f, 0.263f, 0.263f, 1.000f);
			Label_file_title.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			Label_file_title.LineBreak = LineBreak.Character;
			Label_file_create_date.TextColor = new UIColor(0.537f, 0.537f, 0.537f, 1.000f);
			Label_file_create_date.Font = new UIFont(FontAlias.System, 22, FontStyle.Regular);
			Label_file_create_date.LineBreak = LineBreak.Character;
			Label_file_size.TextColor = new UIColor(0.537f, 0.537f, 0.537f, 1.000f);
			Label_file_size.Font = new UIFont(FontAlias.System, 22, FontStyle.Regular);
			Label_file_size.LineBreak = LineBreak.Character;
			Label_file_size.HorizontalAlignment = HorizontalAlignment.Right;
			
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}

		/// <summary>
		/// Positions are fixed pixel values. In the horizontal case the row is 960 by 83, with a
		/// 70-pixel-square icon at the left. The title and date run from x 84 to 949 (84 + 865).
		/// The size label spans 645 to 949 on the date's line and is right aligned, so its text
		/// ends where the date's box ends. Any value other than Vertical takes the horizontal
		/// branch.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{

			switch (orientation) {
			case LayoutOrientation.Vertical:
				{
					this.SetSize(83.000f, 960.000f);
					this.Anchors = Anchors.None;
					ImageBox_logo.SetPosition(0.000f, -57.000f);
					ImageBox_logo.SetSize(200.000f, 200.000f);
					ImageBox_logo.Anchors = Anchors.None;
					ImageBox_logo.Visible = true;
					Label_file_title.SetPosition(84.000f, 6.000f);
					Label_file_title.SetSize(214.000f, 36.000f);
					Label_file_title.Anchors = Anchors.None;
					Label_file_title.Visible = true;
					Label_file_create_date.SetPosition(84.000f, 47.000f);
					Label_file_create_date.SetSize(214.000f, 36.000f);
					Label_file_create_date.Anchors = Anchors.None;
					Label_file_create_date.Visible = true;
					Label_file_size.SetPosition(84.000f, 47.000f);
					Label_file_size.SetSize(214.000f, 36.000f);
					Label_file_size.Anchors = Anchors.None;
					Label_file_size.Visible = true;
					break;
				}
			default:
				{
					this.SetSize(960.000f, 83.000f);
					this.Anchors = Anchors.None;
					ImageBox_logo.SetPosition(0.000f, 6.000f);
					ImageBox_logo.SetSize(70.000f, 70.000f);
					ImageBox_logo.Anchors = Anchors.Top | Anchors.Right;
					ImageBox_logo.Visible = true;
					Label_file_title.SetPosition(84.000f, 6.000f);
					Label_file_title.SetSize(865.000f, 36.000f);
					Label_file_title.Anchors = Anchors.Top | Anchors.Right;
					Label_file_title.Visible = true;
					Label_file_create_date.SetPosition(84.000f, 42.000f);
					Label_file_create_date.SetSize(865.000f, 34.000f);
					Label_file_create_date.Anchors = Anchors.Top | Anchors.Right;
					Label_file_create_date.Visible = true;
					Label_file_size.SetPosition(645.000f, 42.000f);
					Label_file_size.SetSize(304.000f, 34.000f);
					Label_file_size.Anchors = Anchors.Top | Anchors.Right;
					Label_file_size.Visible = true;
					break;
				}
			}
			// Stored after the layout is applied, so the effect methods see the layout now in use.
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage()
		{
			// Fixed initial text; the property setters below overwrite it.
			Label_file_title.Text = "Test";
			Label_file_create_date.Text = "2013-12-3 下午 6:26:37";
			Label_file_size.Text = "0B";
		}

		public void InitializeDefaultEffect()
		{
			switch(_currentLayoutOrientation){
			case LayoutOrientation.Horizontal:
			{
				break;
			}
			case LayoutOrientation.Vertical:
			{
				break;
			}
			}
		}

		public void StartDefaultEffect()
		{
			switch(_currentLayoutOrientation){
			case LayoutOrientation.Horizontal:
			{
				break;
			}
			case LayoutOrientation.Vertical:
			{
				break;
			}
			}
		}

		/// <summary>
		/// Static factory that returns a fresh item typed as the base ListPanelItem.
		/// </summary>
		public static ListPanelItem Creator()
		{
			return new FileListPanelItem();
		}
		//////////////////////////////////////////////////////////////////////////
		/// Start - 自定义内容区
		//////////////////////////////////////////////////////////////////////////
		
		private FileType fileType;
		public FileType Logo
		{
			get{
				return fileType;
			}
			// Reloads the icon only on change, resolving the path through
			// Util.GetFileTypeImagePath. Assigning the enum's default value first therefore keeps
			// the folder icon.
			set{
				if (fileType != value) {
					fileType = value;
					string fileTypePath = Util.GetFileTypeImagePath(fileType);
					ImageBox_logo.Image = new ImageAsset(fileTypePath, true);
				}
			}
		}
		
		private string title;
		public string Title
		{
			get{
				return title;
			}
			set{
				// Skips the label write when the text is unchanged.
				if (title != value) {
					title = value;
					Label_file_title.Text = value;
				}
			}
		}
		
		private long createDate;
		public long CreateDate 
		{
			get{
				return createDate;
			}
			// Text comes from CalendarUtil's shared instance. A first assignment of 0 equals the
			// field default, so the fixed initial date text stays.
			set {
				if (createDate != value) {
					createDate = value;
					string createDateDescription = CalendarUtil.getInstance().GetCreateDateDescription(createDate);
					Label_file_create_date.Text = createDateDescription;
				}
			}
		}
		
		private long size;
		public long Size
		{
			get{
				return size;
			}
			set{
				// Visibility is applied before the change check, so repeating the same value still
				// restores it after SizeStr has changed it.
				if (value < 10) {
					Label_file_size.Visible = false;
				}else{
					Label_file_size.Visible = true;
				}
				if (size != value)
				{
					size = value;
					// Sizes under 10, including negatives, hide the label and leave its old text
					// in place.
					if (size < 10) {
						Label_file_size.Visible = false;
					}else{
						Label_file_size.Visible = true;

						long tempC = 0;
						long tempM = 0;
						string sizeText = null;
						// Each step integer-divides by 1024 and truncates, and the first quotient
						// that is 0 picks the unit. For example, 5000 gives tempC 4 and tempM 0,
						// so "4" goes into the KB format. 3,000,000 gives 2929, then 2, then 0, so
						// "2" MB. 5,000,000,000 gives 4882812, then 4768, then 4, so "4" GB. tempC
						// is reused to hold the GB quotient.
						if ((tempC = (value / 1024)) == 0)
						{
							sizeText = value.ToString();
							Label_file_size.Text = string.Format(UIStringTable.Get(UIStringID.ID_SIZE_BYTE), sizeText);
						}
						else if ((tempM = (tempC / 1024)) == 0)
						{
							sizeText = tempC.ToString();
							Label_file_size.Text = string.Format(UIStringTable.Get(UIStringID.ID_SIZE_KB), sizeText);
						}
						else if ((tempC = (tempM / 1024)) == 0)
						{
							sizeText = tempM.ToString();
							Label_file_size.Text = string.Format(UIStringTable.Get(UIStringID.ID_SIZE_MB), sizeText);
						}
						else
						{
							sizeText = tempC.ToString();
							Label_file_size.Text = string.Format(UIStringTable.Get(UIStringID.ID_SIZE_GB), sizeText);
						}
					}
				}
			}
		}
		
		private string sizeStr;
		public string SizeStr {
			get {
				return sizeStr;
			}
			// Writes the text and visibility on every set, with no change check; only the exact
			// string "0 bytes" hides the label.
			set {
				sizeStr = value;
				this.Label_file_size.Text = sizeStr;
				if ("0 bytes".Equals(sizeStr)) {
					Label_file_size.Visible = false;
				}else{
					Label_file_size.Visible = true;
				}
			}
		}

		/// <summary>
		/// normalColor equals the initial transparent background; pressColor is the opaque
		/// highlight.
		/// </summary>
		private readonly UIColor normalColor = new UIColor(0.000f, 0.000f, 0.000f, 0.000f);
		private readonly UIColor pressColor = new UIColor(0.000f, 0.867f, 1.000f, 1.000f);
		
		public FileListPanelItem()
		{
			InitializeWidget();
		}
		
		/// <summary>
		/// The base handler runs first, then the background follows PressState; every state other
		/// than Pressed restores normalColor.
		/// </summary>
		protected override void OnPressStateChanged(PressStateChangedEventArgs e)
		{
			base.OnPressStateChanged(e);
			if (PressState == PressState.Pressed) {
				this.BackgroundColor = pressColor;
			}else {
				this.BackgroundColor = normalColor;
			}
		}
		
		/// <summary>
		/// Disposes and detaches the icon image before disposing the image box itself. It then
		/// unloads the cache entry for the path of the current fileType, which matches the loaded
		/// image only if Logo was set.
		/// </summary>
		public void RecycleCache()
		{
			if (null != ImageBox_logo.Image) ImageBox_logo.Image.Dispose();
			ImageBox_logo.Image = null;

			ImageBox_logo.Dispose();
			
			string fileTypePath = Util.GetFileTypeImagePath(fileType);
			if (!string.IsNullOrEmpty(fileTypePath)) {
				ImageAsset.UnloadFromCache(fileTypePath);
			}
		}

		//////////////////////////////////////////////////////////////////////////
		/// End - 自定义内容区
		//////////////////////////////////////////////////////////////////////////
	}
}
