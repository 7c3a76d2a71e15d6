/*
 * Chains stages into a single stage that runs them one after another. Each call feeds the front
 * stage, which is dequeued, with the PhysicsPlayer stopped, once it reports done.
 */
using System.Collections.Generic;
using Tortadex.Logic;
using System.Collections;
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public class SequenceController : AbstractSubController
    {
        private Queue mControllerStages = new Queue();
        private IList mControllers = new ArrayList();
        
        public SequenceController()
            : base(0)
        {
            
        }

        public  void AddSubController(AbstractSubController c)
        {
            mControllerStages.Enqueue(c);
            mControllers.Add(c);
            // Limits are read when a stage is added. The total only matches the queue if every
            // stage has at least one step, since a zero-step stage still takes one call.
            this.MaximumSteps += c.MaximumSteps;
        }

        protected override void Update(Tortadex.Logic.PhysicsObject obj)
        {
            AbstractSubController cont = mControllerStages.Peek() as AbstractSubController;

            if (cont.UpdateObject(obj) == false)
            {
                mControllerStages.Dequeue();
                (obj as PhysicsPlayer).stopAll();
            }
        }

        public override void Reset()
        {
            base.Reset();
            mControllerStages.Clear();
            // Reset recurses into nested sequences through this override, so a whole tree replays
            // from its first stage.
            foreach (AbstractSubController cont in mControllers)
            {
                cont.Reset();
                mControllerStages.Enqueue(cont);
            }
        }
    }
}
