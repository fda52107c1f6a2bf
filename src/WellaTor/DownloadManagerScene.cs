/*
 * Lists the files found in the audio, photo and text folders under /Documents, and opens the one
 * the user picks. The first time the scene is shown, the folders are scanned into currFileList. A
 * single list section sized to that count then lets the list panel pull rows by index through
 * ListItemUpdater. Picking a row either pushes a text or picture scene, or loops an MP3 through
 * Bgm and BgmPlayer, and musicPlayState decides whether the stop button shows. The stop and back
 * buttons both release the player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;

using DropNet;
using DropNet.Exceptions;
using RestSharp;

namespace WellaTor
{
	public partial class DownloadManagerScene : global::Sce.PlayStation.HighLevel.UI.Scene
	{		
		protected override void OnShown()
		{
			base.OnShown();
			
			// The scan runs only on the first show, so coming back from a pushed text or picture
			// scene keeps the existing list.
			if (isFirstLoad) {
				isFirstLoad = false;
				readyToLoadDownloadedFiles();
			}
		}
		
		private void readyToLoadDownloadedFiles(){
		  List<FileModel> downloadedFileList = new List<FileModel>();

          // The three folders are scanned in this order, so the list shows audios, then photos,
          // then texts. Each folder has its own try block. If one file throws, the rest of that
          // folder is dropped, but files already added and the other folders remain.
          String audiosPath = "/Documents/Audios";
          try
          {
              if (Directory.Exists(audiosPath))
              {
                	  // Directory.GetFiles without a search option returns only the top-level
                	  // files of the folder.
                	  String[] fileNames = Directory.GetFiles(audiosPath);
		              foreach (String fileName in fileNames)
		              {
		                  FileModel fileModel = new FileModel();
		                  String path_ = fileName;
		                  DateTime dateTime_ = File.GetCreationTime(path_);
		                  // CreateDate stores the value from CalendarUtil divided by 1000.
		                  fileModel.CreateDate = CalendarUtil.getInstance().GetSpecialTimeForMillSeconds (dateTime_)/1000;
		                  fileModel.Path = path_;
		                  fileModel.Size = new FileInfo(path_).Length;
		                  fileModel.Title = IOUtil.getInstance().GetFileNameByUrl(path_, false);
		                  Util.GetFileTypeByFileName(fileModel);
		                  downloadedFileList.Add(fileModel);
		              }
	
              }
          }
          catch (Exception e)
          {
            
          }
          
          String photosPath = "/Documents/Photos";
          try
          {
              if (Directory.Exists(photosPath))
              {
                  String[] fileNames = Directory.GetFiles(photosPath);
		              foreach (String fileName in fileNames)
		              {
		                  FileModel fileModel = new FileModel();
		                  String path_ = fileName;
		                  DateTime dateTime_ = File.GetCreationTime(path_);
		                  fileModel.CreateDate = CalendarUtil.getInstance().GetSpecialTimeForMillSeconds (dateTime_)/1000;
		                  fileModel.Path = path_;
		                  fileModel.Size = new FileInfo(path_).Length;
		                  fileModel.Title = IOUtil.getInstance().GetFileNameByUrl(path_, false);
		                  Util.GetFileTypeByFileName(fileModel);
		                  downloadedFileList.Add(fileModel);
		              }

              }
          }
          catch (Exception e)
          {
            
          }
          
          String textsPath = "/Documents/Texts";
          try
          {
              if (Directory.Exists(textsPath))
              {
                  String[] fileNames = Directory.GetFiles(textsPath);
		              foreach (String fileName in fileNames)
		              {
		                  FileModel fileModel = new FileModel();
		                  String path_ = fileName;
		                  DateTime dateTime_ = File.GetCreationTime(path_);
		                  fileModel.CreateDate = CalendarUtil.getInstance().GetSpecialTimeForMillSeconds (dateTime_)/1000;
		                  fileModel.Path = path_;
		                  fileModel.Size = new FileInfo(path_).Length;
		                  fileModel.Title = IOUtil.getInstance().GetFileNameByUrl(path_, false);
		                  Util.GetFileTypeByFileName(fileModel);
		                  downloadedFileList.Add(fileModel);
		              }

              }
          }
          catch (Exception e)
          {
            
          }
          
          // The shared list is cleared and refilled in place, not replaced. The section is rebuilt
          // afterwards so that getFileNum counts the new contents.
          currFileList.Clear();
          currFileList.AddRange(downloadedFileList);
		  sections.Clear();
          sections.Add(new ListSection("sections", getFileNum()));
		}

		/// <summary>
		/// Row i of the list panel is element i of this list. The single section makes the panel
		/// index and the list index the same.
		/// </summary>
		List<FileModel> currFileList = new List<FileModel>();
        
		/// <summary>
		/// The list panel keeps this same collection object, so clearing and re-adding sections
		/// here changes what the panel shows.
		/// </summary>
		ListSectionCollection sections = new ListSectionCollection();
		
		bool isFirstLoad = true;
		
		MusicPlayState musicPlayState = MusicPlayState.Init;
		
		Toast toast;
		
		BgmPlayer bgmPlayer;
		
		Bgm bgm;
		
		public DownloadManagerScene()
		{
			this.InitializeWidget();
			
			// The updater is set before the sections, so rows created for the section can already
			// be filled.
			ListPanel_file_list.SetListItemUpdater(ListItemUpdater);
			ListPanel_file_list.Sections = this.sections;
			ListPanel_file_list.SelectItemChanged+=(object sender, ListPanelItemSelectChangedEventArgs e) =>
				{
	            	int itemIndex = e.Index;
	            	// e.Index is used as a direct index into currFileList, which relies on the
	            	// one-section layout.
	            	FileModel fileModel = currFileList[itemIndex];
	            	
	              	switch (fileModel.FileType) {
		               	case FileType.TEXT:
		               		TextReviewScene textReviewScene = new TextReviewScene(fileModel);
		               		UISystem.PushScene(textReviewScene);
		               		break;
		               	case FileType.PNG:
		               	case FileType.JPG:
		               	case FileType.GIF:
		               	case FileType.BMP:
		               	case FileType.TIFF:
		               		// The second constructor argument is passed as null.
		               		PicShowScene picShowScene = new PicShowScene(fileModel, null);
		               		UISystem.PushScene(picShowScene);
		               		break;
		               	case FileType.MP3:
		               		StartPlay(fileModel.Path);
		               		break;
	              		default:
		               		showMsgRem(UIStringTable.Get (UIStringID.ID_NOT_OPEN_FILE_REM));
		               		break;
	              	}
				};
			
			Button_music_stop.ButtonAction += (object sender, TouchEventArgs e) =>
				{
					StopPlay();
				};
				
			Button_log_out.ButtonAction += (object sender, TouchEventArgs e) =>
				{
					//关闭音乐
					StopPlay();
					
					//回退
					UISystem.PopScene();
				};
		}
		
		/// <summary>
		/// A single Toast is created on first use and reused, with its text replaced on each
		/// message.
		/// </summary>
		private void showMsgRem(String msg = "") {
			if (null == toast) {
				toast = new Toast();
			}
			
			toast.setText(msg);
			toast.Show();
		}
		
		private int getFileNum() {
			// A null list counts as zero rows.
			var result = null == currFileList ? 0 : currFileList.Count;
			return result;
		}
		
		private void ListItemUpdater(global::Sce.PlayStation.HighLevel.UI.ListPanelItem item)
		{
			if (null != item && item is FileListPanelItem) {
				FileListPanelItem fileListPanelItem = item as FileListPanelItem;
				
				int itemIndex = item.Index;
				int itemNum = getFileNum();
	            
	            // Indexes outside 0 to count-1 leave the row item unchanged.
	            if (itemIndex >=0 && itemIndex < itemNum ) {
	              FileModel fileModel = currFileList [itemIndex];
	              
	              fileListPanelItem.Logo = fileModel.FileType;
	              // The stored title is URL-decoded only for display; the FileModel keeps the raw
	              // text.
	              fileListPanelItem.Title = HttpUtility.UrlDecode (fileModel.Title);
	              fileListPanelItem.CreateDate = fileModel.CreateDate;
	              fileListPanelItem.Size = fileModel.Size;
	            }
			}
		}

		public void RefreshMusicPlayState() {
			Console.WriteLine ("MusicPlayState:" + musicPlayState.ToString ());
			// The stop button is visible only while in Playing. Init, Stop and any other value
			// hide it.
			switch (musicPlayState) {
				case MusicPlayState.Playing:
					//开始播放歌曲了
					Button_music_stop.Visible = true;
				break;
				case MusicPlayState.Init:
				case MusicPlayState.Stop:
				default:
					//现在播放的是，歌曲末尾，或者首次进入，都没有播放歌曲
					Button_music_stop.Visible = false;
				break;
			}
		}
		
		public void ClearBgm() {
			if (null != bgmPlayer) {
				// The player is stopped and disposed before the Bgm it was created from. Both
				// fields are set to null, so calling this again does nothing.
				bgmPlayer.Stop();
				bgmPlayer.Dispose();
				bgmPlayer = null;
			}
			
			if (null != bgm) {
				bgm.Dispose();
				bgm = null;
			}
		}

		public void StartPlay(String trackFilePath) {
			// Any previous track is released first, so only one player exists at a time.
			ClearBgm();
			
			//先置为该状态，如走播放系统此状态变为有声音播放时的状态
			musicPlayState = MusicPlayState.Stop;
			Button_music_stop.Visible = false;
			
			// The circle icon is hidden here whether or not the new track plays.
			ImageBox_circle_icon.Visible = false;		
			
			try {
				bgm = new Bgm(trackFilePath);
				bgmPlayer = bgm.CreatePlayer();
				
				//循环播放
				bgmPlayer.Loop = true;
				
				//播放
				bgmPlayer.Play();
				
				//重设标记-播放状态
				musicPlayState = MusicPlayState.Playing;
			} catch (Exception e) {
				// If loading or playing throws, the state stays Stop, the track file is deleted
				// from disk if it exists, and a failure message is shown.
				musicPlayState = MusicPlayState.Stop;
				
				if (File.Exists(trackFilePath)) {
					File.Delete(trackFilePath);
				}
				
				showMsgRem(UIStringTable.Get (UIStringID.ID_PLAY_FAILED_REM));
			}
			
			
			// The stop button is updated from whichever state the try or catch left.
			RefreshMusicPlayState();
		}
		
		/*
		 * 停止播放:只置为停止状态
		 */
		public void StopPlay() {
			// Releases the player and hides the stop button. This is also called before the back
			// button pops the scene.
			ClearBgm();
			
			//置为该状态
			musicPlayState = MusicPlayState.Stop;
			RefreshMusicPlayState();
		}
		
	}
}
