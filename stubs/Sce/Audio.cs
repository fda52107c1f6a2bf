// Stand-in for the console runtime's Sce.PlayStation.Core.Audio: a Bgm accepts only an MP3 file
// (an ID3 tag or an MPEG frame sync at its start); the player prints what it plays and stops.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public class Bgm : IDisposable
	{
		internal readonly string path;

		public Bgm(string filename)
		{
			byte[] head = new byte[3];
			using (FileStream file = File.OpenRead(filename)) {
				file.ReadAtLeast(head, 3, false);
			}
			bool id3 = head[0] == 'I' && head[1] == 'D' && head[2] == '3';
			bool frameSync = head[0] == 0xFF && (head[1] & 0xE0) == 0xE0;
			if (!id3 && !frameSync) throw new ArgumentException("not an MP3 file: " + filename);
			path = filename;
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(this);
		}

		public void Dispose()
		{
		}
	}

	public class BgmPlayer : IDisposable
	{
		readonly Bgm bgm;
		bool playing;

		internal BgmPlayer(Bgm bgm)
		{
			this.bgm = bgm;
		}

		public bool Loop { get; set; }

		public void Play()
		{
			playing = true;
			Console.WriteLine("[audio] playing " + bgm.path + (Loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (!playing) return;
			playing = false;
			Console.WriteLine("[audio] stopped " + bgm.path);
		}

		public void Dispose()
		{
			Stop();
		}
	}
}
