/*
 * Defines an enemy actor built on the player's state machine that switches between two collision
 * boxes by state: a 40-wide box dealing 5 damage while idle and an 80-wide box dealing 2 damage
 * while walking. The constructor builds both boxes once and starts with the standing one.
 * specificUpdates, called by updateWorld on each pass, handles invulnerability and the death blink
 * with its destroy result. On each change of ActionState it also picks the box, the X offset and
 * the animation.
 */
using Tortadex.Logic.Physics;
using Tortadex.Graphics;
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
    public class PhysicsGeek : PhysicsPlayer
    {
        /// <summary>
        /// Both boxes are kept so that specificUpdates can switch CollisionBox by reference without
        /// rebuilding them.
        /// </summary>
        private CollisionBoxEnemyDefault cbStanding;
        private CollisionBoxEnemyDefault cbAttacking;

        public PhysicsGeek() 
        {
            GameStats.Health = 20;

            cbStanding = new CollisionBoxEnemyDefault();
            cbStanding.BoundingBox.X = 0;
            cbStanding.BoundingBox.Y = 0;
            cbStanding.BoundingBox.Width = 40;
            cbStanding.BoundingBox.Height = 180;
            cbStanding.BoundingBoxWidth = 40;
            cbStanding.BoundingBoxHeight = 180;
            cbStanding.Damage = 5;

            cbAttacking = new CollisionBoxEnemyDefault();
            cbAttacking.BoundingBox.X = 0;
            cbAttacking.BoundingBox.Y = 0;
            cbAttacking.BoundingBox.Width = 80;
            cbAttacking.BoundingBox.Height = 180;
            // The width and height fields are copied from BoundingBox, so both describe the same
            // 80 by 180 box.
            cbAttacking.BoundingBoxWidth = cbAttacking.BoundingBox.Width;
            cbAttacking.BoundingBoxHeight = cbAttacking.BoundingBox.Height;
            cbAttacking.Damage = 2;

            CollisionBox = cbStanding;
            // The X offset is half the box width: 20 of 40 here, and 40 when the 80-wide box is in
            // use.
            CBXoffset = 20;
            ActionState = (int)geekActionStates.standing;
            // This is read after CollisionBox is assigned, so it takes the standing height of 180.
            // Both boxes are 180 tall, so it needs no change when they swap.
            CBYoffset = CollisionBox.BoundingBoxHeight;
            po_gravity = PhysicsSettings.Instance.sv_mercGravity;

            SetAnimation("\\geek\\stand_left\\stand_left.png", AnimationType.LoopForever, 1);
        }

        /// <summary>
        /// Uses the same invulnerability and death handling as PhysicsGNURobot. After
        /// DeathIterationLimit passes it returns destroy, and updateWorld removes it.
        /// </summary>
        public override int specificUpdates()
        {   
            if (!Vulnerable)
            {
                InvulnerableIterationCount++;
                if (InvulnerableIterationCount > InvulnerableIterationLimit)
                {
                    Vulnerable = true;
                    InvulnerableIterationCount = 0;
                }
            }

            if (GameStats.Health <= 0)
            {
                this.DeathIterationCount++;
                CollisionBox.Damage = 0;

                if (DeathIterationCount < DeathIterationLimit)
                {
                    stopAll();

                    // Blinks in five-pass blocks: counts 1 to 4 show the blank frame set, and 5 to
                    // 9 show the standing frames.
                    if (((DeathIterationCount/5) % 2) == 0)
                        SetAnimation("\\null\\null_fset.png", AnimationType.LoopOnce, 1);
                    else
                    {
                        if (ActionState == (int)playerActionStates.still)
                            SetAnimation("\\geek\\stand_left\\stand_left.png", AnimationType.LoopOnce, 1);
                        else
                            SetAnimation("\\geek\\stand_right\\stand_right.png", AnimationType.LoopForever, 1);
                    }
                }
                else
                    return (int)CollisionBoxDefaults.destroy;
            }

            #region WalkingAnimations
            // Runs only when the state changes, so the box swap happens one pass after ActionState
            // is set elsewhere. States not listed keep the current box and animation.
            if (LastActionState != ActionState)
            {
                switch (ActionState)
                {
                    case (int)playerActionStates.still:
                        CollisionBox = cbStanding;
                        this.CBXoffset = 20;
                        SetAnimation("\\geek\\stand_left\\stand_left.png", AnimationType.LoopForever, 1);
                        break;
                    case (int)playerActionStates.still_right:
                        CollisionBox = cbStanding;
                        this.CBXoffset = 20;
                        SetAnimation("\\geek\\stand_right\\stand_right.png", AnimationType.LoopForever, 1);
                        break;
                    case (int)playerActionStates.walking_left:
                        // Walking uses the wider, lower-damage box with an offset of 40, and its
                        // animations are given 15 where the idle ones use 1.
                        CollisionBox = cbAttacking;
                        this.CBXoffset = 40;
                        SetAnimation("\\geek\\walk_left\\walk_left.png", AnimationType.LoopForever, 15);
                        break;
                    case (int)playerActionStates.walking_right:
                        CollisionBox = cbAttacking;
                        this.CBXoffset = 40;
                        SetAnimation("\\geek\\walk_right\\walk_right.png", AnimationType.LoopForever, 15);
                        break;
                }

                LastActionState = ActionState;
            }
            #endregion

            return (int)CollisionBoxDefaults.none;
        }
    }
}
