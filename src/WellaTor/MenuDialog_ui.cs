/*
 * Builds the menu dialog's widgets in code. InitializeWidget creates five buttons and adds them to
 * the dialog. It gives the dialog a custom background and show and hide effects, and gives every
 * button white size 25 system text and its own pair of background images. It then lays the buttons
 * out and sets their captions. SetWidgetLayout places the dialog and buttons for Vertical, or for
 * any other orientation a smaller layout, and records which orientation was applied.
 * UpdateLanguage fills the captions from UIStringTable.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	public partial class MenuDialog : Dialog
	{
		/// <summary>
		/// Assigned only at the end of SetWidgetLayout; onShowing and onShown branch on it.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// The constructor calls this overload, so the dialog always starts in the horizontal
		/// layout; a vertical layout needs a later SetWidgetLayout call.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
		}
		/// <summary>
		/// The buttons must exist before AddChildLast, SetWidgetLayout and UpdateLanguage touch
		/// them, and the constructor subscribes to their events only after this returns.
		/// </summary>
		private void InitializeWidget( Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation) {
			this.Button_add_bookmark = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_add_bookmark.Name = "Button_add_bookmark";
			this.Button_font_zoom_out = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_font_zoom_out.Name = "Button_font_zoom_out";
			this.Button_font_zoom_in = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_font_zoom_in.Name = "Button_font_zoom_in";
			this.Button_read_bookmark = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_read_bookmark.Name = "Button_read_bookmark";
			this.Button_menu_close = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_menu_close.Name = "Button_menu_close";
			// Custom style makes the dialog draw dialog_back.png; the zero nine-patch margin
			// stretches the image as one piece, and the background colour has alpha 0, so it is
			// fully transparent.
			this.BackgroundStyle = global::Sce.PlayStation.HighLevel.UI.DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/dialog_back.png");
			this.CustomBackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0);
			this.CustomBackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0f, 0f, 0f, 0f);
			// Children are appended with zoom out before zoom in, which matches their y positions
			// of 90 and 161 in both layouts.
			this.AddChildLast(this.Button_add_bookmark);
			this.AddChildLast(this.Button_font_zoom_out);
			this.AddChildLast(this.Button_font_zoom_in);
			this.AddChildLast(this.Button_read_bookmark);
			this.AddChildLast(this.Button_menu_close);
			// BunjeeJumpEffect plays on Show and TiltDropEffect on Hide, so every tap that goes
			// through hideSelf ends with the tilt drop.
			this.ShowEffect =  new BunjeeJumpEffect();
			this.HideEffect =  new TiltDropEffect();
			// Every button gets the same opaque white regular system font at size 25; only the
			// image pair differs, numbered btn1 to btn5 in top-to-bottom order.
			this.Button_add_bookmark.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1f);
			this.Button_add_bookmark.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Button_add_bookmark.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			// The _hl image shows while pressed, no disabled image is set, and the zero margin
			// stretches each background whole.
			this.Button_add_bookmark.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() {
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn1_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn1_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0),
			};

			this.Button_font_zoom_out.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1f);
			this.Button_font_zoom_out.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Button_font_zoom_out.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_font_zoom_out.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() {
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn2_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn2_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0),
			};
			this.Button_font_zoom_in.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1f);
			this.Button_font_zoom_in.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Button_font_zoom_in.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_font_zoom_in.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() {
				
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn3_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn3_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0),
			};
			this.Button_read_bookmark.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1f);
			this.Button_read_bookmark.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Button_read_bookmark.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_read_bookmark.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() {
				
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn4_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn4_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0),
			};

			this.Button_menu_close.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1f);
			this.Button_menu_close.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont( Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			this.Button_menu_close.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_menu_close.CustomImage = new global::Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings() {
				BackgroundNormalImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn5_back.png"),
				BackgroundPressedImage = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/button/rect_btn5_back_hl.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new global::Sce.PlayStation.HighLevel.UI.NinePatchMargin(0,0,0,0),
			};
			// Layout comes after styling and captions come last, so the text is set on buttons
			// that already have their size and place.
			this.SetWidgetLayout(orientation);
			this.UpdateLanguage();
		}

		/// <summary>
		/// Vertical gives a 544 by 960 dialog; every other value, Horizontal included, falls to
		/// default and gives 270 by 375. Both cases put the dialog at 0,0 and every button 214 wide
		/// at x 28.
		/// </summary>
		public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			switch (orientation) {
			case global::Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				// No anchors are set in this case, so the buttons keep their absolute positions
				// and sizes if the dialog changes size.
				this.SetPosition(0f, 0f);
				this.SetSize(544f, 960f);
				this.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				// This button sits at x 28 like the others. It begins at y 33, which is only 1
				// pixel above zoom out at y 90 once its height of 56 is added.
				this.Button_add_bookmark.SetPosition(28f, 33f);
				this.Button_add_bookmark.SetSize(214f, 56f);
				this.Button_add_bookmark.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.Button_add_bookmark.Visible = true;
				this.Button_font_zoom_out.SetPosition(28f, 90f);
				this.Button_font_zoom_out.SetSize(214f, 56f);
				this.Button_font_zoom_out.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.Button_font_zoom_out.Visible = true;
				// From zoom out on, the gaps are 15, 16 and 15 pixels: zoom out ends at 146 and
				// zoom in starts at 161, zoom in ends at 217 and read starts at 233, and read ends
				// at 289 and close starts at 304.
				this.Button_font_zoom_in.SetPosition(28f, 161f);
				this.Button_font_zoom_in.SetSize(214f, 56f);
				this.Button_font_zoom_in.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.Button_font_zoom_in.Visible = true;
				this.Button_read_bookmark.SetPosition(28f, 233f);
				this.Button_read_bookmark.SetSize(214f, 56f);
				this.Button_read_bookmark.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.Button_read_bookmark.Visible = true;
				// Close ends at 360, so most of the 960 tall dialog lies below the buttons.
				this.Button_menu_close.SetPosition(28f, 304f);
				this.Button_menu_close.SetSize(214f, 56f);
				this.Button_menu_close.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.Button_menu_close.Visible = true;
				break;
			default:
				this.SetPosition(0f, 0f);
				// A 270 wide dialog with 214 wide buttons at x 28 leaves 28 on each side (28 + 214
				// + 28 = 270).
				this.SetSize(270f, 375f);
				this.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				// Add bookmark is 54 tall here, not 56; it spans 20 to 74, which leaves 16 pixels
				// above zoom out at 90.
				this.Button_add_bookmark.SetPosition(28f, 20f);
				this.Button_add_bookmark.SetSize(214f, 54f);
				// Anchoring all four edges makes the top four buttons keep their margins and
				// stretch if the dialog is resized, while close has no anchors and keeps a fixed
				// size.
				this.Button_add_bookmark.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom | global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
				this.Button_add_bookmark.Visible = true;
				this.Button_font_zoom_out.SetPosition(28f, 90f);
				this.Button_font_zoom_out.SetSize(214f, 56f);
				this.Button_font_zoom_out.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom | global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
				this.Button_font_zoom_out.Visible = true;
				this.Button_font_zoom_in.SetPosition(28f, 161f);
				this.Button_font_zoom_in.SetSize(214f, 56f);
				this.Button_font_zoom_in.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom | global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
				this.Button_font_zoom_in.Visible = true;
				// Read bookmark and close sit at 231 and 301 here, against 233 and 304 in the
				// vertical layout; close ends at 357, which leaves 18 of the dialog's 375 height
				// below it.
				this.Button_read_bookmark.SetPosition(28f, 231f);
				this.Button_read_bookmark.SetSize(214f, 56f);
				this.Button_read_bookmark.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom | global::Sce.PlayStation.HighLevel.UI.Anchors.Top;
				this.Button_read_bookmark.Visible = true;
				this.Button_menu_close.SetPosition(28f, 301f);
				this.Button_menu_close.SetSize(214f, 56f);
				this.Button_menu_close.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
				this.Button_menu_close.Visible = true;
				break;
			}
			// The value is stored as passed, so a value that fell to default is recorded unchanged
			// rather than as Horizontal.
			this._currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Looks up each caption by ID on every call, so calling it again refreshes all five labels
		/// without rebuilding the buttons.
		/// </summary>
		public void UpdateLanguage()
		{
			this.Button_add_bookmark.Text = UIStringTable.Get(UIStringID.ID_BTN_ADD_BOOKMARK);
			this.Button_font_zoom_out.Text = UIStringTable.Get(UIStringID.ID_BTN_FONT_ZOOM_OUT);
			this.Button_font_zoom_in.Text = UIStringTable.Get(UIStringID.ID_BTN_FONT_ZOOM_IN);
			this.Button_read_bookmark.Text = UIStringTable.Get(UIStringID.ID_BTN_READ_BOOKMARK);
			this.Button_menu_close.Text = UIStringTable.Get(UIStringID.ID_BTN_MENU_CLOSE);
		}
		/// <summary>
		/// Returns at once for Vertical and breaks for anything else; neither path changes any
		/// state.
		/// </summary>
		private void onShowing(object sender, EventArgs e) {
			switch (_currentLayoutOrientation) {
				case global::Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				return;
				default:
				break;
			}
		}
		private void onShown(object sender, EventArgs e) {
			switch (_currentLayoutOrientation) {
				case global::Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
				return;
				default:
				break;
			}
		}
		/// <summary>
		/// Disposed, cache-cleared and set to null by recycleCache when the dialog hides; while it
		/// is null, hiding does no font work.
		/// </summary>
		private UIFont fzFont;
		/// <summary>
		/// All five are null until InitializeWidget assigns them, so the constructor calls it
		/// before subscribing to ButtonAction.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button Button_add_bookmark;
		private Sce.PlayStation.HighLevel.UI.Button Button_font_zoom_out;
		private Sce.PlayStation.HighLevel.UI.Button Button_font_zoom_in;
		private Sce.PlayStation.HighLevel.UI.Button Button_read_bookmark;
		private Sce.PlayStation.HighLevel.UI.Button Button_menu_close;
	}
}
