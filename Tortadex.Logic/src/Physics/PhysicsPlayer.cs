/*
 * Base for character-like world objects. It holds the vulnerability and death counters and the
 * stop-walking flag, and turns movement requests into action-state changes and velocity. Each
 * movement method acts only when the current ActionState is in its accepted list, copies the old
 * state into LastActionState, and then sets the new state and the velocity component it owns. The
 * counters are only stored here; a subclass's specificUpdates advances them, as the robot does,
 * and compares LastActionState with ActionState to spot a transition. Velocity set here becomes
 * movement only when the physics engine updates positions.
 */
using Tortadex.Logic.Physics;

namespace Tortadex.Logic.Physics
{ 
    public class PhysicsPlayer : WorldObject
    {
        /// <summary>
        /// walkStop sets this even from states it leaves alone, while the walk methods clear it
        /// only when they switch into walking, so during a jump in place it keeps its last value.
        /// </summary>
        private bool bStopWalking;
        private bool bVulnerable;
        /// <summary>
        /// While not vulnerable, subclasses count ticks up to this limit and then restore
        /// vulnerability.
        /// </summary>
        private int iInvulnerableIterationLimit;
        /// <summary>
        /// Reset to 0 when vulnerability returns. In the robot's update the count is raised before
        /// the test and must exceed the limit, so with limit 20 the flag comes back on the 21st
        /// tick.
        /// </summary>
        private int iInvulnerableIterationCount;
        /// <summary>
        /// Number of ticks a dead object keeps flashing before it is destroyed.
        /// </summary>
        private int iDeathIterationLimit;
        /// <summary>
        /// The robot raises this first on each tick with health at or below 0. With limit 75 it
        /// flashes while the count is 1 to 74, toggling the sprite every 5 ticks, and returns
        /// destroy on the 75th tick.
        /// </summary>
        private int iDeathIterationCount;

        #region Properties

        public bool Vulnerable
        {
            get { return bVulnerable; }
            set { bVulnerable = value; }
        }

        public int InvulnerableIterationLimit
        {
            get { return iInvulnerableIterationLimit; }
            set { iInvulnerableIterationLimit = value; }
        }

        public int InvulnerableIterationCount
        {
            get { return this.iInvulnerableIterationCount; }
            set { this.iInvulnerableIterationCount = value; }
        }

        public int DeathIterationLimit
        {
            get { return iDeathIterationLimit; }
            set { iDeathIterationLimit = value; }
        }

        public int DeathIterationCount
        {
            get { return iDeathIterationCount; }
            set { iDeathIterationCount = value; }
        }

        public bool StopWalking
        {
            get { return this.bStopWalking; }
            set { this.bStopWalking = value; }
        }
        #endregion

        /// <summary>
        /// These defaults are set before a subclass constructor body runs, so a subclass can
        /// overwrite any of them.
        /// </summary>
        public PhysicsPlayer()
            : base()
        {
            bVulnerable = true;
            iInvulnerableIterationLimit = 20;
            iDeathIterationLimit = 75;
            // -1 differs from every action state, so the first specificUpdates always applies the
            // animation for the starting state.
            LastActionState = -1;
            bStopWalking = false;
        }

        #region Movement overrides

        /// <summary>
        /// Jumping left or right and taking damage are not listed, so a call in those states does
        /// nothing. The robot's override also drops the jump-in-place states.
        /// </summary>
        public virtual void walkLeft()
        {
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.walking_right ||
                ActionState == (int)playerActionStates.still_right ||
                ActionState == (int)playerActionStates.attacking_left ||
                ActionState == (int)playerActionStates.attacking_right ||
                ActionState == (int)playerActionStates.attacking_still ||
                ActionState == (int)playerActionStates.attacking_still_right ||
                ActionState == (int)playerActionStates.jumping_still ||
                ActionState == (int)playerActionStates.jumping_still_right)
            {

                // While jumping in place the player can steer horizontally without switching out
                // of the jumping state, so the jump is kept.
                if (ActionState != (int)playerActionStates.jumping_still && ActionState != (int)playerActionStates.jumping_still_right)
                {
                    StopWalking = false;

                    // The old state must be saved before ActionState changes. If the order were
                    // reversed, both would hold the new state and the update would miss the
                    // transition.
                    LastActionState = ActionState;

                    ActionState = (int)playerActionStates.walking_left;
                }

                // Walking sets the velocity directly rather than adding to it, so repeated calls
                // never speed the player up.
                Velocity.i = -PhysicsSettings.Instance.WalkVelocity;
            }
        }

