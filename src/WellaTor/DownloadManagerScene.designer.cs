using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Audio;

namespace WellaTor
{
	public partial class DownloadManagerScene : global::Sce.PlayStation.HighLevel.UI.Scene
	{		
		private LayoutOrientation _currentLayoutOrientation;
		
		private Sce.PlayStation.HighLevel.UI.Panel sceneBackgroundPanel;
		private Sce.PlayStation.HighLevel.UI.Panel Panel_topbar;
		private Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_1;
		private Sce.PlayStation.HighLevel.UI.Label Label_download;
		private Sce.PlayStation.HighLevel.UI.Button Button_log_out;
		private Sce.PlayStation.HighLevel.UI.ListPanel ListPanel_file_list;
		private Sce.PlayStation.HighLevel.UI.Button Button_music_stop;
		private Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_circle_icon;

		private void InitializeWidget()
		{
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}

		private void InitializeWidget(LayoutOrientation orientation)
		{
			this.sceneBackgroundPanel = new global::Sce.PlayStation.HighLevel.UI.Panel();
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			this.Panel_topbar = new global::Sce.PlayStation.HighLevel.UI.Panel();
			this.Panel_topbar.Name = "Panel_topbar";
			this.ImageBox_1 = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this.ImageBox_1.Name = "ImageBox_1";
			this.Label_download = new global::Sce.PlayStation.HighLevel.UI.Label();
			this.Label_download.Name = "Label_download";
			this.Button_log_out = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_log_out.Name = "Button_log_out";
			this.ListPanel_file_list = new global::Sce.PlayStation.HighLevel.UI.ListPanel();
			this.ListPanel_file_list.Name = "ListPanel_file_list";
			this.Button_music_stop = new global::Sce.PlayStation.HighLevel.UI.Button();
			this.Button_music_stop.Name = "Button_music_stop";
			this.ImageBox_circle_icon = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
			this.ImageBox_circle_icon.Name = "ImageBox_circle_icon";
			// 
			// sceneBackgroundPanel
			// 
			this.sceneBackgroundPanel.BackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0.96862745f, 0.96862745f, 0.96862745f, 1.00000000f);
			this.RootWidget.AddChildLast(this.sceneBackgroundPanel);
			this.RootWidget.AddChildLast(this.Panel_topbar);
			this.RootWidget.AddChildLast(this.ListPanel_file_list);
			this.RootWidget.AddChildLast(this.Button_music_stop);
			this.RootWidget.AddChildLast(this.ImageBox_circle_icon);
			// 
			// Panel_topbar
			// 
			this.Panel_topbar.BackgroundColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(0.60000002f, 0.60000002f, 0.60000002f, 1.00000000f);
			this.Panel_topbar.Clip = true;
			this.Panel_topbar.AddChildLast(this.ImageBox_1);
			this.Panel_topbar.AddChildLast(this.Label_download);
			this.Panel_topbar.AddChildLast(this.Button_log_out);
			// 
			// ImageBox_1
			// 
			this.ImageBox_1.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/topbar_back.png");
			// 
			// Label_download
			// 
			this.Label_download.TextColor = new global::Sce.PlayStation.HighLevel.UI.UIColor(1.00000000f, 1.00000000f, 1.00000000f, 1.00000000f);
			this.Label_download.Font = new global::Sce.PlayStation.HighLevel.UI.UIFont(global::Sce.PlayStation.Core.Imaging.FontAlias.System, 26, global::Sce.PlayStation.Core.Imaging.FontStyle.Bold);
			this.Label_download.LineBreak = global::Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			this.Label_download.HorizontalAlignment = global::Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// 
			// Button_log_out
			// 
			this.Button_log_out.IconImage = null;
			this.Button_log_out.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_log_out.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/page_btn_back_normal.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/page_btn_back_pressed.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// ListPanel_file_list
			// 
			this.ListPanel_file_list.ScrollBarVisibility = global::Sce.PlayStation.HighLevel.UI.ScrollBarVisibility.ScrollingVisible;
			this.ListPanel_file_list.ShowSection = false;
			this.ListPanel_file_list.ShowEmptySection = false;
			this.ListPanel_file_list.SetListItemCreator(FileListPanelItem.Creator);
			// 
			// Button_music_stop
			// 
			this.Button_music_stop.IconImage = null;
			this.Button_music_stop.Style = global::Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
			this.Button_music_stop.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = new ImageAsset("/Application/assets/music_btn_stop_normal.png"),
				BackgroundPressedImage = new ImageAsset("/Application/assets/music_btn_stop_press.png"),
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
			};
			// 
			// ImageBox_circle_icon
			// 
			this.ImageBox_circle_icon.Image = new global::Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/music_playing_bg.png");
			
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}

		public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			switch (orientation)
			{ 
				case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
					this.DesignWidth = 544;
					this.DesignHeight = 960;
					this.sceneBackgroundPanel.SetPosition(0.00000f, 0.00000f);
					this.sceneBackgroundPanel.SetSize(544.00000f, 960.00000f);
					this.sceneBackgroundPanel.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom);
					this.sceneBackgroundPanel.Visible = true;
					this.Panel_topbar.SetPosition(205.00000f, 31.00000f);
					this.Panel_topbar.SetSize(100.00000f, 100.00000f);
					this.Panel_topbar.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.Panel_topbar.Visible = true;
					this.ImageBox_1.SetPosition(215.00000f, -53.00000f);
					this.ImageBox_1.SetSize(200.00000f, 200.00000f);
					this.ImageBox_1.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.ImageBox_1.Visible = true;
					this.Label_download.SetPosition(47.00000f, 23.00000f);
					this.Label_download.SetSize(214.00000f, 36.00000f);
					this.Label_download.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.Label_download.Visible = true;
					this.Button_log_out.SetPosition(665.00000f, 164.00000f);
					this.Button_log_out.SetSize(214.00000f, 56.00000f);
					this.Button_log_out.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.Button_log_out.Visible = true;
					this.ListPanel_file_list.SetPosition(0.00000f, 69.00000f);
					this.ListPanel_file_list.SetSize(854.00000f, 400.00000f);
					this.ListPanel_file_list.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.ListPanel_file_list.Visible = true;
					this.Button_music_stop.SetPosition(673.00000f, 423.00000f);
					this.Button_music_stop.SetSize(214.00000f, 56.00000f);
					this.Button_music_stop.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.Button_music_stop.Visible = true;
					this.ImageBox_circle_icon.SetPosition(583.00000f, 190.00000f);
					this.ImageBox_circle_icon.SetSize(200.00000f, 200.00000f);
					this.ImageBox_circle_icon.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.None);
					this.ImageBox_circle_icon.Visible = true;
					break;
				default:
					this.DesignWidth = 960;
					this.DesignHeight = 544;
					this.sceneBackgroundPanel.SetPosition(0.00000f, 0.00000f);
					this.sceneBackgroundPanel.SetSize(960.00000f, 544.00000f);
					this.sceneBackgroundPanel.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Top | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom);
					this.sceneBackgroundPanel.Visible = true;
					this.Panel_topbar.SetPosition(0.00000f, 0.00000f);
					this.Panel_topbar.SetSize(960.00000f, 76.00000f);
					this.Panel_topbar.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Height | global::Sce.PlayStation.HighLevel.UI.Anchors.Top);
					this.Panel_topbar.Visible = true;
					this.ImageBox_1.SetPosition(0.00000f, 0.00000f);
					this.ImageBox_1.SetSize(960.00000f, 76.00000f);
					this.ImageBox_1.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Top);
					this.ImageBox_1.Visible = true;
					this.Label_download.SetPosition(0.00000f, 0.00000f);
					this.Label_download.SetSize(960.00000f, 76.00000f);
					this.Label_download.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Top);
					this.Label_download.Visible = true;
					this.Button_log_out.SetPosition(10.00000f, 6.00000f);
					this.Button_log_out.SetSize(64.00000f, 64.00000f);
					this.Button_log_out.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Top);
					this.Button_log_out.Visible = true;
					this.ListPanel_file_list.SetPosition(0.00000f, 76.00000f);
					this.ListPanel_file_list.SetSize(960.00000f, 468.00000f);
					this.ListPanel_file_list.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Left | global::Sce.PlayStation.HighLevel.UI.Anchors.Top);
					this.ListPanel_file_list.Visible = true;
					this.Button_music_stop.SetPosition(870.00000f, 454.00000f);
					this.Button_music_stop.SetSize(77.00000f, 77.00000f);
					this.Button_music_stop.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom);
					this.Button_music_stop.Visible = false;
					this.ImageBox_circle_icon.SetPosition(845.00000f, 429.00000f);
					this.ImageBox_circle_icon.SetSize(127.00000f, 127.00000f);
					this.ImageBox_circle_icon.Anchors = (global::Sce.PlayStation.HighLevel.UI.Anchors) (global::Sce.PlayStation.HighLevel.UI.Anchors.Right | global::Sce.PlayStation.HighLevel.UI.Anchors.Bottom);
					this.ImageBox_circle_icon.Visible = false;
					break;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			this.Label_download.Text = UIStringTable.Get (UIStringID.ID_DOWNLOAD_MANAGER);
		}
		
		private void onShowing(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{ 
				case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
					break;
				default:
					break;
			}
		}
		
		private void onShown(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{ 
				case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
					break;
				default:
					break;
			}
		}
		
	}
}
