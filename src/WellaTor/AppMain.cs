/*
 * Starts the app and runs its frame loop. It first chooses the UI language from the system
 * setting, so the language is set before any scene is created. It then builds the 960x544 graphics
 * context and the UI system and cross-fades in a splash scene. When that fade stops, a flip-board
 * transition leads to the main scene or the login scene, depending on the saved sign-in state.
 * After that, each frame polls system events, passes touch input to the UI, and renders.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace WellaTor
{
    public class AppMain
    {
        /// <summary>
        /// Splash fade length, in the same units as the flip-board time below.
        /// </summary>
        private const float crossFadeTime = 4000.0f;
        private const float flipBoradTime = 2500.0f;
		
		/// <summary>
		/// Created once in Initialize; Render dereferences it, so it must not run before
		/// Initialize.
		/// </summary>
		private static GraphicsContext graphics;
	
	
		public static void Main(string[] args)
		{
            CheckLanguage();
			Initialize();

            // Never exits; each pass is one frame of events, then update, then draw.
            while (true) {
				SystemEvents.CheckEvents();
				Update();
				Render();
			}
		}

        public static void CheckLanguage()
        {
            var l = SystemParameters.Language;
            System.Console.WriteLine("lang=" + l);

            // Only these exact tags match, so values such as "zh-TW" or "ja" fall through to
            // English.
            switch (l)
            {
                case "zh-Hant":
                    UIStringTable.UILanguage = UILanguage.Chinese_tradition;
                    break;
                case "zh-Hans":
                    UIStringTable.UILanguage = UILanguage.Chinese_simple;
                    break;
                case "ja-JP":
                    UIStringTable.UILanguage = UILanguage.Janpanse;
                    break;
                default:
                    UIStringTable.UILanguage = UILanguage.English;
                    break;
            }
        }
		
		public static void Initialize()
		{
			graphics = new GraphicsContext (960, 544, PixelFormat.None, PixelFormat.None, MultiSampleMode.None);
			// The UI system must be bound to the graphics context before any scene is set.
			UISystem.Initialize (graphics);

            // The splash cross-fades in; when it stops, stopSceneTransition picks the login or
            // main scene from the saved sign-in state.
            CrossFadeTransition transition = new CrossFadeTransition(crossFadeTime, CrossFadeTransitionInterpolator.Custom);
            transition.CustomNextSceneInterpolator = CrossFadeInterpolator;
            transition.TransitionStopped += stopSceneTransition;
            UISystem.SetScene(new SplashScene(), transition);
        }
        
        /// <summary>
        /// Forwards its arguments unchanged to ease-out cubic, so the fade moves fast at first and
        /// slows near the end; for example, ratio 0.5 gives 1-0.5³ = 87.5% of the way.
        /// </summary>
        private static float CrossFadeInterpolator(float from, float to, float ratio)
        {
                return AnimationUtility.EaseOutCubicInterpolator(from, to, ratio);
        }
        
        /// <summary>
        /// The sign-in flag is read when the splash fade ends, not at startup.
        /// </summary>
        private static void stopSceneTransition(object sender, EventArgs e)
        {
            FlipBoardTransition transition = new FlipBoardTransition();
            transition.Time = flipBoradTime;
            bool isLogined = SettingUtil.getInstace().isLogined();
            Scene nextScene = null;
            if(isLogined){
               nextScene= new MainScene(); 
            }else{
               nextScene = new LoginScene();
            }
          UISystem.SetScene(nextScene ,transition);
        }
        
        public static void Update()
        {
			// Reads touches from device 0 only.
			var touches = Touch.GetData(0);

            UISystem.Update(touches);
        }

		public static void Render()
		{
			// Clear the graphics device
			graphics.SetClearColor (0.0f, 0.0f, 0.0f, 0.0f);
			graphics.Clear ();

			// Render the UI system
			UISystem.Render ();

			// Present the screen
			graphics.SwapBuffers();
		}
    }
}
