using Tortadex.Graphics.Animation;
using Tortadex.Logic.Physics;

namespace Tortadex.Logic
{
	/// <summary>
	/// Interface for objects that are displayable on a canvas.
	/// </summary>
	public interface IViewable
	{
		/// <summary>
		/// The stage-coordinates position of the viewable object.
		/// </summary>
		Point Location { get; }
		
		/// <summary>
		/// The animation for this particular viewable object.
		/// </summary>
		FramesetAnimation Animation { get; }
	}
}
