/*
 * On every read, the collision box getter moves the stored box to Location minus CBXoffset and
 * CBYoffset, restores its stored size, and links the box back to this hand; the cast requires any
 * assigned box to be a CollisionBoxRobotTuxHand.
 */
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
	public class PhysicsTuxHand : ChildObject
	{
		private CollisionBox cb;
		public override CollisionBox CollisionBox
		{
			get
			{
				PhysicsRectangle tmp = this.cb.BoundingBox;
				tmp.X = (int)this.Location.x - CBXoffset;
				tmp.Y = (int)this.Location.y - CBYoffset;
				tmp.Width = this.cb.BoundingBoxWidth;
				tmp.Height = this.cb.BoundingBoxHeight;
				this.cb.BoundingBox = tmp;
				((CollisionBoxRobotTuxHand)this.cb).PO = this;
				return cb;
			}
			set
			{
				this.cb = value;
			}
		}

		public PhysicsTuxHand()
		{
			this.cb = new CollisionBoxRobotTuxHand();
		}
	}
}
