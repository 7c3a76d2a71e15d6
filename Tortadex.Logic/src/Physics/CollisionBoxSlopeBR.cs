/*
 * A floor slope whose single triangle setSpecial places on the bounding box's top-right,
 * bottom-left and bottom-right corners, so the right angle sits bottom-right; the points are only
 * refreshed when setSpecial runs after BoundingBox changes.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace Tortadex.Logic.Physics
{
	public class CollisionBoxSlopeBR : CollisionBox
	{
		public CollisionBoxSlopeBR()
		{
			Description = "CB-Tri-Floor-PosSlope";
			TriArray[0] = new TriangleBR();
		}
		
		public override void setSpecial()
		{
			// Conform our three points to around our bounding box
			Point point1 = new Point(BoundingBox.X+BoundingBox.Width, BoundingBox.Y, 0);
			Point point2 = new Point(BoundingBox.X, BoundingBox.Y+BoundingBox.Height, 0);
			Point point3 = new Point(BoundingBox.X+BoundingBox.Width, BoundingBox.Y+BoundingBox.Height, 0);
	
			TriArray[0].P1 = point1;
			TriArray[0].P2 = point2;
			TriArray[0].P3 = point3;
		}
	}
}
