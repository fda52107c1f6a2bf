// Stand-in for the console runtime's Sce.PlayStation.HighLevel.UI widgets: a plain widget tree
// (no drawing, no layout). A tap raises ButtonAction on a button, toggles a check box, and raises
// TouchEventReceived (Down, then Up) on other widgets. Describe gives a widget's line on the text
// screen.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Widget : IDisposable
	{
		readonly List<Widget> children = new List<Widget>();

		public Widget()
		{
			Visible = true;
		}

		public string Name { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public virtual float Width { get; set; }
		public virtual float Height { get; set; }
		public bool Visible { get; set; }
		public Anchors Anchors { get; set; }
		public Widget Parent { get; private set; }
		public PressState PressState { get; private set; }
		internal bool IsDisposed { get; private set; }

		public IEnumerable<Widget> Children
		{
			get { return children; }
		}

		public event EventHandler<TouchEventArgs> TouchEventReceived;

		public void SetPosition(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void SetSize(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public void AddChildFirst(Widget child)
		{
			child.Parent = this;
			children.Insert(0, child);
		}

		public void AddChildLast(Widget child)
		{
			child.Parent = this;
			children.Add(child);
		}

		public void RemoveChild(Widget child)
		{
			if (children.Remove(child)) child.Parent = null;
		}

		/// <summary>
		/// The widget stays where it is in the tree but is no longer shown or tapped.
		/// </summary>
		public void Dispose()
		{
			IsDisposed = true;
		}

		/// <summary>
		/// Nothing in this stub calls this, so PressState stays Released even through a tap. On the
		/// device, pressing a widget changes its press state and runs this hook.
		/// </summary>
		protected virtual void OnPressStateChanged(PressStateChangedEventArgs e)
		{
		}

		internal virtual void Tap()
		{
			if (TouchEventReceived != null) {
				TouchEventReceived(this, new TouchEventArgs(TouchEventType.Down));
				TouchEventReceived(this, new TouchEventArgs(TouchEventType.Up));
			}
		}

		/// <summary>
		/// What the text screen shows of this widget after its type and name.
		/// </summary>
		internal virtual string Describe()
		{
			return "";
		}

		internal static string Quote(string text)
		{
			if (text == null) return "";
			string[] lines = text.Split('\n');
			if (lines.Length <= 3) return " \"" + text + "\"";
			return " \"" + string.Join("\n", lines, 0, 3) + "\" ...(" + (lines.Length - 3) + " more lines)";
		}

		internal static string Number(float value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}

	public class Panel : Widget
	{
		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }
	}

	public class Label : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public TextShadowSettings TextShadow { get; set; }

		internal override string Describe()
		{
			return Quote(Text);
		}
	}

	public class Button : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont TextFont { get; set; }
		public ButtonStyle Style { get; set; }
		public ImageAsset IconImage { get; set; }
		public CustomButtonImageSettings CustomImage { get; set; }

		public event EventHandler<TouchEventArgs> ButtonAction;

		/// <summary>
		/// A tap raises only ButtonAction, as a single Up event. TouchEventReceived is never raised
		/// on a button here.
		/// </summary>
		internal override void Tap()
		{
			if (ButtonAction != null) ButtonAction(this, new TouchEventArgs(TouchEventType.Up));
		}

		internal override string Describe()
		{
			return Quote(Text);
		}
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }

		internal override string Describe()
		{
			return Image == null ? "" : " " + Image.FilePath;
		}
	}

	public class EditableText : Widget
	{
		public string Text { get; set; }
		public string DefaultText { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }

		internal override string Describe()
		{
			return string.IsNullOrEmpty(Text) ? " (" + DefaultText + ")" : Quote(Text);
		}
	}

	public class CheckBox : Widget
	{
		public bool Checked { get; set; }
		public CheckBoxStyle Style { get; set; }

		public event EventHandler<TouchEventArgs> CheckedChanged;

		internal override void Tap()
		{
			Checked = !Checked;
			if (CheckedChanged != null) CheckedChanged(this, new TouchEventArgs(TouchEventType.Up));
		}

		internal override string Describe()
		{
			return Checked ? " [x]" : " [ ]";
		}
	}

	public class ProgressBar : Widget
	{
		public float Progress { get; set; }
		public ProgressBarStyle Style { get; set; }

		internal override string Describe()
		{
			return " progress=" + Number(Progress);
		}
	}

	public class ScrollPanel : Widget
	{
		public float PanelX { get; set; }
		public float PanelY { get; set; }
		public float PanelWidth { get; set; }
		public float PanelHeight { get; set; }
		public bool HorizontalScroll { get; set; }
		public bool VerticalScroll { get; set; }
		public ScrollBarVisibility ScrollBarVisibility { get; set; }
		public UIColor PanelColor { get; set; }

		internal override string Describe()
		{
			return " y=" + Number(PanelY) + " height=" + Number(PanelHeight);
		}
	}

	public class PagePanel : Widget
	{
		readonly List<Panel> pages = new List<Panel>();

		public int PageCount
		{
			get { return pages.Count; }
		}

		/// <summary>
		/// Adds a page sized like the panel.
		/// </summary>
		public void AddPage()
		{
			Panel page = new Panel();
			page.SetSize(Width, Height);
			pages.Add(page);
			AddChildLast(page);
		}

		public Panel GetPage(int index)
		{
			return pages[index];
		}

		internal override string Describe()
		{
			return " pages=" + pages.Count;
		}
	}
}
