/*
 * A world object whose collision and lifetime limits are taken from the particle settings when it
 * is built.
 */
using Tortadex.Logic.GameEngine;
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
	public class PhysicsParticle : WorldObject
	{
		public PhysicsParticle()
			: base()
		{
			this.CollisionsToLive = PhysicsSettings.Instance.ParticleBounceLimit;
			this.TimeToLive = PhysicsSettings.Instance.ParticleLifeSpan;
		}
	}
}
