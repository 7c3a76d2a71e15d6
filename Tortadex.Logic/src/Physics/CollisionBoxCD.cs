/*
 * A colliding shape that deals 5 damage to a vulnerable Tux robot (through its head) or player,
 * clears their Vulnerable flag, and drops a one-shot hit spark into the current stage's actor
 * list. Merc and short-life objects are skipped with a 0 result; every other contact returns 1.
 */
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Physics;


namespace Tortadex.Logic.Physics
{
	public class CollisionBoxCD : CollisionBox
	{	
		/// <summary>
		/// Built once and reused: each hit repositions and restarts this same instance rather than
		/// making a new one.
		/// </summary>
		private PhysicsShortLife pslHitSpark;
		public CollisionBoxCD() 
		{
			this.Damage = 5;
            pslHitSpark = new PhysicsShortLife();
            pslHitSpark.FlickerTime = 0;
            pslHitSpark.IterationsToLive = 15;
            pslHitSpark.SetAnimation("\\hit\\hit.png", Tortadex.Graphics.Animation.AnimationType.LoopOnce, 3);
		}

        public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
        {
            // make sure we're not colliding with ourself (the Compact Disc)
            if (po is PhysicsMerc || po is PhysicsShortLife)
                return 0;

            // if the Compact Disc is colliding with Tux's head...
            if (po is PhysicsTuxHead)
            {
                // The head is a ChildObject whose Parent must be a PhysicsTuxRobot, or this cast
                // throws.
                PhysicsTuxRobot tuxRobot = (PhysicsTuxRobot)((ChildObject)po).Parent;

                if (tuxRobot.Vulnerable)
                {
                    tuxRobot.GameStats.Health -= this.Damage;
                    tuxRobot.Vulnerable = false;
                }
            }

            // if the Compact Disc is colliding with a player...
            if (po is PhysicsPlayer &&
                ((PhysicsPlayer)po).Vulnerable)
            {
                ((PhysicsPlayer)po).GameStats.Health -= this.Damage;
                ((PhysicsPlayer)po).Vulnerable = false;
            }
            // Finds the first empty actor slot; i equals sv_maxActors when none is free.
            int i = 0;
            for (; i < GameSettings.Instance.sv_maxActors; i++)
            {
                if (PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] == null)
                    break;
            }
            // The spark is placed only when i is below sv_maxActors - 1; with 100 actors, a free
            // slot at 99 gets no spark.
            if (GameSettings.Instance.sv_maxActors -1 > i)
            {
                Vector gravity = new Vector();
                gravity.j = 0;
                pslHitSpark.po_gravity = gravity;
                pslHitSpark.Location.x = rect.X;
                pslHitSpark.Location.y = rect.Y;
                // Resetting IterationCount makes the reused spark count toward IterationsToLive
                // afresh.
                pslHitSpark.IterationCount = 0;
                pslHitSpark.SetAnimation("\\hit\\hit.png", Tortadex.Graphics.Animation.AnimationType.LoopOnce, 3);
                PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] = pslHitSpark;
            }
            return 1;
        }
	}
}
