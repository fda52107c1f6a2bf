/*
 * Lays out the splash scene: one image box showing the splash picture is created, added to the
 * root widget and positioned for an orientation. The parameterless InitializeWidget picks the
 * horizontal layout, so the box fills a 960 by 544 design area. SetWidgetLayout records the chosen
 * orientation in a field that the onShowing and onShown handlers switch on.
 */
namespace WellaTor {
    using System;
    using Sce.PlayStation.Core;
    using Sce.PlayStation.Core.Environment;
    using Sce.PlayStation.Core.Graphics;
    using Sce.PlayStation.HighLevel.UI;
    
    
    public partial class SplashScene : Scene {
        
        /// <summary>
        /// Created in InitializeWidget; SplashScene.OnHidden disposes it and its image.
        /// </summary>
        private ImageBox ImageBox_1;
        
        /// <summary>
        /// Written only by SetWidgetLayout and read by the show handlers.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        
        private void InitializeWidget() {
            this.InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
        }
        
        /// <summary>
        /// The box must be created before SetWidgetLayout runs, because SetWidgetLayout sets the
        /// position, size and visibility of ImageBox_1.
        /// </summary>
        private void InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation) {
            this.ImageBox_1 = new Sce.PlayStation.HighLevel.UI.ImageBox();
            this.ImageBox_1.Name = "ImageBox_1";
            this.RootWidget.AddChildLast(this.ImageBox_1);
            this.ImageBox_1.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/splash_screen.png");
            this.SetWidgetLayout(orientation);
            this.UpdateLanguage();
        }
        
        public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation) {
            // Any orientation other than Vertical takes the default branch: a 960x544 design with
            // the box at 0,0 covering the whole area. Vertical uses a 544x960 design with a
            // 200x200 box placed at 301,143.
            switch (orientation) {
                case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
                    this.DesignWidth = 544f;
                    this.DesignHeight = 960f;
                    this.ImageBox_1.SetPosition(301f, 143f);
                    this.ImageBox_1.SetSize(200f, 200f);
                    this.ImageBox_1.Anchors = Anchors.None;
                    this.ImageBox_1.Visible = true;
                    break;
                default:
                    this.DesignWidth = 960f;
                    this.DesignHeight = 544f;
                    this.ImageBox_1.SetPosition(0f, 0f);
                    this.ImageBox_1.SetSize(960f, 544f);
                    this.ImageBox_1.Anchors = Anchors.None;
                    this.ImageBox_1.Visible = true;
                    break;
            }
            this._currentLayoutOrientation = orientation;
        }
        
        public void UpdateLanguage() {
        }
        
        private void onShowing(object sender, EventArgs e) {
            switch (this._currentLayoutOrientation) {
                case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
                    break;
            }
        }
        
        private void onShown(object sender, EventArgs e) {
            switch (this._currentLayoutOrientation) {
                case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
                    break;
            }
        }
    }
}
