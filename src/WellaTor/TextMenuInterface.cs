namespace WellaTor
{
	/// <summary>
	/// Receiver of the reader menu's choices.
	/// </summary>
	public interface TextMenuInterface
	{
		void onButtonAddBookmarkClick();
		void onButtonZoomInClick();
		void onButtonZoomOutClick();
		void onButtonReadBookmarkClick();
	}
}
