/*
 * Runs one sub-controller at a time, chosen at random using the weights given to AddSubController.
 * When the running one reports it is done, the object is stopped and another is drawn in the same
 * call. Entries keep the order they were added in, and that order fixes the range of random values
 * each one covers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tortadex.LUCIE;
using Tortadex.Logic;
using Tortadex.Logic.Controllers;

namespace TuxHunter.Controllers
{
    public class RandomBehaviorController : IController
    {
        private AbstractSubController mCurrentSubController = null;
        private IList mSubControllers = new ArrayList();
        private Random mRandomNumberGenerator = new Random();
        private class ControllerProbabilityPair
        {
            public AbstractSubController pController;
            public double pProbability;

            public ControllerProbabilityPair(AbstractSubController c, double p)
            {
                pController = c;
                pProbability = p;
            }
        }
        public void AddSubController(AbstractSubController c, double probability)
        {
            mSubControllers.Add(new ControllerProbabilityPair(c, probability));
        }

        public void UpdateObject(PhysicsObject obj)
        {
            if (this.mCurrentSubController != null)
            {
                // A new pick is not updated until the next call, so each switch spends one call
                // with no stage step.
                if (this.mCurrentSubController.UpdateObject(obj) == false)
                {
                    this.mCurrentSubController = null;
                    (obj as Tortadex.Logic.Physics.PhysicsPlayer).stopAll();
                }
            }

            if (this.mCurrentSubController == null)
            {
                PickNewController(obj);
            }
        }

        private void PickNewController(Tortadex.Logic.PhysicsObject obj)
        {
            // Walks the cumulative weights: with three entries of 0.2, a draw of 0.35 falls in the
            // second range, [0.2, 0.4).
            double nextRand = this.mRandomNumberGenerator.NextDouble();
            double currProb = 0.0;
            foreach (ControllerProbabilityPair pair in mSubControllers)
            {
                currProb += pair.pProbability;
                if (nextRand < currProb)
                {
                    // Chosen instances are reused across picks, so they are rewound here first.
                    pair.pController.Reset();
                    this.mCurrentSubController = pair.pController;
                    break;
                }
            }
            // A draw past the summed weights, such as 0.7 when they sum to 0.6, gets a fresh
            // 20-step idle instead.
            if (this.mCurrentSubController == null)
            {
                this.mCurrentSubController = new DoNothingController(20);
            }
        }
    }
}
