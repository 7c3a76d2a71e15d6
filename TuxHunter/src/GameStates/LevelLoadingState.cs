/*
 * Menu screen shown while a level loads, with the level id over the menu background. On the first
 * Unpause it starts a worker thread that loads the level XML and then swaps this state for a
 * GameplayState on that level.
 */
using System.Drawing;
using System.Threading;

using Tortadex.Graphics.Animation;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.LUCIE;
using Tortadex.SoundEngine;

namespace TuxHunter.GameStates
{
    public class LevelLoadingState : MenuState
    {
        private string mLevelId;
        private bool mLoadStarted = false;
        
        public LevelLoadingState(string levelId)
        {
            // The background image.
            Bitmap background = FramesetManager.getInstance().loadImageFromId("ui/MenuBackground.gif");
            ImageComponent bg = new ImageComponent(background);
            bg.Location = new Point(0, 0);
            bg.IsVisible = true;

            // A label that says we are loading the level.
            Label label = new Label("Please wait while the level is loading..." + "\n" + levelId);
            label.Location = new Point(300, 200);
            label.IsVisible = true;

            this.UserInterface.AddChild(bg);
            this.UserInterface.AddChild(label);

            this.mLevelId = levelId;
        }


        public override void Unpause()
        {
            base.Unpause();
            SoundEngine.Instance.PlayMusic();
            // The loader thread is started on the first Unpause only.
            if (!mLoadStarted)
            {
                // Set before the thread starts, so a later Unpause, such as one after a pause,
                // doesn't load the level again.
                mLoadStarted = true;
                new Thread(new ThreadStart(LoadLevel)).Start();
            }
        }

        public override void Pause()
        {
            base.Pause();

            SoundEngine.Instance.PauseMusic();
        }

        /// <summary>
        /// Runs on the worker thread, so the pop and push reach GameEngine from that thread rather
        /// than from the one that called Unpause.
        /// </summary>
        public void LoadLevel()
        {
            Level level = LevelLoader.Instance.LoadLevelXML(mLevelId);
            GameEngine.Instance.PopState();
            GameEngine.Instance.PushState(new GameplayState(level));
        }
    }
}
