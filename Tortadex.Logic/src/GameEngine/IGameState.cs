/*
 * Declares a game state's lifecycle operations: enter, step by a millisecond count, render with
 * parameters, pause, unpause and exit.
 */
using Tortadex.Graphics.Animation;
using Tortadex.Logic.GameEngine;

namespace Tortadex.Logic.GameEngine
{
	public interface IGameState
	{
		void Enter();
		
		void Step( int millis );
		
		void RenderState( IRenderParameters parameters );
		
		void Pause();
		
		void Unpause();
		
		void Exit();
	}
}
