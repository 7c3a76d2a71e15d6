/*
 * A controller whose UpdateObject leaves every PhysicsObject unchanged.
 */
using Tortadex.Logic.GameEngine;

namespace Tortadex.Logic.Controllers
{
	public class DefaultController : IController
	{
		public void UpdateObject(PhysicsObject obj) {}
	}
}
