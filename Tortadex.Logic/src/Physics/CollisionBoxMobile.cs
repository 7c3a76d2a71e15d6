/*
 * Lets a player ride a moving object: non-players and injured players are ignored, a crouching or
 * getting-up player is set standing and stopped, then the player takes the object's horizontal
 * speed. WO must be set before any collision, because wo.Velocity is read.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;
using Tortadex.Logic.GameEngine;
using System.Xml.Serialization;

namespace Tortadex.Logic.Physics
{
	public class CollisionBoxMobile : CollisionBox
	{
		private WorldObject wo;
		[XmlIgnoreAttribute]
		public WorldObject WO
		{
			set { wo = value; }
		}
		
		public CollisionBoxMobile() 
		{
			Description = "CB-Mobile";
		}
		
		public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{			
			if (!(po is PhysicsPlayer))
				return 0;
			
			// a player landing from its left or right fall (crouching, getting up) stands
			if (po.ActionState == ActionStates.STATE_CROUCHING)
			{
				po.LastActionState = po.ActionState;
				po.ActionState = ActionStates.STATE_STANDING_IDLE;
				po.Velocity.i = 0;
			}
			else if (po.ActionState == ActionStates.STATE_GETTINGUP)
			{
                po.LastActionState = po.ActionState;
				po.ActionState = ActionStates.STATE_STANDING;
				po.Velocity.i = 0;
			}
			
			if (po.ActionState == ActionStates.STATE_WALKRIGHT_INJURED || 
				po.ActionState == ActionStates.STATE_WALKLEFT_INJURED)
				return 0;
				
			po.Velocity.i = wo.Velocity.i;
			
			// make sure we just don't BLAST THROUGH the rectangle...
			if (po.CollisionBox.BoundingBox.Y + (po.CollisionBox.BoundingBoxHeight / 2) <= BoundingBox.Y + (BoundingBoxHeight / 2))
			{
				po.Location.y = BoundingBox.Y - po.CollisionBox.BoundingBoxHeight + po.CBYoffset;
				po.Velocity.j = 0;
			}
			return 0;
		}
	}
}
