using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    /// <summary>
    /// The ActionState values that the controllers wait for: walkLeft and walkRight set the walks,
    /// stopAll stands facing left or right, and the GNU robot's attack() attacks left or right.
    /// </summary>
    public class ActorState
    {
        public const int PLAYER_STAND = (int)playerActionStates.still;
        public const int PLAYER_STAND_OVER = (int)playerActionStates.still_right;
        public const int PLAYER_WALK_LEFT = (int)playerActionStates.walking_left;
        public const int PLAYER_WALK_RIGHT = (int)playerActionStates.walking_right;
        public const int ROBOT_ATTACK = (int)gnuActionStates.standingattackleft;
        public const int ROBOT_ATTACK_OVER = (int)gnuActionStates.standingattackright;
    }
}
