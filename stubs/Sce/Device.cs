// Stand-in for the console runtime's Sce.PlayStation.Core.Device: the camera count comes from
// the setting PSM_CAMERAS (default 0); an opened photo or camera import dialog waits for the
// next "pick PATH" or "cancel" input line.
using System;
using Sce.PlayStation.Core.Environment;

namespace Sce.PlayStation.Core.Device
{
	public static class Camera
	{
		public static int GetNumberOfCameras()
		{
			int count;
			int.TryParse(System.Environment.GetEnvironmentVariable("PSM_CAMERAS"), out count);
			return count;
		}
	}

	public abstract class ImportDialog : IDisposable
	{
		public CommonDialogState State { get; private set; }
		public CommonDialogResult Result { get; private set; }
		public string Filename { get; private set; }

		public void Open()
		{
			State = CommonDialogState.Running;
			Host.OpenImport = this;
			Console.WriteLine("[" + GetType().Name + "] waiting for: pick PATH | cancel");
		}

		/// <summary>
		/// A null path cancels.
		/// </summary>
		internal void Answer(string path)
		{
			Filename = path;
			Result = path == null ? CommonDialogResult.Canceled : CommonDialogResult.OK;
			State = CommonDialogState.Finished;
		}

		public void Dispose()
		{
			if (Host.OpenImport == this) Host.OpenImport = null;
		}
	}

	public class PhotoImportDialog : ImportDialog
	{
	}

	public class CameraImportDialog : ImportDialog
	{
	}
}
