/*
 * Shows a paged guide of eight images with a back button that pops the scene. The constructor
 * builds the widgets, then creates the image boxes, then wires the button. On the first showing,
 * each image is placed on its own page. On hiding, each image is removed from the asset cache and
 * disposed.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using System.Collections.Generic;

namespace WellaTor
{
	public partial class GuideScene : Scene
	{				
		/// <summary>
		/// Entry i is placed on page i, so the list order is the page order.
		/// </summary>
		private List<ImageBox> guideImgList;
		
		public GuideScene ()
		{	
			// This must run before the button handler is attached, because Button_1 is created
			// here.
			InitializeWidget ();
			
			initImgList();
			
			// assign back button action to pop back to the previous scene
			Button_1.ButtonAction += (object sender, TouchEventArgs e) => {
				// Returns to whichever scene lies beneath this one on the UI scene stack.
				UISystem.PopScene();
			};	
			
		}
		
		#region guideImgList
        private void initImgList()
        {			
			// Eight boxes are created in a fixed order from 01 to 08.
			guideImgList = new List<ImageBox> ();
			
			ImageBox guideImg1 = new ImageBox();
			guideImg1.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_01.jpg");
			guideImgList.Add (guideImg1);
			
			ImageBox guideImg2 = new ImageBox();
			guideImg2.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_02.jpg");			
			guideImgList.Add (guideImg2);
			
			ImageBox guideImg3 = new ImageBox();
			guideImg3.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_03.jpg");						
			guideImgList.Add (guideImg3);	
			
			ImageBox guideImg4 = new ImageBox();
			guideImg4.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_04.jpg");						
			guideImgList.Add (guideImg4);	
			
			ImageBox guideImg5 = new ImageBox();
			guideImg5.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_05.jpg");									
			guideImgList.Add (guideImg5);	
			
			ImageBox guideImg6 = new ImageBox();
			guideImg6.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_06.jpg");									
			guideImgList.Add (guideImg6);	
				
			ImageBox guideImg7 = new ImageBox();
			guideImg7.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_07.jpg");												
			guideImgList.Add (guideImg7);	
			
			ImageBox guideImg8 = new ImageBox();
			guideImg8.Image = new ImageAsset ("/Application/assets/guide/wellator_guide_08.jpg");			
			guideImgList.Add (guideImg8);	

		
		}
		#endregion	
				
		
		#region Widget specific overrides
		
		protected override void OnShowing()
		{
			base.OnShowing();
			
			// Pages are added only while the page panel is empty, so showing the scene again does
			// not duplicate them.
			if(guide_pagepanel.PageCount <= 0) {
				for(int i = 0; i < guideImgList.Count; i++)
				{
					guide_pagepanel.AddPage();

					Panel page = guide_pagepanel.GetPage(i);

					ImageBox guideImg = guideImgList[i];					
					page.AddChildLast(guideImg);
					// The size is set after AddPage, so each image is given its page's dimensions.
					guideImg.Width = page.Width;
					guideImg.Height = page.Height;
				}
			}				
			
			
						
		}
		
		protected override void OnHidden()
		{
			Console.WriteLine("GuideScene OnHidden");
			
			base.OnHidden();
			
			// Pages are not removed here, so a later OnShowing sees PageCount above zero and does
			// not rebuild them.
			if (null != guideImgList) {
				ImageBox guide = null;
				for(int i=0; i<this.guideImgList.Count; i++)
				{
					guide = this.guideImgList[i];
					// Boxes whose Image is already null are skipped entirely, including their own
					// Dispose.
					if (null != guide.Image) {
						if (null != guide.Image.FilePath) {
							// Drops the cached copy keyed by this path before the asset itself is
							// disposed.
							ImageAsset.UnloadFromCache(guide.Image.FilePath);
						}
						guide.Image.Dispose();
						guide.Image = null;
						guide.Dispose();
					}
				}
			}
		}
		#endregion
	}
}
