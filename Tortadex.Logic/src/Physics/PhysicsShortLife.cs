/*
 * A world object that expires after a set number of updates: specificUpdates counts calls, and
 * once IterationsToLive is passed it switches between the null frameset and FlickerAnimationId in
 * five-update blocks until FlickerTime more updates have gone by, then returns 1.
 */
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
	public class PhysicsShortLife : WorldObject
	{
		int iIterationsToLive;
		int iIterationsToFlicker;
		int iIterationCount;
		string strAnimationID;

		public int IterationsToLive
		{
			get
			{
				return this.iIterationsToLive;
			}
			set
			{
				this.iIterationsToLive = value;
			}
		}

		public int IterationCount
		{
			get
			{
				return this.iIterationCount;
			}
			set
			{
				this.iIterationCount = value;
			}
		}

		public int FlickerTime
		{
			get
			{
				return this.iIterationsToFlicker;
			}
			set
			{
				this.iIterationsToFlicker = value;
			}
		}

		public string FlickerAnimationId
		{
			get
			{
				return strAnimationID;
			}
			set
			{
				strAnimationID = value;
			}
		}

		/// <summary>
		/// The defaults allow 180 collisions and 90 flicker updates, and FlickerAnimationId starts
		/// as the null frameset, so both flicker phases look the same until it is set.
		/// </summary>
		public PhysicsShortLife()
		{
			this.iCollisionsToLive = 180;
			this.iIterationsToFlicker = 90;
			this.strAnimationID = @"\null\null_fset.png";
		}

		public override int specificUpdates()
		{
			this.iIterationCount++;
			if (this.iIterationCount > this.iIterationsToLive)
			{
				// With the CD's settings of 30 to live and 0 flicker, update 31 already exceeds 30
				// + 0 and returns 1 at once; otherwise counts 30 to 34 show the null frameset and
				// 35 to 39 the flicker animation.
				if (this.iIterationCount > this.iIterationsToLive + this.iIterationsToFlicker)
				{
					return 1;
				}
				else if ((this.iIterationCount/5) % 2 == 0)
				{
					this.SetAnimation(@"\null\null_fset.png", AnimationType.LoopOnce, 1);
				}
				else
				{
					this.SetAnimation(this.strAnimationID, AnimationType.LoopOnce, 1);
				}
			}
			return 0;
		}
	}
}
