/*
 * Gives an enemy a looping patrol. Each pick from the inherited random picker has a 0.5 chance of
 * starting a ten-stage walk-and-pause sequence and otherwise idles for 20 steps.
 */
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public class GeekController : RandomBehaviorController
    {
        public GeekController()
            : base()
        {
            AddSubController(MakeWalkController(), 0.5);
        }


        private AbstractSubController MakeWalkController()
        {
            // 355 steps in all, and the left and right walks each total 120 steps.
            SequenceController cont = new SequenceController();

            cont.AddSubController(new MoveLeftController(30));
            cont.AddSubController(new MoveRightController(60));
            cont.AddSubController(new DoNothingController(30));
            cont.AddSubController(new MoveLeftController(45));
            cont.AddSubController(new MoveRightController(30));
            cont.AddSubController(new DoNothingController(40));
            cont.AddSubController(new MoveLeftController(15));
            cont.AddSubController(new DoNothingController(45));
            cont.AddSubController(new MoveRightController(30));
            cont.AddSubController(new MoveLeftController(30));

            return cont;
        }
    }
}
