/*
 * Drawing contract shared by frames, text and tiled frames: a size, plus drawing at a point or
 * into a rectangle.
 */
using System.Drawing;
 
using com.ms.vjsharp;

namespace Tortadex.Graphics.Animation 
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public interface IRenderable 
	{
		void Render(System.Drawing.Point coordinates, IRenderParameters parameters);
		void Render(System.Drawing.Rectangle destination, IRenderParameters parameters);
		System.Drawing.Size GetSize();
	}
}
