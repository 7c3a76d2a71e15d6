using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.GameEngine
{

	// Base class that game states should derive from
	// Man, this is completely obvious from glancing at the names :)
	// Each state, as implemented in the derived classes, handles its own stepping of the collision
	// detector and the renderer.  We want to seperate how often these are called from the GameEngine thread.
	/// <summary>
	/// GameState, currently provides null implementations for all.
	/// </summary>
	public class GameStateAdapter : IGameState
	{
		/// <summary>
		/// Every member is a no-op, so derived states override only what they need.
		/// </summary>
		public virtual void Enter() {}

		public virtual void Step(int millis) {}

		public virtual void RenderState(IRenderParameters parameters) {}

		public virtual void Pause() {}

		public virtual void Unpause() {}

		public virtual void Exit() {}
	}


	public class RootState : GameStateAdapter
	{
		/// <summary>
		/// Exiting the root state ends the Windows Forms message loop; PopState reaches this only
		/// when RootState is the last state.
		/// </summary>
		public override void Exit() 
		{
			System.Windows.Forms.Application.Exit();
		}
	}
}
