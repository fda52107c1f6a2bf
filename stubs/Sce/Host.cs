// Stand-in for the handheld console runtime (Sce.PlayStation SDK), which cannot be had here.
// This file is the stand-in's own input and screen: lines of standard input take the place of
// the touch screen, and printed text takes the place of the display. See HOST.md.
using System;
using System.Collections.Generic;
using System.Threading;
using Sce.PlayStation.Core.Device;

namespace Sce.PlayStation.Core
{
	public static class Host
	{
		static readonly Queue<string> lines = new Queue<string>();
		static bool readerStarted;
		static bool inputEnded;
		static int waitFrames;
		static string lastScreen;

		/// <summary>
		/// True while a scene transition runs; no input line is taken then.
		/// </summary>
		internal static bool InputHeld;

		/// <summary>
		/// The photo or camera import dialog that waits for a pick or cancel line.
		/// </summary>
		internal static ImportDialog OpenImport;

		/// <summary>
		/// Starts reading standard input on a background thread, once. The runtime's event pump
		/// (SystemEvents.CheckEvents) calls it; tests feed lines with Feed instead.
		/// </summary>
		internal static void StartReading()
		{
			if (readerStarted) return;
			readerStarted = true;
			Thread reader = new Thread(() => {
				string line;
				while ((line = Console.In.ReadLine()) != null) {
					Feed(line);
				}
				lock (lines) inputEnded = true;
			});
			reader.IsBackground = true;
			reader.Start();
		}

		/// <summary>
		/// Queues lines as if they had come from standard input.
		/// </summary>
		public static void Feed(params string[] input)
		{
			lock (lines) {
				foreach (string line in input) lines.Enqueue(line);
			}
		}

		/// <summary>
		/// Forgets queued lines, waits, the open import dialog and the last printed screen.
		/// </summary>
		public static void Reset()
		{
			lock (lines) lines.Clear();
			waitFrames = 0;
			InputHeld = false;
			OpenImport = null;
			lastScreen = null;
		}

		/// <summary>
		/// The touch line of this frame, or null. Takes at most one line a frame and none while a
		/// transition runs or a wait lasts; answers pick and cancel lines to the open import dialog
		/// itself. Once standard input has ended and every line is used, the app ends.
		/// </summary>
		public static string NextLine()
		{
			if (waitFrames > 0) {
				waitFrames--;
				return null;
			}
			if (InputHeld) return null;
			string line;
			lock (lines) {
				if (lines.Count == 0) {
					if (inputEnded) System.Environment.Exit(0);
					return null;
				}
				line = lines.Dequeue().Trim();
			}
			int n;
			if (line.StartsWith("wait ") && int.TryParse(line.Substring(5).Trim(), out n)) {
				waitFrames = n - 1;
				return null;
			}
			if (line == "cancel" || line.StartsWith("pick ")) {
				if (OpenImport == null) {
					Console.Error.WriteLine("no import dialog is open: " + line);
				} else {
					ImportDialog dialog = OpenImport;
					OpenImport = null;
					dialog.Answer(line == "cancel" ? null : line.Substring(5).Trim());
				}
				return null;
			}
			return line.Length == 0 ? null : line;
		}

		/// <summary>
		/// Prints the screen text when it differs from the last one printed.
		/// </summary>
		public static void Show(string screen)
		{
			if (screen == lastScreen) return;
			lastScreen = screen;
			Console.Write(screen);
		}
	}
}
