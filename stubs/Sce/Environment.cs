// Stand-in for the console runtime's Sce.PlayStation.Core.Environment: the event pump, the
// system language (setting PSM_LANGUAGE), the shell's browser action (printed) and the common
// dialog states.
using System;

namespace Sce.PlayStation.Core.Environment
{
	public class RestoredEventArgs : EventArgs
	{
	}

	public static class SystemEvents
	{
		/// <summary>
		/// Never raised here: the app is not suspended.
		/// </summary>
		public static event EventHandler<RestoredEventArgs> OnRestored;

		/// <summary>
		/// The first call starts reading the input lines from standard input.
		/// </summary>
		public static void CheckEvents()
		{
			Host.StartReading();
		}
	}

	public static class SystemParameters
	{
		public static string Language
		{
			get { return System.Environment.GetEnvironmentVariable("PSM_LANGUAGE") ?? "en-US"; }
		}
	}

	public static class Shell
	{
		public struct Action
		{
			internal string url;

			public static Action BrowserAction(string url)
			{
				return new Action { url = url };
			}
		}

		/// <summary>
		/// Prints the address the browser would open.
		/// </summary>
		public static void Execute(ref Action action)
		{
			Console.WriteLine("[browser] " + action.url);
		}
	}

	public enum CommonDialogState
	{
		None,
		Running,
		Finished
	}

	public enum CommonDialogResult
	{
		OK,
		Canceled,
		Error,
		Aborted
	}
}
