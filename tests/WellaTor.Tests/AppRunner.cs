using System;
using System.IO;
using System.Text.RegularExpressions;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WellaTor.Tests
{
	/// <summary>
	/// Runs the app as the runtime does, on an emptied /Documents and a copy of the sample account,
	/// and drives it with input lines fed as standard input feeds them. What the app prints (the
	/// text screen and its log) is captured.
	/// </summary>
	public sealed class AppRunner : IDisposable
	{
		public readonly string Account;
		readonly StringWriter output = new StringWriter();
		readonly StringWriter errors = new StringWriter();
		readonly TextWriter oldOut = Console.Out;
		readonly TextWriter oldError = Console.Error;

		public AppRunner(string language = "en-US")
		{
			foreach (string entry in Directory.GetDirectories("/Documents")) Directory.Delete(entry, true);
			foreach (string entry in Directory.GetFiles("/Documents")) File.Delete(entry);
			Account = Path.Combine(Path.GetTempPath(), "wellator-account-" + Guid.NewGuid().ToString("N"));
			CopyFolder(Path.Combine(RepoFolder(), "stubs", "sample-account"), Account);
			Environment.SetEnvironmentVariable("DROPBOX_ROOT", Account);
			Environment.SetEnvironmentVariable("PSM_LANGUAGE", language);
			Environment.SetEnvironmentVariable("PSM_CAMERAS", "0");
			Console.SetOut(output);
			Console.SetError(errors);
			Host.Reset();
		}

		/// <summary>
		/// Saves an access token and secret, as a finished sign-in does.
		/// </summary>
		public AppRunner SignedIn()
		{
			SettingUtil.getInstace().saveValueStr(SettingUtil.KEY_ACCESS_TOKEN, "token");
			SettingUtil.getInstace().saveValueStr(SettingUtil.KEY_ACCESS_SECRET, "secret");
			return this;
		}

		/// <summary>
		/// Starts as Main does and lets the splash and the flip to the first screen run out.
		/// </summary>
		public AppRunner Start()
		{
			AppMain.CheckLanguage();
			AppMain.Initialize();
			Frames(400);
			return this;
		}

		/// <summary>
		/// Shows a scene the way the app's handlers do, for a layout the app never picks itself.
		/// </summary>
		public void Show(Scene scene)
		{
			UISystem.SetScene(scene);
			Frames(2);
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count; i++) AppMain.Update();
		}

		/// <summary>
		/// Feeds the lines, lets each its frame (a "wait N" its N frames) and three more, and
		/// answers the screen.
		/// </summary>
		public string Input(params string[] lines)
		{
			Host.Feed(lines);
			int frames = 3;
			foreach (string line in lines) {
				Match wait = Regex.Match(line, @"^wait (\d+)$");
				frames += wait.Success ? int.Parse(wait.Groups[1].Value) : 1;
			}
			Frames(frames);
			return Screen;
		}

		/// <summary>
		/// The last screen printed, with what was logged after it.
		/// </summary>
		public string Screen
		{
			get {
				AppMain.Render();
				string all = output.ToString();
				return all.Substring(Math.Max(0, all.LastIndexOf("== ")));
			}
		}

		public string Output
		{
			get { return output.ToString(); }
		}

		public string Errors
		{
			get { return errors.ToString(); }
		}

		/// <summary>
		/// The row index of the list row showing this title.
		/// </summary>
		public int Row(string title)
		{
			Match row = Regex.Match(Screen, @"\[(\d+)\][^\n]*Label_file_title """ + Regex.Escape(title) + @"""");
			Assert.True(row.Success, "no row " + title + " in:\n" + Screen);
			return int.Parse(row.Groups[1].Value);
		}

		public string Tap(string title)
		{
			return Input("tap ListPanel_file_list " + Row(title));
		}

		public void Dispose()
		{
			Console.SetOut(oldOut);
			Console.SetError(oldError);
			Host.Reset();
			Directory.Delete(Account, true);
		}

		public static string RepoFolder()
		{
			string folder = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(folder, "stubs", "sample-account"))) {
				folder = Path.GetDirectoryName(folder);
			}
			return folder;
		}

		static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string folder in Directory.GetDirectories(from)) CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
		}
	}
}
