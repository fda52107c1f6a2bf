// Stand-in for the console runtime's Sce.PlayStation.HighLevel.UI scenes, dialogs and scene
// transitions. A scene holds a widget tree under RootWidget; UISystem calls its OnShowing,
// OnShown, OnHiding, OnHidden and OnUpdate. A shown dialog lies above the scene. A transition runs
// for its Time in frame time, then raises TransitionStopped.
using System;

namespace Sce.PlayStation.HighLevel.UI
{
	public class RootWidget : Widget
	{
	}

	public class Scene
	{
		public Scene()
		{
			RootWidget = new RootWidget();
		}

		public RootWidget RootWidget { get; private set; }
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }

		protected virtual void OnShowing()
		{
		}

		protected virtual void OnShown()
		{
		}

		protected virtual void OnHiding()
		{
		}

		protected virtual void OnHidden()
		{
		}

		protected virtual void OnUpdate(float elapsedTime)
		{
		}

		internal void Showing() { OnShowing(); }
		internal void Shown() { OnShown(); }
		internal void Hiding() { OnHiding(); }
		internal void Hidden() { OnHidden(); }
		internal void Update(float elapsedTime) { OnUpdate(elapsedTime); }
	}

	public class Dialog : Widget
	{
		public Dialog(Widget contentWidget, Widget backgroundWidget)
		{
		}

		public DialogBackgroundStyle BackgroundStyle { get; set; }
		public ImageAsset CustomBackgroundImage { get; set; }
		public NinePatchMargin CustomBackgroundNinePatchMargin { get; set; }
		public UIColor CustomBackgroundColor { get; set; }
		public Effect ShowEffect { get; set; }
		public Effect HideEffect { get; set; }

		public void Show()
		{
			UISystem.ShowDialog(this);
		}

		public void Hide()
		{
			UISystem.HideDialog(this);
		}

		protected virtual void OnUpdate(float elapsedTime)
		{
		}

		internal void Update(float elapsedTime) { OnUpdate(elapsedTime); }
	}

	public enum CrossFadeTransitionInterpolator
	{
		Linear,
		Custom
	}

	public abstract class Transition
	{
		public float Time { get; set; }

		public event EventHandler<EventArgs> TransitionStopped;

		internal float Elapsed;

		internal void Stop()
		{
			if (TransitionStopped != null) TransitionStopped(this, EventArgs.Empty);
		}
	}

	public class FlipBoardTransition : Transition
	{
	}

	public class CrossFadeTransition : Transition
	{
		public CrossFadeTransition(float time, CrossFadeTransitionInterpolator interpolator)
		{
			Time = time;
			Interpolator = interpolator;
		}

		public CrossFadeTransitionInterpolator Interpolator { get; set; }
		public AnimationInterpolator CustomNextSceneInterpolator { get; set; }
	}
}
