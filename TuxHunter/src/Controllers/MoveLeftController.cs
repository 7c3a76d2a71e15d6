/*
 * Stage that walks a PhysicsPlayer left for its step count, calling walkLeft only when the player
 * isn't already in the left-walk state so the command isn't reissued every step.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public class MoveLeftController : AbstractSubController
    {
        public MoveLeftController(int steps)
            : base(steps)
        {
        }

        protected override void Update(Tortadex.Logic.PhysicsObject obj)
        {
            Tortadex.Logic.Physics.PhysicsPlayer player = obj as Tortadex.Logic.Physics.PhysicsPlayer;

            if (player.ActionState != ActorState.PLAYER_WALK_LEFT)
            {
                player.walkLeft();
            }
        }
    }
}
