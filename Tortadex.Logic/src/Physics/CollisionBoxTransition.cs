/*
 * Moves the player between stages: when a PhysicsMerc touches it, the level switches to NextStage,
 * the merc is stored in that stage's player slot at X, Y, its health may be reset, and the stage's
 * view is centered. Other objects are ignored and 0 is always returned.
 */
using System;
using System.Windows.Forms;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;


namespace Tortadex.Logic.Physics
{
	public class CollisionBoxTransition : CollisionBox
	{
		private int iHealth;
		public int Health
		{
			get {return iHealth;}
			set {iHealth = value;}
		}
		
		private int iNextStage;
		public int NextStage
		{
			get {return iNextStage;}
			set {iNextStage = value;}
		}
		private int iX;
		public int X
		{
			get {return iX;}
			set {iX = value;}
		}
		
		private int iY;
		public int Y
		{
			get {return iY;}
			set {iY = value;}
		}
		
		private int iXviewCenter;
		public int XViewCenter
		{
			get {return iXviewCenter;}
			set {iXviewCenter = value;}
		}
		
		private int iYviewCenter;
		public int YViewCenter
		{
			get {return iYviewCenter;}
			set {iYviewCenter = value;}
		}
		
		public CollisionBoxTransition() 
		{
			Description = "Transition Obj";
		}
		
		public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{
			// An exact type match, so subclasses of PhysicsMerc do not trigger the transition.
			if (po.GetType().Equals(typeof(PhysicsMerc)))
			{
				// Switching the index first makes every later CurrStage refer to the new stage.
				PhysicsEngine.Instance.currentLevel.CurrentStageIndex = this.iNextStage;
				PhysicsEngine.Instance.currentLevel.CurrStage.actorList[PhysicsEngine.Instance.currentLevel.CurrStage.PlayerActorIndex] = (PhysicsMerc)po;
				
				PhysicsEngine.Instance.currentLevel.CurrStage.actorList[PhysicsEngine.Instance.currentLevel.CurrStage.PlayerActorIndex].Location.x = this.X;
				PhysicsEngine.Instance.currentLevel.CurrStage.actorList[PhysicsEngine.Instance.currentLevel.CurrStage.PlayerActorIndex].Location.y = this.Y;
				// A Health of 0 or less keeps the player's current health.
				if (Health > 0)
				{
					PhysicsEngine.Instance.currentLevel.CurrStage.actorList[PhysicsEngine.Instance.currentLevel.CurrStage.PlayerActorIndex].GameStats.Health = this.Health;
				}
			
				// If either view coordinate is 0, both fall back to X and Y and stay stored; e.g.
				// view (0, 300) with X 50, Y 200 becomes (50, 200).
				if (this.iXviewCenter == 0 || this.iYviewCenter == 0)
				{
					this.iXviewCenter = this.iX;
					this.iYviewCenter = this.iY;
				}
				
				PhysicsEngine.Instance.currentLevel.CurrStage.ViewCenter.x = this.iXviewCenter;
				PhysicsEngine.Instance.currentLevel.CurrStage.ViewCenter.y = this.iYviewCenter;
			}
			
			return 0;
		}
	}
}
