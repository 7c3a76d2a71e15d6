using Tortadex.Graphics.Animation;
using Tortadex.SoundEngine;
using Tortadex.Logic.GameEngine;

namespace Tortadex.Logic.Physics
{
    /// <summary>
    /// Multi-part robot enemy: the lower body is this object, and the upper body and two arm
    /// segments hang below it as a single chain of children.
    /// </summary>
    public class PhysicsTuxRobot : PhysicsPlayer
    {
        public PhysicsTuxRobot()
            : base()
        {
            // Health starts at 100; specificUpdates treats zero or below as destroyed.
            GameStats.Health = 100;
            this.SetAnimation("edo/robot/left/robot_lower_body.gif", AnimationType.LoopForever, 1);
            this.CollisionBox = new CollisionBoxEnemyDefault();
            this.CollisionBox.BoundingBox.X = 0;
            this.CollisionBox.BoundingBox.Y = 0;
            this.CollisionBox.BoundingBox.Width = 545;
            this.CollisionBox.BoundingBox.Height = 225;
            this.CollisionBox.BoundingBoxWidth = 545;
            this.CollisionBox.BoundingBoxHeight = 225;
            // The offsets shift the collision box from Location; the box is placed at Location
            // minus these values, as PhysicsWhip shows.
            this.CBXoffset = 290;
            this.CBYoffset = 210;
            this.po_gravity.j = PhysicsSettings.Instance.sv_mercGravity.j;
            this.CollisionBox.Damage = 5;

            // The upper body gets its own CollisionBoxEnemyDefault; both arm segments use the box
            // that PhysicsTuxHand supplies, which is only resized here.
            ChildObject mercHead = new PhysicsTuxHead();
            ChildObject mercHand = new PhysicsTuxHand();
            ChildObject mercArm = new PhysicsTuxHand();
            ChildObject mercMachineGun = new ChildObject();

            // Each part has exactly one child, so the death code can reach every part through
            // Children[0] repeatedly.
            this.Children = new ChildObject[] { mercHead };
            mercHead.Children = new ChildObject[] { mercHand };
            mercHand.Children = new ChildObject[] { mercArm };
            mercArm.Children = new ChildObject[] { mercMachineGun };

            // Anchor points are relative to the parent part, so moving one part shifts every part
            // further down the chain.
            mercHead.AnchorPoint = new Point(-15, -285, 0);
            mercHead.SetAnimation("edo/robot/left/robot_upper_body.gif", AnimationType.LoopForever, 1);
            mercHead.CollisionBox = new CollisionBoxEnemyDefault();
            ((CollisionBoxEnemyDefault)mercHead.CollisionBox).ThrowDirection = 2;
            mercHead.CollisionBox.BoundingBox.X = 0;
            mercHead.CollisionBox.BoundingBox.Y = 0;
            mercHead.CollisionBox.BoundingBox.Width = 250;
            mercHead.CollisionBox.BoundingBox.Height = 350;
            mercHead.CollisionBox.BoundingBoxWidth = 250;
            mercHead.CollisionBox.BoundingBoxHeight = 350;
            mercHead.CBXoffset = 130;
            mercHead.CBYoffset = 280;
            mercHead.CollisionBox.Damage = 5;

            mercHand.AnchorPoint = new Point(-140, -75, 0);
            mercHand.SetAnimation("edo/robot/left/arm_upper.gif", AnimationType.LoopForever, 1);
            mercHand.CollisionBox.BoundingBox.X = 0;
            mercHand.CollisionBox.BoundingBox.Y = 0;
            mercHand.CollisionBox.BoundingBox.Width = 215;
            mercHand.CollisionBox.BoundingBox.Height = 60;
            mercHand.CollisionBox.BoundingBoxWidth = 215;
            mercHand.CollisionBox.BoundingBoxHeight = 60;
            mercHand.CBXoffset = 210;
            mercHand.CBYoffset = 35;

            mercArm.AnchorPoint = new Point(-215, -10, 0);
            mercArm.SetAnimation("edo/robot/left/arm_lower.gif", AnimationType.LoopForever, 1);
            mercArm.CollisionBox.BoundingBox.X = 0;
            mercArm.CollisionBox.BoundingBox.Y = 0;
            mercArm.CollisionBox.BoundingBox.Width = 245;
            mercArm.CollisionBox.BoundingBox.Height = 120;
            mercArm.CollisionBox.BoundingBoxWidth = 245;
            // This height differs from the BoundingBox.Height of 120 just above; BoundingBoxHeight
            // is the value the collision getter reapplies.
            mercArm.CollisionBox.BoundingBoxHeight = 125;
            mercArm.CBXoffset = 240;
            mercArm.CBYoffset = 30;

            // Invisible hit zone at the end of the chain with its own damaging box; the negative X
            // offset puts the box to the right of the anchor.
            mercMachineGun.AnchorPoint = new Point(0, 0, 0);
            mercMachineGun.SetAnimation("\\null\\null_fset.png", AnimationType.LoopOnce, 1);
            mercMachineGun.CollisionBox = new CollisionBoxEnemyDefault();
            ((CollisionBoxEnemyDefault)mercMachineGun.CollisionBox).ThrowDirection = 2;
            mercMachineGun.CollisionBox.BoundingBox.X = 0;
            mercMachineGun.CollisionBox.BoundingBox.Y = 0;
            mercMachineGun.CollisionBox.BoundingBox.Width = 100;
            mercMachineGun.CollisionBox.BoundingBox.Height = 500;
            mercMachineGun.CollisionBox.BoundingBoxWidth = 100;
            mercMachineGun.CollisionBox.BoundingBoxHeight = 500;
            mercMachineGun.CBYoffset = 650;
            mercMachineGun.CBXoffset = -300;
        }

