// Stand-in for the console runtime's Sce.PlayStation.HighLevel.UI.UISystem: the scene stack,
// shown dialogs, the input lines "tap NAME", "tap NAME N" and "type NAME TEXT", transitions in
// frame time, and the text screen that Render prints.
using System;
using System.Collections.Generic;
using System.Text;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public static class UISystem
	{
		/// <summary>
		/// Milliseconds a frame lasts at 60 frames a second.
		/// </summary>
		const float FrameTime = 1000f / 60f;

		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<Dialog> dialogs = new List<Dialog>();
		static Transition transition;
		static Scene leaving;

		public static GraphicsContext GraphicsContext { get; private set; }

		static Scene CurrentScene
		{
			get { return scenes.Count == 0 ? null : scenes[scenes.Count - 1]; }
		}

		public static void Initialize(GraphicsContext graphics)
		{
			GraphicsContext = graphics;
			scenes.Clear();
			dialogs.Clear();
			transition = null;
			leaving = null;
			Host.InputHeld = false;
		}

		public static void SetScene(Scene scene)
		{
			SetScene(scene, null);
		}

		/// <summary>
		/// Replaces every scene of the stack with this one.
		/// </summary>
		public static void SetScene(Scene scene, Transition sceneTransition)
		{
			Scene old = CurrentScene;
			scenes.Clear();
			scenes.Add(scene);
			Change(old, scene, sceneTransition);
		}

		public static void PushScene(Scene scene)
		{
			Scene old = CurrentScene;
			scenes.Add(scene);
			Change(old, scene, null);
		}

		public static void PopScene()
		{
			Scene old = CurrentScene;
			scenes.RemoveAt(scenes.Count - 1);
			Change(old, CurrentScene, null);
		}

		static void Change(Scene from, Scene to, Transition sceneTransition)
		{
			if (from != null) from.Hiding();
			if (to != null) to.Showing();
			if (sceneTransition == null) {
				if (from != null) from.Hidden();
				if (to != null) to.Shown();
				return;
			}
			leaving = from;
			transition = sceneTransition;
			transition.Elapsed = 0;
			Host.InputHeld = true;
		}

		internal static void ShowDialog(Dialog dialog)
		{
			if (!dialogs.Contains(dialog)) dialogs.Add(dialog);
		}

		internal static void HideDialog(Dialog dialog)
		{
			dialogs.Remove(dialog);
		}

		/// <summary>
		/// Handles the input, then runs the transition, then updates the scene and the shown
		/// dialogs.
		/// </summary>
		public static void Update(List<TouchData> touchDataList)
		{
			foreach (TouchData touch in touchDataList) {
				Handle(touch.Line);
			}
			if (transition != null) {
				transition.Elapsed += FrameTime;
				if (transition.Elapsed >= transition.Time) {
					Transition stopped = transition;
					transition = null;
					Host.InputHeld = false;
					if (leaving != null) leaving.Hidden();
					leaving = null;
					if (CurrentScene != null) CurrentScene.Shown();
					stopped.Stop();
				}
			}
			if (CurrentScene != null) CurrentScene.Update(FrameTime);
			foreach (Dialog dialog in dialogs.ToArray()) {
				dialog.Update(FrameTime);
			}
		}

		/// <summary>
		/// "tap NAME" taps a widget (its name may hold spaces), "tap NAME N" selects row N of a
		/// list panel, "type NAME TEXT" fills an editable text.
		/// </summary>
		static void Handle(string line)
		{
			string[] words = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words[0] == "type" && words.Length > 1) {
				EditableText text = FindTopmost(words[1]) as EditableText;
				if (text != null) text.Text = words.Length > 2 ? words[2] : "";
				return;
			}
			if (words[0] != "tap" || words.Length < 2) {
				Console.Error.WriteLine("unknown input line: " + line);
				return;
			}
			string name = line.Substring(4).Trim();
			int space = name.LastIndexOf(' ');
			int row;
			if (space > 0 && int.TryParse(name.Substring(space + 1), out row)) {
				ListPanel list = FindTopmost(name.Substring(0, space)) as ListPanel;
				if (list != null) list.Select(row);
				return;
			}
			Widget widget = FindTopmost(name);
			if (widget != null) widget.Tap();
		}

		/// <summary>
		/// The last visible widget of that name in drawing order: the scene, then the dialogs.
		/// </summary>
		static Widget FindTopmost(string name)
		{
			Widget found = null;
			bool hidden = false;
			foreach (Widget root in Roots()) {
				Search(root, name, true, ref found, ref hidden);
			}
			if (found == null) {
				Console.Error.WriteLine(hidden ? name + " is hidden and cannot be tapped" : "no widget " + name + " on the screen");
			}
			return found;
		}

		static void Search(Widget widget, string name, bool shown, ref Widget found, ref bool hidden)
		{
			if (widget.IsDisposed) return;
			shown = shown && widget.Visible;
			if (widget.Name == name) {
				if (shown) found = widget; else hidden = true;
			}
			foreach (Widget child in widget.Children) {
				Search(child, name, shown, ref found, ref hidden);
			}
		}

		static IEnumerable<Widget> Roots()
		{
			if (CurrentScene != null) yield return CurrentScene.RootWidget;
			foreach (Dialog dialog in dialogs) yield return dialog;
		}

		/// <summary>
		/// Prints the screen as text when it changed: the scene class, then each visible widget
		/// in drawing order with its name and what it shows; list rows on one line each.
		/// </summary>
		public static void Render()
		{
			if (CurrentScene == null) return;
			StringBuilder screen = new StringBuilder();
			screen.Append("== ").Append(CurrentScene.GetType().Name).Append('\n');
			foreach (Widget child in CurrentScene.RootWidget.Children) {
				Print(screen, child, 1);
			}
			foreach (Dialog dialog in dialogs) {
				Print(screen, dialog, 1);
			}
			Host.Show(screen.ToString());
		}

		static void Print(StringBuilder screen, Widget widget, int depth)
		{
			if (widget.IsDisposed || !widget.Visible) return;
			screen.Append(' ', depth * 2);
			if (widget is ListPanelItem) {
				ListPanelItem row = (ListPanelItem)widget;
				List<string> cells = new List<string>();
				foreach (Widget child in row.Children) {
					if (!child.IsDisposed && child.Visible) cells.Add(child.Name + child.Describe().Replace('\n', ' '));
				}
				screen.Append('[').Append(row.Index).Append("] ").Append(string.Join(" | ", cells)).Append('\n');
				return;
			}
			screen.Append(widget.GetType().Name).Append(' ').Append(widget.Name ?? "-").Append(widget.Describe()).Append('\n');
			foreach (Widget child in widget.Children) {
				Print(screen, child, depth + 1);
			}
		}
	}
}
