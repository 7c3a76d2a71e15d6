/*
 * Mirror of the left-walk stage: walkRight is issued on a step only while the player is not
 * already in the right-walk state.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public class MoveRightController : AbstractSubController
    {
        public MoveRightController(int steps)
            : base(steps)
        {
        }

        protected override void Update(Tortadex.Logic.PhysicsObject obj)
        {
            PhysicsPlayer player = obj as PhysicsPlayer;

            if (player.ActionState != ActorState.PLAYER_WALK_RIGHT)
            {
                player.walkRight();
            }
        }
    }
}
