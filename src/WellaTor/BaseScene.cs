using System;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
	/// <summary>
	/// Base of the scenes that call the network. It shows a waiting dialog with a message and
	/// toasts. Network callbacks only ask for the hide through needHideWaitDlg; OnUpdate hides the
	/// dialog and clears the flag, so the scenes wait for it to turn false.
	/// </summary>
	public class BaseScene : Scene
	{
		private Dialog waitDialog;
		private Label Label_wait;
		private Toast toast;
		
		protected bool needHideWaitDlg = false;
		
		public void showWaitingDialog(String msg)
		{
			if (null == waitDialog) {
				Label_wait = new Label();
				Label_wait.Name = "Label_wait";
				Label_wait.SetPosition(20f, 20f);
				Label_wait.SetSize(300f, 60f);
				Label_wait.HorizontalAlignment = HorizontalAlignment.Center;
				waitDialog = new Dialog(null, null);
				waitDialog.Name = "Dialog_wait";
				waitDialog.SetPosition(310f, 222f);
				waitDialog.SetSize(340f, 100f);
				waitDialog.AddChildLast(Label_wait);
			}
			Label_wait.Text = msg;
			needHideWaitDlg = false;
			waitDialog.Show();
		}
		
		public void showWaitDialog(String msg)
		{
			showWaitingDialog(msg);
		}
		
		public void hideWaitingDialog()
		{
			needHideWaitDlg = true;
		}
		
		public void hideWaitDialog()
		{
			hideWaitingDialog();
		}
		
		public void showToast(String msg)
		{
			if (null == toast) {
				toast = new Toast();
			}
			toast.setText(msg);
			toast.Show();
		}
		
		protected override void OnUpdate(float elapsedTime)
		{
			base.OnUpdate(elapsedTime);
			if (needHideWaitDlg) {
				if (null != waitDialog) {
					waitDialog.Hide();
				}
				needHideWaitDlg = false;
			}
		}
	}
}
