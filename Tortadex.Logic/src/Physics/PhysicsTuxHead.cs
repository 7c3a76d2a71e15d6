/*
 * A child object with only ChildObject's parent-relative location and velocity.
 */
using System.Windows.Forms;
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
	public class PhysicsTuxHead : ChildObject
	{
		public PhysicsTuxHead()
		{
		}
	}
}
