/*
 * Builds a robot enemy out of several parts and handles its death. The constructor gives the root
 * body a collision box and then chains four ChildObjects under it: head, then hand, then arm, then
 * gun. Each part holds the next one as the only entry in its Children array and is placed by an
 * AnchorPoint. On each update, specificUpdates counts the updates spent invulnerable. When health
 * is at or below zero, it throws the four visible parts off as PhysicsShortLife actors placed in
 * the current stage's actorList.
 */
using Tortadex.Graphics.Animation;
using Tortadex.SoundEngine;
using Tortadex.Logic.GameEngine;

namespace Tortadex.Logic.Physics
{
    public class PhysicsTuxRobot : PhysicsPlayer
    {
        public PhysicsTuxRobot()
            : base()
        {
            GameStats.Health = 100;
            this.SetAnimation("edo/robot/left/robot_lower_body.gif", AnimationType.LoopForever, 1);
            // The root box is 545 by 225. Both BoundingBox and BoundingBoxWidth/Height are set
            // because they are separate stored values; PhysicsWhip shows BoundingBox being rebuilt
            // from the stored width and height.
            this.CollisionBox = new CollisionBoxEnemyDefault();
            this.CollisionBox.BoundingBox.X = 0;
            this.CollisionBox.BoundingBox.Y = 0;
            this.CollisionBox.BoundingBox.Width = 545;
            this.CollisionBox.BoundingBox.Height = 225;
            this.CollisionBox.BoundingBoxWidth = 545;
            this.CollisionBox.BoundingBoxHeight = 225;
            this.CBXoffset = 290;
            this.CBYoffset = 210;
            // Only the vertical component of gravity is copied from the merc setting, so the
            // horizontal part of po_gravity is not changed here.
            this.po_gravity.j = PhysicsSettings.Instance.sv_mercGravity.j;
            this.CollisionBox.Damage = 5;

            ChildObject tuxHead = new PhysicsTuxHead();
            ChildObject tuxHand = new PhysicsTuxHand();
            ChildObject tuxArm = new PhysicsTuxHand();
            ChildObject tuxMachineGun = new ChildObject();

            // Each level of the hierarchy holds exactly one child, and the death code reaches the
            // parts through Children[0] chains. Reordering or adding children here changes which
            // part those indices name.
            this.Children = new ChildObject[] { tuxHead };
            tuxHead.Children = new ChildObject[] { tuxHand };
            tuxHand.Children = new ChildObject[] { tuxArm };
            tuxArm.Children = new ChildObject[] { tuxMachineGun };

            tuxHead.AnchorPoint = new Point(-15, -285, 0);
            tuxHead.SetAnimation("edo/robot/left/robot_upper_body.gif", AnimationType.LoopForever, 1);
            tuxHead.CollisionBox = new CollisionBoxEnemyDefault();
            ((CollisionBoxEnemyDefault)tuxHead.CollisionBox).ThrowDirection = BorderListens.CollideLeft;
            tuxHead.CollisionBox.BoundingBox.X = 0;
            tuxHead.CollisionBox.BoundingBox.Y = 0;
            tuxHead.CollisionBox.BoundingBox.Width = 250;
            tuxHead.CollisionBox.BoundingBox.Height = 350;
            tuxHead.CollisionBox.BoundingBoxWidth = 250;
            tuxHead.CollisionBox.BoundingBoxHeight = 350;
            tuxHead.CBXoffset = 130;
            tuxHead.CBYoffset = 280;
            tuxHead.CollisionBox.Damage = 5;

            // No new CollisionBox is created for tuxHand or tuxArm, so these lines edit the box
            // each already holds; if that box were null the first assignment would throw.
            tuxHand.AnchorPoint = new Point(-140, -75, 0);
            tuxHand.SetAnimation("edo/robot/left/arm_upper.gif", AnimationType.LoopForever, 1);
            tuxHand.CollisionBox.BoundingBox.X = 0;
            tuxHand.CollisionBox.BoundingBox.Y = 0;
            tuxHand.CollisionBox.BoundingBox.Width = 215;
            tuxHand.CollisionBox.BoundingBox.Height = 60;
            tuxHand.CollisionBox.BoundingBoxWidth = 215;
            tuxHand.CollisionBox.BoundingBoxHeight = 60;
            tuxHand.CBXoffset = 210;
            tuxHand.CBYoffset = 35;

            tuxArm.AnchorPoint = new Point(-215, -10, 0);
            tuxArm.SetAnimation("edo/robot/left/arm_lower.gif", AnimationType.LoopForever, 1);
            tuxArm.CollisionBox.BoundingBox.X = 0;
            tuxArm.CollisionBox.BoundingBox.Y = 0;
            tuxArm.CollisionBox.BoundingBox.Width = 245;
            tuxArm.CollisionBox.BoundingBox.Height = 120;
            tuxArm.CollisionBox.BoundingBoxWidth = 245;
            tuxArm.CollisionBox.BoundingBoxHeight = 125;
            tuxArm.CBXoffset = 240;
            tuxArm.CBYoffset = 30;

            tuxMachineGun.AnchorPoint = new Point(0, 0, 0);
            tuxMachineGun.SetAnimation("\\null\\null_fset.png", AnimationType.LoopOnce, 1);
            // The head and gun get fresh enemy boxes with ThrowDirection CollideLeft; the root
            // box's ThrowDirection is not set in this constructor.
            tuxMachineGun.CollisionBox = new CollisionBoxEnemyDefault();
            ((CollisionBoxEnemyDefault)tuxMachineGun.CollisionBox).ThrowDirection = BorderListens.CollideLeft;
            tuxMachineGun.CollisionBox.BoundingBox.X = 0;
            tuxMachineGun.CollisionBox.BoundingBox.Y = 0;
            tuxMachineGun.CollisionBox.BoundingBox.Width = 100;
            tuxMachineGun.CollisionBox.BoundingBox.Height = 500;
            tuxMachineGun.CollisionBox.BoundingBoxWidth = 100;
            tuxMachineGun.CollisionBox.BoundingBoxHeight = 500;
            tuxMachineGun.CBYoffset = 650;
            tuxMachineGun.CBXoffset = -300;
        }

