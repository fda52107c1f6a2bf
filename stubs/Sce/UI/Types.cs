// Stand-in for the console runtime's Sce.PlayStation.HighLevel.UI: the plain value types, enums
// and event arguments the app names.
using System;

namespace Sce.PlayStation.HighLevel.UI
{
	public struct UIColor
	{
		public float R, G, B, A;

		public UIColor(float r, float g, float b, float a)
		{
			R = r; G = g; B = b; A = a;
		}
	}

	public struct NinePatchMargin
	{
		public int Left, Top, Right, Bottom;

		public NinePatchMargin(int left, int top, int right, int bottom)
		{
			Left = left; Top = top; Right = right; Bottom = bottom;
		}
	}

	public class CustomButtonImageSettings
	{
		public ImageAsset BackgroundNormalImage { get; set; }
		public ImageAsset BackgroundPressedImage { get; set; }
		public ImageAsset BackgroundDisabledImage { get; set; }
		public NinePatchMargin BackgroundNinePatchMargin { get; set; }
	}

	public class TextShadowSettings
	{
		public UIColor Color { get; set; }
		public float HorizontalOffset { get; set; }
		public float VerticalOffset { get; set; }
	}

	[Flags]
	public enum Anchors
	{
		None = 0,
		Top = 1,
		Bottom = 2,
		Height = 4,
		Left = 8,
		Right = 16,
		Width = 32
	}

	public enum LayoutOrientation { Horizontal, Vertical }
	public enum ButtonStyle { Default, Custom }
	public enum LineBreak { Character, Word }
	public enum HorizontalAlignment { Left, Center, Right }
	public enum ImageScaleType { Stretch, Center, AspectInside, AspectOutside }
	public enum ScrollBarVisibility { Visible, ScrollableVisible, ScrollingVisible, Invisible }
	public enum DialogBackgroundStyle { Default, Custom }
	public enum CheckBoxStyle { CheckBox, RadioButton }
	public enum ProgressBarStyle { Normal, Animation }
	public enum TouchEventType { None, Down, Up, Move }
	public enum PressState { Released, Pressed, Disabled }

	public class TouchEvent
	{
		public TouchEventType Type { get; internal set; }
	}

	public class TouchEventCollection
	{
		public TouchEvent PrimaryTouchEvent { get; internal set; }
	}

	public class TouchEventArgs : EventArgs
	{
		public TouchEventArgs(TouchEventType type)
		{
			// Only the event type is kept, with no finger or position. The runtime's touch events
			// also carry where the touch landed.
			TouchEvents = new TouchEventCollection { PrimaryTouchEvent = new TouchEvent { Type = type } };
		}

		public TouchEventCollection TouchEvents { get; private set; }
	}

	public class PressStateChangedEventArgs : EventArgs
	{
	}

	public class ListPanelItemSelectChangedEventArgs : EventArgs
	{
		public int Index { get; internal set; }
	}

	public delegate float AnimationInterpolator(float from, float to, float ratio);

	public static class AnimationUtility
	{
		public static float EaseOutCubicInterpolator(float from, float to, float ratio)
		{
			float rest = 1f - ratio;
			return from + (to - from) * (1f - rest * rest * rest);
		}
	}

	/// <summary>
	/// Show and hide effects of dialogs; nothing is animated here.
	/// </summary>
	public class Effect
	{
	}

	public class BunjeeJumpEffect : Effect
	{
	}

	public class TiltDropEffect : Effect
	{
	}
}
