using System.Drawing;

using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Physics;
using Tortadex.Input;
using Tortadex.Renderer;
using Tortadex.Graphics.Animation;

using TuxHunter.Controllers;
using TuxHunter.UI;

namespace TuxHunter.GameStates
{
    /// <summary>
    /// A game state for displaying the main game components of the game. It
    /// renders the level, input, etc., etc...
    /// </summary>
    public class GameplayState : GameStateAdapter
    {
        Level mGameLevel;
        ViewRenderer mViewRenderer;
        private InGameHud mInfoDisplay;

        /// <summary>
        /// Construct a game play state with a given game level to view.
        /// </summary>
        /// <param name="l">The game level to view.</param>
        public GameplayState(Level l)
        {
            mGameLevel = l;
            // The physics engine is pointed at this level as soon as the state is built, before
            // Enter is called.
            PhysicsEngine.Instance.currentLevel = l;

            mInfoDisplay = new InGameHud();
            mInfoDisplay.Location = new System.Drawing.Point(10, 10);
            mInfoDisplay.IsVisible = true;
        }

        /// <summary>
        /// Gets the game level being displayed.
        /// </summary>
        public Level Level
        {
            get { return mGameLevel; }
        }

        /// <summary>
        /// Gets the view renderer being used to display the level graph.
        /// </summary>
        public ViewRenderer ViewRenderer
        {
            get { return mViewRenderer; }
        }

        /// <summary>
        /// The renderer is created in Enter, so RenderState must not run before Enter.
        /// </summary>
        public override void  Enter()
        {
            this.mViewRenderer = new ViewRenderer();
            Unpause();
        }

        public override void Unpause()
        {
            // Restart the input capture activities.
            InputEngine.Instance.StartListening();
        }

        /// <summary>
        /// Every step updates the actors of the current stage only; the time value is not used.
        /// </summary>
        public override void Step(int millis)
        {
            // Update all of the actors.
            PhysicsEngine.Instance.updateWorld(this.Level.CurrStage.actorList);
        }

        public override void RenderState(IRenderParameters parameters)
        {
            mViewRenderer.Render(this.Level, parameters);

            // Health is truncated to int and copied into the HUD each frame before it is drawn.
            mInfoDisplay.PlayerHealth = (int)Level.CurrStage.PlayerActor.GameStats.Health;
            mInfoDisplay.Render(new System.Drawing.Point(0, 0),parameters);
        }

        public override void Pause()
        {
            // Stop the input capture activities.
            InputEngine.Instance.StopListening();
        }

        /// <summary>
        /// Leaving stops input capture the same way pausing does.
        /// </summary>
        public override void Exit()
        {
            Pause();
        }

        private void ProcessInputs()
        {

        }
    }
}
