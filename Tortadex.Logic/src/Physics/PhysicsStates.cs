namespace Tortadex.Logic.Physics
{
	/// <summary>
	/// The states of a PhysicsPlayer. The standing, walking, jumping, falling and whipping numbers
	/// are those of PhysicsSettings.enumPlayerActionStates, which PhysicsMerc tests;
	/// jumping_left and jumping_right are the falls that follow a jump.
	/// </summary>
	public enum playerActionStates
	{
		still					= PhysicsSettings.enumPlayerActionStates.StandingLeft,
		still_right				= PhysicsSettings.enumPlayerActionStates.StandingRight,
		walking_left			= PhysicsSettings.enumPlayerActionStates.WalkingLeft,
		walking_right			= PhysicsSettings.enumPlayerActionStates.WalkingRight,
		jumping_still			= PhysicsSettings.enumPlayerActionStates.JumpingLeft,
		jumping_still_right		= PhysicsSettings.enumPlayerActionStates.JumpingRight,
		jumping_left			= PhysicsSettings.enumPlayerActionStates.FallingLeft,
		jumping_right			= PhysicsSettings.enumPlayerActionStates.FallingRight,
		attacking_left			= PhysicsSettings.enumPlayerActionStates.WhippingLeft,
		attacking_right			= PhysicsSettings.enumPlayerActionStates.WhippingRight,
		attacking_still			= 14,
		attacking_still_right	= 15,
		taking_damage_left		= 16,
		taking_damage_right		= 17
	}

	public enum geekActionStates
	{
		standing = playerActionStates.still
	}

	/// <summary>
	/// The GNU robot stands and walks as a player does; its attacks are the player's standing
	/// attacks, which the player's and the robot's state lists accept.
	/// </summary>
	public enum gnuActionStates
	{
		standing				= playerActionStates.still,
		standingattackleft		= playerActionStates.attacking_still,
		standingattackright		= playerActionStates.attacking_still_right
	}

	public enum directions
	{
		up		= PhysicsSettings.enumDirection.Up,
		down	= PhysicsSettings.enumDirection.Down,
		left	= PhysicsSettings.enumDirection.Left,
		right	= PhysicsSettings.enumDirection.Right
	}

	/// <summary>
	/// What a collision or specificUpdates asks of the PhysicsEngine.
	/// </summary>
	public enum CollisionBoxDefaults
	{
		none	= PhysicsSettings.enumActions.DoNothing,
		destroy	= PhysicsSettings.enumActions.Remove
	}

	/// <summary>
	/// Directions of a collision, as currentDirection() gives them; CollideAll means any side.
	/// </summary>
	public class BorderListens
	{
		public const int CollideUp			= (int)PhysicsSettings.enumDirection.Up;
		public const int CollideDown		= (int)PhysicsSettings.enumDirection.Down;
		public const int CollideLeft		= (int)PhysicsSettings.enumDirection.Left;
		public const int CollideRight		= (int)PhysicsSettings.enumDirection.Right;
		public const int CollideUpLeft		= (int)PhysicsSettings.enumDirection.UpLeft;
		public const int CollideUpRight		= (int)PhysicsSettings.enumDirection.UpRight;
		public const int CollideDownLeft	= (int)PhysicsSettings.enumDirection.DownLeft;
		public const int CollideDownRight	= (int)PhysicsSettings.enumDirection.DownRight;
		public const int CollideAll			= (int)PhysicsSettings.enumDirection.Center;
	}

	/// <summary>
	/// The states that collision boxes set on a player: thrown back by an enemy (injured), and
	/// the left and right falls (crouching, getting up) that a moving platform ends in the
	/// standing state of the same side.
	/// </summary>
	public class ActionStates
	{
		public const int STATE_STANDING				= (int)playerActionStates.still_right;
		public const int STATE_STANDING_IDLE		= (int)playerActionStates.still;
		public const int STATE_WALKLEFT_INJURED		= (int)playerActionStates.taking_damage_left;
		public const int STATE_WALKRIGHT_INJURED	= (int)playerActionStates.taking_damage_right;
		public const int STATE_CROUCHING			= (int)playerActionStates.jumping_left;
		public const int STATE_GETTINGUP			= (int)playerActionStates.jumping_right;
	}

	/// <summary>
	/// The player states that floors and slopes read and set. A run has no state of its own
	/// here, so nothing is ever running.
	/// </summary>
	public class PhysicsAction
	{
		public const int idleLeft	= (int)playerActionStates.still;
		public const int idleRight	= (int)playerActionStates.still_right;
		public const int walkLeft	= (int)playerActionStates.walking_left;
		public const int walkRight	= (int)playerActionStates.walking_right;
		public const int jumpLeft	= (int)playerActionStates.jumping_still;
		public const int jumpRight	= (int)playerActionStates.jumping_still_right;
		public const int fallLeft	= (int)playerActionStates.jumping_left;
		public const int fallRight	= (int)playerActionStates.jumping_right;
		public const int runLeft	= 22;
		public const int runRight	= 23;
	}
}
