/*
 * Scripts the main enemy with three routines weighted 0.2 each, leaving a 0.4 chance on each pick
 * of a 20-step idle. Each routine is a SequenceController that mixes walks, pauses and whack
 * sequences. A whack shifts the y of the first child's anchor point by a fixed amount per step and
 * then back.
 */
using Tortadex.Logic;

namespace TuxHunter.Controllers
{
    public class TuxController : RandomBehaviorController
    {
        public TuxController()
            : base()
        {
            AddSubController(MakeBehavior1(), 0.2);
            AddSubController(MakeBehavior2(), 0.2);
            AddSubController(MakeBehavior3(), 0.2);
        }

        /// <summary>
        /// 160 steps in total: a 20-step left walk, two 60-step whacks and a 20-step right walk.
        /// </summary>
        private AbstractSubController MakeBehavior1()
        {
            SequenceController seq = new SequenceController();

            seq.AddSubController(new MoveLeftController(20));
            seq.AddSubController(MakeWhackController());
            seq.AddSubController(MakeWhackController());
            seq.AddSubController(new MoveRightController(20));

            return seq;
        }

        private AbstractSubController MakeBehavior2()
        {
            SequenceController topcont = new SequenceController();

            topcont.AddSubController(new MoveLeftController(30));
            topcont.AddSubController(new MoveRightController(20));
            topcont.AddSubController(MakeWhackController());

            topcont.AddSubController(new DoNothingController(15));
            topcont.AddSubController(MakeWhackController());

            topcont.AddSubController(new MoveRightController(10));

            return topcont;
        }

        private AbstractSubController MakeBehavior3()
        {
            SequenceController topcont = new SequenceController();

            topcont.AddSubController(new MoveRightController(30));
            topcont.AddSubController(new DoNothingController(15));
            topcont.AddSubController(MakeWhackController());

            topcont.AddSubController(new MoveLeftController(30));
            topcont.AddSubController(MakeWhackController());
            topcont.AddSubController(MakeWhackController());

            topcont.AddSubController(new MoveLeftController(30));
            topcont.AddSubController(MakeWhackController());
            topcont.AddSubController(new MoveRightController(30));

            return topcont;
        }

        /// <summary>
        /// Each call returns a new 60-step sequence (20 steps down, 20 still, 20 up), and the
        /// routines call it again for every whack, so no stage instance is shared between whacks.
        /// </summary>
        private AbstractSubController MakeWhackController()
        {
            int steps = 20;

            SequenceController whack = new SequenceController();

            // 155 / 20 is integer division, so each step moves 7 pixels and the full move is 140
            // rather than 155; the down and up moves cancel exactly.
            whack.AddSubController(new MoveBodyDown(steps, 155));
            whack.AddSubController(new DoNothingController(steps));
            whack.AddSubController(new MoveBodyUp(steps, 155));

            return whack;
        }

        #region Customized subcontrollers
        /// <summary>
        /// Adds the per-step offset to the y of the anchor point of the object's first child; obj
        /// must be a WorldObject or the cast throws.
        /// </summary>
        private class MoveBodyDown : AbstractSubController
        {
            private int mPixelsPerMove = 0;

            public MoveBodyDown(int steps, int pixels)
                : base(steps)
            {
                // A steps value of 0 throws DivideByZeroException here.
                mPixelsPerMove = pixels / steps;
            }

            protected override void  Update(Tortadex.Logic.PhysicsObject obj)
            {
                ((WorldObject)obj).GetChildAt(0).AnchorPoint.y += mPixelsPerMove;
            }
        }

        /// <summary>
        /// Subtracts the same per-step offset, which undoes MoveBodyDown when both are built with
        /// equal arguments.
        /// </summary>
        private class MoveBodyUp : AbstractSubController
        {
            private int mPixelsPerMove = 0;

            public MoveBodyUp(int steps, int pixels)
                : base(steps)
            {
                mPixelsPerMove = pixels / steps;
            }

            protected override void Update(Tortadex.Logic.PhysicsObject obj)
            {
                ((WorldObject)obj).GetChildAt(0).AnchorPoint.y -= mPixelsPerMove;
            }
        }
        #endregion
    }
}
