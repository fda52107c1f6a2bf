/*
 * A popup menu dialog that forwards taps to the TextMenuInterface object when one is set. Every
 * button except the two font zoom buttons hides the dialog, so zooming leaves the menu open.
 */
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	public partial class MenuDialog : Dialog
	{
		private TextMenuInterface textMenuInterface;
		public TextMenuInterface TextMenuInterface{
			get {
				return this.textMenuInterface;
			}
			set {
				this.textMenuInterface = value;
			}
		}

		public MenuDialog() : base(null, null)
		{
			InitializeWidget();
			// Hides before calling back, so the listener runs while the menu is already closing;
			// with a null listener the tap only hides the dialog.
			Button_add_bookmark.ButtonAction += (object sender, TouchEventArgs e) => {
				hideSelf();
				if( null != this.TextMenuInterface)
				{
					this.TextMenuInterface.onButtonAddBookmarkClick();
				}
			};
			Button_font_zoom_in.ButtonAction += (object sender,TouchEventArgs e) => {
				if( null != this.TextMenuInterface)
				{
					this.TextMenuInterface.onButtonZoomInClick();
				}
			};
			Button_font_zoom_out.ButtonAction += (object sender,TouchEventArgs e) => {
				if( null != this.TextMenuInterface)
				{
					this.TextMenuInterface.onButtonZoomOutClick();
				}
			};
			// Close
			Button_menu_close.ButtonAction += (object sender, TouchEventArgs e) => {
				hideSelf();
			};

			Button_read_bookmark.ButtonAction += (object sender, TouchEventArgs e) => {
				hideSelf();
				if( null != this.TextMenuInterface)
				{
					this.TextMenuInterface.onButtonReadBookmarkClick();
				}
			};
		}

		private void recycleCache()
		{
			// Disposes the font behind fzFont and clears the UIFont cache, then nulls the field so
			// a second call does nothing.
			if( null != this.fzFont )
			{
				this.fzFont.GetFont().Dispose();
				UIFont.ClearCache();
				this.fzFont= null;
			}
		}
		/// <summary>
		/// Add bookmark, read bookmark and close all go through here, so each of them releases any
		/// cached font before Hide starts the hide effect.
		/// </summary>
		private void hideSelf()
		{
			this.recycleCache();
			this.Hide();
		}
	}
}
