/*
 * A solid wall rectangle. It stops horizontal motion and pushes the object out to whichever side
 * of the wall is nearer its box centre.
 */
namespace Tortadex.Logic.Physics
{
    public class RectangleWall : PhysicsRectangle
    {
        public RectangleWall() : base()
        {
            this.Description = "Rect-Wall";
        }

        public override int intersectionAction(PhysicsObject po)
        {
            po.Velocity.i = 0;

            // Example: for a wall at X 300 and a box width of 40, an object on the left ends with
            // Location.x − CBXoffset = 260, so its box ends at 300.
            if (po.CollisionBox.BoundingBox.X + po.CollisionBox.BoundingBoxWidth / 2 < this.X + this.Width / 2)
            {
                po.Location.x = this.X - po.CollisionBox.BoundingBoxWidth + po.CBXoffset;
            }
            else
            {
                po.Location.x = this.X + this.Width + po.CBXoffset;
            }
            return 0;
        }
    }
}