        /// <summary>
        /// Mirrors walkLeft, with the same accepted states, but gives a positive horizontal
        /// velocity.
        /// </summary>
        public virtual void walkRight()
        {
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.walking_right||
                ActionState == (int)playerActionStates.still_right||
                ActionState == (int)playerActionStates.attacking_left ||
                ActionState == (int)playerActionStates.attacking_right ||
                ActionState == (int)playerActionStates.attacking_still ||
                ActionState == (int)playerActionStates.attacking_still_right ||
                ActionState == (int)playerActionStates.jumping_still ||
                ActionState == (int)playerActionStates.jumping_still_right)
            {
                if (ActionState != (int)playerActionStates.jumping_still && ActionState != (int)playerActionStates.jumping_still_right)
                {
                    StopWalking = false;

                    LastActionState = ActionState;

                    ActionState = (int)playerActionStates.walking_right;
                }

                Velocity.i = PhysicsSettings.Instance.WalkVelocity;
            }
        }

        /// <summary>
        /// StopWalking is set even when the player isn't walking, which records the released key
        /// while airborne.
        /// </summary>
        public virtual void walkStop()
        {
            // Only the walking states change. The still state chosen keeps the facing, left
            // walking to still and right walking to still_right.
            if (ActionState == (int)playerActionStates.walking_left)
            {
                Velocity.i = 0;

                LastActionState = this.ActionState;

                ActionState = (int)playerActionStates.still;
            }
            else if (ActionState == (int)playerActionStates.walking_right)
            {
                Velocity.i = 0;

                LastActionState = this.ActionState;

                ActionState = (int)playerActionStates.still_right;
            }
            StopWalking = true;
        }

        /// <summary>
        /// Not virtual, so every subclass shares it. The robot calls it on each tick of its death
        /// sequence.
        /// </summary>
        public void stopAll()
        {
            // Left-facing and directionless states end in still, and right-facing ones in
            // still_right, so facing is kept. Other states are left as they are.
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.attacking_still ||
                ActionState == (int)playerActionStates.jumping_still||
                ActionState == (int)playerActionStates.attacking_left||
                ActionState == (int)playerActionStates.jumping_left||
                ActionState == (int)playerActionStates.taking_damage_left)
            {
                // Only the horizontal component is cleared, so vertical velocity and gravity still
                // act on an object that is in the air.
                Velocity.i = 0;

                LastActionState = ActionState;

                ActionState = (int)playerActionStates.still;
            }
            else if (ActionState == (int)playerActionStates.still_right ||
                ActionState == (int)playerActionStates.walking_right ||
                ActionState == (int)playerActionStates.attacking_still_right ||
                ActionState == (int)playerActionStates.jumping_still_right ||
                ActionState == (int)playerActionStates.attacking_right ||
                ActionState == (int)playerActionStates.jumping_right ||
                ActionState == (int)playerActionStates.taking_damage_right)
            {
                Velocity.i = 0;

                LastActionState = ActionState;

                ActionState = (int)playerActionStates.still_right;
            }
        }

        /// <summary>
        /// Jump states are not accepted, so pressing jump again in mid-air adds no more velocity.
        /// </summary>
        public virtual void jump()
        {
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.attacking_still||
                ActionState == (int)playerActionStates.attacking_left)
            {
                // The jump adds to the current vertical velocity instead of replacing it;
                // JumpVelocity must be negative to go up, since y grows downward.
                Velocity.j += PhysicsSettings.Instance.JumpVelocity;

                LastActionState = ActionState;

                // A jump from walking still ends in a jump-in-place state. walkLeft and walkRight
                // accept that state, so the object can steer while airborne.
                ActionState = (int)playerActionStates.jumping_still;
            }
            else if (ActionState == (int)playerActionStates.still_right ||
                ActionState == (int)playerActionStates.walking_right ||
                ActionState == (int)playerActionStates.attacking_still_right||
                ActionState == (int)playerActionStates.attacking_right)
            {
               Velocity.j += PhysicsSettings.Instance.JumpVelocity;

               LastActionState = ActionState;

               ActionState = (int)playerActionStates.jumping_still_right;
            }
        }
        #endregion
    }
}
