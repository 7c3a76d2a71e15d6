/*
 * Scripts a robot enemy as one long fixed routine of waits, walks and attacks. The inherited
 * random picker starts the routine with probability 0.4 on each pick and otherwise runs a 20-step
 * idle. The routine is a SequenceController of 26 stages built once, and the picker resets and
 * replays that same instance each time it is chosen. Attack stages need the object to be a
 * PhysicsGNURobot and the other stages need a PhysicsPlayer.
 */
using Tortadex.Logic;
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public class BotController : RandomBehaviorController
    {
        public BotController()
            : base()
        {
            AddSubController(MakeMoveController(), 0.4);
        }

        private AbstractSubController MakeMoveController()
        {
            // The stages total 695 steps, and the left and right walks each add up to 160, so
            // walking time is even in both directions.
            SequenceController topcont = new SequenceController();

            topcont.AddSubController(new DoNothingController(15));
            topcont.AddSubController(new MoveLeftController(30));

            topcont.AddSubController(new BotAttackController(15));
            topcont.AddSubController(new DoNothingController(15));
            topcont.AddSubController(new BotAttackController(30));

            topcont.AddSubController(new MoveRightController(50));

            topcont.AddSubController(new BotAttackController(45));
            topcont.AddSubController(new MoveLeftController(30));
            topcont.AddSubController(new BotAttackController(45));

            topcont.AddSubController(new MoveRightController(10));
            topcont.AddSubController(new MoveLeftController(30));
            topcont.AddSubController(new BotAttackController(15));

            topcont.AddSubController(new MoveLeftController(10));
            topcont.AddSubController(new DoNothingController(15));

            topcont.AddSubController(new MoveRightController(10));
            topcont.AddSubController(new BotAttackController(30));
            topcont.AddSubController(new MoveRightController(30));

            topcont.AddSubController(new MoveRightController(30));
            topcont.AddSubController(new BotAttackController(15));
            topcont.AddSubController(new DoNothingController(15));

            topcont.AddSubController(new BotAttackController(30));
            topcont.AddSubController(new MoveLeftController(50));

            topcont.AddSubController(new BotAttackController(45));
            topcont.AddSubController(new MoveRightController(30));
            topcont.AddSubController(new BotAttackController(45));

            topcont.AddSubController(new MoveLeftController(10));



            return topcont;
        }


        /// <summary>
        /// Stage that calls attack only when the robot is in neither attack state, so an attack is
        /// started rather than reissued on every step while one is running.
        /// </summary>
        private class BotAttackController : AbstractSubController
        {
            public BotAttackController(int steps)
                : base(steps)
            {
            }

            protected override void Update(Tortadex.Logic.PhysicsObject obj)
            {
                // If obj is not a PhysicsGNURobot, as gives null and the next line throws.
                PhysicsGNURobot robot = obj as PhysicsGNURobot;
                if (robot.ActionState != ActorState.ROBOT_ATTACK_LEFT && robot.ActionState != ActorState.ROBOT_ATTACK_RIGHT)
                {
                robot.attack();
            }
        }
    }
    }
}
