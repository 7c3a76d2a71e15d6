/* This file defines the game state manager class, which keeps a stack of possible states and
	allows the player to desceend from a menu screen into an upgrade screen and back up.  This
	would also manage items like pausing, etc.  This means that the threads creating animations should
	be stopped while the game is paused.
*/
using System;
using System.Collections;
using System.Threading;
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.GameEngine
{
	/// <summary>
	/// Singleton holding a stack of game states; RootState sits at the bottom and is never popped
	/// by Stop.
	/// </summary>
	public class GameEngine
	{
		private static GameEngine instance = new GameEngine();

		private Stack mGameStates;
		/// <summary>
		/// Run flag: 1 runs, -1 is paused (the loop keeps spinning without stepping), 0 makes
		/// RunThread return.
		/// </summary>
		private int iDoRun = -1;
		private GameEngine()
		{
			mGameStates = new Stack();

			mGameStates.Push(new RootState());
		}

		#region properties

		///<summary>Gets the GameEngine instance of the singleton</summary>
		public static GameEngine Instance
		{
			get
			{
				return instance;
			}
		}

		///<summary>Returns the current game state instance</summary>
		public IGameState CurrentState
		{
			get
			{
				return (IGameState) mGameStates.Peek();
			}
		}
		#endregion

		#region methods

		///<summary>Pauses the current state, enters a new state, then unpauses de new state.</summary>
		///<param name="state">The new state as an instance</param>
		public void PushState(IGameState state)
		{
			// The old state is paused before the new one enters and goes on top, so only the top
			// of the stack is ever active.
			CurrentState.Pause();
			state.Enter();
			mGameStates.Push(state);
			CurrentState.Unpause();
		}

		///<summary>Pauses the current state, exits current and peals to next on stack, unpauses next on stack</summary>
		public void PopState()
		{
			// Popping RootState calls Application.Exit, and any later CurrentState read then
			// throws because the stack is empty.
			CurrentState.Exit();
			mGameStates.Pop();
			CurrentState.Unpause();
		}

		///<summary>Calls render() on the current state.  Called from the respective thread</summary>
		public void RenderCurrentState(IRenderParameters parameters)
		{
			CurrentState.RenderState(parameters);
		}

		///<summary>Starts the game clock.</summary>
		public void Play()
		{
			CurrentState.Unpause();
			iDoRun = 1;
		}

		///<summary>Pauses the game clock.</summary>
		public void Pause()
		{
			iDoRun = -1;
			CurrentState.Pause();
		}

		///<summary>Stops the game clock.  Pops all states from the stack until the RootState is the only state left.</summary>
		public void Stop()
		{
			// States are compared by exact type, so a subclass of RootState would still be popped.
			while(CurrentState.GetType() != typeof(RootState)) 
				PopState();
			iDoRun = 0;
		}

		///<summary>Thread function, should be called when the main program is ready to start game.  This function only returns after the engine is shutdown.</summary>
		///<remarks>Calls all stepX methods on child objects, loops controlled by the system update rate (set by GameSettings)</remarks>
		public void RunThread()
		{
			while(iDoRun != 0)
			{
				DateTime beforeUpdate = DateTime.Now;
				// With the defaults this is 22 / 1.0 = 22 ms; a timescale of 2 gives 11 ms, and
				// 0.5 gives 44 ms.
				int updateTime = (int)(GameSettings.Instance.sv_updateRate/GameSettings.Instance.sv_timescale);
        
				if(iDoRun > 0) //we are not paused
				{
					// Each step gets the nominal interval rather than the measured time, so a slow
					// step makes the game run slower instead of skipping ahead.
					CurrentState.Step(updateTime);
				}

				// So the above block takes X ms to run.  If X ms is equal to the specified wait
				// rate above, we don't have to wait at all.  If it's smaller, let's wait the remainder.
				int updateMillis = (int)DateTime.Now.Subtract(beforeUpdate).TotalMilliseconds;
				
				// When the step overruns the interval, the next iteration starts at once with no
				// catch-up.
				if(updateMillis < updateTime) 
				{
					Thread.Sleep(updateTime-updateMillis);
				}        
			}
		}
		#endregion
		
	}
}
