/*
 * Base for timed behaviour stages: each UpdateObject call runs the subclass's Update once and
 * counts it, and Reset rewinds the count so a stage can be replayed.
 */
using Tortadex.Logic;
using Tortadex.Logic.Controllers;
using Tortadex.Logic.Physics;

namespace TuxHunter.Controllers
{
    public abstract class AbstractSubController
    {
        private int mCurrentStep = 0;
        private int mMaxSteps = 0;

        public AbstractSubController(int maxSteps)
        {
            this.mMaxSteps = maxSteps;
        }

        public int MaximumSteps
        {
            get { return mMaxSteps; }
            set { mMaxSteps = value; }
        }

        public virtual void Reset()
        {
            this.mCurrentStep = 0;
        }

        public bool UpdateObject(PhysicsObject obj)
        {
            Update(obj);
            mCurrentStep++;
            // Update always runs before the check, so maxSteps 3 gives true, true, false, and even
            // 0 still runs Update once.
            return mCurrentStep < mMaxSteps;
        }

        protected abstract void Update(PhysicsObject obj);
    }
}
