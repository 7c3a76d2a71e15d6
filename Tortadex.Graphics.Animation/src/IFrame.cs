/*
 * A renderable frame with an anchor point, set up from a bitmap by initialize.
 */
using System.Drawing;

using com.ms.vjsharp;

namespace Tortadex.Graphics.Animation
{
	public interface IFrame : IRenderable
	{
		System.Drawing.Point getAnchorPoint();
		bool initialize(System.Drawing.Point anchor, System.Drawing.Bitmap image);
		System.Drawing.Bitmap getFrameImage();
	}
}
