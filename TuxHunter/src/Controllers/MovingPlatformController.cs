/*
 * Drives an object by overwriting its velocity on every update with fixed speeds. The sign of each
 * speed flips on its own step counter, one counter per axis.
 */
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
        public const int HorizontalMoveFactor = 100;
        public const float HorizontalMoveSpeed = 2.0f;
        public const int VerticalMoveFactor = 25;
        public const float VerticalMoveSpeed = 2.0f;


        /// <summary>
        /// The counters belong to the instance, so each UpdateObject call advances both; one
        /// controller shared by several objects would advance them once per object updated.
        /// </summary>
        private int mHorizontalStepCount = 0;
        private int mVerticalStepCount = 0;

        public void UpdateObject(PhysicsObject obj)
        {
            // The vertical counter runs 0..24 at +2, then jumps to -25 and runs -25..-1 at -2,
            // which gives a 50-step period that repeats evenly.
            if (mVerticalStepCount < 0)
            {
                obj.Velocity.j = -VerticalMoveSpeed;
            }
            else
            {
                obj.Velocity.j = VerticalMoveSpeed;
            }

            mVerticalStepCount++;
            if (mVerticalStepCount >= VerticalMoveFactor)
            {
                mVerticalStepCount = -VerticalMoveFactor;
            }
            
            // The same scheme applies on i with 100 steps each way, so a full horizontal cycle
            // takes 200 steps.
            if (mHorizontalStepCount < 0)
            {
                obj.Velocity.i = -HorizontalMoveSpeed;
            }
            else
            {
                obj.Velocity.i = HorizontalMoveSpeed;
            }

            mHorizontalStepCount++;
            if (mHorizontalStepCount >= HorizontalMoveFactor)
            {
                mHorizontalStepCount = -HorizontalMoveFactor;
            }
        }
    }
}
