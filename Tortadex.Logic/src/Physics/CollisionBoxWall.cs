/*
 * A wall shape whose only inner rectangle is a RectangleWall sized from BoundingBox, both in the
 * constructor and again in setSpecial, which must run after BoundingBox is set to keep the two
 * matching.
 */
using System;
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace Tortadex.Logic.Physics
{
	[Serializable]
	public class CollisionBoxWall : CollisionBox
	{
		public CollisionBoxWall()
		{
			Description = "CB-Wall";
			RectArray[0] = new RectangleWall();
			RectArray[0].X = BoundingBox.X;
			RectArray[0].Y = BoundingBox.Y;
			RectArray[0].Width = BoundingBox.Width;
			RectArray[0].Height = BoundingBox.Height;
		}
		
		public override void setSpecial()
		{
			RectArray[0].X = BoundingBox.X;
			RectArray[0].Y = BoundingBox.Y;
			RectArray[0].Width = BoundingBox.Width;
			RectArray[0].Height = BoundingBox.Height;
		}				
	}
}
