/*
 * Builds the splash scene's widgets on construction and, once the scene is hidden, frees the
 * splash image, its box and the cached image asset.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
    public partial class SplashScene : Scene
    {
        public SplashScene ()
		{
			//The UI system need call this method to initialize the controls and layout.
			this.InitializeWidget ();
		}

		protected override void OnHidden ()
		{
            Console.WriteLine("Splash OnHidden");
			base.OnHidden ();
            // Image is cleared after disposal so the box keeps no reference to the disposed asset.
            ImageBox_1.Image.Dispose();
            ImageBox_1.Image = null;
            ImageBox_1.Dispose();
            ImageAsset.UnloadFromCache("/Application/assets/splash_screen.png");
		}
    }
}
