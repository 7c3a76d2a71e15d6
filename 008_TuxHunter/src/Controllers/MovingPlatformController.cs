using Tortadex.Logic;
using Tortadex.Logic.Controllers;
using Tortadex.Utilities;

namespace TuxHunter.Controllers
{
    /// <summary>
    /// A controller that moves an object back and forth on both axes by
    /// periodically reversing the horizontal and vertical velocity.
    /// </summary>
    public class MovingPlatformController : IController
    {
        public const int MoveFactor = 100;
        public const float MoveSpeed = 2.0f;
        public const int MoveFactor2 = 25;
        public const float MoveSpeed2 = 2.0f;


        private int mStepCount = 0;
        private int mStepCount2 = 0;

        /// <summary>
        /// Each axis uses a counter that runs from -N up to N-1, giving N steps one way and then N
        /// steps the other.
        /// </summary>
        public void UpdateObject(PhysicsObject obj)
        {
            if (mStepCount2 < 0)
            {
                obj.Velocity.j = -MoveSpeed2;
            }
            else
            {
                obj.Velocity.j = MoveSpeed2;
            }

            mStepCount2++;
            if (mStepCount2 >= MoveFactor2)
            {
                // The vertical counter wraps to -25, so the velocity alternates between +2 and -2
                // every 25 steps.
                mStepCount2 = -MoveFactor2;
            }
            
            if (mStepCount < 0)
            {
                obj.Velocity.i = -MoveSpeed;
            }
            else
            {
                obj.Velocity.i = MoveSpeed;
            }

            mStepCount++;
            if (mStepCount >= MoveFactor)
            {
                // The horizontal counter wraps to -100, so the object goes 100 steps each way at
                // speed 2.
                mStepCount = -MoveFactor;
            }
        }
    }
}
