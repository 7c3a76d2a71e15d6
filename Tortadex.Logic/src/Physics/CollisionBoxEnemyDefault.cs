/*
 * Knocks back a PhysicsMerc that touches this box: it loses Damage health and its vulnerability,
 * is thrown upward, and is placed just outside the touched rectangle with a horizontal push and an
 * injured walking state. ThrowDirection picks the side; the default, CollideAll, compares
 * positions. Other objects are ignored and 0 is always returned.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace Tortadex.Logic.Physics
{
	public class CollisionBoxEnemyDefault : CollisionBox
	{
		private int iThrowDirection;
		
		public int ThrowDirection
		{
			get { return iThrowDirection; }
			set { iThrowDirection = value; }
		}
		
		public CollisionBoxEnemyDefault()
		{
			iThrowDirection = BorderListens.CollideAll;
		}	
		
		public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{
			if (po is PhysicsMerc)
			{
				((WorldObject)po).GameStats.Health -= this.Damage;
				((PhysicsMerc)po).Vulnerable = false;
				
				// throw the player up      
				po.Velocity.j = 0.35f * PhysicsSettings.Instance.JumpVelocity;

				// throw the player back
				switch (iThrowDirection)
				{
					case BorderListens.CollideAll:
						// If the rect starts right of the player's box, the player is pushed out
						// to the left; e.g. rect.X 200 and box width 30 put Location.x at 170.
						if (rect.X > po.CollisionBox.BoundingBox.X)
						{
							po.Location.x = rect.X - po.CollisionBox.BoundingBoxWidth;
							po.Velocity.i = 0.40f * PhysicsSettings.Instance.JumpVelocity;
							po.LastActionState = po.ActionState;
							po.ActionState = ActionStates.STATE_WALKLEFT_INJURED;                
						}
						else
						{
							// The right-side placement adds CBXoffset instead of subtracting the
							// box width, and the push reverses sign.
							po.Location.x = rect.X + rect.Width + po.CBXoffset;
							po.Velocity.i = -0.40f * PhysicsSettings.Instance.JumpVelocity;
							po.LastActionState = po.ActionState;
							po.ActionState = ActionStates.STATE_WALKRIGHT_INJURED;                 
						}
						break;

					case BorderListens.CollideLeft:
						po.Location.x = rect.X - po.CollisionBox.BoundingBoxWidth;
						po.Velocity.i = 0.40f * PhysicsSettings.Instance.JumpVelocity;
						po.LastActionState = po.ActionState;
						po.ActionState = ActionStates.STATE_WALKLEFT_INJURED;                      
						break;

					case BorderListens.CollideRight:
						po.Location.x = rect.X + rect.Width + po.CBXoffset;
						po.Velocity.i = -0.40f * PhysicsSettings.Instance.JumpVelocity;
						po.LastActionState = po.ActionState;
						po.ActionState = ActionStates.STATE_WALKRIGHT_INJURED;                   
						break;

				} // end switch/case
			}
			return 0;
		}
	}
}
