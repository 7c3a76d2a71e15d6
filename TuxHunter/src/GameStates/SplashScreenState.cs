/*
 * Opening screen: a single image at the origin whose click pushes the level list menu.
 */
using System.Drawing;

using Tortadex.Graphics.Animation;
using Tortadex.Input;
using Tortadex.LUCIE;
using Tortadex.Logic.GameEngine;
using Tortadex.Renderer;

namespace TuxHunter.GameStates
{
    public class SplashScreenState : MenuState
    {
        public SplashScreenState()
        {
            Bitmap splash = FramesetManager.getInstance().loadImageFromId("ui/SplashScreen/Placeholder.gif");
            ImageComponent splashCompo = new ImageComponent(splash);
            splashCompo.Location = new Point(0, 0);
            splashCompo.IsVisible = true;
            this.UserInterface.AddChild(splashCompo);

            // Really hacky way of setting up the UI.
            splashCompo.Click += new ClickCallback(splashCompo_Click);
        }

        private void splashCompo_Click(AbstractComponent sender)
        {
            // A new LevelListState, which loads its own background and UI, is built on every
            // click.
            GameEngine.Instance.PushState(new LevelListState());
        }
    }
}
