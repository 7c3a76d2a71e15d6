/*
 * Idle stage that calls stopAll on each of its steps while the player is in neither standing
 * state. obj must be a PhysicsPlayer, because a null from the cast throws.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public class DoNothingController : AbstractSubController
    {
        public DoNothingController(int steps)
            : base(steps)
        {
        }

        protected override void Update(Tortadex.Logic.PhysicsObject obj)
        {
            Tortadex.Logic.Physics.PhysicsPlayer player = obj as Tortadex.Logic.Physics.PhysicsPlayer;

            if (player.ActionState != ActorState.PLAYER_STAND_LEFT && player.ActionState != ActorState.PLAYER_STAND_RIGHT)
            {
                player.stopAll();
            }
        }
    }
}
