using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	/// <summary>
	/// An implementation of <see cref="AbstractComponent"/> which simply renders an image.
	/// </summary>
	public class ImageComponent : AbstractComponent
	{
		Frameset mFrameset;

		/// <summary>
		/// Creates a new ImageComponent, with a particular Bitmap image.
		/// </summary>
		/// <param name="image">The image that the ImageComponent will draw</param>
		public ImageComponent(Bitmap image)
		{
			mFrameset = new Frameset();
			mFrameset.addFrame(image, new Point(0, 0));

			// The component's Size is fixed from the bitmap at construction.
			this.Size = image.Size;
		}

		/// <summary>
		/// Draws the image at the given coordinates.
		/// </summary>
		/// <param name="coordinates">The place at which the image should be drawn.</param>
		/// <param name="parameters">The current IRenderParameters, provided by a LGameHost (usually a LWindow)</param>
		protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters)
		{
			mFrameset.getFrameAt(0).Render(coordinates, parameters);
		}
	}
}
