/*
 * Defines an enemy robot that reuses the player's action-state machine and adds two flame hitboxes
 * held as child objects. The constructor builds the body box and both flames up front, but a flame
 * only joins Children when specificUpdates sees ActionState change to one of the flame attack
 * states, and it is detached again when that state is left. walkLeft, walkRight and attack only
 * set ActionState and LastActionState. The animation, flame and death work happens later in
 * specificUpdates, which updateWorld calls for each object on every pass, and whose destroy result
 * makes the engine remove the robot.
 */
using Tortadex.Logic.Physics;
using Tortadex.Graphics;
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
    public class PhysicsGNURobot : PhysicsPlayer
    {
        /// <summary>
        /// Built once in the constructor and attached or detached as children, so the same two
        /// instances are reused for every attack.
        /// </summary>
        ChildObject coFlameLeft;
        ChildObject coFlameRight;

        #region Constructor
        public PhysicsGNURobot()
        {
            GameStats.Health = 25;

            // Body hitbox of 80 by 160 that deals 2 damage; the X offset of 40 is half its width.
            CollisionBox = new CollisionBoxEnemyDefault();
            CollisionBox.BoundingBox.X = 0;
            CollisionBox.BoundingBox.Y = 0;
            CollisionBox.BoundingBox.Width = 80;
            CollisionBox.BoundingBox.Height = 160;
            CollisionBox.BoundingBoxWidth = 80;
            CollisionBox.BoundingBoxHeight = 160;
            CBXoffset = 40;
            CBYoffset = 155;
            CollisionBox.Damage = 2;

            ActionState = (int)gnuActionStates.standing;

            // updateVectors adds this vector to Velocity on every pass, so the robot falls under
            // this gravity setting.
            po_gravity = PhysicsSettings.Instance.sv_mercGravity;

            SetAnimation("\\GNU_bot\\idle_left\\frames\\GNU_bot_left_idle.png", AnimationType.LoopForever, 1);

            // The left flame is a 250 by 50 box that deals 5 damage and is tied to this robot
            // through Parent. It is not added as a child here, so the engine's child checks do not
            // see it until a flame state attaches it.
            coFlameLeft = new ChildObject();
            coFlameLeft.Parent = this;
            coFlameLeft.AnchorPoint = new Point(10, 0, 0);
            coFlameLeft.CollisionBox = new CollisionBoxEnemyDefault();
            ((CollisionBoxEnemyDefault)coFlameLeft.CollisionBox).ThrowDirection = (int)playerActionStates.walking_left;
            coFlameLeft.CollisionBox.Damage = 5;
            coFlameLeft.CollisionBox.BoundingBox.X = 0;
            coFlameLeft.CollisionBox.BoundingBox.Y = 0;
            coFlameLeft.CollisionBox.BoundingBox.Width = 250;
            coFlameLeft.CollisionBox.BoundingBox.Height = 50;
            coFlameLeft.CollisionBox.BoundingBoxWidth = 250;
            coFlameLeft.CollisionBox.BoundingBoxHeight = 50;
            coFlameLeft.CBXoffset = 300;
            coFlameLeft.CBYoffset = 115;
            coFlameLeft.SetAnimation("\\GNU_bot\\attack_left\\frames\\GNU_bot_attack_left.png", AnimationType.LoopForever, 1);

            // Mirrors the left flame, with the opposite anchor, throw direction and X offset.
            coFlameRight = new ChildObject();
            coFlameRight.Parent = this;
            coFlameRight.AnchorPoint = new Point(-10, 0, 0);
            coFlameRight.CollisionBox = new CollisionBoxEnemyDefault();
            ((CollisionBoxEnemyDefault)coFlameRight.CollisionBox).ThrowDirection = (int)playerActionStates.walking_right;
            coFlameRight.CollisionBox.Damage = 5;
            coFlameRight.CollisionBox.BoundingBox.X = 0;
            coFlameRight.CollisionBox.BoundingBox.Y = 0;
            coFlameRight.CollisionBox.BoundingBox.Width = 250;
            coFlameRight.CollisionBox.BoundingBox.Height = 50;
            coFlameRight.CollisionBox.BoundingBoxWidth = 250;
            coFlameRight.CollisionBox.BoundingBoxHeight = 50;
            coFlameRight.CBXoffset = -40;
            coFlameRight.CBYoffset = 115;
            coFlameRight.SetAnimation("\\GNU_bot\\attack_right\\frames\\GNU_bot_attack_right.png", AnimationType.LoopForever, 1);
        }
        #endregion
        #region Custom Methods

        /// <summary>
        /// Accepted only from the listed idle, walking and attacking states; any other ActionState
        /// leaves the robot unchanged. The speed is half of WalkVelocity.
        /// </summary>
        public override void walkLeft()
        {
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.walking_right ||
                ActionState == (int)playerActionStates.still_right ||
                ActionState == (int)playerActionStates.attacking_left ||
                ActionState == (int)playerActionStates.attacking_right ||
                ActionState == (int)playerActionStates.attacking_still ||
                ActionState == (int)playerActionStates.attacking_still_right)
            {
                StopWalking = false;
                // The state is recorded before it changes, because specificUpdates reads
                // LastActionState to decide which flame, if any, to detach.
                LastActionState = ActionState;
                ActionState = (int)playerActionStates.walking_left;
                Velocity.i = -PhysicsSettings.Instance.WalkVelocity / 2;
            }
        }

        /// <summary>
        /// Same rules as walkLeft, but with a positive X velocity.
        /// </summary>
        public override void walkRight()
        {
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.walking_right ||
                ActionState == (int)playerActionStates.still_right ||
                ActionState == (int)playerActionStates.attacking_left ||
                ActionState == (int)playerActionStates.attacking_right ||
                ActionState == (int)playerActionStates.attacking_still ||
                ActionState == (int)playerActionStates.attacking_still_right)
            {
                StopWalking = false;
                LastActionState = ActionState;
                ActionState = (int)playerActionStates.walking_right;
                Velocity.i = PhysicsSettings.Instance.WalkVelocity / 2;
            }
        }
		
        /// <summary>
        /// Picks the flame by facing. Left-facing idle, walking or attacking states start the left
        /// flame and right-facing ones start the right flame; any other state ignores the call.
        /// Only ActionState changes here, and the flame child is attached on the next
        /// specificUpdates.
        /// </summary>
        public void attack()
        {
            if (ActionState == (int)playerActionStates.still ||
                ActionState == (int)playerActionStates.walking_left ||
                ActionState == (int)playerActionStates.attacking_still ||
                ActionState == (int)playerActionStates.attacking_left)
            {
                LastActionState = ActionState;
                // The flame states of gnuActionStates are the player's standing attacks, which
                // stopAll, walking and attack() accept.
                ActionState = (int)gnuActionStates.standingattackleft;
            }
            else if (ActionState == (int)playerActionStates.still_right ||
                ActionState == (int)playerActionStates.walking_right ||
                ActionState == (int)playerActionStates.attacking_still_right ||
                ActionState == (int)playerActionStates.attacking_right)
            {
                LastActionState = ActionState;
                ActionState = (int)gnuActionStates.standingattackright;
            }
        }

        /// <summary>
        /// Works in three steps on each pass: count down invulnerability, play the death blink and
        /// report destroy, then apply animation and flame changes when ActionState has changed.
        /// Returning none lets updateWorld go on to move the robot.
        /// </summary>
        public override int specificUpdates()
        {
            if (!Vulnerable)
            {
                // Vulnerable comes back once the count goes past the limit; with a limit of 30
                // that happens on the 31st pass, and the count then restarts at 0.
                InvulnerableIterationCount++;
                if (InvulnerableIterationCount > InvulnerableIterationLimit)
                {
                    Vulnerable = true;
                    InvulnerableIterationCount = 0;
                }
            }

            if (GameStats.Health <= 0)
            {
                DeathIterationCount++;
                // The body box is set to deal no damage while the robot is dying.
                CollisionBox.Damage = 0;

                // When the count reaches DeathIterationLimit, the destroy result makes updateWorld
                // remove the robot instead of moving it.
                if (DeathIterationCount < DeathIterationLimit)
                {
                    stopAll();

                    // Blinks in blocks of five passes using integer division. Counts 1 to 4 give 0
                    // and show the blank frame set, 5 to 9 give 1 and show the idle frames, and 10
                    // to 14 are blank again.
                    if (((DeathIterationCount / 5) % 2) == 0)
                        SetAnimation("\\null\\null_fset.png", AnimationType.LoopOnce, 1);
                    else
                    {
                        if (ActionState == (int)playerActionStates.still)
                            SetAnimation("\\GNU_bot\\idle_left\\frames\\GNU_bot_left_idle.png", AnimationType.LoopOnce, 1);
                        else
                            SetAnimation("\\GNU_bot\\idle_right\\frames\\GNU_bot_idle_right.png", AnimationType.LoopForever, 1);
                    }
                }
                else
                    return (int)CollisionBoxDefaults.destroy;
            }

            #region BasicWalkingAnimations
            // Runs once per change. LastActionState is synced at the end, so later passes skip
            // this block until the state changes again.
            if (LastActionState != ActionState)
            {
                // Detaches the left flame when its attack state is left, unless the new state is
                // the right flame attack.
                if (LastActionState == (int)gnuActionStates.standingattackleft && ActionState != (int)gnuActionStates.standingattackright)
                {
                    RemoveChildObject(coFlameLeft);
                }
                else if (LastActionState == (int)gnuActionStates.standingattackright && ActionState != (int)gnuActionStates.standingattackleft)
                {
                    RemoveChildObject(coFlameRight);
                }

                // Walking reuses the idle frames for its facing. The flame states also show idle
                // frames and attach their flame child, whose box checkChildren in updateWorld then
                // tests against the other objects.
                switch (ActionState)
                {
                    case (int)playerActionStates.still:
                        SetAnimation("\\GNU_bot\\idle_left\\frames\\GNU_bot_left_idle.png", AnimationType.LoopForever, 1);
                        break;
                    case (int)playerActionStates.still_right:
                        SetAnimation("\\GNU_bot\\idle_right\\frames\\GNU_bot_idle_right.png", AnimationType.LoopForever, 1);
                        break;
                    case (int)playerActionStates.walking_left:
                        SetAnimation("\\GNU_bot\\idle_left\\frames\\GNU_bot_left_idle.png", AnimationType.LoopForever, 1);
                        break;
                    case (int)playerActionStates.walking_right:
                        SetAnimation("\\GNU_bot\\idle_right\\frames\\GNU_bot_idle_right.png", AnimationType.LoopForever, 1);
                        break;
                    case (int)gnuActionStates.standingattackleft:
                        SetAnimation("\\GNU_bot\\idle_left\\frames\\GNU_bot_left_idle.png", AnimationType.LoopForever, 1);
                        AddChildObject(coFlameLeft);
                        break;
                    case (int)gnuActionStates.standingattackright:
                        SetAnimation("\\GNU_bot\\idle_right\\frames\\GNU_bot_idle_right.png", AnimationType.LoopForever, 1);
                        AddChildObject(coFlameRight);
                        break;
                }
                LastActionState = ActionState;
            }
            #endregion

            return (int)CollisionBoxDefaults.none;
        }
        #endregion
    }
}