        /// <summary>
        /// Returns 1 when health is at or below zero and 0 otherwise. Every call made in the dead
        /// state builds another set of four pieces and tries to place them.
        /// </summary>
        public override int specificUpdates()
        {
            if (!this.Vulnerable)
            {
                // Example: with InvulnerableIterationLimit 30, the count reaches 31 on the 31st
                // invulnerable update. Vulnerable then turns true and the count restarts at 0.
                this.InvulnerableIterationCount++;
                if (this.InvulnerableIterationCount > this.InvulnerableIterationLimit)
                {
                    this.Vulnerable = true;
                    this.InvulnerableIterationCount = 0;
                }
            }

            if (this.GameStats.Health <= 0)
            {
                // Each piece starts at its part's current location, falls with the merc gravity
                // from an upward JumpVelocity, and gets its own horizontal speed (−1, 5, −5, −7)
                // so the parts spread apart. FlickerAnimationId repeats the piece's own frameset
                // path.
                PhysicsShortLife lowerBodyShortLife = new PhysicsShortLife();
                lowerBodyShortLife.Location = this.Location;
                lowerBodyShortLife.SetAnimation("edo/robot/left/robot_lower_body.gif", AnimationType.LoopForever, 1);
                lowerBodyShortLife.FlickerAnimationId = "edo/robot/left/robot_lower_body.gif";
                lowerBodyShortLife.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
                lowerBodyShortLife.Velocity.j = PhysicsSettings.Instance.JumpVelocity;
                lowerBodyShortLife.Velocity.i = -1.0f;


                PhysicsShortLife upperBodyShortLife = new PhysicsShortLife();
                // These index chains follow the single-child hierarchy built in the constructor:
                // Children[0] is the head, its child is the hand part, and the next one is the arm
                // part.
                upperBodyShortLife.Location = this.Children[0].Location;
                upperBodyShortLife.SetAnimation("edo/robot/left/robot_upper_body.gif", AnimationType.LoopForever, 1);
                upperBodyShortLife.FlickerAnimationId = "edo/robot/left/robot_upper_body.gif";
                upperBodyShortLife.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
                upperBodyShortLife.Velocity.j = PhysicsSettings.Instance.JumpVelocity;
                upperBodyShortLife.Velocity.i = 5.0f;


                PhysicsShortLife upArmShortLife = new PhysicsShortLife();
                upArmShortLife.Location = this.Children[0].Children[0].Location;
                upArmShortLife.SetAnimation("edo/robot/left/arm_upper.gif", AnimationType.LoopForever, 1);
                upArmShortLife.FlickerAnimationId = "edo/robot/left/arm_upper.gif";
                upArmShortLife.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
                upArmShortLife.Velocity.j = PhysicsSettings.Instance.JumpVelocity;
                upArmShortLife.Velocity.i = -5.0f;


                PhysicsShortLife loArmShortLife = new PhysicsShortLife();
                loArmShortLife.Location = this.Children[0].Children[0].Children[0].Location;
                loArmShortLife.SetAnimation("edo/robot/left/arm_lower.gif", AnimationType.LoopForever, 1);
                loArmShortLife.FlickerAnimationId = "edo/robot/left/arm_lower.gif";
                loArmShortLife.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
                loArmShortLife.Velocity.j = PhysicsSettings.Instance.JumpVelocity;
                loArmShortLife.Velocity.i = -7.0f;

                #region Set the ShortLife object in the actorList array
                // Finds the first empty actor slot. If there is none, the loop leaves i equal to
                // sv_maxActors.
                int i;

                for (i = 0; i < GameSettings.Instance.sv_maxActors; i++)
                {
                    if (PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] == null)
                        break;
                }

                // The four pieces go into consecutive slots i to i+3, and this bound keeps i+3
                // within sv_maxActors−1. Example: with 100 actors, a first free slot at 96 fills
                // slots 96 to 99, while a first free slot at 97, or a full list, adds nothing.
                if (i <= GameSettings.Instance.sv_maxActors - 4)
                {
                    PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] = lowerBodyShortLife;
                    PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i + 1] = upperBodyShortLife;
                    PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i + 2] = upArmShortLife;
                    PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i + 3] = loArmShortLife;

                }
                #endregion Set the ShortLife object in the actorList array

                return 1;
            }

            return 0;
        }
    }
}
