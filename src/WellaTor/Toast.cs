/*
 * A self-hiding message dialog. The constructor builds one centered white label; setText replaces
 * its text and restarts the timer. OnUpdate adds each update's elapsed time and, once SHOW_TIME is
 * reached, hides the dialog and zeroes the count.
 */
using System;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	/// <summary>
	/// A small message dialog with one label. It hides itself about two seconds after its text
	/// is set.
	/// </summary>
	public class Toast : Dialog
	{
		private const float SHOW_TIME = 2000f;
		
		private Label Label_toast;
		
		private float shownTime = 0f;
		
		public Toast() : base(null, null)
		{
			Label_toast = new Label();
			Label_toast.Name = "Label_toast";
			Label_toast.TextColor = new UIColor(1f, 1f, 1f, 1f);
			Label_toast.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			Label_toast.HorizontalAlignment = HorizontalAlignment.Center;
			Label_toast.SetPosition(10f, 10f);
			Label_toast.SetSize(580f, 50f);
			this.Name = "Toast";
			this.SetPosition(180f, 440f);
			this.SetSize(600f, 70f);
			this.AddChildLast(Label_toast);
		}
		
		public void setText(String text)
		{
			Label_toast.Text = text;
			// Restarting the count lets a new message stay up for the full time, not just what
			// remained of the previous one.
			shownTime = 0f;
		}
		
		protected override void OnUpdate(float elapsedTime)
		{
			base.OnUpdate(elapsedTime);
			shownTime += elapsedTime;
			if (shownTime >= SHOW_TIME) {
				shownTime = 0f;
				Hide();
			}
		}
	}
}