        /// <summary>
        /// Returns 1 on the frame the robot is destroyed and 0 otherwise.
        /// </summary>
        public override int specificUpdates()
        {
            // Invulnerability lasts InvulnerableIterationLimit + 1 updates before the robot can be
            // hit again.
            if (!this.Vulnerable)
            {
                this.InvulnerableIterationCount++;
                if (this.InvulnerableIterationCount > this.InvulnerableIterationLimit)
                {
                    this.Vulnerable = true;
                    this.InvulnerableIterationCount = 0;
                }
            }

            // On death the robot is replaced by four falling pieces, one per visible part, each
            // launched upward with its own sideways speed.
            if (this.GameStats.Health <= 0)
            {
                PhysicsShortLife headShortLife = new PhysicsShortLife();
                // This assigns a reference, so the piece starts exactly where its part was drawn.
                headShortLife.Location = this.Location;
                headShortLife.SetAnimation("edo/robot/left/robot_lower_body.gif", AnimationType.LoopForever, 1);
                headShortLife.FlickerAnimationId = "edo/robot/left/robot_lower_body.gif";
                // Every piece is given the same shared gravity object.
                headShortLife.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
                headShortLife.Velocity.j = PhysicsSettings.Instance.JumpVelocity;
                headShortLife.Velocity.i = -1.0f;


                PhysicsShortLife bodyShortLife = new PhysicsShortLife();
                bodyShortLife.Location = this.Children[0].Location;
                bodyShortLife.SetAnimation("edo/robot/left/robot_upper_body.gif", AnimationType.LoopForever, 1);
                bodyShortLife.FlickerAnimationId = "edo/robot/left/robot_upper_body.gif";
                bodyShortLife.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
                bodyShortLife.Velocity.j = PhysicsSettings.Instance.JumpVelocity;
                bodyShortLife.Velocity.i = 5.0f;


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
                // After the loop, i is the first empty actor slot, or sv_maxActors if there is
                // none.
                int i;

                for (i = 0; i < GameSettings.Instance.sv_maxActors; i++)
                {
                    if (PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] == null)
                        break;
                }

                // The four pieces need slots i to i+3. If free slots run out, the pieces are
                // dropped, but the method still returns 1.
                if (i <= GameSettings.Instance.sv_maxActors - 4)
                {
                    PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] = headShortLife;
                    PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i + 1] = bodyShortLife;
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
