/*
 * Gives a child object a collision box whose position is recomputed from the object's current
 * location every time the box is read.
 */
namespace Tortadex.Logic.Physics
{
    public class PhysicsWhip : ChildObject
    {
        private CollisionBox cb;

        public PhysicsWhip()
        {
        }

        /// <summary>
        /// The rectangle is read, moved to Location minus the CB offsets, resized from the stored
        /// width and height, and written back. Example: Location.x 500 with CBXoffset 40 gives X
        /// 460. Reading before a box is set throws.
        /// </summary>
        public override CollisionBox CollisionBox
        {
            get
            {
                PhysicsRectangle bb = this.cb.BoundingBox;
                bb.X = (int)this.Location.x - this.CBXoffset;
                bb.Y = (int)this.Location.y - this.CBYoffset;
                bb.Width = this.cb.BoundingBoxWidth;
                bb.Height = this.cb.BoundingBoxHeight;
                this.cb.BoundingBox = bb;
                return this.cb;
            }
            set
            {
                this.cb = value;
            }
        }
    }



}
