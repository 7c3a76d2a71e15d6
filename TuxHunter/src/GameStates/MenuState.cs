/*
 * Base for menu screens. It owns one UI root attached to the Direct3D parent window, turns that
 * root's event listening on in Enter and Unpause and off in Pause and Exit, and renders the whole
 * tree within the root's bounds.
 */
#region

using Tortadex.Graphics.Animation;
using Tortadex.Input;
using Tortadex.LUCIE;
using Tortadex.Logic.GameEngine;
using Tortadex.Renderer;

#endregion

namespace TuxHunter.GameStates
{
    public abstract class MenuState : GameStateAdapter
    {
        private RootComponent mUserInterface = null;


        public MenuState()
        {
            mUserInterface = new RootComponent(Direct3DSettings.Instance.ParentWindow);
            mUserInterface.IsVisible = true;
        }

        public override void Enter()
        {
            UserInterface.IsListeningForEvents = true;
        }

        public override void Unpause()
        {
            UserInterface.IsListeningForEvents = true;
        }

        public override void Pause()
        {
            UserInterface.IsListeningForEvents = false;
        }


        public override void Exit()
        {
            UserInterface.IsListeningForEvents = false;
        }

        /// <summary>
        /// Subclasses build their screens by adding children here, and the subclasses shown call
        /// base in their lifecycle overrides so listening still toggles.
        /// </summary>
        public RootComponent UserInterface
        {
            get { return mUserInterface; }
        }

        public override void RenderState(IRenderParameters parameters)
        {
            mUserInterface.Render(mUserInterface.Bounds, parameters);
        }
    }
}
