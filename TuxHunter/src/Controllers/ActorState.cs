using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    /// <summary>
    /// The ActionState values that the controllers wait for: walkLeft and walkRight set the walks,
    /// stopAll stands facing left or right, and the GNU robot's attack() attacks left or right.
    /// </summary>
    public class ActorState
    {
        public const int PLAYER_STAND_LEFT = (int)playerActionStates.still;
        public const int PLAYER_STAND_RIGHT = (int)playerActionStates.still_right;
        public const int PLAYER_WALK_LEFT = (int)playerActionStates.walking_left;
        public const int PLAYER_WALK_RIGHT = (int)playerActionStates.walking_right;
        public const int ROBOT_ATTACK_LEFT = (int)gnuActionStates.standingattackleft;
        public const int ROBOT_ATTACK_RIGHT = (int)gnuActionStates.standingattackright;
    }
}
