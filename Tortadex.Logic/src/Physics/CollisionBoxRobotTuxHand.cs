/*
 * Handles contact between Tux's robot hand and players, ignoring other objects and always
 * returning 0. A touching player is first stood up from crouching or getting up, then carried at
 * the parent's horizontal speed. Vertical centers decide the rest: a player whose center is lower
 * than the hand's is damaged and thrown back, otherwise it lands on top.
 */
using System.Windows.Forms;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;

using GraphicsLib = Tortadex.Graphics; 
using GraphicsAni = Tortadex.Graphics.Animation; 
using Tortadex.Logic.Physics;
using System.Xml.Serialization;

namespace Tortadex.Logic.Physics
{
	public class CollisionBoxRobotTuxHand : CollisionBox
	{
		private PhysicsObject poParent;
		[XmlIgnoreAttribute]
		public PhysicsObject PO
		{
			set {poParent = value;}
		}
		
		public CollisionBoxRobotTuxHand() 
		{
			Description = "Tux's Robot Hand";
			Damage = 20;
		}
		
	   public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{		
			if (po is PhysicsPlayer)
			{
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
				// PO must be set before any collision, because the player takes on the hand's
				// horizontal speed.
				po.Velocity.i = poParent.Velocity.i;
				
				// make sure we just don't BLAST THROUGH the rectangle...
				if (po.CollisionBox.BoundingBox.Y + (po.CollisionBox.BoundingBoxHeight / 2) > BoundingBox.Y + (BoundingBoxHeight / 2))
				{
					((WorldObject)po).GameStats.Health -= this.Damage;
					((PhysicsPlayer)po).Vulnerable = false;
					// The player's box is placed flush against the hand's left edge, lifted 10
					// units, and given -3 times WalkVelocity sideways plus 1.5 jump velocities
					// vertically.
					po.Location.x = BoundingBox.X - po.CollisionBox.BoundingBoxWidth + po.CBXoffset;
					po.Location.y -= 10;
					po.Velocity.i = -3*PhysicsSettings.Instance.WalkVelocity; 
					po.Velocity.j += 1.5f * PhysicsSettings.Instance.JumpVelocity;
				}
				else
				{
					// Equal centers also land here, putting the player's box bottom on the hand's
					// top and clearing its vertical speed.
					po.Location.y = BoundingBox.Y - po.CollisionBox.BoundingBoxHeight + po.CBYoffset;
					po.Velocity.j = 0;
				}
			}
			return 0;
		}
	}
}
