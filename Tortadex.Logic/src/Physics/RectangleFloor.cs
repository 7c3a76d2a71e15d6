/*
 * A solid floor rectangle. On contact it turns a player's running or falling state into walking or
 * idling. It then moves any object so that its collision box rests on the top face or sits under
 * the bottom face, and stops the object's vertical motion.
 */
namespace Tortadex.Logic.Physics
{
    public class RectangleFloor : PhysicsRectangle
    {
        public RectangleFloor() : base()
        {
            this.Description = "Rect-Floor";
        }

        public override int intersectionAction(PhysicsObject po)
        {

            if (po is PhysicsPlayer)
            {

                // Jumping states only lose their horizontal speed here; the state itself is not
                // changed.
                if ((po.ActionState == PhysicsAction.jumpRight) || (po.ActionState == PhysicsAction.jumpLeft))
                    po.Velocity.i = 0;

                 if (po.ActionState == PhysicsAction.fallLeft || po.ActionState == PhysicsAction.runLeft)
                 {

                     // A pending stop request is consumed on landing: the flag is cleared and the
                     // player idles, still facing the same way.
                     if (((PhysicsPlayer)po).StopWalking == true)
                     {
                         ((PhysicsPlayer)po).StopWalking = false;
                         po.LastActionState = po.ActionState;
                         po.ActionState = PhysicsAction.idleLeft;
                         po.Velocity.i = 0;
                     }
                     else
                     {
                         po.LastActionState = po.ActionState;
                         po.ActionState = PhysicsAction.walkLeft;
                     }
                 }else if (po.ActionState == (PhysicsAction.fallRight) || (po.ActionState == PhysicsAction.runRight))
                 {
                     if (((PhysicsPlayer)po).StopWalking == true)
                     {
                         ((PhysicsPlayer)po).StopWalking = false;
                         po.LastActionState = po.ActionState;
                         po.ActionState = PhysicsAction.idleRight;
                         po.Velocity.i = 0;
                     }
                     else
                     {
                         po.LastActionState = po.ActionState;
                         po.ActionState = PhysicsAction.walkRight;
                     }
                 }
                 if (po.ActionState == PhysicsAction.idleLeft || po.ActionState == PhysicsAction.idleRight)
                 {
                     po.Velocity.i = 0;
                 }
            }

            // The face is chosen by comparing vertical centres, with integer halving of both
            // heights. An object whose box centre has a larger Y than the floor's centre goes
            // against the bottom face; any other object goes on top. Example for the top case:
            // floor Y 400 and a box at Y 380 with height 30 give a shift of 400 − 410 = −10, so
            // the box bottom lands on 400.
            if (po.CollisionBox.BoundingBox.Y + po.CollisionBox.BoundingBoxHeight/2 > this.Y + this.Height/2)
            {
                // After this, Location.y − CBYoffset equals the floor's bottom edge, Y + Height.
                po.Location.y = this.Y + this.Height + po.CBYoffset;
            }
            else
            {
                //make sure the object does not oscillate between top and bottom
                po.Location.y += this.Y - po.CollisionBox.BoundingBox.Y - po.CollisionBox.BoundingBoxHeight;
            }

            //This is preferable to setting Velocity.j = -Velocity.j
            //because his way objects do not have extra "pop" after falling.
            po.Velocity.j = 0;
            return 0;
        }
    }
}
