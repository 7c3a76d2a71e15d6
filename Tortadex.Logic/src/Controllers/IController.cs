/*
 * Declares the single operation a controller performs on a PhysicsObject.
 */
using Tortadex.Logic;

namespace Tortadex.Logic.Controllers
{
	public interface IController
	{
		void UpdateObject(PhysicsObject obj);
	}
}
