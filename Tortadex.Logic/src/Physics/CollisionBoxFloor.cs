/*
 * A floor shape whose only inner rectangle is a RectangleFloor; setSpecial copies BoundingBox's
 * position and size into it, so it must run after BoundingBox is set.
 */
using System;
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace Tortadex.Logic.Physics
{
	[Serializable]
	public class CollisionBoxFloor : CollisionBox
	{
		
		public CollisionBoxFloor()
		{
			Description = "CB-Floor";
			RectArray[0] = new RectangleFloor();
		}
		
		public override void setSpecial()
		{
			// Tie the bounding box to our first rect
			RectArray[0].X = BoundingBox.X;
			RectArray[0].Y = BoundingBox.Y;
			RectArray[0].Width = BoundingBox.Width;
			RectArray[0].Height = BoundingBox.Height;
		}
	}
}
